/*
 * Plays a full-screen sequence in which a fairy flies to given symbols and turns each one into a
 * wild. RunGenieAnimation chains four coroutines, each started from the previous one's completion
 * callback: darken the screen, fly the fairy in, visit the symbols, then fly out and restore the
 * screen. SetupGenie has to run first, because the symbol stage reads wild sprite names from the
 * machine settings. The run stores the list of all symbols and their original depth, and restores
 * that depth at the end.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace MelriRia
{
	public class FairyAnimationController : MonoBehaviour, IGenieAnimationController
	{
		public GameObject m_FairyGameObject;
		public ParticleSystem m_FairyParticles;
		public SpriteRenderer m_DarkenLayer;

		public AudioClip m_FairyBackgroundSound;
		public AudioClip m_FairyTurnIntoWildSound;

		MachineSettings m_MachineSettings;

		/// <summary>
		/// Read from the first symbol and later written back to every symbol, so all symbols end at
		/// this one depth.
		/// </summary>
		float allSymbolsZPosition;
		List<Symbol> allSymbolList;

		Animator m_FairyAnimator;
		/// <summary>
		/// Camera centre in x and y at the fairy's own depth; the fairy enters from 1000 units
		/// right of it and leaves toward 1000 units left.
		/// </summary>
		Vector3 FairyStartingPosition;

		public void SetupGenie (MachineSettings machineSettings)
		{
			m_MachineSettings = machineSettings;

			m_DarkenLayer.gameObject.SetActive(false);
		}

		public void RunGenieAnimation (List<Symbol> symbolsList, List<Symbol> allSymbolsList, Action onCompletion)
		{
			allSymbolList = allSymbolsList;

			// Throws if allSymbolsList is empty, and has to be read before the fade-in moves the
			// symbols.
			allSymbolsZPosition = allSymbolList [0].sprite.transform.position.z;

			StartCoroutine (FadeInScreenAnimationCoroutine (() => {
				StartCoroutine (GenieAnimationCoroutine (() => {
					Coroutine coroutine = StartCoroutine (ChangeSymbolsAnimationCoroutine (symbolsList, () => {
						Coroutine coroutine2 = StartCoroutine (GenieFadeOutAnimationCoroutine (onCompletion));
					}));
				}));
			}));
		}
			
		#region Coroutines

		IEnumerator FadeInScreenAnimationCoroutine (Action onCompletion)
		{
			// Puts every symbol 0.001 below the darken layer's depth so they sort against the
			// layer while it fades in.
			positionAllSymbolsInZOrder (m_DarkenLayer.transform.position.z - 0.001f);
			m_DarkenLayer.gameObject.SetActive(true);
			// Alpha starts at 0 so the 0.5 second fade to 1 begins fully clear.
			m_DarkenLayer.color = new Color(m_DarkenLayer.color.r, m_DarkenLayer.color.g, m_DarkenLayer.color.b, 0);

			Go.addTween (m_DarkenLayer.Fade (1, 0.5f));

			SoundManager.sharedManager ().crossInBackgroundMusic (m_FairyBackgroundSound);

			// The fixed 2 second wait covers the 0.5 second fade before the fairy appears.
			yield return new WaitForSeconds (2f);

			onCompletion();
		}

		IEnumerator GenieAnimationCoroutine (Action onCompletion)
		{
			m_FairyGameObject.SetActive (true);
			m_FairyGameObject.transform.position = FairyStartingPosition + new Vector3 (1000, 0, 0);
			m_FairyGameObject.transform.positionTo (3.0f, FairyStartingPosition, false);

			// The 5 second wait outlasts the 3 second entry tween.
			yield return new WaitForSeconds(5f);

			onCompletion();
		}

		IEnumerator ChangeSymbolsAnimationCoroutine (List<Symbol> symbolsList, Action onCompletion)
		{
			List<string> wildSymbolSpriteNames = m_MachineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames(OddsData.SYMBOLS.WILD);

			// Empties the caller's list; an empty list goes straight to completion.
			while (symbolsList.Count > 0) {
				Symbol symbol = symbolsList[UnityEngine.Random.Range (0, symbolsList.Count)];
				symbolsList.Remove (symbol);

				GoTweenChain tweenChain = GenieTweenChainToSymbol (symbol, wildSymbolSpriteNames);
				tweenChain.setOnCompleteHandler(t => {
					m_FairyAnimator.SetBool ("feeding", true);
				});
				tweenChain.play();

				// Waits out the chain's duration plus another 0.8 seconds while the feeding
				// animation plays.
				yield return new WaitForSeconds(tweenChain.duration + 0.8f);

				SoundManager.sharedManager ().playEffect (m_FairyTurnIntoWildSound);
				m_FairyParticles.gameObject.SetActive(true);
				// The particles appear at the fairy's x and y, 3 units lower in z.
				m_FairyParticles.transform.position = m_FairyGameObject.transform.position - new Vector3 (0, 0, 3);
				m_FairyParticles.Play();

				// The symbol only becomes identifier 10 here, after the fairy has reached it and
				// the effect has started.
				symbol.setSymbol (10, wildSymbolSpriteNames, m_MachineSettings.HEIGHT_CONFIGURATION);
				m_FairyAnimator.SetBool ("feeding", false);

				yield return new WaitForSeconds(2f);

				m_FairyParticles.Stop();
				m_FairyParticles.gameObject.SetActive(false);
			}

			onCompletion();
		}

		IEnumerator GenieFadeOutAnimationCoroutine (Action onCompletion)
		{
			Go.addTween (m_FairyGameObject.transform.positionTo(1f, FairyStartingPosition, false));
			yield return new WaitForSeconds(3f);

			GoTweenChain chain = new GoTweenChain();
			// In sequence, the fairy moves to 1000 units left of start over 3 seconds, then the
			// darken layer fades to 0 over 0.5 seconds.
			GoTweenChain moveOutTween = chain.append(m_FairyGameObject.transform.positionTo(3.0f, FairyStartingPosition - new Vector3 (1000, 0, 0), false));
			GoTweenChain fadeOut = chain.append (m_DarkenLayer.Fade (0.5f, 0));

			// Depth is restored and the layer and fairy are hidden only after both tweens finish.
			chain.setOnCompleteHandler (t => {
				positionAllSymbolsInZOrder(allSymbolsZPosition);

				m_DarkenLayer.gameObject.SetActive(false);
				m_FairyGameObject.SetActive(false);
			});
			chain.play();

			// The 5 second wait outlasts the 3.5 second chain, so the restore has run before
			// onCompletion.
			yield return new WaitForSeconds(5f);

			SoundManager.sharedManager ().crossInSpinSound ();

			onCompletion();
		}

		#endregion

		#region Helpers

		GoTweenChain GenieTweenChainToSymbol (Symbol symbol, List<string> wildSymbolSpriteNames)
		{
			GoTweenChain tweenChain = new GoTweenChain();

			// Keeps the fairy's own depth so that only x and y follow the symbol.
			Vector3 newPos = new Vector3 (symbol.sprite.gameObject.transform.position.x, symbol.sprite.gameObject.transform.position.y, m_FairyGameObject.transform.position.z);

			GoTween moveToSymbol = m_FairyGameObject.transform.positionTo(1.8f, newPos, false);
			GoTweenChain tweenWild = tweenChain.append(moveToSymbol);

			GoTweenChain wait = tweenChain.appendDelay (0.8f);

			return tweenChain;
		}

		void positionAllSymbolsInZOrder (float zPosition)
		{
			foreach(Symbol symbol in allSymbolList) {
				symbol.sprite.gameObject.transform.position = new Vector3 (symbol.sprite.gameObject.transform.position.x, symbol.sprite.gameObject.transform.position.y, zPosition);
			}
		}

		#endregion



		void Awake ()
		{
			m_FairyParticles.Stop();
			m_FairyParticles.gameObject.SetActive(false);

			// Looked up before the fairy is deactivated, because GetComponentInChildren skips
			// inactive objects by default.
			m_FairyAnimator = m_FairyGameObject.GetComponentInChildren<Animator> ();

			m_FairyGameObject.SetActive(false);

			FairyStartingPosition = new Vector3 (tk2dCamera.Instance.transform.position.x, tk2dCamera.Instance.transform.position.y, m_FairyGameObject.transform.position.z);
		}
	}
}
