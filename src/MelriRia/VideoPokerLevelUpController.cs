/*
 * Runs the level-up screen. Construct caches the text components, shows the bonus and the previous
 * level, hides the bet-unlock text when the new level unlocks no bet, and starts a tween chain.
 * The chain waits ANIMATION_TIME, shrinks and regrows the star while ticking the level up by one,
 * then pops the bet text and the reward text. Either close button hands the bonus to the
 * registered giveBonus action with a 1.5 s delay and waits that long. It then finishes any
 * unfinished animation, frees the particle effect and closes the screen before calling the close
 * callback.
 */
using UnityEngine;

namespace MelriRia{
[RequireComponent(typeof(Screen))]
public class VideoPokerLevelUpController : AbstarctLevelUpScreen 
{
	public tk2dUIItem screenButton;
	public tk2dUIItem closeButton;
	private ITextComponent levelTextLabel;
	private ITextComponent rewardTextLabel;
	private TMPro.TextMeshPro betUnlockedText;
	public GameObject levelTextObject;
	public GameObject rewardTextObject;
	public GameObject betUnlockedTextObject;
	
	public GameObject star;
	public GameObject rewardUI;
	
	public GameObject atmosphereParticleEffect;
	
	public AudioClip m_levelUpSound = null;
	
	private System.Action<float> m_giveBonus;
	private int m_displayedLevel;
	
	/// <summary>
	/// Setting the value also rewrites the level label, so levelTextLabel must already have been
	/// fetched by initTextAndUIMembers.
	/// </summary>
	public int displayedLevelProp
	{
		get { return m_displayedLevel; }
		set 
		{ 
			m_displayedLevel = value;
			levelTextLabel.text = Tools.getNumericFormatString(value);
		}
	}
	
	private long m_displayedBonus;
	
	public long displayedBonusAmountProp 
	{
		get { return m_displayedBonus;}
		set
		{
			// Writes the formatted amount to the reward label before storing it, so
			// rewardTextLabel must already be fetched.
			rewardTextLabel.text = Tools.getNumericFormatString(value);
			m_displayedBonus = value;
		}
		
	}
	
	
	
	
	
	
	
	private const float ANIMATION_TIME = 0.75f;
	/// <summary>
	/// Set when the main chain finishes; onCloseTweenComplete reads it to decide whether the chain
	/// must be cut short.
	/// </summary>
	private bool m_isAnimationDone = false;
	
	/// <summary>
	/// Removes the handlers added in Awake; a newly built delegate for the same method and target
	/// matches the one subscribed.
	/// </summary>
	private void OnDestroy()
	{	
		atmosphereParticleEffect = null;
		screenButton.OnClick -= new System.Action(onClose);
		closeButton.OnClick -= new System.Action(onClose);
	}
	
	private void Awake()
	{
		screen = GetComponent<Screen>();
		screenButton.OnClick += new System.Action(onClose);
		closeButton.OnClick += new System.Action(onClose);
	}
	
	/// <summary>
	/// m_giveBonus is called without a check, so registerGiveBonus must run before either button
	/// can close the screen.
	/// </summary>
	private void onClose()
	{
		// disable the close buttons
		screenButton.enabled = closeButton.enabled = false;
		
		float delayTimerForLobby = 1.5f;
		m_giveBonus(delayTimerForLobby);
		
		// The chain is only a 1.5 s delay, matching the delay passed to m_giveBonus, after which
		// the screen closes.
		GoTweenChain tweenChain = new GoTweenChain();
		tweenChain.appendDelay(delayTimerForLobby);
		
		tweenChain.setOnCompleteHandler( new System.Action<AbstractGoTween>(onCloseTweenComplete));
		
		tweenChain.play();
	}
	
	public override void Construct(int newLevel, long bonusAmount, AbstarctLevelUpScreen.OnClose onCloseCallback)
	{
		// Text components are fetched first because the property setters below write to them.
		initTextAndUIMembers();
		
		this.newLevel = newLevel;
		this.bonusAmount = bonusAmount;
		this.onCloseCallback = onCloseCallback;
		
		displayedBonusAmountProp = bonusAmount;
		// Starts one below the new level, and the star tween's completion adds 1: newLevel 12
		// shows 11, then 12.
		displayedLevelProp = newLevel-1;
		
		if(!LevelComponent.hasBetUnlock(newLevel))
		{
			removeNewMaxBetUI();
		}
		
		startLevelUpExperience();
	}
	
	/// <summary>
	/// Hides the bet text and moves the reward UI to this object's x position, keeping its y and z.
	/// </summary>
	private void removeNewMaxBetUI()
	{
		// set the text objects to be in-active
		betUnlockedTextObject.SetActive(false);
		// center the rewards UI
		rewardUI.transform.position = new Vector3(this.gameObject.transform.position.x, rewardUI.transform.position.y, rewardUI.transform.position.z);
	}
	
