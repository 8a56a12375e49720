/*
 * Animates the reels of a slot machine with GoKit tweens on each reel's transform. animateSpin
 * loads the new symbols and starts, for each reel that must move, a chain of a short ease-in drop
 * and a long linear drop. When that drop completes, a stop sequence chosen by machine type brings
 * the reel to rest, plays the stop sound and marks the reel finished. StopReelAnimation can cut a
 * running chain short: it copies the visible symbols further down the strip and tweens the reel
 * onto them. Per-column arrays hold each reel's chains and finished flag, and once every flag is
 * set the looped sound stops, reel positions reset and onAnimationEnd fires.
 */
using System;
using System.Collections.Generic;
using MelriRia;
using UnityEngine;

/// <summary>
/// This class animates the reels with some given spring settings that are held in the Reel class.
/// </summary>
public class SpinAnimator : MonoBehaviour, ISpinAnimator
{

	//Speed of tweening of an item from the top of the area to the center of the area(when the green button is pressed).
	private const float EASE_IN_SPEED = 0.15f;

	//Speed of tweening of an item from the center of the area to the bottom of the area(when the red button is pressed).
	private const float EASE_OUT_SPEED = 0.075f;

	private ReelSystem reelSystem;

	/// <summary>
	/// World position of each reel's first symbol, recorded before any spin moves the reels; a
	/// manual stop measures its remaining travel against it.
	/// </summary>
	private Vector3[] actualTopSymbolPosition;

	/// <summary>
	/// Per reel, the ease-in plus continuous-drop chain; an entry stays null until that reel first
	/// spins, which currentReelCanBeStopped relies on.
	/// </summary>
	private GoTweenChain[] updateSymbolPositionChain;
	/// <summary>
	/// Per reel, the stop sequence built once the continuous drop has finished.
	/// </summary>
	private GoTweenChain[] moveDownSpinToEndOnCallbackChain;
	/// <summary>
	/// One flag per column; the spin counts as finished only when all of them are true.
	/// </summary>
	private bool[] haveReelsStoppedAnimating;

    private AudioSource reelSpinAudio;

	//Time takent for a single symbol length to be covered in continuous movement
	private float valueForOneSymbolContinuousMovement;

	private MachineTableDimensions dimensions;

    /// <summary>
    /// Read when a reel's continuous drop ends; while false, no stop sequence is built for that
    /// reel, so it is not marked finished from there.
    /// </summary>
    public bool gotSpinResults = true;

    private string game_tag;

	private bool hasRealReelSound;

	private MachineType machineType;

	private SPIN_SPEED_SETTINGS animationSpeedType;

	private MachineSettings machineSettings;


	/// <summary>
	/// The result being spun to now; shouldAnimateReel and modifyReelBeforeAnimation compare it
	/// with currentSpinResult.
	/// </summary>
	private ISpinResult nextSpinResult;
    /// <summary>
    /// The result shown before this spin; it is seeded by handleInitialresultSetData and only
    /// replaced after the new spin has started.
    /// </summary>
    private ISpinResult currentSpinResult;

	/// <summary>
	/// Every per-column array is sized from numOfColumns, so reelSystem.reelsList must hold at
	/// least that many reels, each with at least one symbol, or updateActualTopSymbolPosition
	/// throws.
	/// </summary>
	public SpinAnimator(ReelSystem reelSystem, MachineSettings machineSettings)
	{
		game_tag = machineSettings.MACHINE_TAG;
		dimensions = machineSettings.GetMachineTableDimensions();
		hasRealReelSound = machineSettings.HAS_REAL_SPIN_SOUND;
		machineType = machineSettings.MACHINE_TYPE;
		this.machineSettings = machineSettings;
		int numOfColumns = dimensions.numOfColumns;
		actualTopSymbolPosition = new Vector3[numOfColumns];
		updateSymbolPositionChain = new GoTweenChain[numOfColumns];
		moveDownSpinToEndOnCallbackChain = new GoTweenChain[numOfColumns];
		haveReelsStoppedAnimating = new bool[numOfColumns];
		this.reelSystem = reelSystem;
		this.updateActualTopSymbolPosition();
		this.resetFalgsForStopSpin();
		f_isAnimatingSpin = false;
		animationSpeedType = SPIN_SPEED_SETTINGS.DEFAULT;
	}

