using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The cauldron-filling bonus game; OuterCauldronCollisionScript tells it when something hits
	/// the cauldron's side.
	/// </summary>
	public class CauldronFillingBonus : MonoBehaviour
	{
		public GameObject cauldron;
		public AudioClip sideHitSound;
		public float sideHitShakeDuration = 0.5f;
		public Vector3 sideHitShakeMagnitude = new Vector3(10f, 0f, 0f);

		/// <summary>
		/// A hit on the side rattles the cauldron: a sound and a short shake.
		/// </summary>
		public void reactToSideHit()
		{
			SoundManager.sharedManager().playEffect(sideHitSound);
			cauldron.transform.shake(sideHitShakeDuration, sideHitShakeMagnitude);
		}
	}
}
