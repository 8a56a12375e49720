/*
 * Exposes four inspector-assigned fire objects, one for each side.
 */
using UnityEngine;

namespace MelriRia
{
	public class DragonReferenceHolder : MonoBehaviour {

		public GameObject bottomFire;
		public GameObject topFire;
		public GameObject leftFire;
		public GameObject rightFire;

	}
}