	private reelAnimationEndDelegate _onReelAnimationEnded;

    //when an animation of particular reel ends, notify other entity
	//Reelindex is passed as a parameter
    public event reelAnimationEndDelegate onReelAnimationEnded {
        add
        {
            this._onReelAnimationEnded += value;
        }

        remove
        {
            this._onReelAnimationEnded -= value;
        }
    }

    private Action<Symbol> _onSymbolStoppedOnReel;

	//when an animation of a symbol (on an initial reelSet) ends, notify other entity
	public Action<Symbol> onSymbolStoppedOnReel
	{
		get
		{
			return _onSymbolStoppedOnReel;
		}

		set
		{
			_onSymbolStoppedOnReel = value;
		}
	}

	//when animation ends, notify other entity when reels finished animation, stop spinning the reels
	private Action _onAnimationEnd;

	public Action onAnimationEnd
	{
		get
		{
			return _onAnimationEnd;
		}

		set
		{
			_onAnimationEnd = value;
		}
	}

	private bool _isAnimatingSpin;

	public bool f_isAnimatingSpin
	{
		get
		{
			return _isAnimatingSpin;
		}

		private set
		{
			_isAnimatingSpin = value;
		}
	}

	/// <summary>
	/// This fuction will animate the reels with the given result set array.
	/// </summary>
	public void animateSpin(ISpinResult spinResult,SPIN_SPEED_SETTINGS speed)
	{

		// The speed must be stored before startSpinAnimation, which derives the per-symbol time
		// from it; playReelStopSound reads it later as well.
		animationSpeedType = speed;

		// Populate Reelset with visual symbols again
		reelSystem.loadSymbols(spinResult.resultSet.visualSymbolsArray);

		f_isAnimatingSpin = true;

		this.nextSpinResult = spinResult;

		// startSpinAnimation still sees the previous result in currentSpinResult, so the update
		// below has to come after it.
		this.startSpinAnimation();

		this.currentSpinResult = spinResult;


	}

	/// <summary>
	/// False when no spin is running or the reel's chain is missing or not running, for example a
	/// reel that was skipped in this spin.
	/// </summary>
	public bool CanStopReelAnimation(int reelIndex)
	{
		return f_isAnimatingSpin && this.currentReelCanBeStopped(reelIndex);
	}

	public bool IsAnimatingSpin()
	{
		return f_isAnimatingSpin;
	}

	public int getStartingScatterBuildupReelIndex()
	{
		return reelSystem.getScatterBuildupStartingReel();
	}

	/// <summary>
	/// Only fills the first previous result; once a spin has run, later calls change nothing.
	/// </summary>
	public void handleInitialresultSetData(ResultSet resultSet)
	{
		if(this.currentSpinResult == null)
		{
			this.currentSpinResult = new SpinResult(resultSet);
		}
	}

	//This method assigns to actualTopSymbolPosition[reelNo] the position of the symbol at the top of the reel, 
	//this is needed because we access this position in the middle of the ongoing spin.
	private void updateActualTopSymbolPosition()
	{
		for(int i = 0; i < this.actualTopSymbolPosition.Length; i++)
		{
			// Uses the world position, not the local one, so it matches the world positions read
			// in moveSymbolsToProperPosition.
			actualTopSymbolPosition[i] = reelSystem.reelsList[i].symbolList[0].gameObject.transform.position;
		}
		
	}

	private void resetFalgsForStopSpin()
	{
		for(int i = 0; i < haveReelsStoppedAnimating.Length; i++)
		{
			this.resetReelFalgForStopSpin(i);
		}
	}

	private void resetReelFalgForStopSpin(int reelIndex)
	{
		haveReelsStoppedAnimating[reelIndex] = false;
	}
	
	//This method fires when all reels have finished animating.
	private void animationEnd()
	{
		// The flag is cleared and positions reset before the callback, so the handler can start
		// the next spin at once; onAnimationEnd is invoked without a null check and must be
		// assigned.
		f_isAnimatingSpin = false;
		reelSystem.ResetReelsPosition();
		onAnimationEnd();
	}

	//This method returns a bool whether all reels have stopped animating
	private bool allReelsHaveFinishedAnimation()
	{
		// Starts true, so with zero columns the spin counts as finished.
		bool haveAllReelsFinishedAnimating = true;

		for(int i = 0; i < haveReelsStoppedAnimating.Length; i++)
		{
			if(haveReelsStoppedAnimating[i] == false)
			{
				haveAllReelsFinishedAnimating = false;
			}
		}
		
		return haveAllReelsFinishedAnimating;
	}
	
