/*
 * Shows challenge progress on screen. The constructor puts a progress-bar prefab under the parent
 * and starts it from the saved progress. DisplaySideExperience unpacks a ChallengeWin and passes
 * its symbols, or else its result data, to the bar. When the bar finishes, a callback either opens
 * a completion screen or reports the win amount to onWinEnd. The bar's UI is turned off at spin
 * start and back on for follow-up spins; most other interface members are empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class ChallengeDisplayer : ISideExperienceDisplayer
	{
		private ChallengeProgressBar _progressBar;

		private ChallengeConstructorData _challengeData;

		private string _machineTag;

		/// <summary>
		/// Starts from the saved completion flag and is overwritten by each displayed win; it
		/// decides whether the completion screen appears.
		/// </summary>
		private bool _challengeCompleted;

		/// <summary>
		/// When set, this runs after the completion screen closes, in place of onWinEnd.
		/// </summary>
		private System.Action _onChallengeComplete;

		private GameObject _parent;

		private Action<GameObject, Action<Screen>> _addToScreenQueue;

		private bool _shouldDisableQuickSpin;

		private bool _shouldDisableStopSpin;

		
		
		public Action<GameObject, Action<Screen>> addScreenToScreenLaunchingQueue
		{
			get
			{
				return this._addToScreenQueue;
			}
			set
			{
				this._addToScreenQueue = value;
			}
		}
		
		public ChallengeDisplayer(ChallengeConstructorData challengeConstructorData, string machineTag, GameObject parent, System.Action onChallengeComplete)
		{
			this._machineTag = machineTag;
			this._parent = parent;
			this._onChallengeComplete = onChallengeComplete;
			// The prefab is loaded by name, copied, and put under the parent; it must carry a
			// ChallengeProgressBar, because the bar is used right after.
			GameObject gameObject = ResourceManager.sharedManager.LoadPrefab("ChallengeProgressBar", "ChallengeBar");
			GameObject progressBarObject = UnityEngine.Object.Instantiate<GameObject>(gameObject);
			progressBarObject.transform.parent = parent.transform;
			this._progressBar = progressBarObject.GetComponent<ChallengeProgressBar>();
			// Progress is loaded the same way ChallengeManager loads it, so the bar starts where
			// the saved state left off.
			ChallengeProgressionData challengeProgressionData = ChallengeManager.loadChallengeProgressionData(challengeConstructorData, machineTag);
			this._challengeCompleted = challengeProgressionData.isChallengeComplete;
			this._challengeData = challengeConstructorData;
			this._progressBar.initateProgress(challengeProgressionData, challengeConstructorData.ChallengeRewardType);
		}

		public void SetOnFreeSpinsUpdate(System.Action onFreeSpinsUpdate)
		{
		}

		public void SetOnDisplayWinGain(System.Action<long> onWinGain)
		{
		}

		public void DisplaySideExperience(IWin win, bool isStopSpinPressed, System.Action<long> onWinEnd)
		{
			// A non-side win only logs an error; a side win of another side type is skipped
			// without a message.
			if (win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE)
			{
				ISideExperienceWin sideExperienceWin = (ISideExperienceWin)win;
				if (sideExperienceWin.getSideWinType() == SIDE_WIN_TYPE.CHALLENGE_WIN)
				{
					ChallengeWin challengeWin = (ChallengeWin)win;
					List<IChallengeSymbolData> symbolsChallengeData = challengeWin.GetSymbolsChallengeData();
					ChallengeResultData challengeResultData = challengeWin.GetChallengeResultData();
					// The flag is read again when the bar's callback runs, not captured here.
					this._challengeCompleted = challengeResultData.IsChallengeComplete;
					List<Symbol> symbols = new List<Symbol>();
					// end of challenge
					System.Action action = delegate
					{
						// Runs when the bar finishes. If complete, the completion screen's close
						// callback runs _onChallengeComplete when set, else onWinEnd with the win
						// amount; if not complete, onWinEnd runs at once.
						if (this._challengeCompleted)
						{
							ChallengeCompleteScreen challengeCompleteScreen = ChallengeCompleteScreen.Create(this._challengeData.ChallengeRewardType, this._challengeData.title, "You finished the challenge!", this._challengeData.ChallengeReward, "ChallengeBar", delegate
							{
								if (this._onChallengeComplete != null)
								{
									this._onChallengeComplete();
								}
								else
								{
									onWinEnd.Invoke(challengeWin.getWinAmount());
								}
							});
							challengeCompleteScreen.transform.parent = this._parent.transform;
						}
						else
						{
							onWinEnd.Invoke(challengeWin.getWinAmount());
						}
					};
					foreach (IChallengeSymbolData current in symbolsChallengeData)
					{
						symbols.Add(current.Symbol);
					}
					// Symbol data takes precedence; the result data drives the bar only when no
					// symbols came with the win.
					if (symbols.Count > 0)
					{
						this._progressBar.AddProgress(symbols, action);
					}
					else if (challengeResultData != null)
					{
						this._progressBar.AddProgress(challengeResultData, action);
					}
				}
			}
			else
			{
				LogManager.sharedManager.LogError("IMPLEMENT NON CHALLENGE SIDE WINS");
			}
		}

		public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult)
		{
			// Turned off for the spin; in this class only a follow-up spin turns it back on.
			this._progressBar.IsUIEnable = false;
		}

		public void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult)
		{
			this._progressBar.IsUIEnable = true;
		}

		public void DisplaySideExperienceOnSpinEnd()
		{
		}

		public void DisplayInitialState(ResultSet spinResult)
		{
			ChallengeOpenScreen.Create(this._challengeData.info, "ChallengeBar").transform.parent = this._parent.transform;
		}

		public bool hasSideExperienceToDisplay(IWin win)
		{
			// Every win passed in must implement ISideExperienceWin, or the cast throws
			// InvalidCastException.
			ISideExperienceWin sideExperienceWin = (ISideExperienceWin)win;
			return sideExperienceWin.getSideWinType() == SIDE_WIN_TYPE.CHALLENGE_WIN || false;
		}

		public bool shouldPromptProgressLossOnExit()
		{
			return false;
		}

		public void OnMachineExit()
		{
		}

		/// <summary>
		/// These flags are only stored; this class neither sets nor reads them itself.
		/// </summary>
		public bool shouldDisableQuickSpin
		{
			get
			{
				return this._shouldDisableQuickSpin;
			}
			set
			{
				this._shouldDisableQuickSpin = value;
			}
		}

		public bool shouldDisableStopSpin
		{
			get
			{
				return this._shouldDisableStopSpin;
			}
			set
			{
				this._shouldDisableStopSpin = value;
			}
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
	}
}
