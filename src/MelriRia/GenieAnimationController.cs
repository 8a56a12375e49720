/*
 * Runs a timed genie sequence over the reels that turns a given set of symbols into wilds.
 * SetupGenie stores the machine settings, anchors the lamp and fire walls to the tk2d screen
 * camera and hides the effects. Awake caches the genie sprite renderer and the fire particle
 * player. RunGenieAnimation chains four coroutines through completion callbacks: darken the screen
 * and show the lamp and smoke, bring the genie out, visit each symbol in random order and swap it
 * to a wild, then wait before calling onCompletion. Symbol depth is moved behind the darken layer
 * during the sequence and restored at the end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace MelriRia {
	public class GenieAnimationController : MonoBehaviour, IGenieAnimationController {
		public GameObject m_lamp;
		public GameObject m_GenieGameObject;
		public GameObject[] m_fireWallsArray;
		public GameObject m_fireWalls;
		public GameObject m_blueSmokeParticle;
		public GameObject m_fireParticle;
		public SpriteRenderer m_darkenLayer;
		public SpriteRenderer m_lampSpriteRenderer;
		public AudioClip m_genieBackgroundSound;
		public AudioClip m_genieTurnIntoWildSound;
		public AudioClip m_symbolOnFireSound;

		/// <summary>
		/// Local position the genie travels to after leaving the lamp, and returns to after the
		/// last symbol has been changed.
		/// </summary>
		private static readonly Vector3 m_GENIE_ANIMATION_POSITION = new Vector3 (0f, 0f, -1f);

		private MachineSettings m_machineSettings;
		private SpriteRenderer m_GenieSpriteRenderer;
		private List<Symbol> m_AllSymbolsList;
		private Vector3 m_symbolTweenPosition;
		/// <summary>
		/// Z depth of the symbols captured at the start of RunGenieAnimation and put back once the
		/// sequence ends.
		/// </summary>
		private float m_reelsZPosition;
		private SeventyOneSquared.PDUnity m_fireParticleAnimation;

		public void RunGenieAnimation(List<Symbol> symbolsList, List<Symbol> allSymbolsList, System.Action onCompletion) {
			m_AllSymbolsList = allSymbolsList;
			// Takes the first symbol's z as the depth for every symbol, so allSymbolsList must not
			// be empty. All symbols are later reset to this one value.
			m_reelsZPosition = this.m_AllSymbolsList [0].sprite.transform.position.z;

			//prepare the animation sequence
			//animate genie popping out of lamp
			var fadeInScreenAnimationCoroutine = StartCoroutine(FadeInScreenAnimationCoroutine(() => {
				//animate genie roaming around the screen and turning each of the symbols in symbolLists into wilds
				StartCoroutine(GenieAnimationCoroutine(() => {
					// The last stage only waits, so onCompletion fires 2 s after the symbols,
					// layers and sound have been restored.
					StartCoroutine(ChangeSymbolsAnimationCoroutine(symbolsList, () => {
						var genieFadeOutAnimationCoroutine = StartCoroutine(GenieFadeOutAnimationCoroutine(onCompletion));
					}));
				}));
			}));
		}
		
		private IEnumerator FadeInScreenAnimationCoroutine(System.Action onCompletion) {
			//move all symbols z position backwards one level since we added an extra fader layer between symbols & background
			positionAllSymbolsInZOrder(this.transform.position.z - 0.001f);		
			// The symbols were just moved 0.001 behind this controller's z so the darken layer can
			// sit between them and the background. The layer starts at alpha 0 and a tween fades
			// it in.
			m_darkenLayer.gameObject.SetActive(true);
			m_darkenLayer.color = new Color(m_darkenLayer.color.r,m_darkenLayer.color.g,m_darkenLayer.color.b, 0f);
			Go.addTween(m_darkenLayer.Fade(1f,0.5f));
			SoundManager.sharedManager().crossInBackgroundMusic(m_genieBackgroundSound);
			
			// The three waits in this coroutine add up to 3.5 s (1 + 1.5 + 1) before
			// GenieAnimationCoroutine starts.
			yield return new WaitForSeconds(1f);
			
			m_lamp.gameObject.SetActive(true);
			m_lampSpriteRenderer.color = new Color(m_lampSpriteRenderer.color.r, m_lampSpriteRenderer.color.g, m_lampSpriteRenderer.color.b, 0f);
			Go.addTween(m_lampSpriteRenderer.Fade(1f,1f));

			yield return new WaitForSeconds(1.5f);

			// The smoke is scaled from zero to full size over 0.3 s as it is shown, so it grows
			// out of the lamp.
			m_blueSmokeParticle.transform.localScale = Vector3.zero;
			GoTween genieAppearTween = m_blueSmokeParticle.transform.scaleTo(0.3f, Vector3.one);
			m_blueSmokeParticle.SetActive(true);
			
			yield return new WaitForSeconds(1f);

			onCompletion();
		}
		
		private IEnumerator GenieAnimationCoroutine(System.Action onCompletion) {

			m_GenieGameObject.SetActive(true);
			// The genie starts at the lamp's world position and at zero scale. Over 3 s it grows
			// to full size and moves to m_GENIE_ANIMATION_POSITION while it fades in.
			m_GenieGameObject.transform.position = 
				this.m_lampSpriteRenderer.gameObject.transform.position;

			m_fireWalls.SetActive(true);
			// The fire walls shrink to half scale here and are scaled back to full size after the
			// last symbol has been changed.
			GoTween fireWallsTween = m_fireWalls.transform.scaleTo(1.5f, Vector3.one / 2f);

			m_GenieGameObject.transform.localScale = Vector3.zero;
			GoTween genieAppearTween = m_GenieGameObject.transform.scaleTo(3f, Vector3.one);
			GoTween genieTween = 
				m_GenieGameObject.transform.localPositionTo(3f, m_GENIE_ANIMATION_POSITION);
			//start foggy transition for genie to appear
			m_GenieSpriteRenderer.color = new Color(m_GenieSpriteRenderer.color.r,m_GenieSpriteRenderer.color.g,m_GenieSpriteRenderer.color.b, 0f);
			Go.addTween(m_GenieSpriteRenderer.Fade(1f,1f));

			// This 3 s wait matches the 3 s appear and move tweens, so the smoke is hidden only
			// after the genie has arrived.
			yield return new WaitForSeconds(3f);
			
			m_blueSmokeParticle.SetActive(false);

			yield return new WaitForSeconds(1f);

			onCompletion();
		}

		private IEnumerator ChangeSymbolsAnimationCoroutine(List<Symbol> symbolsList, System.Action onCompletion){
			Go.addTween(m_lampSpriteRenderer.Fade(2f,0f));

			// The wild sprite names are fetched once and reused for every symbol change.
			var wildSymbolSpriteNames = m_machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames(OddsData.SYMBOLS.WILD);
			// symbolsList is consumed: each visited symbol is removed, so the caller's list is
			// empty afterwards. With a 4.5 s wait per pick, n symbols take 4.5·n seconds, for
			// example 13.5 s for 3.
			while (0 < symbolsList.Count) {

				Symbol currentSymbol = symbolsList[UnityEngine.Random.Range(0, symbolsList.Count)];
				//remove from list so we don't get infinite loop with random select
				symbolsList.Remove(currentSymbol);

				// Each chain runs 1.8 s of travel, a 0.8 s pause and two 0.5 s sweeps, 3.6 s in
				// all. That fits inside the 4.5 s wait, so chains on the genie's transform do not
				// overlap.
				GenieTweenChainToSymbol(currentSymbol, wildSymbolSpriteNames).play();
				
				//delay between symbol changes so not too many symbols change at the same time
				yield return new WaitForSeconds(4.5f);
			}

			m_lamp.SetActive(false);
			// The lamp is hidden, and the genie flies back to its hover position over 2 s, within
			// the 2.5 s wait.
			GoTween genieFlyOutTween = m_GenieGameObject.transform.localPositionTo(2f, m_GENIE_ANIMATION_POSITION);

			yield return new WaitForSeconds(2.5f);

			GoTween fireWallsTween = m_fireWalls.transform.scaleTo(1.5f, Vector3.one);
			
			//fade genie into the distance
			Go.addTween(m_GenieSpriteRenderer.Fade(2f,0f));
			yield return new WaitForSeconds(2f);
			
			// Teardown order: fire walls off, darken layer faded over 0.5 s, genie hidden, and
			// only then are the symbols returned to the reel depth.
			m_fireWalls.SetActive(false);
			Go.addTween(m_darkenLayer.Fade(0.5f,0f));
			yield return new WaitForSeconds(0.5f);
			m_GenieGameObject.SetActive(false);
			positionAllSymbolsInZOrder(m_reelsZPosition);

			// Replaces the genie background music that was crossed in at the start of the
			// sequence.
			SoundManager.sharedManager().crossInSpinSound();
			
			onCompletion();
			yield return null;
		}
		
		private IEnumerator GenieFadeOutAnimationCoroutine(System.Action onCompletion) {
			yield return new WaitForSeconds(2f);
			onCompletion();
		}

		/// <summary>
		/// All inspector references used here must be assigned. The genie and lamp are hidden until
		/// the sequence shows them.
		/// </summary>
		private void Awake() {
			m_GenieGameObject.SetActive(false);
			m_lamp.SetActive(false);
			m_GenieSpriteRenderer = m_GenieGameObject.GetComponent<SpriteRenderer>();
			m_fireParticleAnimation = m_fireParticle.GetComponent<SeventyOneSquared.PDUnity>();
		}

		/// <summary>
		/// Call this before RunGenieAnimation, because the symbol-change steps read
		/// m_machineSettings. The anchoring uses tk2dCamera.Instance, which must already exist.
		/// </summary>
		public void SetupGenie(MachineSettings machineSettings) {
			m_machineSettings = machineSettings;
			m_darkenLayer.gameObject.SetActive(false);
			foreach(GameObject fireWalls in m_fireWallsArray){
				fireWalls.GetComponent<tk2dCameraAnchor>().AnchorCamera = tk2dCamera.Instance.ScreenCamera;
			}
			m_lamp.GetComponent<tk2dCameraAnchor>().AnchorCamera = tk2dCamera.Instance.ScreenCamera;
			m_fireWalls.SetActive(false);
			m_blueSmokeParticle.SetActive(false);
			m_fireParticle.SetActive(false);
		}

		/// <summary>
		/// Builds a tween chain but does not play it: fly to the symbol's x and y at the genie's
		/// own z, pause, sweep 30 units left of the symbol, then 30 units right of it.
		/// </summary>
		private GoTweenChain GenieTweenChainToSymbol(Symbol symbol, List<string> wildSymbolSpriteNames) {
			var tweensFlow = new GoTweenChain();
			
			var symbolTweenPosition = 
				new Vector3(symbol.sprite.gameObject.transform.position.x, 
				            symbol.sprite.gameObject.transform.position.y, 
				            m_GenieGameObject.transform.position.z);
			
			GoTween tweenToCell = m_GenieGameObject.transform.positionTo(1.8f, symbolTweenPosition);
			tweensFlow.append(tweenToCell);
			tweensFlow.appendDelay(.8f);
			
			GoTween moveLeftTween = m_GenieGameObject.transform.positionTo(.5f, symbolTweenPosition - new Vector3(30f, 0f, 0f));
			//pause particle on he left side of the symbol and transform icon in the middle of it
			moveLeftTween.setOnCompleteHandler(tag => {
				// Runs when the left sweep ends. The fire particle restarts below the symbol's
				// centre by half its vertical extent (an extent of 40 gives 20 units) and is
				// offset 0.0001 in z. The symbol becomes a wild at this same moment.
				m_fireParticle.SetActive(true);
				m_fireParticleAnimation.reset();
				m_fireParticle.transform.position = symbolTweenPosition - new Vector3(0f, symbol.sprite.GetBounds().extents.y/2f, -0.0001f);
				
				SoundManager.sharedManager().playEffect(m_genieTurnIntoWildSound);
				SoundManager.sharedManager().playEffect(m_symbolOnFireSound);
				symbol.setSymbol(OddsData.SYMBOLS.WILD, wildSymbolSpriteNames, m_machineSettings.HEIGHT_CONFIGURATION);
				
			});
			
			tweensFlow.append(moveLeftTween);
			
			GoTween rightTween = m_GenieGameObject.transform.positionTo(.5f, symbolTweenPosition + new Vector3(30f, 0f, 0f));
			
			tweensFlow.append(rightTween);
			
			return tweensFlow;
		}

		/// <summary>
		/// Changes only z and keeps x and y. m_AllSymbolsList must already have been set by
		/// RunGenieAnimation.
		/// </summary>
		private void positionAllSymbolsInZOrder(float zPosition) {
			foreach(Symbol symbol in this.m_AllSymbolsList){
				symbol.sprite.gameObject.transform.position = 
					new Vector3(symbol.sprite.gameObject.transform.position.x, 
					            symbol.sprite.gameObject.transform.position.y, 
					            zPosition);
			}
		}

	}
}
