/*
 * Runs the animation and sound for a respin bonus on a reel machine. SetMachineSettings and
 * setReelSystemForFrame must be called first: they supply the background object, the win sound and
 * the reel system that the later coroutines read. runFirstRunOfExperience builds the left column,
 * its spin-count numbers, the popup and a looping phoenix. runRespinsLeftPopup and
 * animateLastRespin update the popup and then remove it. runEndExperienceAnimation and
 * runEndOfExperienceFromStickyExperience each remove the phoenix and pass control back through the
 * caller's callback. Objects made in the start sequence are kept in fields so that later calls can
 * reach them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class FieryPhoenixRespinAnimationController : MonoBehaviour,IRespinAnimator
	{
		const string RESPINS_LEFT_DISPLAY_KEY = "Background";
		/// <summary>
		/// Used twice: as the name of the machine child looked up in SetMachineSettings, and as the
		/// sprite name set on the left reel's symbols when the sticky experience ends.
		/// </summary>
		const string BONUS_BACKGROUND = "item_01";

		public GameObject startingRespinAnimationPrefab;
		public GameObject respinPopUpPrefab;
		public bool shouldChangeStickyToNewSymbol;
		public GameObject symbolToChangeToOnFinish;
		public string nameOfStickyTransitionAnimation;
		public GameObject RespinEndScreenPrefab;
		public AudioClip transitionSoundEffect;
		public AudioClip respinBackgroundMusic;
		public AudioClip phoenixStartSequenceSound;
		public AudioClip numberSequenceSound;
		public AudioClip winSound;

		GameObject winningBackground;
		public GameObject PhoenixObject;

		/// <summary>
		/// Both chains are kept in fields so that removePhoenix can destroy them.
		/// </summary>
		GoTweenChain phoenixTweenChain;
		GoTweenChain phoenixPositionTweenChain;

		GameObject phoenixPrefab;
		GameObject respinPopUPObject;
		FieryPhoenixLeftColumnAnimationScript leftColumnAnimationScript;
		GameObject leftColumnPrefab;
		tk2dSpriteAnimationClip previousStickyTransitionClip;
		MachineSettings machineSettings;
		ReelSystem reelSystemForAnimation;

		/// <summary>
		/// Set by runEndOfExperienceFromStickyExperience and invoked later by
		/// runLastAnimationInnerCoroutine, after the outer coroutine has returned.
		/// </summary>
		public Action onStickyCompletion;

		private long winAmount;
		private bool shouldShowWinAmountAtCompletion;
		private AudioClip _soundClip;
	
		public void SetMachineSettings(MachineSettings machineSettings, GameObject machine)
		{
			// The machine must have a child with this name; otherwise .gameObject is read on null
			// and throws.
			winningBackground = machine.transform.FindChild(BONUS_BACKGROUND).gameObject;
            this.machineSettings = machineSettings;

            _soundClip = ResourceManager.sharedManager.LoadSound("WinUp2", this.machineSettings.MACHINE_TAG);
        }

		/// <summary>
		/// Plays no animation. It only calls the callback, and does so at once, so the other
		/// coroutines use it as their common last step. A null callback is skipped.
		/// </summary>
		public void RunRespinAnimation(List<RespinSideExperienceSymbolData> symbolsList, Action onCompletion)
		{
			if (onCompletion != null) {
				onCompletion ();
			}
		}

		public IEnumerator runFirstRunOfExperience(List<RespinSideExperienceSymbolData> symbolsSideExperienceData, Action onCompletion, int spinsLeft)
		{
			SoundManager.sharedManager().stopSpinSound();
			SoundManager.sharedManager().changeBackgroundMusic(respinBackgroundMusic);
			SoundManager.sharedManager().playSpinSound();

			yield return StartCoroutine(runFirstRespinAnimationFromRunner(spinsLeft));
			RunRespinAnimation(symbolsSideExperienceData, onCompletion);
		}

		public IEnumerator runRespinsLeftPopup(int respins)
		{
			// The popup shows one less than the count passed in; passing 5 displays 4.
			respinPopUPObject.GetComponent<RespinPopup>().numOfSpinsLeft = respins - 1;
			yield return StartCoroutine (respinPopUPObject.GetComponent<RespinPopup>().runSpinsLeftAnimation ());

			SoundManager.sharedManager ().playEffect (_soundClip);
		}

		public IEnumerator animateLastRespin(int spinsLeft)
		{
			yield return StartCoroutine(respinPopUPObject.GetComponent<RespinPopup>().runLastSpinAnimation());
			// The popup is destroyed 2 seconds after its last-spin animation. The field still
			// refers to it afterwards.
			Destroy (respinPopUPObject.gameObject, 2f);
			SoundManager.sharedManager ().playEffect (_soundClip);
		}

		/// <summary>
		/// Splits spinsLeft into three parts. Each part starts at 1, grows by random increments and
		/// stops at 3, and the parts come back in shuffled order. For spinsLeft 5, two increments
		/// land on random parts: hitting the same part twice gives 3,1,1; hitting different parts
		/// gives 2,2,1. The parts sum to spinsLeft only when it is between 3 and 9. Below 3 the
		/// result is 1,1,1.
		/// </summary>
		int[] generateIntArray(int spinsLeft)
		{
			int[] array = new int[3];
			List<int> tempList = new List<int>() { 1, 1, 1 };
			List<int> tempList2 = new List<int>();

			for (int i = 0; i < spinsLeft - 3; i++)
			{
				int randomIndex = UnityEngine.Random.Range(0, tempList.Count);
				tempList[randomIndex] += 1;

				// A part that reaches 3 moves out of tempList, so it can't be picked again. Above
				// 9, all three parts leave tempList, and the next Random.Range(0, 0) index throws
				// on the empty list.
				if (tempList[randomIndex] == 3)
				{
					tempList2.Add(3);
					tempList.RemoveAt(randomIndex);
				}
			}
			foreach (int number in tempList)
			{
				tempList2.Add(number);
			}
			// Draws without replacement, which gives a random permutation of the three parts.
			for (int j = 0; j < 3; j++)
			{
				int randomIndex = UnityEngine.Random.Range(0, tempList2.Count);
				array[j] = tempList2[randomIndex];
				tempList2.RemoveAt(randomIndex);
			}
			return array;
		}

		IEnumerator shineRoutine()
		{
			yield return new WaitForSeconds(0.5F);
			phoenixPrefab.GetComponentInChildren<PhoenixShineSpriteAnimator>().startShineAnimation();
		}

		IEnumerator runFirstRespinAnimationFromRunner(int spinsLeft)
		{
			leftColumnPrefab = Instantiate(startingRespinAnimationPrefab);
			leftColumnAnimationScript = leftColumnPrefab.GetComponent<FieryPhoenixLeftColumnAnimationScript>();
			// Needs reelSystemForAnimation, so setReelSystemForFrame must run before this.
			leftColumnAnimationScript.setReelSystemForAnimation(reelSystemForAnimation);

			AudioSource soundSource = SoundManager.sharedManager().playEffectFromClip(numberSequenceSound);
			yield return StartCoroutine(leftColumnAnimationScript.runGoldenFrameAnimation());
			yield return StartCoroutine(leftColumnAnimationScript.startNumbersAnimation(generateIntArray(spinsLeft)));

			AudioSource secondSource = SoundManager.sharedManager().playEffectFromClip(phoenixStartSequenceSound);
			// The popup runs its first-spin animation before the column's number sequence is
			// ended.
			yield return StartCoroutine(runWonRespinPopup(spinsLeft));

			yield return StartCoroutine(leftColumnAnimationScript.endNumberSequenceAnimation());
			GoTween shakeTween = winningBackground.transform.shake(2f, new Vector3 (10, 10, 0), GoShakeType.Position);
			shakeTween.play();
			yield return new WaitForSeconds(1);
			// Fades the sprites of every symbol on the first reel.
			List<Symbol> symbolList = reelSystemForAnimation.reelsList[0].symbolList;
			for(int i = 0; i < symbolList.Count; i++)
			{
				tk2dSprite sprite = symbolList[i].GetComponentInChildren<tk2dSprite>();
				Go.addTween(sprite.Fade(1, 0));
			}
			phoenixPrefab = Instantiate(PhoenixObject);
			// In GoKit, iterations = -1 loops forever. Both chains share this config, so the
			// phoenix keeps pulsing until removePhoenix destroys them.
			GoTweenCollectionConfig config = new GoTweenCollectionConfig() { iterations = -1 };
			phoenixTweenChain = new GoTweenChain(config);
			// Absolute scale between 0.95 and 1, five seconds each way.
			GoTween scaleUp = phoenixPrefab.transform.scaleTo(5f, new Vector3(.95f, .95f, 1), false);
			GoTween scaleDown = phoenixPrefab.transform.scaleTo(5f, new Vector3(1, 1, 1), false);
			phoenixTweenChain.append(scaleUp).append(scaleDown);
			phoenixPositionTweenChain = new GoTweenChain(config);
			// These moves are relative: down 15, then up 15. Each loop returns the phoenix to
			// where it started.
			GoTween descend = phoenixPrefab.transform.positionTo(5f, new Vector3(0, -15, 0), true);
			GoTween ascend = phoenixPrefab.transform.positionTo(5f, new Vector3(0, 15, 0), true);
			phoenixPositionTweenChain.append(descend).append(ascend);
			phoenixPositionTweenChain.play();
			phoenixTweenChain.play();
			yield return new WaitForSeconds(1.5f);

			// Not awaited, so the coroutine finishes before the shine begins.
			StartCoroutine(shineRoutine());
		}

		IEnumerator runWonRespinPopup(int respins)
		{
			Reel spinnerReel = reelSystemForAnimation.reelsList[2];
			// The index comes from reel 0's symbol count but is used on reel 2, so reel 2 needs at
			// least as many symbols.
			int index = reelSystemForAnimation.reelsList[0].symbolList.Count - 1;

			respinPopUPObject = Instantiate(respinPopUpPrefab);
			respinPopUPObject.transform.position = spinnerReel.symbolList[index].gameObject.transform.position;
			respinPopUPObject.GetComponent<RespinPopup>().numOfSpinsLeft = respins;
			yield return StartCoroutine(respinPopUPObject.GetComponent<RespinPopup>().runFirstSpinAnimation());
		}

		public IEnumerator runEndExperienceAnimation(List<RespinSideExperienceSymbolData> symbolsSideExperienceData, Action onCompletion)
		{
			// The destroy is delayed by 2 seconds so the column can finish animating while the
			// callback runs. The phoenix leaves with the column.
			Destroy(leftColumnAnimationScript.gameObject, 2.0f);
			removePhoenix();
			RunRespinAnimation(symbolsSideExperienceData, onCompletion);
			yield return null;
		}

		/// <summary>
		/// The phoenix's trail fades, its particles stop, and it is destroyed 3 seconds later.
		/// </summary>
		void removePhoenix()
		{
			tk2dSprite[] trailSprites = phoenixPrefab.GetComponentsInChildren<tk2dSprite>();
			foreach (tk2dSprite sprite in trailSprites)
			{
				Go.addTween(sprite.Fade(1, 0));
			}
			phoenixPrefab.GetComponentInChildren<ParticleSystem>().Stop();
			phoenixPrefab.GetComponentInChildren<ParticleSystem>().Clear();
			// Removes any remaining tweens on the phoenix transform before the chains are
			// destroyed.
			Go.killAllTweensWithTarget(phoenixPrefab.transform);
			phoenixPositionTweenChain.destroy();
			phoenixTweenChain.destroy();
			Destroy(phoenixPrefab, 3.0f);
		}

		public void setReelSystemForFrame(ReelSystem reelSystem)
		{
			reelSystemForAnimation = reelSystem;
		}

		/// <summary>
		/// Waits 0.2 seconds, then calls back through RunRespinAnimation.
		/// </summary>
		public IEnumerator delayBeforeGivingBackControl(List<RespinSideExperienceSymbolData> symbolsSideExperienceData, Action onCompletion)
		{
			yield return StartCoroutine(delayBeforeReturnControlToUser());
			RunRespinAnimation(symbolsSideExperienceData, onCompletion);
		}

		public IEnumerator delayBeforeReturnControlToUser()
		{
			yield return new WaitForSeconds(0.2f);
		}

		/// <summary>
		/// After one second, puts a new instance in front of each of the first three symbols of
		/// reel 0, 4 units further along z. The new instance is registered with the reel and set as
		/// that symbol's animated symbol. Reel 0 must hold at least three symbols.
		/// </summary>
		IEnumerator PlaceSymbolsOnLeftColumn()
		{
			yield return new WaitForSeconds(1);
			for (int i = 0; i < 3; i++)
			{
				GameObject sticky = Instantiate(symbolToChangeToOnFinish);
				sticky.transform.position = reelSystemForAnimation.reelsList[0].symbolList[i].transform.position + new Vector3(0, 0, 4);
				reelSystemForAnimation.reelsList[0].addReelObject(sticky);
				reelSystemForAnimation.reelsList[0].symbolList[i].setAnimatedSymbol((IAnimatedSymbol)sticky.GetComponent(typeof(IAnimatedSymbol)));
			}
		}

		/// <summary>
		/// Timeline: wait 1 second, replace the stickies, wait 1 second, reset the left column and
		/// remove the phoenix, wait 0.5 seconds, play the win sound, wait 1 second. The callback
		/// fires 2 seconds after that, about 5.5 seconds in all.
		/// </summary>
		public IEnumerator runEndOfExperienceFromStickyExperience
			(List<GameObject> stickySymbols, GameObject[][] symbolsArray, Action onCompletion,
			long winAmount, List<GameObject> additionalStickyPrefabs)
		{
			onStickyCompletion = onCompletion;
			yield return new WaitForSeconds(1);
			// Column 0 is skipped. Every row is bounded by symbolsArray[0].Length, and each
			// non-null cell of the caller's array is overwritten with the new instance.
			for (int i = 1; i < symbolsArray.Length; i++)
			{
				for (int j = 0; j < symbolsArray[0].Length; j++)
				{
					if (symbolsArray[i][j] != null)
					{
						GameObject sticky = Instantiate(symbolToChangeToOnFinish);
						sticky.transform.position = symbolsArray[i][j].transform.position + new Vector3(0, 0, .1f);
						symbolsArray[i][j] = sticky;
						reelSystemForAnimation.reelsList[i].symbolList[j].setAnimatedSymbol((IAnimatedSymbol)symbolsArray[i][j].GetComponent(typeof(IAnimatedSymbol)));
						reelSystemForAnimation.reelsList[i].addReelObject(symbolsArray[i][j]);
					}
				}
			}
			foreach (GameObject prefab in additionalStickyPrefabs)
			{
				prefab.GetComponentInChildren<FieryPhoenixPurpleShineScript>().endAnimation();
				// The extra sticky prefabs are destroyed two seconds after their shine is ended.
				Destroy(prefab, 2f);
			}
			yield return new WaitForSeconds(1);
			List<Symbol> symbolList = reelSystemForAnimation.reelsList[0].symbolList;
			for (int i = 0; i < symbolList.Count; i++)
			{
				tk2dSprite sprite = symbolList[i].GetComponentInChildren<tk2dSprite>();
                sprite.SetSprite(BONUS_BACKGROUND);
                Go.addTween(sprite.Fade(1, 1));
			}
			removePhoenix();
			
			SoundManager.sharedManager().stopSpinSound(2f);

			// Started without waiting; the symbols appear one second later while this coroutine
			// carries on.
			StartCoroutine(PlaceSymbolsOnLeftColumn());

			if (shouldChangeStickyToNewSymbol)
			{
				foreach (GameObject sticky in stickySymbols)
				{
					if (sticky == null)
					{
						continue;
					}
					tk2dSpriteAnimator symbolAnimator = sticky.GetComponent<tk2dSpriteAnimator>();
					// The clip that was playing is saved before the transition animation replaces
					// it. Null entries are skipped.
					previousStickyTransitionClip = symbolAnimator.CurrentClip;
					symbolAnimator.Play(nameOfStickyTransitionAnimation);
					bool played = SoundManager.sharedManager().playEffectAndBlockForInterval(transitionSoundEffect, "dragonMeter1", 1);
				}
			}
			yield return new WaitForSeconds(0.5F);
			AudioSource firstSource = SoundManager.sharedManager().playEffectFromClip(winSound);
			yield return new WaitForSeconds(1f);
			// Cleared again by showWinPopUpIfNeeded.
			this.winAmount = winAmount;
			shouldShowWinAmountAtCompletion = true;
			runLastAnimationCoroutine(additionalStickyPrefabs);

		}
	
		/// <summary>
		/// Starts the final step as its own coroutine, so the calling coroutine ends without
		/// waiting for the callback.
		/// </summary>
		void runLastAnimationCoroutine(List<GameObject> additionalStickyPrefabs)
		{
			StartCoroutine(runLastAnimationInnerCoroutine(additionalStickyPrefabs));
		}

		IEnumerator runLastAnimationInnerCoroutine(List<GameObject> additionalStickyPrefabs)
		{
			
			yield return new WaitForSeconds(2);
			Destroy(leftColumnAnimationScript.gameObject, 2f);
			if (onStickyCompletion != null)
			{
				onStickyCompletion();
			}
		}

		/// <summary>
		/// Calls onCompletion without a null check, so it must be non-null. The stored win state is
		/// cleared afterwards.
		/// </summary>
		public void showWinPopUpIfNeeded(Action onCompletion)
		{
			onCompletion();
			shouldShowWinAmountAtCompletion = false;
			winAmount = 0;
		}
	}
}