	// Use this for initialization
	void Start () {

	}

	private void startSpinAnimation()
	{
		reelSystem.resetScatterBuildupStartingReel();
		// The looped reel sound is kept in reelSpinAudio so onReelFinishAnimation can stop it
		// after the last reel.
		if(hasRealReelSound)
		{
			reelSpinAudio = SoundManager.sharedManager().PlayEffectLooped(ResourceManager.sharedManager.LoadSound("Common/slot_reel_loop", game_tag));
		}
		// Must run before any tween is built, since the continuous and stop tweens all scale their
		// durations by valueForOneSymbolContinuousMovement.
		this.setTimeTakenForASingleSymbolLengthToBeCoveredInContinuousMovement();
        for (int i = 0; i < updateSymbolPositionChain.Length; i++)
        {
			// A reel that must not move is marked finished at once and gets a strip with 0
			// populated symbols, so it never holds up the end of the spin.
			if(!reelSystem.reelsList[i].shouldAnimateReel(i, currentSpinResult, nextSpinResult))
			{
				haveReelsStoppedAnimating[i] = true;
				reelSystem.populateStrip(i,0);
				continue;
			}
			else
			{
				reelSystem.reelsList[i].modifyReelBeforeAnimation(currentSpinResult, nextSpinResult);
				// The strip is filled before the tween starts; setContinuousMotionForReel reads
				// the same populated count to size its drop.
				reelSystem.populateStrip(i,reelSystem.getPopulatedSymbolsForReel(i));
				// The flag is cleared here because the previous spin left it set.
				this.resetReelFalgForStopSpin(i);
            	tweenForContinuousReelMovement(i);
			}
        }
	}

	//Chains the ease-in tween and the continuous motion tween of a reel
	private void tweenForContinuousReelMovement(int reelIndex)
	{
		// A new chain replaces the old one each spin, and currentReelCanBeStopped reads the state
		// of this instance.
		updateSymbolPositionChain[reelIndex] = new GoTweenChain();
		
        //Append first tween for easeIn
     	updateSymbolPositionChain[reelIndex].append(setEaseInTweenForReel(reelIndex));
		
        //Append the second tween while reels are moving
		updateSymbolPositionChain[reelIndex].append(setContinuousMotionForReel(reelIndex));
		updateSymbolPositionChain[reelIndex].play();
	}

	private void setTimeTakenForASingleSymbolLengthToBeCoveredInContinuousMovement()
	{
		// The configured time per symbol is accepted only between these bounds; anything outside
		// them, including 0, falls back to the maximum.
		const float MIN_SPIN_DURATION_PER_SYMBOL = 0.025f;
		const float MAX_SPIN_DURATION_PER_SYMBOL = 0.075f;
		float spinDurationPerSymbol;
		if (machineSettings.data.reelSpinDurationPerSymbol < MIN_SPIN_DURATION_PER_SYMBOL || machineSettings.data.reelSpinDurationPerSymbol > MAX_SPIN_DURATION_PER_SYMBOL)
		{
			LogManager.sharedManager.LogWarnning("Reel Spin Duration Per symbol seems to be uninitialised or 0, using default reelSpinDurationPerSymbol as 0.075f");
			spinDurationPerSymbol = MAX_SPIN_DURATION_PER_SYMBOL;
		}
		else
		{
			spinDurationPerSymbol = machineSettings.data.reelSpinDurationPerSymbol;
		}
		// QUICK halves the time. Example: a setting of 0.05 gives 0.05 at default speed and 0.025
		// at QUICK; a setting of 0.1 is out of range and gives 0.075 or 0.0375.
		float speedFactor = animationSpeedType == SPIN_SPEED_SETTINGS.QUICK ? 0.5f : 1f;
		valueForOneSymbolContinuousMovement = spinDurationPerSymbol * speedFactor;
	}

