/*
 * Drives the on-screen part of a collect-and-transform feature: collectible symbols are shot as
 * items into slots on a side bar, marked symbols are swapped for a wild sprite under an animation
 * prefab, and a fire trail circles bar symbols once enough collectibles are counted. The displayer
 * calls SetMachineSettings first, then init to slide the bar in, which starts the trail loop, then
 * RunAnimation for each win; resetBar slides the bar out and empties it. numberOfCollectiblesShot
 * is the shared state: each shot advances it, the trail loop compares it with the thresholds, and
 * resetBar zeroes it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace MelriRia {
	public class SelectConstReelByItemSideExperienceAnimationController : MonoBehaviour {

		/// <summary>
		/// Sprite names for bar slots: shootItem sets the full one when an item lands, and resetBar
		/// sets the empty one on every slot.
		/// </summary>
		public string collectibleFullName = "collectible_full";
		public string collectibleEmptyName = "collectible_empty";

		/// <summary>
		/// Latest fire trail particle system for each bar symbol index, kept so resetBar can clear
		/// it; a new trail for the same index replaces the older entry.
		/// </summary>
		private Dictionary<int, ParticleSystem> particleSystemToTurnOffAfterCompletion;

		// this gameobjects are used as borders for determining the representation of the bar on the
		// sidebar. one is for the top left, the other one for the bottom right.
		[System.Serializable]
		private class BarSymbolBounds {
			[SerializeField]
			private GameObject _topLeft;
			[SerializeField]
			private GameObject _bottomRight;

			public BarSymbolBounds (GameObject _topLeft, GameObject _topRight) {
				this._topLeft = _topLeft;
				this._bottomRight = _topRight;
			}

			public GameObject TopLeft {
				get {
					return _topLeft;
				}
				set {
					_topLeft = value;
				}
			}

			public GameObject BottomRight {
				get {
					return _bottomRight;
				}
				set {
					_bottomRight = value;
				}
			}
		}

		/// <summary>
		/// Matched by index with itemNamesForAnimations in Awake, so this array needs at least as
		/// many entries as there are names.
		/// </summary>
		public GameObject[] animationPrefabs;
		public string[] itemNamesForAnimations;
		public AudioClip m_diamondSound;
		public AudioClip m_diamondFlightSound;
		public AudioClip m_transitionSound;

		/// <summary>
		/// Bar slots, filled in order; their count caps how many collectibles are shot before
		/// resetBar empties the bar.
		/// </summary>
		public GameObject[] collectiblesOnBar;
		public GameObject collectiblePrefab;

		public GameObject sideBar;
		public GameObject outOfScreenPosition;
		public GameObject inScreenPosition;
		public GameObject fireTrail;

		/// <summary>
		/// One bounds pair per bar symbol, looked up by threshold index in the trail loop, so it
		/// needs an entry for every threshold that can be reached.
		/// </summary>
		[SerializeField]
		private List<BarSymbolBounds> barSymbols;

		private bool finishedSideExperience = false;
		/// <summary>
		/// Two seconds between the collectible pass and the other pass, and also the base for each
		/// shot's flight time of half that.
		/// </summary>
		private float animationTimeBetweenMethods = 2f;

		// we must count how many collectibles have we shot to the bar
		// and change the collectible the corresponding collectible on the bar
		private int numberOfCollectiblesShot = 0;
		/// <summary>
		/// Lets repeated bar apparitions start the trail coroutine only once, until resetBar's
		/// tween completes.
		/// </summary>
		private bool animationStarted = false;

		public GameObject effectOnSymbolPrefab;
		/// <summary>
		/// Wild animation objects placed over symbols; they are destroyed when any one of them
		/// finishes its sprite animation.
		/// </summary>
		private List<GameObject> wildSymbolsIB;
		/// <summary>
		/// Symbols hidden under an animation, shown again by resetAnimations.
		/// </summary>
		private List<Symbol> symbolsDisplaying;
		private Dictionary<int, GameObject> prefabToInstantiate;
		private Dictionary<string, GameObject> prefabsToInstantiateDict;
		private MachineSettings m_machineSettings;
		private SelectConstReelByItemSideExperienceOdds m_odds;
		/// <summary>
		/// Taken from the odds in SetMachineSettings and null until then.
		/// </summary>
		private int[] thresholdsToChangeReelTag;

		/// <summary>
		/// Dictionary.Add throws on a repeated item name, and a names array longer than
		/// animationPrefabs throws an index out of range.
		/// </summary>
		void Awake () {
			particleSystemToTurnOffAfterCompletion = new Dictionary<int, ParticleSystem>();

			tk2dCameraAnchor anchor = GetComponent<tk2dCameraAnchor>();
			anchor.AnchorCamera = Camera.main;
			wildSymbolsIB = new List<GameObject>();
			symbolsDisplaying = new List<Symbol>();
			prefabToInstantiate = new Dictionary<int, GameObject>();
			prefabsToInstantiateDict = new Dictionary<string, GameObject>();
			for (int i = 0; i < itemNamesForAnimations.Length; i++) {
				prefabsToInstantiateDict.Add(itemNamesForAnimations[i], animationPrefabs[i]);
			}
		}

		/// <summary>
		/// Returns at once; the work runs as a coroutine that calls onCompletion when both passes
		/// and their waits are done.
		/// </summary>
		public void RunAnimation(List<SelectConstReelByItemSideExperienceSymbolData> symbolsList, System.Action onCompletion) {
			Coroutine coroutine = StartCoroutine (transformTowildAnimation(symbolsList, onCompletion));
		}

		/// <summary>
		/// Animates collectibles first, shooting each to the next free bar slot, waits, then
		/// animates the rest and waits again. With an empty list neither pass runs, so onCompletion
		/// is called without waiting. Example: a bar of 3 slots and 5 collectibles shoots the first
		/// 3, while all 5 are animated.
		/// </summary>
		IEnumerator transformTowildAnimation(List<SelectConstReelByItemSideExperienceSymbolData> symbolsList, System.Action onCompletion) {
			bool shouldWait = false;
			foreach (SelectConstReelByItemSideExperienceSymbolData symbolData in symbolsList) {
				if (symbolData.isCollectible) {
					// animateSymbol returns true only when its prefab did not appear; the shot for
					// that symbol still happens before the pass ends.
					bool shouldStop = animateSymbol(symbolData);
					// getObjectsTarget indexes collectiblesOnBar by the counter, so this check
					// keeps it in range once the bar is full.
					if (numberOfCollectiblesShot < collectiblesOnBar.Length) {
						collectSymbol(symbolData);
					}
					if (shouldStop) break;
					shouldWait = true;
				}
			}
			if (shouldWait) {
				yield return new WaitForSeconds(animationTimeBetweenMethods);
			}
			shouldWait = false;
			foreach (SelectConstReelByItemSideExperienceSymbolData symbolData in symbolsList) {
				if(!symbolData.isCollectible) {
					bool shouldStop = animateSymbol(symbolData);
					if (shouldStop) break;
					shouldWait = true;
				}
			}
			if (shouldWait) yield return new WaitForSeconds(animationTimeBetweenMethods);

			if (onCompletion != null) onCompletion();
		}

		/// <summary>
		/// Spawns a collectible at the symbol's position, flies it to the next bar slot in half the
		/// between-pass time (1 second with the default 2), and adds a short-lived effect that
		/// follows it.
		/// </summary>
		void collectSymbol(SelectConstReelByItemSideExperienceSymbolData symbolData) {
			GameObject toTarget = getObjectsTarget ();

			// A z of -9.2 keeps the flying item in front; the same z is used at the start and the
			// end of the flight.
			Vector3 targetPosition = toTarget.transform.position + new Vector3 (0, 0, -9.2f);

			Symbol symbol = symbolData.symbol;
			GameObject collectible = Instantiate (collectiblePrefab) as GameObject;
			collectible.transform.parent = symbol.transform.parent;
			collectible.transform.position = new Vector3(symbol.transform.position.x,symbol.transform.position.y, -9.2f);
			float duration = animationTimeBetweenMethods / 2;
			shootItem (collectible, toTarget, targetPosition, duration);
			GameObject symbolEffect = Instantiate (effectOnSymbolPrefab) as GameObject;
			symbolEffect.transform.parent = collectible.transform;
			symbolEffect.transform.position = collectible.transform.position + new Vector3(0,0,-0.5f);
			// Removed after one second, about the flight time with the default interval.
			Destroy(symbolEffect, 1);

			AudioSource hold = SoundManager.sharedManager().playEffectFromClip(m_diamondFlightSound);
		}

		/// <summary>
		/// Returns the next slot and advances the shared counter; it does no bounds check, so
		/// callers compare the counter with collectiblesOnBar.Length first.
		/// </summary>
		public GameObject getObjectsTarget () {
			GameObject target = collectiblesOnBar [numberOfCollectiblesShot];
			numberOfCollectiblesShot++;
			return target;
		}

		/// <summary>
		/// Moves the item to the target while it grows to 1.5 over the first half and shrinks to 0
		/// over the second. The landing handler is attached when the growth ends, halfway through
		/// the flight, so it is in place before the move completes. On landing it marks the slot
		/// full, unparents and stops child particle systems so destroying the item does not remove
		/// them, then destroys the item.
		/// </summary>
		private void shootItem (GameObject itemToShoot, GameObject targetObject, Vector3 targetPosition, float duration, bool isParticleSystem = true) {
			GoTween shootTween = itemToShoot.transform.positionTo (duration, targetPosition, false);

			GoTween scaleDownTween = itemToShoot.transform.scaleTo (duration / 2, 1.5f, false);
			scaleDownTween.setOnCompleteHandler ((AbstractGoTween tween) => {
				GoTween scaleUpTween = itemToShoot.transform.scaleTo (duration / 2, 0, false);
				shootTween.setOnCompleteHandler ((AbstractGoTween tween2) => {
					bool success = targetObject.GetComponent<tk2dSprite> ().SetSprite (collectibleFullName);
					if (isParticleSystem) {
						ParticleSystem[] particleSystems = itemToShoot.GetComponentsInChildren<ParticleSystem>();
						foreach (ParticleSystem particleSystem in particleSystems)
						{
							particleSystem.transform.parent = null;
							particleSystem.Stop();
						}
					}
					Destroy (itemToShoot);

				});
			});
		}
		/// <summary>
		/// Acts only on symbols flagged for the end-of-free-spin animation: the symbol is switched
		/// to the wild sprites and hidden, and the prefab for its item identifier is placed over
		/// it, four units further along z. When that prefab's sprite animation ends, all hidden
		/// symbols are shown again and all wild overlays destroyed. An item identifier with no
		/// entry makes the dictionary lookup throw.
		/// </summary>
		private bool animateSymbol(SelectConstReelByItemSideExperienceSymbolData symbolData) {
			bool shouldStop = false;
			if (symbolData.shouldAnimateEndOfFreeSpin) {
				List<string> wildSpriteNames = m_machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames(OddsData.SYMBOLS.WILD);
				symbolData.symbol.setSymbol(10, wildSpriteNames, m_machineSettings.HEIGHT_CONFIGURATION);
				symbolData.symbol.gameObject.SetActive(false);
				symbolsDisplaying.Add (symbolData.symbol);

				GameObject par = Instantiate (prefabsToInstantiateDict[symbolData.resultSymbolData.itemIdentifier]) as GameObject;

				// Collectibles play the diamond sound and other symbols the transition sound, each
				// blocking the default key for 0.3 seconds.
				if (symbolData.isCollectible) {
					bool diamondHold = SoundManager.sharedManager().playEffectAndBlockForInterval(m_diamondSound, SoundKey.DEFAULT, 0.3f);
				} else {

					SoundManager.sharedManager().playEffectAndBlockForInterval(m_transitionSound, SoundKey.DEFAULT, 0.3f);
				}

				if (par == null) {
					LogManager.sharedManager.LogError("Not instantiated prefab!");
					shouldStop = true;
					return shouldStop;
				}

				par.GetComponent<tk2dSpriteAnimator>().AnimationCompleted += (spriteAnimator, clip) => {
					resetAnimations();
					destroyWildSymbols();
				};

				par.transform.parent = symbolData.symbol.transform.parent;
				par.transform.position = symbolData.symbol.transform.position + new Vector3(0,0,4);
				symbolData.symbol.gameObject.SetActive(false);
				symbolsDisplaying.Add (symbolData.symbol);

				wildSymbolsIB.Add (par);
			}
			return shouldStop;
		}
		// method to cicle the collected symbols moving the fireTrail on the bar

		IEnumerator moveFireTrailAroundSymbols () {
			// Each round draws trails for one second, then waits one more second, so a new round
			// starts every two seconds.
			float animationTime = 1;
			float sleepTime = 1;

			while (true) {
				// resetBar sets this flag, and the loop exits the next time it checks.
				if (finishedSideExperience)
					break;

				// Example: thresholds 3, 6, 9 with 7 collectibles shot give index 1, so trails run
				// around bar symbols 0 and 1; with fewer than 3 shot the index is -1 and no trail
				// is drawn.
				int lastReachedIndex = latestThresholdReachedIndex ();
				for (int i = 0; i <= lastReachedIndex; i++) {
					if (finishedSideExperience)
						break;
					animateSquareFireParticleAroundSymbol (barSymbols [i], animationTime, i);
				}
				yield return new WaitForSeconds (animationTime + sleepTime);
			}
		}

		/// <summary>
		/// Builds a closed path of five points from the two bound objects, clockwise from top-left
		/// back to top-left; every point uses the top-left z minus 5, so the trail sits in front of
		/// the bar.
		/// </summary>
		void animateSquareFireParticleAroundSymbol(BarSymbolBounds barSymbol, float animationTime, int symbolIndex) {
			float topLeftX = barSymbol.TopLeft.transform.position.x;
			float topLeftY = barSymbol.TopLeft.transform.position.y;


			float bottomRightX = barSymbol.BottomRight.transform.position.x;
			float bottomRightY = barSymbol.BottomRight.transform.position.y;

			Vector3 topLeftPos = new Vector3(topLeftX,topLeftY, barSymbol.TopLeft.transform.position.z - 5);
			Vector3 topRightPos = new Vector3(bottomRightX,topLeftY, barSymbol.TopLeft.transform.position.z - 5);

			Vector3 bottomRightPos = new Vector3(bottomRightX,bottomRightY, barSymbol.TopLeft.transform.position.z - 5);
			Vector3 bottomLeftPos = new Vector3(topLeftX,bottomRightY, barSymbol.TopLeft.transform.position.z - 5);
			Vector3[] points = new Vector3[5] {topLeftPos, topRightPos, bottomRightPos, bottomLeftPos, topLeftPos};
			startReelLineAnimation(points, Color.white, animationTime, symbolIndex);
		}

		/// <summary>
		/// Spawns a trail at the first point under the side bar and moves it along the path.
		/// </summary>
		void startReelLineAnimation(Vector3[] points, Color color, float animationDuration, int symbolIndex) {
			GameObject fireTrailInstance = Instantiate(fireTrail, points[0], Quaternion.identity) as GameObject;
			fireTrailInstance.transform.SetParent(sideBar.transform);

			// this is for turning off the fire effect it it has not finished
			if (!particleSystemToTurnOffAfterCompletion.ContainsKey(symbolIndex)) {
				particleSystemToTurnOffAfterCompletion.Add(symbolIndex, fireTrailInstance.GetComponent<AnimatedLineDrawer>().builtInParticleSystem);
			} else {
				particleSystemToTurnOffAfterCompletion[symbolIndex] = fireTrailInstance.GetComponent<AnimatedLineDrawer>().builtInParticleSystem;
			}


			// A time share per segment: a one-second run over the 4 segments of a 5-point path
			// gives 0.25.
			float movementSpeedPerSegment = animationDuration / (points.Length - 1);
			IAnimatedLineDrawer animatedLine = (IAnimatedLineDrawer) fireTrailInstance.GetComponent(typeof(IAnimatedLineDrawer));
			animatedLine.SetMovementPoints(points);
			animatedLine.SetMovementSpeedPerSegment(movementSpeedPerSegment);
			animatedLine.SetColor(color);
			animatedLine.startMoving();
		}

		/// <summary>
		/// Returns the last index whose threshold is at or below the shot count, or -1 when none
		/// is; with ascending thresholds that is the highest threshold reached.
		/// </summary>
		int latestThresholdReachedIndex() {
			int lastTrueIndex = -1;
			for (int i = 0 ; i < thresholdsToChangeReelTag.Length ; i++) {
				int threshold = thresholdsToChangeReelTag[i];
				if (threshold <= numberOfCollectiblesShot) {
					lastTrueIndex = i;
				}
			}
			return lastTrueIndex;
		}

		/// <summary>
		/// Must run before init and RunAnimation, because the trail loop reads the thresholds and
		/// animateSymbol reads the settings.
		/// </summary>
		public void SetMachineSettings (MachineSettings machineSettings)
		{
			m_machineSettings = machineSettings;
			m_odds = new SelectConstReelByItemSideExperienceOdds (m_machineSettings);
			thresholdsToChangeReelTag = m_odds.thresholdsToChangeReelTag;
		}
		public void destroyWildSymbols (){
			foreach (GameObject symbol in wildSymbolsIB) {
				Destroy(symbol);
			}
		}
		/// <summary>
		/// Sets the flag that ends the trail loop and slides the bar out over one second. Only once
		/// that tween completes does it empty every slot, zero the counter and allow the trail loop
		/// to start again.
		/// </summary>
		public void resetBar () {
			// TURN OFF PARTICLE SYSTEM LINE EFFECT
			foreach (KeyValuePair<int,ParticleSystem> entry in particleSystemToTurnOffAfterCompletion) {
				if(entry.Value != null){
					entry.Value.Clear (true);
				}
			}

			finishedSideExperience = true;
			StopCoroutine (moveFireTrailAroundSymbols());
			GoTween resetSideBarPosition = sideBar.transform.positionTo (1, outOfScreenPosition.transform.position, false);
			resetSideBarPosition.setOnCompleteHandler ( (AbstractGoTween tween) => {
				foreach (GameObject collectible in collectiblesOnBar) {
					collectible.GetComponent<tk2dSprite>().SetSprite(collectibleEmptyName);
				}
				numberOfCollectiblesShot = 0;
				animationStarted = false;
			});
		}

		/// <summary>
		/// Clears the end flag and slides the bar in over half a second; the trail loop starts when
		/// that tween completes.
		/// </summary>
		public void init () {
			this.finishedSideExperience = false;
			GoTween moveSideBarIntoScreen = sideBar.transform.positionTo (.5f, inScreenPosition.transform.position, false);
			moveSideBarIntoScreen.setOnCompleteHandler (OnFinishedBarApparition);
		}

		/// <summary>
		/// Shows every symbol that animateSymbol hid, then forgets them.
		/// </summary>
		public void resetAnimations(){
			foreach (Symbol symbol in symbolsDisplaying) {
				symbol.gameObject.SetActive(true);
			}
			symbolsDisplaying.Clear();
		}
		/// <summary>
		/// Completion handler for init's tween; animationStarted is cleared only in resetBar's
		/// completion handler.
		/// </summary>
		private void OnFinishedBarApparition (AbstractGoTween tween) {
			if (!animationStarted) {
				Coroutine coroutine = StartCoroutine (moveFireTrailAroundSymbols());
				animationStarted = true;
			}
		}
	}
}
