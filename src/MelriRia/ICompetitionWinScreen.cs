using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The screen the lobby shows when the player wins a competition (PandaRaceWinScreen): title, text
	/// and reward, with close, collect and collect-and-share actions.
	/// </summary>
	public interface ICompetitionWinScreen
	{
		Vector3 CollectButtonPosition { get; }
		Action OnClose { get; set; }
		Action OnCollect { get; set; }
		Action OnCollectShare { get; set; }

		void Create(string title, string info, string win_amount);
	}
}
