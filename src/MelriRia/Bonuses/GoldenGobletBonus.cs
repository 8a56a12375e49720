/*
 * Runs a goblet-picking bonus. StartBonus generates winning entries that total scoreAmount (at
 * least one, up to maxWinningChoices), sets the turn count to lives plus wins and hides unused
 * skull icons. The go button calls startGame, which builds a random win/loss sequence ending in a
 * loss and starts startGameCycle. Each turn plays the queen and shuffle animations, waits for a
 * goblet click through onGobletPress, then plays the win or loss using the next entry's value. The
 * cycle stops early if shouldEndBonus is set, and endGame closes the window and reports
 * finalWinAmount.
 */
namespace MelriRia.Bonuses
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;

	public class GoldenGobletBonus : AbstractBonus
	{
		public Action<int> onBonusEnd;
		public int maxWinningChoices;
		public int numberOfLives;
		public tk2dUIItem goButton;
		public TMPro.TextMeshPro scoreTextObject;
		public GameObject instructionScreen;
		public int finalWinAmount;
		public bool shouldEndBonus;
		public AudioClip backgroundMusic;
		public AudioClip cupClick;

		private bool[] turnsArray;
		private int currentTurn;

		private MelriRia.Screen m_Window;
		private GoldenGobletAnimationScript animationHandler;
		private bool canSelect;
		private GameObject selectedGoblet;
		private bool gobletSelected;
		private List<BonusResultEntry> nonLosingChoices;
		private int coinsCounter;

		// Use this for initialization
		void Awake()
		{
			this.shouldEndBonus = false;
			this.canSelect = false;
			this.animationHandler = this.GetComponent<GoldenGobletAnimationScript>();

			this.goButton.OnClick += this.startGame;
		}

		void Start()
		{
			this.m_Window = this.GetComponent<MelriRia.Screen>();
		}

		public override void StartBonus(int scoreAmount, Action<int> onBonusEnd)
		{
			SoundManager.sharedManager().crossInBackgroundMusic(backgroundMusic);

			this.finalWinAmount = scoreAmount;
			Debug.Log("GoldenGoblet Bonus started with score amount = " + this.finalWinAmount);
			this.onBonusEnd = onBonusEnd;

			var bonusGenerator = (LimitedLengthBonusResultsGenerator)BonusResultsGeneratorFactory.GetResultsGenerator(BonusResultsGeneratorFactory.BonusResultsGeneratorType.LimitedLength);
			bonusGenerator.isMinLengthStripRequest = true;
			bonusGenerator.MinimumLengthStrip = 1;
			this.nonLosingChoices = bonusGenerator.GenerateBonusResults(scoreAmount, this.maxWinningChoices, LOWEST_BONUS_DENOMINATOR);

			// Total turns. For example, 3 lives and 4 winning entries give 7 turns.
			this.currentTurn = this.numberOfLives + this.nonLosingChoices.Count;

			// With 1 life, skulls 2 and 1 are hidden and only skull 0 stays visible.
			// skullLivesArray needs at least three entries.
			if (this.numberOfLives < 3)
			{
				this.animationHandler.skullLivesArray[2].SetActive(false);
			}
			if (this.numberOfLives < 2)
			{
				this.animationHandler.skullLivesArray[1].SetActive(false);
			}
		}

		public void startGame()
		{
			this.instructionScreen.SetActive(false);

			// Relies on StartBonus having set currentTurn and nonLosingChoices before the go
			// button is pressed.
			this.turnsArray = new bool[this.currentTurn];
			this.turnsArray[this.turnsArray.Length - 1] = false; // last turn has to be a losing one
			int winsCounter = this.nonLosingChoices.Count;
			// Wins plus the remaining losses equal currentTurn - 1, so the loop fills every slot
			// before the fixed losing last turn.
			int lossesCounter = this.numberOfLives - 1; // substruct one since the last move needs to be a loss

			for (int i = 0; i < this.currentTurn - 1; i++)
			{
				if (lossesCounter == 0 && winsCounter == 0)
				{
					break;
				}
				bool winningTurn = true;
				if (lossesCounter > 0 && winsCounter > 0)
				{
					// Random.Range with int bounds returns 0 or 1, so while both kinds remain each
					// turn is a 50/50 loss or win. After one kind runs out, the rest are the other
					// kind.
					if (UnityEngine.Random.Range(0, 2) == 1)
					{
						winningTurn = false;
						lossesCounter--;
					}
					else
					{
						winsCounter--;
					}
				}
				else if (lossesCounter > 0)
				{
					winningTurn = false;
					lossesCounter--;
				}
				else if (winsCounter > 0)
				{
					winningTurn = true;
					winsCounter--;
				}

				this.turnsArray[i] = winningTurn;
			}

			this.StartCoroutine(this.startGameCycle(this.turnsArray));
		}

		IEnumerator startGameCycle(bool[] turnsArray)
		{
			int bonusOuterCounter = 0;
			// On a losing turn amountToWin keeps the previous win's value, or 0 before any win,
			// and is passed on unchanged.
			int amountToWin = 0;
			foreach (bool turn in turnsArray)
			{
				bool shouldWin = turn;

				// The vial and shuffle routines run alongside each other. The turn waits only for
				// showQueenTurn.
				this.StartCoroutine(this.animationHandler.playPoisonVialAnimationRoutine());

				this.StartCoroutine(this.animationHandler.playShuffleGobletsAnimationRoutine());
				yield return this.StartCoroutine(this.animationHandler.showQueenTurn(shouldWin));

				// The flag is cleared before selection opens, so a click from an earlier turn
				// cannot satisfy this turn's wait.
				this.gobletSelected = false;
				this.canSelect = true;
				this.animationHandler.promptPlayerToChoose();
				yield return this.StartCoroutine(this.waitForUserActionRoutine());
				if (shouldWin)
				{
					// bonusOuterCounter advances only on winning turns, so the entries are used in
					// order, one per win.
					amountToWin = (int)this.nonLosingChoices[bonusOuterCounter].EntryValue;
					bonusOuterCounter++;
				}

				yield return this.StartCoroutine(this.animationHandler.startPlayerTurn(shouldWin, this.selectedGoblet, amountToWin));
				yield return this.StartCoroutine(this.animationHandler.resetAnimations());

				// Checked after each full turn. When true, the end routine plays and the remaining
				// turns are skipped.
				if (this.shouldEndBonus)
				{
					yield return this.StartCoroutine(this.animationHandler.runEndGameRoutine());

					SoundManager.sharedManager().fadeOutSecondryBackgroundMusic();
					break;
				}
			}

			// Runs both when every turn has played and when shouldEndBonus stopped the loop early.
			this.endGame();
		}

		IEnumerator waitForUserActionRoutine()
		{
			// Polls once per frame until onGobletPress sets gobletSelected.
			while (this.gobletSelected == false)
			{
				yield return new WaitForEndOfFrame();
			}
		}

		public void endGame()
		{
			this.m_Window.Close();
			this.onBonusEnd(this.finalWinAmount);
		}

		public void onGobletPress(GameObject goblet)
		{
			// canSelect clears itself on the first accepted press, so only one goblet per turn is
			// recorded.
			if (this.canSelect)
			{
				SoundManager.sharedManager().playEffect(cupClick);
				this.gobletSelected = true;
				this.selectedGoblet = goblet;
				this.canSelect = false;
			}
		}
	}
}