    //tween ease type for start
    private GoTween setEaseInTweenForReelStart(int reelIndex, int direction, float duration)
    {
        // The two true flags make the vector an offset from the current local position. Example:
        // direction -1 moves the reel down half a symbol height, linearly over the given duration.
        PositionTweenProperty topPositionTweenProperty = new PositionTweenProperty(new Vector3(0, direction * reelSystem.symbolHeight/2, 0), true, true);
        GoTweenConfig config = new GoTweenConfig().addTweenProperty(topPositionTweenProperty).setEaseType(GoEaseType.Linear);
        config.id = reelIndex;

		GoTween tween = new GoTween(reelSystem.reelsList[reelIndex].transform, duration, config);
		return tween;
    }

    //Tween ease type for ease in
    private GoTween setEaseInTweenForReel(int reelIndex)
    {
        // Lowers the reel by one symbol height with SineIn easing over EASE_IN_SPEED seconds, so
        // the spin starts slowly before the linear drop.
        PositionTweenProperty topPositionTweenProperty = new PositionTweenProperty(new Vector3(0, -reelSystem.symbolHeight,0), true, true);
        GoTweenConfig config = new GoTweenConfig().addTweenProperty(topPositionTweenProperty).setEaseType(GoEaseType.SineIn);
		GoTween tween = new GoTween(reelSystem.reelsList[reelIndex].transform, EASE_IN_SPEED, config);
        return tween;
    }

	//Tween for continuous motion
 	private GoTween setContinuousMotionForReel(int reelIndex)
	{
		int i = reelIndex;
		const int EXTRA_ITEM_COUNT_CALC = 1;
		int reelPopulatedSymbols = reelSystem.getPopulatedSymbolsForReel(i);
		// The drop covers all populated symbols except the visible rows and one more. Example: 20
		// populated symbols and 3 rows give 16 symbols to travel.
		int extraCountForEaseInOutStrip = reelPopulatedSymbols - ( dimensions.numOfRows + EXTRA_ITEM_COUNT_CALC );
        float topPositionY = reelSystem.symbolHeight* ( extraCountForEaseInOutStrip); 

        PositionTweenProperty topPositionTweenProperty = new PositionTweenProperty(new Vector3(0, -topPositionY, 0), true, true);
        GoTweenConfig config = new GoTweenConfig().addTweenProperty(topPositionTweenProperty);
        config.id = reelIndex;

		// Continuing the example at 0.075 per symbol, the drop lasts 16 × 0.075 = 1.2 s, or 0.6 s
		// at QUICK speed.
		float duration = extraCountForEaseInOutStrip * valueForOneSymbolContinuousMovement;

		// Completion of this tween is the only path from the continuous drop into the stop
		// sequence.
		GoTween tween = new GoTween(reelSystem.reelsList[reelIndex].transform, duration, config, onComplete => onReelContinuousAnimationEnd(reelIndex));//Until here is supposed to be continuously moving
        return tween;
	}

	private void onReelContinuousAnimationEnd(int reelIndex)
	{
		this.startFinalReelMovement(reelIndex);
	}

