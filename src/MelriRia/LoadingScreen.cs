/*
 * Spins a loading sprite for about the timeout, and when the spin ends it raises onTimeout and
 * closes its Screen. The LoadingText setter pushes text to the label, and Start reapplies the
 * stored text so the default also shows.
 */
using UnityEngine;

namespace MelriRia {
	[RequireComponent(typeof(Screen))]
	public class LoadingScreen : MonoBehaviour {

		private Screen m_screenComponent;
		public float timeout = DEFAULT_TIMEOUT;
		public GameObject loadingBarSprite;
		
		public delegate void onTimeoutDelegate();
		public event onTimeoutDelegate onTimeout;

		public static readonly float DEFAULT_TIMEOUT = 60f;
		public static readonly string DEFAULT_LOADING_TEXT = "Loading...";
		public tk2dTextMesh loadingLabel;

		private string loadingText = DEFAULT_LOADING_TEXT;
		public string LoadingText{ 
			get { return loadingText; } 
			set { 
				loadingText = value;
				loadingLabel.text = loadingText;
			}
		}

		void Start() {
			m_screenComponent = GetComponent<Screen>();
			startRotating();
			LoadingText = loadingText;
		}

		void startRotating() {
			float timesOfSpinInSinglePeriod = 1.5f;
			// Each turn lasts 1.5 seconds and the fraction is dropped, so the default 60 gives 40
			// turns, while 10 gives 6 turns, 9 seconds.
			int numberOfIterations = (int)(timeout/timesOfSpinInSinglePeriod);
			GoTweenConfig rotationTweenConfig = new GoTweenConfig();
			RotationTweenProperty rotationProperty = new RotationTweenProperty(new Vector3(0,0,360), true, true);
			rotationTweenConfig.loopType = GoLoopType.RestartFromBeginning;
			rotationTweenConfig.setIterations(numberOfIterations);
			rotationTweenConfig.addTweenProperty(rotationProperty);
			GoTween rotationTween = new GoTween(loadingBarSprite.transform,timesOfSpinInSinglePeriod, rotationTweenConfig,(tween) => onTimeoutReached());
			
			Go.addTween(rotationTween);
		}

		private void onTimeoutReached() {
			onTimeout();
			closeScreen();
		}

		void closeScreen() {
			// Stops the rotation whether the close comes from the timeout or from OnDestroy;
			// without a Screen it only logs a warning.
			Go.killAllTweensWithTarget(loadingBarSprite.transform);
			if (m_screenComponent != null) {
				m_screenComponent.Close();
			} else {
				LogManager.sharedManager.LogWarnning("LoadingScreen.closeScreen : Screen component is null, cannot close nicely");
			}
		}

		void OnDestroy() {
			closeScreen();
			onTimeout = null;
			loadingBarSprite = null;
			loadingLabel = null;
			m_screenComponent = null;
		}
	}
}
