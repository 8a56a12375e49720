/*
 * Forwards a mouse click on this goblet's collider to the bonus handler's onGobletPress, passing
 * the goblet itself.
 */
namespace MelriRia.Bonuses
{
	using UnityEngine;

	public class GoldenGobletsGobletScript : MonoBehaviour
	{
		public SpriteRenderer glowSprite;
		public tk2dSprite darkenedGoblet;

		public GoldenGobletBonus bonusHandlerScript;

		void OnMouseDown()
		{
			this.bonusHandlerScript.onGobletPress(this.gameObject);
		}
	}
}