	//The last motion for reel after reaching end of API call
	private void startFinalReelMovement(int reelIndex)
	{
		// The stop sequence is chosen by machine type: CLASSIC gets its own, and every other type
		// gets the normal one.
		if(this.gotSpinResults)
		{
			switch(machineType)
			{
			default:
				this.stopNormalSpinAnimation(reelIndex);
				break;
			case MachineType.CLASSIC:
				this.stopClassicalSpinAnimation(reelIndex);
				break;
			}
		}
		// Runs whether or not a stop sequence was built.
		reelSystem.reelsList[reelIndex].onReelMovementStop();
	}

 
    private void stopNormalSpinAnimation(int reelIndex)
    {
        MachineTableDimensions reelDimensions = dimensions;
        moveDownSpinToEndOnCallbackChain[reelIndex] = new GoTweenChain();

        // The first leg lowers the reel by a full screen of rows, taking the per-symbol time per
        // row. Example: 3 rows at 0.075 take 0.225 s.
        PositionTweenProperty topPositionTweenProperty = new PositionTweenProperty(new Vector3(0, -reelSystem.symbolHeight*reelDimensions.numOfRows, 0), true, true);
        GoTweenConfig configForEaseInOutTween  = new  GoTweenConfig()
		.addTweenProperty(topPositionTweenProperty);
        configForEaseInOutTween.id = reelIndex;

        // An overshoot below the rest position with SineOut easing, followed by a rise back up;
        // both lengths are in symbol heights from reelAnimationSettings.
        float ReelStopDownSymbolLength = machineSettings.SpecialEffects.reelAnimationSettings.tweenDownSymbolLength;
        PositionTweenProperty tweenDown  = new PositionTweenProperty(new Vector3(0, -reelSystem.symbolHeight * ReelStopDownSymbolLength, 0), true, true);
        GoTweenConfig tweenDownConfig =new GoTweenConfig()
		.addTweenProperty(tweenDown)
        .setEaseType(GoEaseType.SineOut);
        tweenDownConfig.id = reelIndex;

        float ReelStopUpSymbolLength = machineSettings.SpecialEffects.reelAnimationSettings.tweenUpSymbolLength;
        PositionTweenProperty tweenUp  = new PositionTweenProperty(new Vector3(0, reelSystem.symbolHeight * ReelStopUpSymbolLength, 0), true, true);
        GoTweenConfig tweenUpConfig = new  GoTweenConfig()
		.addTweenProperty(tweenUp);
        tweenUpConfig.id = reelIndex;
        
        Transform reelTransform = reelSystem.reelsList[reelIndex].transform;
        // When the reel reaches its rows, the stop sound plays and every symbol up to reelLengths
        // for this reel is reported; onComplete.id is the reel index set on the config.
        GoTween roundTween = new GoTween(reelTransform, valueForOneSymbolContinuousMovement * reelDimensions.numOfRows, configForEaseInOutTween, onComplete =>
        {
            this.playReelStopSound();
            if (onSymbolStoppedOnReel != null)
            {
                int reelLength = reelDimensions.reelLengths[onComplete.id];
                for (int i = 0; i < reelLength; i++)
                {
                    Symbol stoppedSymbol = reelSystem.reelsList[onComplete.id].symbolList[i];
                    onSymbolStoppedOnReel(stoppedSymbol);
                }
            }
        });

		GoTween downStopTween = new GoTween(reelTransform, machineSettings.SpecialEffects.reelAnimationSettings.reelStopTweenPositionDownDuration, tweenDownConfig);

		GoTween upStopTween = new GoTween(reelTransform, machineSettings.SpecialEffects.reelAnimationSettings.reelStopTweenPositionUpDuration, tweenUpConfig);

		moveDownSpinToEndOnCallbackChain[reelIndex].append(roundTween);
		moveDownSpinToEndOnCallbackChain[reelIndex].append(downStopTween);
		moveDownSpinToEndOnCallbackChain[reelIndex].append(upStopTween);

		// Whichever tween ends the chain gets the completion handler, so the reel is marked
		// finished only after the optional shake too.
		AbstractGoTween lastTween = upStopTween;
												
		if(machineSettings.SpecialEffects.reelAnimationSettings.shakeReelsConfiguration.shakeReelsOnStop)
		{
			//down tween on stops
			float downTweenDuration = machineSettings.SpecialEffects.reelAnimationSettings.shakeReelsConfiguration.downTweenDuration;
			float downTweenSymbolLength = machineSettings.SpecialEffects.reelAnimationSettings.shakeReelsConfiguration.downTweenSymbolLength;
			// localPositionTo takes no config, so the ease type is set on the returned tween
			// afterwards.
			GoTween downTween = reelTransform.localPositionTo(downTweenDuration, new Vector3(0, -reelSystem.symbolHeight * downTweenSymbolLength, 0), true);
			downTween.easeType = GoEaseType.QuadInOut;
			moveDownSpinToEndOnCallbackChain[reelIndex].append(downTween);
			
			//up tween on stops
			float upTweenDuration = machineSettings.SpecialEffects.reelAnimationSettings.shakeReelsConfiguration.upTweenDuration;
			float upTweenSymbolLength = machineSettings.SpecialEffects.reelAnimationSettings.shakeReelsConfiguration.upTweenSymbolLength;
			GoTween upTween = reelTransform.localPositionTo(upTweenDuration, new Vector3(0, reelSystem.symbolHeight * upTweenSymbolLength, 0), true);
			upTween.easeType = GoEaseType.QuadInOut;
			moveDownSpinToEndOnCallbackChain[reelIndex].append(upTween);
			// Set by hand because this tween's completion handler reads onComplete.id as the reel
			// index.
			upTween.id = reelIndex;

			lastTween = upTween;
		}

		lastTween.setOnCompleteHandler(onComplete => this.onReelFinishAnimation(onComplete.id));

		
		// A zero offset leaves the reel where it is, so this tween acts only as a timer for the
		// chain's length.
		PositionTweenProperty defaultPositionTweenProperty = new PositionTweenProperty(new Vector3(0, 0, 0), true, true);
		GoTweenConfig defaultConfigForEaseInOutTween  = new  GoTweenConfig()
		.addTweenProperty(defaultPositionTweenProperty);
		defaultConfigForEaseInOutTween.id = reelIndex;

		// The chain's duration is read after every leg has been appended; when the timer ends, the
		// strip resets and onReelAnimationEnded gets the reel index.
		GoTween defaultTween = new GoTween(reelTransform, moveDownSpinToEndOnCallbackChain[reelIndex].duration, defaultConfigForEaseInOutTween, onComplete =>
		{
			reelSystem.reelsList[onComplete.id].resetStrip();
			if (_onReelAnimationEnded != null)
			{
				_onReelAnimationEnded(onComplete.id);
			}
		});

        moveDownSpinToEndOnCallbackChain[reelIndex].play();

        // The timer runs apart from the chain, since it is added to Go directly and not appended.
        Go.addTween(defaultTween);
    }

