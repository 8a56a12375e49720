/*
 * Animates a challenge progress bar as symbols are collected. initateProgress seeds the target and
 * the collected count from saved progression data. Each AddProgress call raises a pending total
 * and starts a growth tween that drives the Progress and SymbolsCollected properties by name,
 * which move the bar, its trailing particle and the "collected/target" text. Only one growth tween
 * runs at a time: later calls raise the pending total, and the completion handler starts another
 * run while the displayed count lags behind it. The symbol overload also flies a particle from
 * each symbol to the reward icon.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MelriRia{
	public class ChallengeProgressBar : MonoBehaviour{
		public float SHOOT_TO_BAR_ANIMATION_DURATION = 1;
		public float BAR_GROWING_ANIMATION_DURATION = 1.5f;

		public bool IsUIEnable{get{return m_isUIEnable;} set{m_isUIEnable = value;}}
		private bool m_isUIEnable = true;

		public GameObject m_ProgressTextObject;
		public GameObject m_ParticleToShootPrefab;		//This is the prefab of the particle system that shoots towards the bar
		public GameObject m_EffectOnSymbolPrefab;
		public tk2dUIItem instructionButton;
		public ParticleSystem m_ProgreesBarPartice;

		public ProgressBar progressBar;
		public tk2dSprite m_RewardTypeIcon;//The icon that represnents the type of the reward

		public float m_progress;

		private ITextComponent m_progressTextMesh;
		private float m_currentBarProgress;
		private int m_symboolsCollected;
		private int m_symboolsTarget;
		private int m_nextSymboolsAccumulatedTarget;
		private bool m_isBarGrowing = false;

		private Vector3 m_ParticleStartPosition;

		public float Progress
		{
			get
			{
				return m_progress;
			}

			set
			{
				// The particle rises by the bar's full height times the progress, measured from
				// where it sat in Awake. For example, a bar 2 units tall at progress 0.25 puts the
				// particle 0.5 above its start. Above 1 the particle is not moved, but the bar
				// still receives the value.
				m_progress = value;
				if(m_progress <= 1)
				{
    				//Move the particle child with growing bar
    				m_ProgreesBarPartice.transform.position = 
                        new Vector3(m_ParticleStartPosition.x, 
                                  m_ParticleStartPosition.y + progressBar.clippedSprite.GetBounds().extents.y * 2 * m_progress,
                                  m_ParticleStartPosition.z);
				}
				progressBar.progress = m_progress;
			}
		}

		public int SymbolsCollected
		{
			get
			{
				return m_symboolsCollected;
			}

			set
			{
				m_symboolsCollected = value;
				// Every assignment rewrites the label, so each step of the int tween updates the
				// text; 7 of 20 reads "7/20".
				m_progressTextMesh.text = String.Format("{0}/{1}",m_symboolsCollected,m_symboolsTarget);
			}
		}

		private void Awake() 
		{
			m_progressTextMesh = (ITextComponent)m_ProgressTextObject.GetComponent(typeof(ITextComponent));
			m_ProgreesBarPartice.Stop();
			// Recorded once as the bottom reference from which Progress offsets the particle.
			m_ParticleStartPosition = m_ProgreesBarPartice.transform.position;
		}

		private void OnClickInstructionButton()
		{
			if(!m_isUIEnable) return;
		}

		public void initateProgress(ChallengeProgressionData challengeProgressionData, eChallengeRewardType challangeRewardType){
			m_symboolsTarget = challengeProgressionData.target;
			m_symboolsCollected = challengeProgressionData.accumulated;

			// The counts are cast to float, so 3 of 10 gives 0.3 instead of the 0 that integer
			// division would give.
			Progress = (float)challengeProgressionData.accumulated / (float)challengeProgressionData.target;
			// Assigning the property rather than the field is what refreshes the label.
			SymbolsCollected = m_symboolsCollected;

			m_RewardTypeIcon.SetSprite(challangeRewardType.ToString());
		}
		
		public void AddProgress(List<Symbol> symbolList, Action onComplete)
		{
			// While a run is in progress, the new total builds on the previous pending total
			// rather than the displayed count, so overlapping calls add up. With 5 shown and a run
			// toward 8 underway, adding 2 symbols sets the pending total to 10.
			m_nextSymboolsAccumulatedTarget = (m_isBarGrowing ? m_nextSymboolsAccumulatedTarget : m_symboolsCollected) + symbolList.Count;
			// The bar's end fraction for the next run; a pending total of 10 against a target of
			// 20 gives 0.5.
			m_currentBarProgress = (float)m_nextSymboolsAccumulatedTarget/(float)m_symboolsTarget;

			collectedSymbolsParticlesAnimation(symbolList);
			tryStartingGrowingAnimtion(()=>{
				onComplete();
			});
		}

		public void AddProgress(ChallengeResultData challengeResultData, Action onComplete)
		{
			// Counts one step per result and plays no particle effects.
			m_nextSymboolsAccumulatedTarget = (m_isBarGrowing ? m_nextSymboolsAccumulatedTarget : m_symboolsCollected) + 1;
			m_currentBarProgress = (float)m_nextSymboolsAccumulatedTarget/(float)m_symboolsTarget;

			tryStartingGrowingAnimtion(()=>{
				onComplete();
            });
		}

		public void tryStartingGrowingAnimtion(Action onComplete){
			// While a growth tween is running, a new call starts no tween of its own, and its completion
			// callback is never invoked, so that caller gets no notification; the bar catches up afterwards.
			if(m_isBarGrowing)
			{
				return;
			}

			m_isBarGrowing = true;
			GoTweenFlow barGrowingAnimation = new GoTweenFlow();

			//Need to have a growing tween flow, in each singe step, on complete increments the number

			GoTweenConfig tweenConfig = new GoTweenConfig();
			m_ProgreesBarPartice.Play();
			// The tween properties address Progress and SymbolsCollected by name and must match
			// those property names. Their end values are captured now, from the pending total set
			// by AddProgress.
			var barGrowthProgress = new FloatTweenProperty("Progress", m_currentBarProgress);
			var numbersCounting = new IntTweenProperty("SymbolsCollected", m_nextSymboolsAccumulatedTarget);
			
			var configTween = tweenConfig.addTweenProperty(barGrowthProgress);
			var configTween2 = tweenConfig.addTweenProperty(numbersCounting);

			// Both properties animate together over half of BAR_GROWING_ANIMATION_DURATION, which
			// is 0.75 seconds with the default value of 1.5.
			GoTween progressBarGrowing = new GoTween(this, BAR_GROWING_ANIMATION_DURATION * 0.5f, tweenConfig, (tween) => { 
				return;
			});

			GoTweenFlow barGrowing = barGrowingAnimation.insert(0, progressBarGrowing);
			// The flag is cleared before the callback runs, so a callback that adds progress can
			// start its own run. If no run was started and the count still trails the pending
			// total because calls arrived mid-run, a catch-up run with no callback follows.
			barGrowingAnimation.setOnCompleteHandler(t => {
				m_isBarGrowing = false;
				if(onComplete != null) { 
					onComplete(); 
				} 
				if(!m_isBarGrowing && m_symboolsCollected != m_nextSymboolsAccumulatedTarget) {
					tryStartingGrowingAnimtion(null);
				}
			});

			barGrowingAnimation.play();
		}
		
		private void collectedSymbolsParticlesAnimation(List<Symbol> symbolsList)
		{
			foreach(Symbol symbol in symbolsList){
				GameObject particleSystemGameObject = (GameObject)Instantiate (m_ParticleToShootPrefab);
				// Each particle is parented to its symbol and travels to the reward icon over
				// SHOOT_TO_BAR_ANIMATION_DURATION.
				shootItem(symbol.transform, particleSystemGameObject, m_RewardTypeIcon.transform.position, SHOOT_TO_BAR_ANIMATION_DURATION, true);

				GameObject symbolSelectEffect = (GameObject)Instantiate (m_EffectOnSymbolPrefab);
				// The effect is parented to the symbol so it follows it, and it is offset by -0.5
				// on z from the symbol's position.
				symbolSelectEffect.transform.position = symbol.transform.position + new Vector3(0, 0, -0.5f);
				symbolSelectEffect.transform.parent = symbol.transform;
			};
		}
		
		private void shootItem(Transform parent, GameObject itemToShoot, Vector3 target, float duration, bool isParticleSystem = true){
			// The item stays hidden until the tween initialises. The init handler then places it 4
			// units along negative z from its parent and shows it, so it never appears at its
			// prefab position.
			itemToShoot.SetActive(false);
			itemToShoot.transform.parent = parent;

			GoTween shootItemTween = itemToShoot.transform.positionTo(duration, target);
			shootItemTween.easeType = GoEaseType.Linear;
			shootItemTween.setOnInitHandler((tween) => {
				Transform ta = (Transform) tween.target;
				ta.position = ta.parent.position + new Vector3(0.0f, 0.0f, (-4.0f));
				ta.gameObject.SetActive(true);
			});

			shootItemTween.setOnCompleteHandler(tween =>{
				Transform t = (Transform)tween.target;
				GameObject gameObjectToDestroy = t.gameObject;

				// Particle systems are detached and stopped rather than destroyed, which lets
				// already emitted particles finish. Only items that are not particle systems are
				// destroyed at once.
				if(isParticleSystem){
					ParticleSystem[] ps = gameObjectToDestroy.GetComponentsInChildren<ParticleSystem>();
					foreach(ParticleSystem ps1 in ps){
						ps1.transform.parent = null;
						ps1.Stop();
					}
				}else{
					DestroyImmediate(gameObjectToDestroy);
				}
			});
			Go.addTween(shootItemTween);

			// The item shrinks to 0.4 scale over the same duration as its flight.
			Go.addTween(itemToShoot.transform.scaleTo(duration, 0.4f));
		}
	}
}
