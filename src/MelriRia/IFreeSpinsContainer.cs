using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The machine GUI's free-spins counter (FreeSpinsContainer or a machine's own container view).
	/// </summary>
	public interface IFreeSpinsContainer
	{
		bool shouldHideSpinButton { get; }

		void playAddedFreeSpinsAnimation(int freeSpins, string machineTag);
		void setFreeSpins(int freeSpins);
		void setPosition(Vector3 position);
	}
}
