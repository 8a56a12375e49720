/*
 * Shows a coin rain win by splitting its amount into randomly sized coins. These are handed to a
 * CoinRainScreen loaded from a prefab. Each landed coin's amount goes to the callback registered
 * through SetOnDisplayWinGain. When the screen closes, onWinEnd is called with 0. The remaining
 * displayer hooks are empty or return fixed values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class CoinRainDisplayer : ISideExperienceDisplayer
	{
		/// <summary>
		/// Pairs one coin's amount with its size class, which the screen uses to pick colour, scale
		/// and sound.
		/// </summary>
		public class CoinRainValue
		{
			public long value;
			public CoinRainValueType valueType;

			public CoinRainValue(long value, CoinRainValueType valueType)
			{
				this.value = value;
				this.valueType = valueType;
			}
		}

		/// <summary>
		/// The declared order gives BIG=0, MIDDLE=1, SMALL=2, and CoinRainScreen indexes
		/// coinSoundClips by this integer, so the clip list must follow the same order.
		/// </summary>
		public enum CoinRainValueType
		{
			BIG, MIDDLE, SMALL
		}

		/// <summary>
		/// Set through SetOnDisplayWinGain and called once per landed coin through EarnCoinRainWin.
		/// </summary>
		private Action<long> _coinRainEarnedWin;
		private string _resourceRequestTag;

		public CoinRainDisplayer(string resourceRequestTag)
		{
			_resourceRequestTag = resourceRequestTag;
		}

		public void onBetUpPressed()
		{
		}

		public void onBetDownPressed()
		{
		}

		public void onMaxBetPressed()
		{
		}
		
		private bool _shouldDisableQuickSpin = false;
		public bool shouldDisableQuickSpin 
		{
			get { return _shouldDisableQuickSpin; }
			set { _shouldDisableQuickSpin = value; }
		}

		private bool _shouldDisableStopSpin = false;
		public bool shouldDisableStopSpin 
		{
			get { return _shouldDisableStopSpin; }
			set { _shouldDisableStopSpin = value; }
		}

		private Action<UnityEngine.GameObject, Action<Screen>> _addScreenToScreenLaunchingQueue;
		public Action<UnityEngine.GameObject, Action<Screen>> addScreenToScreenLaunchingQueue
		{
			get
			{
				return _addScreenToScreenLaunchingQueue;
			}
			set
			{
				_addScreenToScreenLaunchingQueue = value;
			}
		}

		public void SetOnFreeSpinsUpdate(Action onFreeSpinsUpdate)
		{
		}

		public void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult)
		{
		}

		public void SetOnDisplayWinGain(Action<long> onWinGain)
		{
			_coinRainEarnedWin = onWinGain;
		}

		private void EarnCoinRainWin(long amount)
		{
			_coinRainEarnedWin?.Invoke(amount);
		}

		public void DisplaySideExperience(IWin win, bool isStopSpinPressed, Action<long> onWinEnd)
		{
			// Expects a side experience win; the cast throws for any other IWin.
			ISideExperienceWin sideExperienceWin = (ISideExperienceWin)win;

			if (sideExperienceWin.getSideWinType() == SIDE_WIN_TYPE.COIN_RAIN_WIN)
			{
				CoinRainWin coinRainWin = (CoinRainWin) sideExperienceWin;

				// Integer division gives three denominations of 1/200, 1/100 and 1/50 of the
				// total; for example, a win of 10000 gives coins of 50, 100 and 200.
				long smallValue = coinRainWin.getWinAmount() / 200;
				long middleValue = coinRainWin.getWinAmount() / 100;
				long bigValue = coinRainWin.getWinAmount() / 50;

				List<CoinRainValue> values = new List<CoinRainValue>() {
					new CoinRainValue(smallValue, CoinRainValueType.SMALL),
					new CoinRainValue(middleValue, CoinRainValueType.MIDDLE),
					new CoinRainValue(bigValue, CoinRainValueType.BIG)
				};

				List<CoinRainValue> tempValues = new List<CoinRainValue>();
				long amount = coinRainWin.getWinAmount();

				// Each pass draws a random denomination and subtracts it if it fits, so the coin
				// values always add up to the full win. For a win of 1000 (denominations 5, 10,
				// 20), a remainder of 15 can take 5 or 10 but not 20, and a remainder of 3 becomes
				// one final SMALL coin of 3.
				while (amount > 0) {
					CoinRainValue result = null;

					// For a win under 50, bigValue is 0, so the whole amount becomes a single
					// SMALL coin.
					if (amount < smallValue || bigValue == 0) {
						result = new CoinRainValue(amount, CoinRainValueType.SMALL);
					} else {
						int index = UnityEngine.Random.Range(0, values.Count);
						result = values[index];

						// For wins under 200 the small denomination is 0; it is skipped and
						// another draw is made.
						if (result.value == 0) {
							continue;
						}
					}

					// A draw larger than the remainder is discarded and the loop draws again.
					if (result.value <= amount)
					{
						amount -= result.value;
						tempValues.Add (result);
					}
				}
				
				// The prefab is loaded under the resource tag given to the constructor.
				GameObject coinRainPrefab = ResourceManager.sharedManager.LoadPrefab("CoinRainSideExperience", _resourceRequestTag);
				GameObject coinRainObject = UnityEngine.Object.Instantiate(coinRainPrefab) as GameObject;
				CoinRainScreen coinRainScreen = coinRainObject.GetComponent<CoinRainScreen>();
				coinRainScreen.onDisplayWin = EarnCoinRainWin;
				// The amount reaches the caller coin by coin through onDisplayWin, and the end
				// callback reports 0.
				coinRainScreen.Display(tempValues, () => {
					onWinEnd(0);
				});
			}
		}

		public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult)
		{
		}

		public void DisplaySideExperienceOnSpinEnd()
		{
		}

		public void DisplayInitialState(ResultSet spinResult)
		{
		}

		/// <summary>
		/// Throws on the cast if the win is not an ISideExperienceWin; returns true only for
		/// COIN_RAIN_WIN.
		/// </summary>
		public bool hasSideExperienceToDisplay(IWin win)
		{
			ISideExperienceWin sideExperienceWin = (ISideExperienceWin)win;

			if (sideExperienceWin.getSideWinType() == SIDE_WIN_TYPE.COIN_RAIN_WIN)
			{
				return true;
			}

			return false;
		}

		public bool shouldPromptProgressLossOnExit()
		{
			return false;
		}

		public void OnMachineExit()
		{
		}
	}
}
