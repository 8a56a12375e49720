using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Base of the bonus games that Machine opens from the bonus screen prefab (DiscusBonus,
	/// GoldenGobletBonus, SkeletonSmashBonus, CutTheRopeBonusController, LuckyRainbowsController).
	/// Machine sets it up through IBonus and starts it with the bonus score.
	/// </summary>
	public abstract class AbstractBonus : MonoBehaviour, IBonus
	{
		/// <summary>
		/// The machine's lowest bonus denomination, which the bonus games pass on when they split
		/// the bonus score into results; 1 until SetBonusDenominator is called.
		/// </summary>
		protected int LOWEST_BONUS_DENOMINATOR = 1;

		protected string resourceRequestTag;

		public bool ShouldShowInstructions { get; set; }

		/// <summary>
		/// The world-space bounds of every renderer on the object and its children; an object
		/// without renderers gives empty bounds at its position.
		/// </summary>
		public virtual Bounds GetGameObjectBounds(GameObject gameObject)
		{
			Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
			if (renderers.Length == 0)
			{
				return new Bounds(gameObject.transform.position, Vector3.zero);
			}
			Bounds bounds = renderers[0].bounds;
			for (int i = 1; i < renderers.Length; i++)
			{
				bounds.Encapsulate(renderers[i].bounds);
			}
			return bounds;
		}

		public abstract void StartBonus(int scoreAmount, Action<int> onBonusEnd);

		public void SetBonusDenominator(int lowestBonusDenomination)
		{
			LOWEST_BONUS_DENOMINATOR = lowestBonusDenomination;
		}

		public void SetResourceRequestTag(string machineTag)
		{
			resourceRequestTag = machineTag;
		}
	}
}
