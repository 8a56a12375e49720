/*
 * Shows the multiplier-wild overlays at the end of a spin and restores the reels at the start of
 * the next. OnSpinEndEvent chains two coroutines: the first swaps each matching wild symbol for a
 * 2x or 3x overlay and then waits, the second only waits, and then the caller's completion runs.
 * Hidden symbols and spawned overlays are kept in two lists that resetAnimations and
 * destroyWildSymbols share, and OnSpinStartEvent empties both lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class WildMultiplierAnimationController : MonoBehaviour, IWildMultiplierSideExperienceAnimationController
	{
		private List<GameObject> _wildLinesList;
		/// <summary>
		/// Symbols hidden under overlays this spin, which resetAnimations turns back on.
		/// </summary>
		private List<Symbol> _symbolsList;
		private Dictionary<int, GameObject> _wildLinesMapList;
		private AudioSource _wheelSpinSourceAudio;
		private MachineSettings machineSettings;
		
		public AudioClip m_SmallWildAnimationAudioClip;
		public GameObject m_DoubleMultiplierAnimation;
		public GameObject m_TripleMultiplierAnimation;
		public float animationDuration = 1f;
		public float animationStartDelay = 0.03f;
		public float multiplierAnimationDuration = 0.5f;

		/// <summary>
		/// The lists are built in Awake so they exist before any spin event reaches this component.
		/// </summary>
		void Awake()
		{
			_wildLinesList = new List<GameObject>();
			_symbolsList = new List<Symbol>();
			_wildLinesMapList = new Dictionary<int, GameObject>();
		}
		
		public void SetMachineSettings(MachineSettings machineSettings)
		{
			this.machineSettings = machineSettings;
		}
		
		public void OnSpinEndEvent(WildMultiplierSideExperienceWin win, Action onCompletion)
		{
			Debug.Log("WildMultiplierAnimationController.CallWildOverlayAnimation2()3");
			// With no win or no symbol data the completion runs at once; otherwise it runs only
			// after both coroutines finish, about 0.5 + 0.03 + 1 = 1.53 s with the default
			// durations.
			if (win.getWinAmount() > 0 && win.getSymbolsSideExperienceData().Count > 0) 
			{
				StartCoroutine(PlayWildAnimationCoroutine(win.getSymbolsSideExperienceData(), () =>
				{
					StartCoroutine(expandAllWildSymbols(onCompletion));
				}));
			}
			else
			{
				onCompletion();
			}
		}

		public void OnSpinStartEvent()
		{
			// This must run before the Clear calls, because it walks _symbolsList to re-enable
			// hidden symbols; clearing first would leave them hidden.
			resetAnimations();
			_symbolsList.Clear();
			_wildLinesList.Clear();
		}


		IEnumerator PlayWildAnimationCoroutine(List<WildMultiplierSideExperienceSymbolData> symbolsList, Action onCompletion)
		{
			SoundManager.sharedManager().playEffect(m_SmallWildAnimationAudioClip);
			foreach (var symbol in symbolsList)
			{
				if (symbol.origItemIdentifier == "IGTWildMM")
				{
					
					GameObject wildMultiplierAnimation = null;
					
					// A multiplier of 2 picks the double prefab; any other value, 3 or not, uses
					// the triple prefab.
					if (symbol.multiplier == 2)
					{
						wildMultiplierAnimation = Instantiate(m_DoubleMultiplierAnimation);

					}
					else
					{
						wildMultiplierAnimation = Instantiate(m_TripleMultiplierAnimation);
					}
					
					// The overlay takes the symbol's position shifted 4 units on z, and the
					// original symbol is deactivated so only the overlay shows.
					wildMultiplierAnimation.transform.position = symbol.symbol.transform.position +  new Vector3(0f,0f,4f);
					symbol.reelObject.addReelObject(wildMultiplierAnimation);
					symbol.symbol.gameObject.SetActive(false);
					_symbolsList.Add(symbol.symbol);
					_wildLinesList.Add(wildMultiplierAnimation);
				}
			}
			yield return new WaitForSeconds(multiplierAnimationDuration);
			if (onCompletion != null)
			{
				onCompletion();
			}
		}
		
		IEnumerator expandAllWildSymbols(Action onCompletion)
		{
			yield return new WaitForSeconds(animationStartDelay);
			
			yield return new WaitForSeconds(animationDuration);
			if (onCompletion != null)
			{
				onCompletion();
			}

		}
		
		public void destroyWildSymbols()
		{
			foreach (GameObject item in _wildLinesList)
			{
				Destroy(item);
			}
		}
		
		public void resetAnimations()
		{
			foreach (var symbol in _symbolsList)
			{
				symbol.gameObject.SetActive(true);
			}

			if (_wheelSpinSourceAudio != null)
			{
				SoundManager.sharedManager().StopEffectLooped(_wheelSpinSourceAudio);
				_wheelSpinSourceAudio = null;
			}
		}
	}
}
