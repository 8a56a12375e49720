/*
 * Keeps one machine's jackpot in player preferences. The constructor starts from the default and
 * then loads any stored value, and every assignment to Jackpot writes and saves it at once.
 */
using UnityEngine;

namespace MelriRia
{
	public class MachineData : IMachineData
	{
		public const long INITIAL_DEFAULT_JACKPOT = 1000000;
		public static readonly string JACKPOT_ENTRY_TAG = "has_initial_jackpot";
		
		public long Jackpot { get { return _jackpot; } set { _jackpot = value; saveJackpot(); } }
		
		long _jackpot;
		
		string _machineTag;
		
		public MachineData(string machineName)
		{
			_machineTag = machineName;
			_jackpot = INITIAL_DEFAULT_JACKPOT;
			loadJackpot();
		}

		/// <summary>
		/// True once any jackpot value has been stored for this machine.
		/// </summary>
		public bool hasJackpotBeenSet()
		{
			if(PlayerPreferencesWriter.HasKey(uniqueEntryName(JACKPOT_ENTRY_TAG)))
				return true;
			else
				return false;
		}
		
		void saveJackpot()
		{
			PlayerPreferencesWriter.SetLong(uniqueEntryName(JACKPOT_ENTRY_TAG), _jackpot);
			PlayerPreferencesWriter.Save();
		}
		
		/// <summary>
		/// Prefixes the tag so each machine gets its own key, e.g. machine 'slots1' reads and
		/// writes 'slots1:has_initial_jackpot'.
		/// </summary>
		string uniqueEntryName(string _name)
		{
			return _machineTag + ":" + _name;
		}
		
		void loadJackpot()
		{
			if(PlayerPreferencesWriter.HasKey(uniqueEntryName(JACKPOT_ENTRY_TAG)))
				_jackpot = PlayerPreferencesWriter.GetLong(uniqueEntryName(JACKPOT_ENTRY_TAG));
			
			LogManager.sharedManager.Log("Getting Jackpot Data For '" + _machineTag + "' to be: ");
		}
	}
}