    private void stopClassicalSpinAnimation(int reelIndex)
	{
        float ClassicalTweenAdjust = 0.2f;
		MelriRia.MachineTableDimensions machineDimensions = dimensions;

		moveDownSpinToEndOnCallbackChain[reelIndex] = new GoTweenChain();
	
		// The whole classic stop lasts one screen of rows plus the 0.2 s shake. Example: 3 rows at
		// 0.075 give 0.225 + 0.2 = 0.425 s.
		float duration = valueForOneSymbolContinuousMovement * machineDimensions.numOfRows+ClassicalTweenAdjust;
		
        PositionTweenProperty defaultPositionTweenProperty = new PositionTweenProperty(new Vector3(0, 0, 0), true, true);
		GoTweenConfig defaultConfigForEaseInOutTween  = new  GoTweenConfig()
		.addTweenProperty(defaultPositionTweenProperty);
		defaultConfigForEaseInOutTween.id = reelIndex;

		// Zero-offset timer for the whole classic stop; when it ends the reel is marked finished
		// and its strip reset.
		GoTween defaultTween = new GoTween(reelSystem.reelsList[reelIndex].transform,
		duration  ,
		defaultConfigForEaseInOutTween,
		(AbstractGoTween onComplete)=>{
			this.onReelFinishAnimation(onComplete.id);
			reelSystem.reelsList[onComplete.id].resetStrip();

		});

		// A second timer on the same zero-offset config that fires the stop sound when the drop of
		// one screen of rows ends.
		GoTween onStopTween = new GoTween(reelSystem.reelsList[reelIndex].transform,
		valueForOneSymbolContinuousMovement * machineDimensions.numOfRows  ,
		defaultConfigForEaseInOutTween,
		(AbstractGoTween onComplete)=>{
			this.playReelStopSound();
		});

		PositionTweenProperty topPositionTweenProperty = new PositionTweenProperty(new Vector3(0, -reelSystem.symbolHeight*machineDimensions.numOfRows, 0), true, true);

		GoTweenConfig configForEaseInOutTween  = new  GoTweenConfig()
		.addTweenProperty(topPositionTweenProperty);
		configForEaseInOutTween.id = reelIndex;

		// Lowers the reel by one screen of rows, the same distance as the first leg of the normal
		// stop.
		GoTween tween = new GoTween(reelSystem.reelsList[reelIndex].transform, 
		valueForOneSymbolContinuousMovement * machineDimensions.numOfRows, 
		configForEaseInOutTween, 
		onComplete => 
		{
		});

		GoTweenConfig tweenConfig  = new GoTweenConfig().setEaseType(GoEaseType.Linear);

        // A shake of 5 units on y, added to tweenConfig and played by the 0.2 s tween after the
        // drop.
        ShakeTweenProperty shake = new ShakeTweenProperty(new Vector3(0, 5, 0), GoShakeType.Position, 1, false);
        GoTweenConfig shakeConfig = tweenConfig.addTweenProperty(shake);

        GoTween tweenMatrixDown = new GoTween(reelSystem.reelsList[reelIndex].transform, ClassicalTweenAdjust, tweenConfig);

		moveDownSpinToEndOnCallbackChain[reelIndex].append(tween);
        moveDownSpinToEndOnCallbackChain[reelIndex].append(tweenMatrixDown);
		
		moveDownSpinToEndOnCallbackChain[reelIndex].play();

		// Both timers start along with the chain, measuring from the same moment.
		Go.addTween(defaultTween);
		Go.addTween(onStopTween);
	}

