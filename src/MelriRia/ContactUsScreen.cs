using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class ContactUsScreen : MonoBehaviour
	{
		public string resourceTag;

		public void setSupportFormData(IPlayer iPlayer) { throw new NotImplementedException(); }
	}
}
