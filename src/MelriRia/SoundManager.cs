using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Plays the game's music and sound effects on audio sources of one "SoundManager" object.
	/// Music volume and effects volume are scaled by their coefficients (the player's settings).
	/// </summary>
	public class SoundManager
	{
		private const string SPIN_SOUND_NAME = "spin";
		private const string LEVEL_UP_SOUND_NAME = "levelUp";
		private const float CROSS_FADE_DURATION = 1f;

		private static SoundManager _sharedManager;

		public float musicValueCoefficient = 1f;
		public float effectsValueCoefficient = 1f;

		private GameObject host;
		private AudioSource backgroundMusic;
		private AudioSource secondaryBackgroundMusic;
		private AudioSource spinSound;
		private AudioClip spinClip;
		private readonly Dictionary<string, float> blockedUntil = new Dictionary<string, float>();
		private readonly Dictionary<AudioSource, Coroutine> fades = new Dictionary<AudioSource, Coroutine>();

		public static SoundManager sharedManager()
		{
			if (_sharedManager == null)
			{
				_sharedManager = new SoundManager();
			}
			return _sharedManager;
		}

		/// <summary>
		/// The sound object, made on first use (and again if the scene lost it).
		/// </summary>
		private SoundRunner runner()
		{
			if (host == null)
			{
				host = new GameObject("SoundManager");
				fades.Clear();
				host.AddComponent<SoundRunner>();
				backgroundMusic = newSource(true);
				secondaryBackgroundMusic = newSource(true);
				spinSound = newSource(true);
			}
			return host.GetComponent<SoundRunner>();
		}

		private AudioSource newSource(bool loop)
		{
			AudioSource source = host.AddComponent<AudioSource>();
			source.loop = loop;
			source.playOnAwake = false;
			return source;
		}

		private void play(AudioSource source, AudioClip clip, float volume)
		{
			source.clip = clip;
			source.volume = volume;
			source.Play();
		}

		/// <summary>
		/// Switches the background music at once.
		/// </summary>
		public void changeBackgroundMusic(AudioClip clip)
		{
			runner();
			stopFade(backgroundMusic);
			stopFade(secondaryBackgroundMusic);
			play(backgroundMusic, clip, musicValueCoefficient);
		}

		/// <summary>
		/// Fades the playing background music out while the new one fades in.
		/// </summary>
		public void crossInBackgroundMusic(AudioClip clip)
		{
			runner();
			if (backgroundMusic.isPlaying && backgroundMusic.clip == clip)
			{
				return;
			}
			AudioSource fading = backgroundMusic;
			backgroundMusic = secondaryBackgroundMusic;
			secondaryBackgroundMusic = fading;
			play(backgroundMusic, clip, 0f);
			startFade(backgroundMusic, musicValueCoefficient, CROSS_FADE_DURATION);
			startFade(secondaryBackgroundMusic, 0f, CROSS_FADE_DURATION);
		}

		public void fadeOutSecondryBackgroundMusic()
		{
			startFade(secondaryBackgroundMusic, 0f, CROSS_FADE_DURATION);
		}

		public void StopSecondryBackgroundMusic()
		{
			runner();
			stopFade(secondaryBackgroundMusic);
			secondaryBackgroundMusic.Stop();
		}

		public void playEffect(AudioClip clip)
		{
			playEffectFromClip(clip);
		}

		public void playEffect(string soundName)
		{
			playEffectFromClip(ResourceManager.sharedManager.LoadSound(soundName, string.Empty));
		}

		/// <summary>
		/// Plays the clip on a source of its own, which is removed when the clip ends.
		/// </summary>
		public AudioSource playEffectFromClip(AudioClip clip)
		{
			runner();
			if (clip == null)
			{
				return null;
			}
			AudioSource source = newSource(false);
			play(source, clip, effectsValueCoefficient);
			Object.Destroy(source, clip.length);
			return source;
		}

		public void playEffectAndDestroy(AudioClip clip)
		{
			playEffectFromClip(clip);
		}

		/// <summary>
		/// Plays the clip unless the same key played within the interval; returns whether it played.
		/// </summary>
		public bool playEffectAndBlockForInterval(AudioClip clip, string key, float interval)
		{
			float until;
			if (blockedUntil.TryGetValue(key, out until) && Time.time < until)
			{
				return false;
			}
			blockedUntil[key] = Time.time + interval;
			playEffectFromClip(clip);
			return true;
		}

		/// <summary>
		/// The same, keyed by the clip, repeating it the given number of extra times.
		/// </summary>
		public bool playEffectAndBlockForInterval(AudioClip clip, int loops, float interval)
		{
			if (clip == null || !playEffectAndBlockForInterval(clip, clip.name, interval))
			{
				return false;
			}
			for (int i = 0; i < loops; i++)
			{
				runner().StartCoroutine(playLater(clip, clip.length * (i + 1)));
			}
			return true;
		}

		public AudioSource PlayEffectLooped(AudioClip clip)
		{
			runner();
			AudioSource source = newSource(true);
			play(source, clip, effectsValueCoefficient);
			return source;
		}

		public void StopEffectLooped(AudioSource source)
		{
			if (source != null)
			{
				source.Stop();
				Object.Destroy(source);
			}
		}

		/// <summary>
		/// Fades the source's volume to the target over the duration.
		/// </summary>
		public void FadeSource(AudioSource source, float duration, int targetVolume)
		{
			startFade(source, targetVolume, duration);
		}

		public void LoadSpinSound(string requestTag)
		{
			spinClip = ResourceManager.sharedManager.LoadSound(SPIN_SOUND_NAME, requestTag);
		}

		public void playSpinSound()
		{
			runner();
			play(spinSound, spinClip, effectsValueCoefficient);
		}

		public void crossInSpinSound()
		{
			runner();
			play(spinSound, spinClip, 0f);
			startFade(spinSound, effectsValueCoefficient, CROSS_FADE_DURATION);
		}

		public void stopSpinSound()
		{
			runner();
			stopFade(spinSound);
			spinSound.Stop();
		}

		public void stopSpinSound(float fadeDuration)
		{
			startFade(spinSound, 0f, fadeDuration);
		}

		public void playLevelUpSound(string requestTag)
		{
			playEffectFromClip(ResourceManager.sharedManager.LoadSound(LEVEL_UP_SOUND_NAME, requestTag));
		}

		/// <summary>
		/// Fades the source, replacing a fade already running on it; other sources' fades go on.
		/// </summary>
		private void startFade(AudioSource source, float targetVolume, float duration)
		{
			stopFade(source);
			fades[source] = runner().StartCoroutine(fade(source, targetVolume, duration));
		}

		private void stopFade(AudioSource source)
		{
			Coroutine running;
			if (source != null && fades.TryGetValue(source, out running))
			{
				runner().StopCoroutine(running);
				fades.Remove(source);
			}
		}

		private IEnumerator fade(AudioSource source, float targetVolume, float duration)
		{
			float startVolume = source.volume;
			for (float elapsed = 0f; elapsed < duration && source != null; elapsed += Time.deltaTime)
			{
				source.volume = Mathf.Lerp(startVolume, targetVolume, elapsed / duration);
				yield return null;
			}
			if (source == null)
			{
				yield break;
			}
			source.volume = targetVolume;
			if (targetVolume <= 0f)
			{
				source.Stop();
			}
		}

		private IEnumerator playLater(AudioClip clip, float delay)
		{
			yield return new WaitForSeconds(delay);
			playEffectFromClip(clip);
		}

		/// <summary>
		/// Runs the fades on the sound object.
		/// </summary>
		private class SoundRunner : MonoBehaviour
		{
		}
	}
}