	private void onReelFinishAnimation(int reelIndex)
	{
		// Each reel reports once; the group-end work runs on the report that sets the last flag.
		haveReelsStoppedAnimating[reelIndex] = true;
		if(this.allReelsHaveFinishedAnimation())
		{
			if(hasRealReelSound)
			{
				SoundManager.sharedManager().StopEffectLooped(reelSpinAudio);
			}
			// For classic machines, every remaining tween on each reel's transform is killed
			// before positions are reset.
			if(this.machineType == MachineType.CLASSIC)
			{
				foreach(Reel reel in reelSystem.reelsList)
				{
					Go.killAllTweensWithTarget(reel.gameObject.transform);
				}			
			}
			this.animationEnd();
		}
	}

	private void resetAllStrips()
	{
		foreach(Reel reel in reelSystem.reelsList)
		{
			reel.resetStrip();
		}	
	}

	//Stops certain reel animation
	public void StopReelAnimation(int reelIndex, int currentFirstVisibleSymbolOnReel)
	{
		// Does nothing unless this reel's continuous chain is running, so a reel that is already
		// stopping or was skipped is left alone.
		if(currentReelCanBeStopped(reelIndex))
        {
            stopCurrentReel(reelIndex);
            // The visible symbols are captured after the chain is stopped, while the reel holds
            // still.
            Symbol[] currentVisibleSymbols = captureCurrentSymbolsVisibleOnReel(reelIndex, currentFirstVisibleSymbolOnReel);
            insertVisibleSymbolsInProperPosition(reelIndex, currentVisibleSymbols);
            moveSymbolsToProperPosition(reelIndex, currentFirstVisibleSymbolOnReel);
        }
	}

    private void moveSymbolsToProperPosition(int reelIndex, int currentFirstVisibleSymbolOnReel)
    {
        const float MIN_REEL_MOVEMENT_DURATION = 0.05f;
        const float MAX_REEL_MOVEMENT_DURATION = 0.075f;
        float reelMovementDuration;
        // The accepted range here is narrower than for the spin, 0.05 to 0.075; any setting
        // outside it uses 0.075.
        if (machineSettings.data.reelSpinDurationPerSymbol < MIN_REEL_MOVEMENT_DURATION || machineSettings.data.reelSpinDurationPerSymbol > MAX_REEL_MOVEMENT_DURATION)
        {
            reelMovementDuration = MAX_REEL_MOVEMENT_DURATION;
        }
        else
        {
            reelMovementDuration = machineSettings.data.reelSpinDurationPerSymbol;
        }
        // The strip entry currentFirstVisibleSymbolOnReel marks where the visible window starts
        // when the stop was requested.
        Vector3 position = reelSystem.reelsList[reelIndex].stripList[currentFirstVisibleSymbolOnReel].transform.position;

        // The distance left for that symbol to reach the recorded top position, taken as a
        // positive height and applied downwards.
        float heightToMove = Math.Abs(position.y - actualTopSymbolPosition[reelIndex].y);
        PositionTweenProperty tweenVerticalShake = new PositionTweenProperty(new Vector3(0, -heightToMove, 0), true, true);
        GoTweenConfig config = new GoTweenConfig().
            addTweenProperty(tweenVerticalShake);
        config.id = reelIndex;

        // Time is proportional to the distance. Example: 2.5 symbol heights at 0.075 per symbol
        // take 0.1875 s.
        float durationForTweenToBaseHeight = heightToMove / reelSystem.symbolHeight * reelMovementDuration;
        // When the reel arrives, the reel's continuous chain is told to complete.
        GoTween tween = new GoTween(reelSystem.reelsList[reelIndex].transform, durationForTweenToBaseHeight, config, onMoveComplete => moveReelToEndOfContinuousMovement(reelIndex));
        Go.addTween(tween);
    }

