using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The machine GUI's own free-spins counter, for machines without a custom container: the
	/// container object, its sparkles and the label with the number of free spins.
	/// </summary>
	public class FreeSpinsContainer : IFreeSpinsContainer
	{
		private readonly GameObject container;
		private readonly GameObject sparkles;
		private readonly tk2dTextMesh freeSpinsAmount;

		public FreeSpinsContainer(GameObject container, GameObject sparkles, tk2dTextMesh freeSpinsAmount)
		{
			this.container = container;
			this.sparkles = sparkles;
			this.freeSpinsAmount = freeSpinsAmount;
		}

		/// <summary>
		/// This counter never takes the spin button's place.
		/// </summary>
		public bool shouldHideSpinButton
		{
			get { return false; }
		}

		/// <summary>
		/// A retrigger: the counter shows with its sparkles lit, a floating "+N" label
		/// (RetriggerAnimationScreen) rises from it, and the machine's free-spins award sound plays.
		/// </summary>
		public void playAddedFreeSpinsAnimation(int freeSpins, string machineTag)
		{
			container.SetActive(true);
			if (sparkles != null)
			{
				sparkles.SetActive(true);
			}
			RetriggerAnimationScreen.Consturct(freeSpins, container, machineTag);
			SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound("AwardFreeSpins", machineTag));
		}

		/// <summary>
		/// The counter shows while free spins remain, with their number.
		/// </summary>
		public void setFreeSpins(int freeSpins)
		{
			container.SetActive(0 < freeSpins);
			freeSpinsAmount.text = freeSpins.ToString();
		}

		public void setPosition(Vector3 position)
		{
			container.transform.position = position;
		}
	}
}