	private void startLevelUpExperience()
	{
		m_mainChain = new GoTweenChain();
		m_mainChain.appendDelay(ANIMATION_TIME);
		m_mainChain.append(GetLevelAnimationTween());
		
		m_mainChain.append(GetRewardsAnimationTween());
		
		m_mainChain.setOnCompleteHandler( new System.Action<AbstractGoTween>((AbstractGoTween tween) => {
			m_isAnimationDone = true;
		}));
		m_mainChain.play();
	}
	
	/// <summary>
	/// The bet text is animated only while it is active, which removeNewMaxBetUI turns off for
	/// levels without a bet unlock.
	/// </summary>
	private AbstractGoTween GetRewardsAnimationTween()
	{
		GoTweenChain chain = new GoTweenChain();
		
		//bet
		if(betUnlockedTextObject.activeSelf)
		{
			//move the object in front
			chain.append(betUnlockedTextObject.transform.localPositionTo(0.01f, new Vector3(betUnlockedTextObject.transform.localPosition.x, betUnlockedTextObject.transform.localPosition.y, -2.0f)));
			
			// Each pop grows to 1.4 and back to 1.0 in x and y, taking ANIMATION_TIME / 3 = 0.25 s
			// per step.
			chain.append(betUnlockedTextObject.transform.scaleTo(ANIMATION_TIME/3,new Vector3(1.4f,1.4f,1.0f)));
			chain.append(betUnlockedTextObject.transform.scaleTo(ANIMATION_TIME/3,new Vector3(1.0f,1.0f,1.0f)));
		}
		
		//reward
		//move the object in front
		chain.append(rewardTextObject.transform.localPositionTo(0.01f, new Vector3(rewardTextObject.transform.localPosition.x, rewardTextObject.transform.localPosition.y, -3.0f)));
		
		chain.append(rewardTextObject.transform.scaleTo(ANIMATION_TIME/3,new Vector3(1.4f,1.4f,1.0f)));
		chain.append(rewardTextObject.transform.scaleTo(ANIMATION_TIME/3,new Vector3(1.0f,1.0f,1.0f)));
		
		return chain;
	}
	
	
	private AbstractGoTween GetLevelAnimationTween()
	{
		GoTweenConfig scaleConfig = new GoTweenConfig();
		
		ScaleTweenProperty scaleProp = new ScaleTweenProperty(new Vector3(0.1f,0.1f,1.0f));
		scaleConfig.addTweenProperty(scaleProp);
		
		// When the shrink to 0.1 finishes, the displayed level goes up by one, before the star
		// scales back to 1.
		GoTween scaleTween = new GoTween(star.transform, ANIMATION_TIME, scaleConfig, new System.Action<AbstractGoTween>((AbstractGoTween tween)=>{
			displayedLevelProp += 1;
		}));
		
		GoTweenChain setStarScaleTween = new GoTweenChain();
		setStarScaleTween.append(scaleTween);
		setStarScaleTween.append(star.transform.scaleTo(ANIMATION_TIME,new Vector3(1.0f,1.0f,1.0f)));
		
		GoTweenFlow flow = new GoTweenFlow();
		flow.insert(0, setStarScaleTween);
		
		// The sound plays while the tweens are being built, so it starts before the chain's
		// opening delay has passed.
		if(m_levelUpSound != null)
		{
			SoundManager.sharedManager().playEffectAndDestroy(m_levelUpSound);
		}
		
		return flow;
	}
	
	private void initTextAndUIMembers()
	{
		betUnlockedText = betUnlockedTextObject.GetComponent<TMPro.TextMeshPro>();
		levelTextLabel = (ITextComponent)(levelTextObject.GetComponent(typeof(ITextComponent)));
		rewardTextLabel = (ITextComponent)(rewardTextObject.GetComponent(typeof(ITextComponent)));
	}
	
	public void registerGiveBonus(System.Action<float> giveBonus)
	{
		m_giveBonus = giveBonus;
	}
	
	private void onCloseTweenComplete(AbstractGoTween Tween)
	{
		// If the closing delay ran out before the main chain finished, the chain is completed and
		// destroyed so it stops driving the star and text.
		if(m_isAnimationDone == false)
		{
			m_mainChain.complete();
			m_mainChain.destroy();
			m_isAnimationDone = true;
		}
		
		// The particle effect is stopped and unparented, so it is no longer part of this screen's
		// hierarchy when the screen closes.
		if(atmosphereParticleEffect != null)
		{
			atmosphereParticleEffect.GetComponent<ParticleSystem>().Stop();
			atmosphereParticleEffect.transform.parent = null;
		}
		
		screen.Close(()=>{
			onCloseCallback();
		});
	}	
	
	private GoTweenChain m_mainChain;
}
}
