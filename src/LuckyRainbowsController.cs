/*
 * Runs a bonus round in which coins fall from rainbows into a pot. StartBonus stores the target
 * amount and the end callback. Start then asks the limited-length generator for result entries
 * built from _selection1Score, so StartBonus must run before Start or the default 500 is used. The
 * first rainbow selection fades out the instructions, enables coin generation on every rainbow and
 * moves to GamePlay. Each collected coin takes the next entry's value, shows it as floating text
 * and adds it to the on-screen total. When the entries run out, a leprechaun appears, and after 4
 * seconds the window closes and the callback receives the StartBonus amount.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using MelriRia;

public class LuckyRainbowsController : AbstractBonus
{

	// Public properties.
	public List<GameObject> _potsPlaceholders;
	public List<GameObject> _rainbows;
	public GameObject _potObject;
	public GameObject _slidingCoinPrefab;
	public GameObject _coinScoreTextPrefab;
	public GameObject _leprechaunPrefab;
	public GameObject _scoreBarObject;
	public GameObject _instructionsObject;
	public AudioClip _backgroundMusic;
	public AudioClip _coinCollected;
    public AudioClip _leprechaunLaugh;
	public GameObject _scoreAmountTextObject;

    /// <summary>
    /// SetSelectedRainbow rejects indices outside 0 to MAX_RAINBOW_COUNT - 1, so _potsPlaceholders
    /// needs at least that many entries for every accepted index to resolve.
    /// </summary>
    const int DEFAULT_RAINBOW_INDEX = 2;
    const int MAX_RAINBOW_COUNT = 4;
    /// <summary>
    /// _state starts at WaitForFirstSelection, the enum's default value. It moves to GamePlay on
    /// the first rainbow selection and to GameOver once GetNextCoinValue runs out of entries.
    /// </summary>
    enum State
    {
        WaitForFirstSelection,
        GamePlay,
        GameOver,
    }


	private int _selectedRainbowIndex = DEFAULT_RAINBOW_INDEX;
	private int _selection1Score = 500;
	/// <summary>
	/// Passed to the generator as the requested result length, while _selection1Score is replaced
	/// by StartBonus.
	/// </summary>
	private int _selection1CoinResults = 20;
	private List<BonusResultEntry> _results;

	PotScript _potScript;
	tk2dTextMesh _tk2DTextMesh;

	private int _coinScore;
	private int _coinsCollected;

	/// <summary>
	/// Counts calls to GetNextCoinValue and is used as the read index into _results. It keeps
	/// counting past the end of the list.
	/// </summary>
	private int _resultsRetrived;
	private Vector3 _floatingCoinsMin;
	private Vector3 _floatingCoinsMax;

	System.Action<int> _onBonusEnd;
	State _state;
	int _scoreAmount;
	/// <summary>
	/// Assigned in Awake, so the most recently awakened controller is the one returned.
	/// </summary>
	private static LuckyRainbowsController _instance;
	// Singelton access.
	public static LuckyRainbowsController Instance()
	{
		return _instance;
	}

	void Awake()
	{
		_instance = this;
	}

	// Use this for initialization
	void Start()
	{
		// Find pot script.
		this._potScript = _potObject.GetComponent<PotScript>();

		this._tk2DTextMesh = this._scoreAmountTextObject.GetComponent<tk2dTextMesh>();
		// Places the pot under the default rainbow before the player has chosen one.
		SetSelectedRainbow(DEFAULT_RAINBOW_INDEX);
		this._potScript.SetFillLevel(0);
		// Register listeners for events.
		foreach (var rainbow in this._rainbows)
		{
			var rainbowScript = rainbow.GetComponent<RainbowScript>();
			rainbowScript.CoinCollected += this.OnCoinCollected;
			rainbowScript.RainbowSelected += this.OnRainbowSelected;
			rainbowScript.CoinGenerated += this.OnCoinGenerated;
		}

        LimitedLengthBonusResultsGenerator resultGenerator = (LimitedLengthBonusResultsGenerator)BonusResultsGeneratorFactory
                .GetResultsGenerator(BonusResultsGeneratorFactory.BonusResultsGeneratorType.LimitedLength);
        
        // These entries decide the value and the number of coins paid before game over. For
        // example, 20 entries allow 20 paid coins, and the 21st coin ends the game.
        this._results = 
            resultGenerator.GenerateBonusResults(_selection1Score, this._selection1CoinResults, LOWEST_BONUS_DENOMINATOR);

		var output = string.Empty;
		foreach( var result in this._results)
		{
			// Only COIN entries are logged. GetNextCoinValue does not check EntryType, so it hands
			// out every entry in order.
			if (result.EntryType == BonusResultEntryType.COIN)
			{
				output += (int)result.EntryValue + " ";
			}
		}
		MelriRia.LogManager.sharedManager.Log(string.Format("Scenario Scores: {0}, Amounts: {1}", this._selection1Score, 
                                                                                                    output));
		
    
		this._floatingCoinsMin = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 1, 0));
		this._floatingCoinsMax = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0, 0));
        SoundManager.sharedManager().crossInBackgroundMusic(this._backgroundMusic);
	}

	// Update is called once per frame
	void Update()
	{
	}

	/// <summary>
	/// Centres the score bar at the bottom of the view and the instructions at the top. Each is
	/// offset by twice its bounds extent, which is its full height, so it sits inside the screen
	/// edge.
	/// </summary>
	void AlignUIElements()
	{
		var max = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 1, 0));
		var min = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0, 0));

		var scoreBarBounds = this.GetGameObjectBounds(this._scoreBarObject);
		var instructionsBounds = this.GetGameObjectBounds(this._instructionsObject);

		this._scoreBarObject.transform.position = new Vector3(min.x, min.y + (scoreBarBounds.extents.y * 2), this._scoreBarObject.transform.position.z);
		this._instructionsObject.transform.position = new Vector3(max.x, max.y - (instructionsBounds.extents.y * 2), this._instructionsObject.transform.position.z);
	}

	void OnRainbowSelected(object sender, System.EventArgs args)
	{
		// The cast requires every RainbowSelected sender to pass RainbowSelectedEventArgs.
		// Selections made in GameOver fall through both branches and are ignored.
		var rainbowSelectedArgs = (RainbowSelectedEventArgs)args;
		var rainbowIndex = rainbowSelectedArgs.RainbowIndex;

		if (this._state == State.WaitForFirstSelection)
		{
			this.SetSelectedRainbow(rainbowIndex);
			// Dissapear instructions.
			this.FadeOutInstructions();
			// Enable coin generation on all rainbows.
			foreach (var rainbow in this._rainbows)
			{
				var rainbowScript = rainbow.GetComponent<RainbowScript>();
				rainbowScript.SetCoinsGeneration(true);
			}
			this._state = State.GamePlay;
        }
		else if (this._state == State.GamePlay)
		{
			this.SetSelectedRainbow(rainbowIndex);
		}
	}

	void OnCoinGenerated(object sender, System.EventArgs args)
	{
	}

	void SetSelectedRainbow(int index)
	{
        // An out-of-range index only logs an error and leaves both the pot position and
        // _selectedRainbowIndex unchanged.
        if( index < 0 || index >= MAX_RAINBOW_COUNT)
        {
            MelriRia.LogManager.sharedManager.LogError(string.Format("Rainbow index is invalid: {0}", index));
            return;
        }
		this._potObject.transform.position = this._potsPlaceholders[index].transform.position;
		this._selectedRainbowIndex = index;
	}

	/// <summary>
	/// Updates the pot fill level.
	/// </summary>
	void UpdatePotFillLevel()
	{
		// Maps the coin count to a pot level: 0 coins gives 0, 1–7 give 1, 8–15 give 2 and 16 or
		// more give 3. For example, 10 coins give level 2.
		int newFillLevel = 0;

		if ((this._coinsCollected >= 1) && (this._coinsCollected <= 7))
		{
			newFillLevel = 1;
		}
		else if ((this._coinsCollected >= 8) && (this._coinsCollected <= 15))
		{
			newFillLevel = 2;
		}
		else if (this._coinsCollected >= 16)
		{
			newFillLevel = 3;
		}

		this._potScript.SetFillLevel(newFillLevel);
    }

	int GetNextCoinValue()
	{
		// -1 acts as the end marker. Once _resultsRetrived reaches _results.Count (for example,
		// index 20 of 20 entries), every further call returns -1.
		var result = -1;
		if (this._resultsRetrived < this._results.Count)
		{
			result = (int)this._results[this._resultsRetrived].EntryValue;
		}

		this._resultsRetrived++;
		
		return result;
	}

	void GameOver()
	{
        this._state = State.GameOver;

		// Hide the coin generator on the selected rainbow.
		var coinScovenger = this._rainbows[this._selectedRainbowIndex];
		var coinScovengerScript = coinScovenger.GetComponent<RainbowScript>();
		coinScovengerScript.SetCoinsGeneration(false);

		StartCoroutine( this.GameOverCoroutine() );
 
    }

	private IEnumerator GameOverCoroutine()
	{
		// Show winnings for a couple of seconds.
		
		SoundManager.sharedManager().playEffect(this._leprechaunLaugh);
		// The leprechaun is placed 15 units right of the pot, 170 units above it and 0.5 lower in
		// z.
		var leprechaunGO = (GameObject)GameObject.Instantiate(this._leprechaunPrefab);
		leprechaunGO.transform.parent = this.transform;
		var leprechaunLocation = this._potObject.transform.position;
		leprechaunLocation.x += 15;
		leprechaunLocation.y += 170;
		leprechaunLocation.z -= 0.5f;
		leprechaunGO.transform.position = leprechaunLocation;
		// Wait for winnings to animate.
		yield return new WaitForSeconds(4);

		// Close window.
		var m_Window = this.GetComponent<MelriRia.Screen>();
		// Close takes a completion callback. The end delegate receives _scoreAmount, the amount
		// given to StartBonus, not the _coinScore shown during play.
		m_Window.Close(() =>
			{
				// Play stop spin sound.
				SoundManager.sharedManager().crossInSpinSound();
				// Callthe bonus end delegate.
				this._onBonusEnd(this._scoreAmount);
			}
		);
	}

	/// <summary>
	/// Fades the instructions to transparent in 0.2 seconds. Only after the fade do the score bar
	/// and the pot appear.
	/// </summary>
	void FadeOutInstructions()
	{
		GoTweenConfig config = new GoTweenConfig()
			.setEaseType(GoEaseType.Linear)
			.setDelay(0.0f)
			.addTweenProperty(new ColorTweenProperty(new Color(1, 1, 1, 0), false));
		var instructionsText = this._instructionsObject.GetComponent<tk2dTextMesh>();
		GoTween fadeOutTween = new GoTween(instructionsText, 0.2f, config, (AbstractGoTween tween) =>
		{
			// Show score count.
			this._scoreBarObject.SetActive(true);
			// Show pot.
			this._potScript.SetVisible(true);
		});
		Go.addTween(fadeOutTween);
	}



	void OnCoinCollected(object sender, System.EventArgs args)
	{
		// Once the game is over, further coins are ignored entirely.
		if (this._state == State.GameOver)
			return;
		// Total coins collected.
		this._coinsCollected++;
		// Update pot fill level.
		this.UpdatePotFillLevel();
		// Find out how many coins were collected.
		int score = this.GetNextCoinValue();
		if (score == -1)
		{
			this.GameOver();
			return;
		}

		SoundManager.sharedManager().playEffect(this._coinCollected);
		var scorePos = this._potObject.transform.position;
		scorePos.y += 50;
		// The score text uses a fixed z of -10 instead of the pot's z.
		scorePos.z = -10;

		// Display coin score breifly.
		var scoreTextGO = (GameObject)Instantiate(this._coinScoreTextPrefab, scorePos, Quaternion.identity);
		var coinScoreText = scoreTextGO.GetComponent<CoinScoreTextScript>();
		// Parenting the text to the controller keeps it under the bonus object until its own tween
		// destroys it.
		scoreTextGO.transform.parent = this.gameObject.transform;
		coinScoreText.SetScore(score);
		// Update UI.
		this._coinScore += score;
		this._tk2DTextMesh.text = this._coinScore.ToString();
	}

	/// <summary>
	/// Only stores values. The result list is built later in Start from _selection1Score.
	/// </summary>
	public override void StartBonus(int scoreAmount, Action<int> onBonusEnd)
	{
		this._scoreAmount = scoreAmount;
		this._selection1Score = scoreAmount;
		this._onBonusEnd = onBonusEnd;
	}
}
