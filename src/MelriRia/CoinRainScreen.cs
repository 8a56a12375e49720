/*
 * Plays the coin rain on a Screen. It starts the background music, waits 2 s, then spawns one coin
 * per value, spaced evenly over 10 s. It waits 4 s more, closes the screen and calls the end
 * callback once the close finishes, then switches back to the spin sound. Landed coin amounts are
 * relayed to onDisplayWin.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	[RequireComponent(typeof(Screen))]
	public class CoinRainScreen : MonoBehaviour
	{
		/// <summary>
		/// The spawn spacing is totalTime divided by the coin count, so all coins start within 10
		/// s; for example, 40 coins start 0.25 s apart.
		/// </summary>
		private const float totalTime = 10; // seconds
		private Action _onDisplayEnd;
		private Screen _screen;
		public GameObject coinPrefab;
		List<CoinRainDisplayer.CoinRainValue> _results;
		public AudioClip backgroundSound;
		public List<AudioClip> coinSoundClips;
		public List<GameObject> startPositions;
		public List<GameObject> endPositions;
		private float _delay;
		public Action<long> onDisplayWin;
		/// <summary>
		/// Label colour for each size class, passed to CoinRainCoin.SetAmount.
		/// </summary>
		private Dictionary<CoinRainDisplayer.CoinRainValueType, Color> _amountToColor = new Dictionary<CoinRainDisplayer.CoinRainValueType, Color>() {
			{ CoinRainDisplayer.CoinRainValueType.SMALL, new Color(242/255f, 123/255f, 224/255f) },
			{ CoinRainDisplayer.CoinRainValueType.MIDDLE, new Color(225/255f, 236/255f, 79/255f) },
			{ CoinRainDisplayer.CoinRainValueType.BIG, new Color(115/255f, 246/255f, 105/255f) },
        };

		/// <summary>
		/// Sprite scale for each size class, passed to CoinRainCoin.SetSpriteSize.
		/// </summary>
		private Dictionary<CoinRainDisplayer.CoinRainValueType, float> _amountToSizeFactors = new Dictionary<CoinRainDisplayer.CoinRainValueType, float>() {
			{ CoinRainDisplayer.CoinRainValueType.SMALL, 0.6f },
			{ CoinRainDisplayer.CoinRainValueType.MIDDLE, 0.8f},
			{ CoinRainDisplayer.CoinRainValueType.BIG, 1 }
		};
		
		public void Display(List<CoinRainDisplayer.CoinRainValue> results, Action onDisplayEnd)
		{
			_results = results;
			_onDisplayEnd = onDisplayEnd;

			// With an empty list this float division gives infinity, but the loop then never waits
			// on it.
			_delay = totalTime / results.Count;

			StartCoroutine(displayCoroutine());
		}

		IEnumerator displayCoroutine()
		{
			SoundManager.sharedManager().crossInBackgroundMusic(backgroundSound);

			yield return new WaitForSeconds(2);

			while (_results.Count > 0)
			{
				CoinRainDisplayer.CoinRainValue value = _results[0];


				GameObject coin = UnityEngine.Object.Instantiate(coinPrefab) as GameObject;
				CoinRainCoin rainCoin = coin.GetComponent<CoinRainCoin>();
				rainCoin.onDisplayWin = OnDisplayWin;
				Color color = _amountToColor[value.valueType];
				// Indexed by the enum's integer value (BIG 0, MIDDLE 1, SMALL 2), so
				// coinSoundClips needs at least three clips in that order.
				rainCoin.SetAudioClip(coinSoundClips[(int) value.valueType]);
				rainCoin.SetAmount (value.value, color);
				rainCoin.SetSpriteSize(_amountToSizeFactors[value.valueType]);

				// The same index picks both the start and the end point, so each start pairs with
				// one end and endPositions must be at least as long as startPositions.
				int id = UnityEngine.Random.Range (0, startPositions.Count);
				GameObject startPosition = startPositions [id];
				rainCoin.transform.position = startPosition.transform.position;

				GameObject endPosition = endPositions [id];

				rainCoin.MoveTo (endPosition.transform.position);

				// Removes the value from the list given to Display, so the caller's list is
				// emptied as coins spawn.
				_results.RemoveAt (0);

				yield return new WaitForSeconds (_delay);
			}

			// The 4 s wait covers the last coin's 1.5 s fall and its roughly 2 s label before the
			// screen closes.
			yield return new WaitForSeconds (4);

            _screen.Close(() =>
            {
            	_onDisplayEnd();
            });
			SoundManager.sharedManager().crossInSpinSound();
		}

		private void OnDisplayWin(long win)
		{
			// Relays to the handler that CoinRainDisplayer assigns before calling Display.
			onDisplayWin(win);
		}

		// Use this for initialization
		void Start()
		{
			// Start runs before the coroutine's first 2 s wait ends, so _screen is set by the time
			// Close is called.
			_screen = GetComponent<Screen>();
		}
	}
}