	private void stopCurrentReel(int reelIndex)
	{
		// The chain is paused before it is destroyed, which also stops CanStopReelAnimation from
		// passing for this reel again.
		updateSymbolPositionChain[reelIndex].pause();
		updateSymbolPositionChain[reelIndex].destroy();
	}

	// get current visible symbols on reel to be inserted inside strip in proper position,so that transition seems continuous
	private Symbol[] captureCurrentSymbolsVisibleOnReel(int reelIndex,int currentFirstVisibleSymbolOnReel)
	{
		Symbol[] currentVisibleSymbols= new Symbol[dimensions.numOfRows];
		for(int i = 0; i < dimensions.numOfRows; i++)
		{
            // Needs stripList to reach currentFirstVisibleSymbolOnReel plus numOfRows minus one,
            // or the index is out of range.
            currentVisibleSymbols[i] = reelSystem.reelsList[reelIndex].stripList[currentFirstVisibleSymbolOnReel+i];
        }
		return currentVisibleSymbols;
	}

	//Move Reel to proper position after manual touch
	private void moveReelToEndOfContinuousMovement(int reelIndex)
	{
		// complete() is called on the chain stored for this reel.
		updateSymbolPositionChain[reelIndex].complete();
	}

	// Once current visible symbols on reel are captured, insert them inside strip in proper position,so that transition seems continuous
	private void insertVisibleSymbolsInProperPosition(int reelIndex,Symbol[] currentVisibleSymbols)
	{
		// Number of spare strip slots below the visible rows: the largest symbol height minus one,
		// but at least one. Example: height 1 gives 1 and height 3 gives 2.
		int stripBottomSpareSymbol = Math.Max(machineSettings.HEIGHT_CONFIGURATION.getMaxSymbolHeight() -1 , 1);
        for (int i = 0; i < currentVisibleSymbols.Length; i++)
        {
            // With 3 rows and 1 spare slot, the visible symbols are copied to strip slots 4, 5 and
            // 6 in order.
            Symbol newSymbol = reelSystem.reelsList[reelIndex].stripList[dimensions.numOfRows  + i + stripBottomSpareSymbol];
            Symbol symbolToInsert = currentVisibleSymbols[i];
			int symbolIndex = symbolToInsert.symbolIndex;

			List<string> spriteNames = machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames((OddsData.SYMBOLS)symbolIndex,symbolToInsert.dimensions.itemIdentifier);

			// An animated symbol's object is moved to the target slot's x and y, keeping its own z
			// for depth.
			if(symbolToInsert.animatedSymbol != null)
			{
				if(symbolToInsert.animatedSymbol.AnimationGameObject != null)
				{
					symbolToInsert.animatedSymbol.AnimationGameObject.transform.position =  new Vector3(newSymbol.transform.position.x,newSymbol.transform.position.y,symbolToInsert.animatedSymbol.AnimationGameObject.transform.position.z);
				}
			}

			// Only the symbol's index and sprites are copied; the captured Symbol objects stay
			// where they are.
			newSymbol.setSymbol(symbolIndex,spriteNames,machineSettings.HEIGHT_CONFIGURATION);
        }
	}

    private bool currentReelCanBeStopped(int reelIndex)
    {
        // The null-conditional makes a reel that never had a chain count as not stoppable and not
        // throw.
        return updateSymbolPositionChain[reelIndex]?.state == GoTweenState.Running;
    }

    private void playReelStopSound()
    {
		  const float STANDARD_NORMAL_SOUND_EFFECT_CUT_OFF_TIME = 0.2f;
		  const float STANDARD_FAST_SOUND_EFFECT_CUT_OFF_TIME = 0.1f;
        float cutOffTime;
        // The DEFAULT speed uses the 0.2 s interval, and every other speed uses 0.1 s.
        if (animationSpeedType.Equals(SPIN_SPEED_SETTINGS.DEFAULT))
        {
            cutOffTime = STANDARD_NORMAL_SOUND_EFFECT_CUT_OFF_TIME;
        }
        else
        {
            cutOffTime = STANDARD_FAST_SOUND_EFFECT_CUT_OFF_TIME;
        }
        // The cut-off interval goes to the SoundManager with the key "ReelStop".
        SoundManager.sharedManager().playEffectAndBlockForInterval(ResourceManager.sharedManager.LoadSound("Common/ReelStop", game_tag),"ReelStop",cutOffTime);
    }
}
