using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class SoundManager
	{
		public float effectsValueCoefficient;
		public float musicValueCoefficient;

		public void FadeSource(AudioSource audioSource, float value, int number) { throw new NotImplementedException(); }
		public void LoadSpinSound(string text) { throw new NotImplementedException(); }
		public AudioSource PlayEffectLooped(AudioClip audioClip) { throw new NotImplementedException(); }
		public void StopEffectLooped(AudioSource audioSource) { throw new NotImplementedException(); }
		public void StopSecondryBackgroundMusic() { throw new NotImplementedException(); }
		public void changeBackgroundMusic(AudioClip audioClip) { throw new NotImplementedException(); }
		public void crossInBackgroundMusic(AudioClip audioClip) { throw new NotImplementedException(); }
		public void crossInSpinSound() { throw new NotImplementedException(); }
		public void fadeOutSecondryBackgroundMusic() { throw new NotImplementedException(); }
		public void playEffect(AudioClip audioClip) { throw new NotImplementedException(); }
		public void playEffect(string text) { throw new NotImplementedException(); }
		public bool playEffectAndBlockForInterval(AudioClip audioClip, string text, float value) { throw new NotImplementedException(); }
		public bool playEffectAndBlockForInterval(AudioClip audioClip, int number, float value) { throw new NotImplementedException(); }
		public void playEffectAndDestroy(AudioClip audioClip) { throw new NotImplementedException(); }
		public AudioSource playEffectFromClip(AudioClip audioClip) { throw new NotImplementedException(); }
		public void playLevelUpSound(string text) { throw new NotImplementedException(); }
		public void playSpinSound() { throw new NotImplementedException(); }
		public static SoundManager sharedManager() { throw new NotImplementedException(); }
		public void stopSpinSound() { throw new NotImplementedException(); }
		public void stopSpinSound(float value) { throw new NotImplementedException(); }
	}
}
