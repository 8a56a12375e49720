using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The support form that the video-poker settings open: it is filled in with the player's
	/// details before it is shown.
	/// </summary>
	public class ContactUsScreen : MonoBehaviour
	{
		public string resourceTag;

		public void setSupportFormData(IPlayer player) { throw new NotImplementedException(); }
	}
}
