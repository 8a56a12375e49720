using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class RespinAnimationController : MonoBehaviour
	{
		public string runEndOfExperienceFromStickyExperience(List<GameObject> list, GameObject[][] gameObjectss, Action callback, long amount, List<GameObject> list2) { throw new NotImplementedException(); }
	}
}
