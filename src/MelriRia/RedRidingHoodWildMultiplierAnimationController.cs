/*
 * Animates a slot machine's wild multiplier side feature on three reel wild sprites. A spin start
 * runs a loop that moves a scaled white highlight around the three sprites. A spin end stops that
 * loop and steps the highlight to the sprite for the win's shared multiplier, then plays a
 * highlight burst. When the multiplier is above 1, it also turns each listed symbol into a double
 * or triple multiplier object before calling onComplete. Both paths share the three state fields,
 * and the end path waits on flags that the start loop sets and clears.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace MelriRia
{
	public class RedRidingHoodWildMultiplierAnimationController : MonoBehaviour, IWildMultiplierSideExperienceAnimationController 
	{
		[SerializeField]
		private GameObject m_DoubleWildMultiplierPrefab;
		[SerializeField]
		private GameObject m_TripleWildMultiplierPrefab;
		[SerializeField]
		private GameObject m_GlareSpritePrefab;
		[SerializeField]
		private tk2dSprite m_ReelWildSpriteX1;
		[SerializeField]
		private tk2dSprite m_ReelWildSpriteX2;
		[SerializeField]
		private tk2dSprite m_ReelWildSpriteX3;
		[SerializeField]
		private SpritesHolder m_ReelStopHighLigtPrefab;

		[SerializeField]
		private AudioClip m_TransformSound;
		[SerializeField]
		private AudioClip m_ReelStopSound;

		private MachineSettings m_MachineSettings;

		private tk2dSprite[] m_ReelWildSprites;
		/// <summary>
		/// True while the cycling loop should start another iteration; mainAnimation clears it to
		/// end the loop.
		/// </summary>
		private bool m_WildReelAnimationStarted;
		/// <summary>
		/// Index into m_ReelWildSprites of the currently lit sprite; it starts at 0 and carries
		/// over between spins.
		/// </summary>
		private int m_CurrentWildReelIndex;
		/// <summary>
		/// Set before each loop iteration and cleared only after the loop exits, so mainAnimation
		/// can wait out a running iteration.
		/// </summary>
		private bool m_WildReelIterationRunning;

		/// <summary>
		/// Seconds for each scale and color tween in one highlight step.
		/// </summary>
		private static readonly float WildReelAnimationDuration = 0.05f;
		private static readonly int WildReelSpritesCount = 3;

		#region MonoBehaviour
		void Awake()
		{
			// Stored in reverse order, X3 at 0, X2 at 1 and X1 at 2, to match the indexes from
			// WildReelIndexForMultiplier.
			m_ReelWildSprites = new tk2dSprite[WildReelSpritesCount];
			m_ReelWildSprites[0] = m_ReelWildSpriteX3;
			m_ReelWildSprites[1] = m_ReelWildSpriteX2;
			m_ReelWildSprites[2] = m_ReelWildSpriteX1;
		}
		#endregion
		#region IWildMultiplierSideExperienceAnimationController
		public void SetMachineSettings(MachineSettings settings)
		{
			m_MachineSettings = settings;
		}
		public void OnSpinEndEvent(WildMultiplierSideExperienceWin win,Action onComplete)
		{
			StartCoroutine(mainAnimation(win,onComplete));
		}
		public void OnSpinStartEvent()
		{
			StartCoroutine(WildReelAnimation());
		}
		#endregion

		IEnumerator mainAnimation(WildMultiplierSideExperienceWin win,Action onComplete)
		{
			// Clearing the flag lets WildReelAnimation finish its current iteration and exit, and
			// the wait below keeps WildReelAnimationStop from tweening the same sprites at the
			// same time.
			m_WildReelAnimationStarted = false;
			while(m_WildReelIterationRunning)
			{
				yield return new WaitForEndOfFrame();
			}
			// For example, a multiplier of 2 gives index 1, so the highlight steps on until sprite
			// X2 is lit.
			yield return StartCoroutine(WildReelAnimationStop(WildReelIndexForMultiplier(win.sharedMultiplier)));

			// A multiplier of 1 or less skips the symbol transform, but onComplete is still
			// called.
			if(win.sharedMultiplier > 1)
				yield return StartCoroutine(TransformAnimation(win));

			onComplete();
		}

		/// <summary>
		/// 3 maps to 0, 2 maps to 1, and any other value, including 1, 0 and negatives, maps to 2.
		/// </summary>
		private int WildReelIndexForMultiplier(long multiplier)
		{
			switch(multiplier)
			{
				case 3:
				{
					return 0;
				}
				case 2:
				{
					return 1;
				}
				default:
				{
					return 2;
				}
			}
		}
		IEnumerator WildReelAnimation()
		{
			// The guard stops a second OnSpinStartEvent from starting a parallel loop over the
			// same sprites.
			if(!m_WildReelAnimationStarted)
			{
				m_WildReelAnimationStarted = true;
				while(m_WildReelAnimationStarted)
				{
					m_WildReelIterationRunning = true;
					yield return StartCoroutine(WildReelIterationAnimation());
				}
				m_WildReelIterationRunning = false;
			}
			yield return null;
		}
		IEnumerator WildReelIterationAnimation()
		{
			// White marks the lit sprite and gray the others; both configs are reused by both
			// flows below.
			GoTweenConfig configWhite = new GoTweenConfig().addTweenProperty(new ColorTweenProperty(A.j.afs(25846),Color.white,false));
			GoTweenConfig configGray = new GoTweenConfig().addTweenProperty(new ColorTweenProperty(A.j.afs(25846),Color.gray,false));

			configWhite.easeType = GoEaseType.SineInOut;
			configGray.easeType = GoEaseType.SineInOut;


			GoTweenFlow goTweenFlow = new GoTweenFlow();
			
			// Wraps around, so with 3 sprites index 2 is followed by 0.
			int nextReelIndex = (m_CurrentWildReelIndex+1)%WildReelSpritesCount;

			// First flow: the next sprite grows to 1.2 and turns white while the current one
			// shrinks to 1 and turns gray, all starting at time 0.
			GoTween goTweenIn = GoKitTweenExtensions.scaleTo(m_ReelWildSprites[nextReelIndex].transform,WildReelAnimationDuration,1.2f,false);
			goTweenIn.easeType = GoEaseType.SineInOut;
			goTweenFlow.insert(0,goTweenIn)
				.insert(0, new GoTween(m_ReelWildSprites[nextReelIndex],WildReelAnimationDuration,configWhite));

			goTweenIn = GoKitTweenExtensions.scaleTo(m_ReelWildSprites[m_CurrentWildReelIndex].transform,WildReelAnimationDuration,1f,false);
			goTweenIn.easeType = GoEaseType.SineInOut;
			goTweenFlow.insert(0,goTweenIn)
				.insert(0, new GoTween(m_ReelWildSprites[m_CurrentWildReelIndex],WildReelAnimationDuration,configGray));

			goTweenFlow.play();
			yield return StartCoroutine(goTweenFlow.waitForCompletion());
			goTweenFlow.destroy();

			// The step is done, so the highlight index advances by one; for example, 1 becomes 2.
			m_CurrentWildReelIndex = nextReelIndex;

			nextReelIndex = (m_CurrentWildReelIndex+1)%WildReelSpritesCount;

			// Second flow: the new current sprite is set to 1.2 and white, and the sprite after it
			// to 1 and gray.
			goTweenFlow = new GoTweenFlow();

			goTweenIn = GoKitTweenExtensions.scaleTo(m_ReelWildSprites[nextReelIndex].transform,WildReelAnimationDuration,1f,false);
			goTweenIn.easeType = GoEaseType.SineInOut;
			goTweenFlow.insert(0,goTweenIn)
				.insert(0, new GoTween(m_ReelWildSprites[nextReelIndex],WildReelAnimationDuration,configGray));

			goTweenIn = GoKitTweenExtensions.scaleTo(m_ReelWildSprites[m_CurrentWildReelIndex].transform,WildReelAnimationDuration,1.2f,false);
			goTweenIn.easeType = GoEaseType.SineInOut;
			goTweenFlow.insert(0,goTweenIn)
				.insert(0, new GoTween(m_ReelWildSprites[m_CurrentWildReelIndex],WildReelAnimationDuration,configWhite));

			goTweenFlow.play();
			yield return StartCoroutine(goTweenFlow.waitForCompletion());
		}
		IEnumerator WildReelAnimationStop(int target_reel_index)
		{
			// Each iteration advances one index, so going from 0 to target 2 takes two iterations
			// (0→1→2).
			while(m_CurrentWildReelIndex != target_reel_index)
			{
				yield return StartCoroutine(WildReelIterationAnimation());
			}
			// Not awaited, so the stop returns while the highlight still plays.
			StartCoroutine(ReelHighLightAnimation(target_reel_index));
			yield return null;
		}
		IEnumerator ReelHighLightAnimation(int target_reel_index)
		{
			// The prefab must hold at least two sprites and one particle system; it is placed
			// under the target sprite's parent.
			SpritesHolder highLight = GameObject.Instantiate(m_ReelStopHighLigtPrefab);
			highLight.transform.SetParent(m_ReelWildSprites[target_reel_index].transform.parent,false);
			tk2dSprite sprite = highLight.sprites[0];
			tk2dSprite sprite2 = highLight.sprites[1];
			sprite.color = new Color(1f,1f,1f,0f);
			GoTweenFlow goTweenFlow = new GoTweenFlow();
			// The first sprite fades to 0.7 alpha over 0.5 s and back to 0 by 1.0 s, while turning
			// -90 degrees about z, relative to its current rotation.
			goTweenFlow.insert(0,GoKitExtensions.Fade(sprite,0.5f,0.7f));
			goTweenFlow.insert(0.5f,GoKitExtensions.Fade(sprite,0.5f,0f));
			goTweenFlow.insert(0, GoKitTweenExtensions.localRotationTo(sprite.gameObject.transform,1f,new Vector3(0,0,-90),true));
			sprite2.color = new Color(1f,1f,1f,0f);
			// The second sprite flashes after 0.75 s: 0.23 s in, a 0.2 s hold and 0.23 s out,
			// ending near 1.41 s.
			GoTweenChain goTweenChain = new GoTweenChain();
			goTweenChain.appendDelay(0.75f);
			goTweenChain.append(GoKitExtensions.Fade(sprite2,0.23f,1f));
			goTweenChain.appendDelay(0.2f);
			goTweenChain.append(GoKitExtensions.Fade(sprite2,0.23f,0f));

			goTweenFlow.play();
			goTweenChain.play();

			SoundManager.sharedManager().playEffect(m_ReelStopSound);

			yield return StartCoroutine(goTweenChain.waitForCompletion());

			// The object is destroyed only after the chain ends and the first particle system has
			// no live particles.
			while(highLight.particles[0].particleCount > 0)
				yield return new WaitForEndOfFrame();
			GameObject.Destroy(highLight.gameObject);
		}
		IEnumerator TransformAnimation(WildMultiplierSideExperienceWin win)
		{
			// An empty symbol list skips all three passes.
			if(win.getSymbolsSideExperienceData().Count > 0)
			{
				GoTweenFlow goTweenFlow = new GoTweenFlow();
				var et = win.getSymbolsSideExperienceData().GetEnumerator();
				while(et.MoveNext())
				{
					WildMultiplierSideExperienceSymbolData symbolData = et.Current;
					// Pass one shrinks each symbol's x and y to zero with BackOut over 0.5 s, and
					// spawns a glare that fades out and scales to 1.5 over 1 s; the glare flows
					// are started but not awaited.
					GoTween goTweenIn = GoKitTweenExtensions.scaleTo(symbolData.symbol.gameObject.transform, 0.5f, new Vector3(0.0f, 0.0f, 1.0f), false);
					goTweenIn.easeType = GoEaseType.BackOut;
					GameObject glareSprite = GameObject.Instantiate(m_GlareSpritePrefab);
					symbolData.reelObject.addReelObject(glareSprite);
					glareSprite.transform.position = symbolData.symbol.gameObject.transform.position;

					GoTweenFlow goTweenFlowGlare = new GoTweenFlow();
					GoTween glareShowIn = GoKitExtensions.Fade(glareSprite.GetComponent<tk2dSprite>(), 1.0f, 0.0f);
					GoTween glareScateIn = GoKitTweenExtensions.scaleTo(glareSprite.transform, 1.0f, 1.5f, false);
					goTweenFlowGlare.insert(0,glareShowIn)
						.insert(0, glareScateIn);
					goTweenFlowGlare.play();

					goTweenFlow.insert(0.0f, goTweenIn);
				}
				goTweenFlow.play();
				SoundManager.sharedManager().playEffect(m_TransformSound);
				yield return StartCoroutine(goTweenFlow.waitForCompletion());
				goTweenFlow.destroy();
				goTweenFlow = new GoTweenFlow();
				et = win.getSymbolsSideExperienceData().GetEnumerator();
				while(et.MoveNext())
				{
					WildMultiplierSideExperienceSymbolData symbolData = et.Current;
					GameObject wildMultiplierObj;
					// Only an exact 2 picks the double prefab; this method runs only for
					// multipliers above 1, so every other value gets the triple prefab.
					if(win.sharedMultiplier == 2)
					{
						wildMultiplierObj = GameObject.Instantiate(m_DoubleWildMultiplierPrefab);
					}else
					{
						wildMultiplierObj = GameObject.Instantiate(m_TripleWildMultiplierPrefab);
					}
					symbolData.reelObject.addReelObject(wildMultiplierObj);
					wildMultiplierObj.transform.position = symbolData.symbol.gameObject.transform.position;

					// Starts at zero x and y scale so the BackInOut tween grows the object to full
					// size from nothing.
					wildMultiplierObj.transform.localScale = new Vector3(0.0f, 0.0f, 1.0f);
					GoTween goTweenIn = GoKitTweenExtensions.scaleTo(wildMultiplierObj.transform, 0.5f, Vector3.one, false);
					goTweenIn.easeType = GoEaseType.BackInOut;

					goTweenFlow.insert(0.0f, goTweenIn);
				}
				goTweenFlow.play();
				yield return StartCoroutine(goTweenFlow.waitForCompletion());
				// Pass three sets the hidden symbols back to scale 1 after the multiplier objects
				// have appeared.
				et = win.getSymbolsSideExperienceData().GetEnumerator();
				while(et.MoveNext())
				{
					WildMultiplierSideExperienceSymbolData symbolData = et.Current;
					symbolData.symbol.transform.localScale = Vector3.one;
				}
			}
			yield return null;
		}
	}
}
