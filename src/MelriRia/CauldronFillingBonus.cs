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
		public void reactToSideHit() { throw new NotImplementedException(); }
	}
}
