using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Carries the sound an animated symbol or symbol transition plays.
	/// </summary>
	public class SoundHolder : MonoBehaviour
	{
		public AudioClip sound;
	}
}
