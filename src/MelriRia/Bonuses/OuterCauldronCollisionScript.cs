/*
 * Forwards every 2D collision on this object to the bonus's reactToSideHit.
 */
using UnityEngine;

namespace MelriRia.Bonuses
{
	public class OuterCauldronCollisionScript : MonoBehaviour
	{

		public GameObject bonusObject;

		void OnCollisionEnter2D (Collision2D other){
			bonusObject.GetComponent<CauldronFillingBonus>().reactToSideHit();
		}
	}
}
