/*
 * Connects a slot machine's on-screen controls to the game logic, and shows the values that logic
 * sends back. Awake resolves every label to an ITextComponent, using an assigned GameObject when
 * there is one and the tk2dTextMesh otherwise, and builds the balance and level helpers. Start
 * wires button clicks to private handlers, and each handler raises a public event or delegate that
 * the game code subscribes to. setMachineSettings then adapts the layout to the machine: a custom
 * free-spin container, progressive jackpot panels and premium-currency bet controls. After that
 * the game pushes values through the setters and switches button availability as spins start and
 * end. OnDestroy unhooks the click handlers.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime;
using System;
using System.IO;
using UnityEngine;
using SmartLocalization;
using MelriRia;
using MelriRia.GUI;
//
//
#region Main MachineGUI class for the Machine
public class MachineGUI : MonoBehaviour
{
    //
    public float JACKPOT_BAR_Y_OFFSET_TWEEN = 170;    // This value is somewhat based on the height of the scaled down jackpot bar.
    
    
    //
    // Machine basic objects
    public SpinButton spinButton;									// spin button object
    /// <summary>
    /// Optional. Every place that uses it checks it for null first. Its click goes through the
    /// onClick event of GambleButton itself, not through a tk2dUIItem.
    /// </summary>
    public GambleButton gambleButton;                            // gamble button object
    
    /// <summary>
    /// Second spin trigger, separate from spinButton. Its click goes through onReelsSpinPressed so
    /// that it uses the same speed and first-spin handling as the main spin button. Nothing checks
    /// it for null.
    /// </summary>
    public tk2dUIItem reelsSpinButton;                              // tk2dUIItem for the spin button
    public tk2dUIItem moreGamesButton;								// tk2dUIItem for More Games Button
    public tk2dUIItem openStoreButton;								// tk2dUIItem for Store Button
    public tk2dUIItem openPremiumStoreButton;                       // tk2dUIItem for Premium Store Button
    public tk2dUIItem settingsButton;								// tk2dUIItem for Settings Button
    public tk2dUIItem payTableButton;								// tk2dUIItem for Pay-Table Button
    public tk2dUIItem menuButton;									// tk2dUIItem for Menu Button
    /// <summary>
    /// Optional. Its enabled state depends on both m_canCollect and m_isInSpin, so it is only
    /// turned on when a collect is available and no spin is running.
    /// </summary>
    public CollectButton collectButton;
    
    public tk2dTextMesh winLabel;						            // tk2dTextMesh for Win Label
    /// <summary>
    /// Resolved once in Awake. Every win text write goes through this interface, so the label can
    /// be a tk2dTextMesh or any other ITextComponent on winLabelObject.
    /// </summary>
    ITextComponent winLabelText;                                    // Label or tkTextMesh ITextComponent for Win Label
    /// <summary>
    /// If this is left unset, Awake fills it from winLabel. setWinAmount and getWinTextPosition
    /// read its transform, and the sparkle placement also needs a Renderer on it.
    /// </summary>
    public GameObject winLabelObject;					            // Win Label value as gameObject
    public tk2dTextMesh balanceLabel;						            // tk2dTextMesh for Balance Label
    ITextComponent balanceLabelText;                                // Label or tkTextMesh ITextComponent for Balance Label
    public GameObject balanceLabelObject;					        // Balance Label value as gameObject
    
    /// <summary>
    /// Resolved in Awake in the same way as the normal balance. It is handed to
    /// m_premiumBalanceComponent and never written to directly by this class.
    /// </summary>
    ITextComponent premiumBalanceLabelText;                     	// Label or tkTextMesh ITextComponent for Premium Balance Label
    public GameObject premiumBalanceLabelObject;				// Premium Balance Label value as gameObject
    /// <summary>
    /// getPremiumBalanceLabelPosition reads this label first, and falls back to
    /// premiumBalanceLabelObject when it is unset.
    /// </summary>
    public tk2dTextMesh premiumBalanceLabel;                      // Label or tkTextMesh for Premium Balance Label
    
    /// <summary>
    /// Used only when the machine has no custom free-spin container. setMachineSettings then wraps
    /// it, together with the sparkles and the amount label, in a FreeSpinsContainer.
    /// </summary>
    public GameObject freeSpinsContainer;                       // FreeSpins Container for combined FreeSpin Label and FreeSpin Icon
    public GameObject SparkelsOnFreeSpinsContainer;				// free spins container sparkles
    public tk2dTextMesh freeSpinsAmount;                        // free spins amount
    /// <summary>
    /// If this is left unset, Awake fills it from levelLabel. getLevelStarTransform returns its
    /// transform, so one of the two must be set.
    /// </summary>
    public GameObject levelLabelObject;				                // Level# Label as gameObject
    ITextComponent levelLabelText;                                  // Label or tkTextMesh ITextComponent for Level# Label
    public tk2dTextMesh levelLabel;                     				// Label or tkTextMesh for Level# Label
    public tk2dTextMesh scoreLabel;						            // "need x score to type.." progressBar indication
    ITextComponent scoreLabelText;                                  // Label or tkTextMesh ITextComponent for "need x score to type.." progressBar indication
    public GameObject scoreLabelObject;				                // Score Label Value as gameObject
    
    /// <summary>
    /// Must carry a JackpotBarGUI, which Awake fetches. popOutJackpotBar and retractJackpotBar move
    /// its transform by JACKPOT_BAR_Y_OFFSET_TWEEN.
    /// </summary>
    public GameObject jackpotBar;								// jackpot bar contains:
    public tk2dTextMesh jackpotLabel;						    // the jackpot label
    ITextComponent jackpotLabelText;                                // Label or tkTextMesh ITextComponent for value of jackpot
    public GameObject jackpotLabelObject;			                // value off jackpot

    /// <summary>
    /// On premium-currency machines, setMachineSettings points betLabelText at the premium total
    /// bet label instead. From then on setBet writes there.
    /// </summary>
    public tk2dTextMesh betLabel;                                  // Label or tkTextMesh for Bet Value Label
    ITextComponent betLabelText;                                    // Label or tkTextMesh ITextComponent for Bet Value Label
    public GameObject betLabelObject;				                    // value of bet as gameObject

    public tk2dTextMesh totalBetLabel;                             // Label or tkTextMesh for Total Bet Value Label
    ITextComponent totalBetLabelText;                               // Label or tkTextMesh ITextComponent for Total Bet Value Label
    public GameObject totalBetLabelObject;						        // value of total bet as gameObject

    public tk2dTextMesh premiumTotalBetLabel;                    	// Label or tkTextMesh for Premium Total Bet Value Label
    ITextComponent premiumTotalBetLabelText;                    	// Label or tkTextMesh ITextComponent for Premium Total Bet Value Label
    public GameObject premiumTotalBetLabelObject;					// value of premium total bet as gameObject

    /// <summary>
    /// On premium-currency machines, setMachineSettings replaces this reference with
    /// premiumBetUpButton. From then on, every enable, disable and lock call acts on the premium
    /// button.
    /// </summary>
    public tk2dUIItem betUpButton;									// tk2dUIItem for bet up button
    public tk2dUIItem betDownButton;								// tk2dUIItem for bet down button
    public tk2dUIItem maxBetButton;								// tk2dUIItem for max bet button
    public tk2dUIItem FBButton;								// tk2dUIItem for FaceBook Button    

    public tk2dUIItem premiumBetUpButton;							// tk2dUIItem for bet up button (Premium)
    public tk2dUIItem premiumBetDownButton;						// tk2dUIItem for bet down button (Premium)
    
    public tk2dUIItem linesUp;										// tk2dUIItem for lines up button
    public tk2dUIItem linesDown;									// tk2dUIItem for lines down button
    public tk2dUIItem btn_lines;									// tk2dUIItem for button lines
    public tk2dTextMesh LineLabel;                                // Field for numerical value of active lines count
    /// <summary>
    /// Created on demand by showNewMaxBet when it is null. betUpPress, maxBetPress and
    /// destroySparklesOnBet destroy it and set it back to null.
    /// </summary>
    public GameObject SparkelsOnBetUpObject;						// sparkles that appear when the player can bet another bet
    
    //
    // Progress Bar Variables
    public tk2dUIProgressBar scoreProgressBar;						// tk2dUIProgressBar for ScoreBar
    
    
    //
    // Scene Variables
    public GameObject backgroundImage;									// holds the Background image sprite
    public GameObject symbolsCollection;								// holds the main symbols collection/animations
    
    // Start of code for normalBetAmount react if premium bet is in use
	public GameObject BetAmountBox;
	/// <summary>
	/// On premium-currency machines this box is hidden together with BetAmountBox, but only when
	/// PremiumBetAmountBox is assigned.
	/// </summary>
	public GameObject TotalBetAmountBox;
	/// <summary>
	/// Shown instead of the normal bet boxes on premium-currency machines.
	/// </summary>
	public GameObject PremiumBetAmountBox;    
    // End of code for normalBetAmount react if premium bet is in use
    public GameObject coinStoreCollectIndication;					// Indication object applied on machine after player gets the free coin store prize
    /// <summary>
    /// Found among the children of moreGamesButton in Awake. setMoreGamesButtonText writes to it
    /// only when it was found.
    /// </summary>
    ILocalisedText more_games_text;                                 // Localised Text Component of more_games text
    
    // the following section is kept to support non-normalized/consistancy in spinButtons
    // mainly supporting BananaBlitz for backward support
    public System.Action onAutoSpin;
    /// <summary>
    /// Invoked without a null check when the spin button reports that auto spin stopped.
    /// </summary>
    public System.Action onAutoSpinStopped;
    /// <summary>
    /// Invoked through a lambda added in Start. The lambda reads the field at click time, so the
    /// delegate can be assigned after Start, but it must be assigned before the first click.
    /// </summary>
    public System.Action onOpenPremiumStorePressed;
    
    /// <summary>
    /// Each delegate type below is the signature of one button event. Only the spin and
    /// speed-change types carry the chosen SPIN_SPEED_SETTINGS.
    /// </summary>
    public delegate void spinPressed(SPIN_SPEED_SETTINGS speed);
    public delegate void betUpPressed();
    public delegate void betDownPressed();
    public delegate void LinesUpPressed();
    public delegate void LinesDownPressed();
    public delegate void LinesPressed();
    public delegate void maxBetPressed();
    public delegate void moreGamesPressed();
    public delegate void moreCoinsPressed();
    public delegate void openStorePressed();
    public delegate void settingsPressed();
    public delegate void collectPressed();
    public delegate void infoPressed();
    public delegate void payTablePressed();
    public delegate void gamblePressed();
    public delegate void OnSpeedChangedDuringAutoSpin(SPIN_SPEED_SETTINGS speed);
    
    /// <summary>
    /// Raised by SpinPressed on every spin, whether it comes from spinButton, reelsSpinButton or
    /// maxBetButton. It is invoked without a null check, so a subscriber is required.
    /// </summary>
    public event spinPressed onSpinPressed;
    public event betUpPressed onBetUpPressed;
    public event betDownPressed onBetDownPressed;
    public event LinesUpPressed onLinesUpPressed;
    public event LinesDownPressed onLinesDownPressed;
    public event LinesPressed onLinesPressed;
    public event maxBetPressed onMaxBetPressed;
    public event moreGamesPressed onMoreGamesPressed;
    /// <summary>
    /// Reuses the moreGamesPressed delegate type, because the signature is the same.
    /// </summary>
    public event moreGamesPressed onMoreCoinsPressed;
    public event openStorePressed onOpenStorePressed;
    public event settingsPressed onSettingsPressed;
    public event collectPressed onCollectPressed;
    public event infoPressed onInfoPressed;
    public event payTablePressed onPayTableButtonPressed;
    /// <summary>
    /// Reuses the payTablePressed delegate type, because the signature is the same.
    /// </summary>
    public event payTablePressed onGambleButtonPressed;
    public event OnSpeedChangedDuringAutoSpin onSpeedChangedDuringAutoSpin;

    // MESSAGE STRIP:
    public GameObject m_messageLabelGameObject;                                     // GameObject for the Button row messages label (message strip)
    /// <summary>
    /// Looked up among the children of m_messageLabelGameObject in Awake. The message strip runs
    /// only when this is found.
    /// </summary>
    ITextComponent m_messageLabelText;                                              // Text component of the button row message strip
    /// <summary>
    /// Set when a strip animation starts and cleared in the chain's complete handler. While it is
    /// set, new messages are dropped, not queued.
    /// </summary>
    bool m_isMessageStripWorking;                                                   // Indicates the state of the message strip tween (started, but not finished)
    /// <summary>
    /// Kept so that OnDestroy can complete a strip animation that is still running.
    /// </summary>
    GoTweenChain m_messageStripTweenChain;                                          // GoTweenChain variable for the message strip tween
    
    // MORE COINS
    tk2dUIItem m_MoreCoinsButton;
    public GameObject m_MoreCoinsObject;

    //
    // new assets
    public GameObject betLockObject;
    // indicates ability to overcome bet.

    // Used to reposition buttons when progressive jackpot bar is visible
    public GameObject progJackpotMoreGamesReposition;                                   // Reposition for MoreGames
    public GameObject progJackpotSettingsReposition;                                    // Reposition for Settings

    //
    //
    // Jackpot Bar
    JackpotBarGUI jackpotGUI;                                                       // The animation component of jackpot label
    /// <summary>
    /// Set as soon as the bar starts popping out. It is cleared only when the retract tween
    /// completes, so a banner request during the retract will not pop the bar out again.
    /// </summary>
    bool isJackpotBarUp;                                                            // Indicates condition of jackpot label
    //
    //
    // Store Indication
    GameObject storeIndication;                                                     // Refers to the yellow market-like sprite.

    /// <summary>
    /// When true, every new positive win shown by setWinAmount spawns an explosion effect above the
    /// win label.
    /// </summary>
    public bool hasWinLabelSparkle = true;

    /// <summary>
    /// Mirrors the last value given to setButtonsToInSpinState. setCollectState reads it to put off
    /// enabling collect until the spin ends.
    /// </summary>
    bool m_isInSpin;
    /// <summary>
    /// Stored by setCollectState, so the collect button can be re-enabled when the spin state ends.
    /// </summary>
    bool m_canCollect;
    /// <summary>
    /// Set by showAutoSpin and cleared by disableAutoSpin. In a spin, it decides which spin-button
    /// rule applies.
    /// </summary>
    bool m_canAutoSpin;
    /// <summary>
    /// Cleared by the first SpinPressed call, which is the one moment the spin button's text layout
    /// is refreshed.
    /// </summary>
    bool m_isFirstGame = true;
	//
	//
    // Creditz
    long m_lastDisplayedWinAmount;
    //
    // Machine information
    MachineSettings m_currentMachineSettings;
    //
    // FreeSpin
    IFreeSpinsContainer m_freeSpinsContainer;
    /// <summary>
    /// Owns the animated count of the normal balance label. Every normal balance setter forwards to
    /// it.
    /// </summary>
    GUIBalanceComponent m_normalBalanceComponent;
    GUIBalanceComponent m_premiumBalanceComponent;
    
    /// <summary>
    /// Owns the score progress bar, the level label and the score label. setScore and setLevel
    /// forward to it.
    /// </summary>
    private GUILevelComponent m_levelComponent;
    /// <summary>
    /// Exists only on machines with progressive jackpots. The two progressive setters use it
    /// without a null check.
    /// </summary>
    private ProgressiveJackpotsGUI m_ProgressiveJackpotsGUI;
    //
    int m_linesCount;

    /// <summary>
    /// Only wraps m_linesCount. setLines writes it, and the bet up and bet down message strip reads
    /// it.
    /// </summary>
    int m_lines { get { return m_linesCount; } set { m_linesCount = value; } }

    /// <summary>
    /// Runs before Start. It turns each optional label GameObject into an ITextComponent and
    /// creates the helper components that the setters use.
    /// </summary>
    void Awake()
    {
        // moreGamesButton must be assigned. The lookup may still return null, and
        // setMoreGamesButtonText allows for that.
        more_games_text = moreGamesButton.GetComponentInChildren(typeof(ILocalisedText)) as ILocalisedText;

        // jackpotBar must be assigned, because GetComponent is called on it directly.
        jackpotGUI = jackpotBar.GetComponent<JackpotBarGUI>();
        
        // The message label is optional. Without it, m_messageLabelText stays null and
        // showButtomBarMessageStrip does nothing.
        if (m_messageLabelGameObject != null)
            m_messageLabelText = (ITextComponent)m_messageLabelGameObject.GetComponentInChildren(typeof(ITextComponent));            // Text component of the button row message strip        
        
        // Start of code for normalBetAmount react if premium bet is in use
        //
        // gets total bet label gameobject
        if (totalBetLabelObject == null)
            totalBetLabelText = totalBetLabel;
        else
            totalBetLabelText = (ITextComponent)totalBetLabelObject.GetComponent(typeof(ITextComponent));
        // End of code for normalBetAmount react if premium bet is in use
        
        //
        // gets bet label gameobject
        if (betLabelObject == null)
            betLabelText = betLabel;
        else
            betLabelText = (ITextComponent)betLabelObject.GetComponent(typeof(ITextComponent));

        //
        // gets winLabel gameobject
        if (winLabelObject == null)
        {
            winLabelObject = winLabel.gameObject;
            winLabelText = winLabel;
        }
        else
            winLabelText = (ITextComponent)winLabelObject.GetComponent(typeof(ITextComponent));
        
        //
        // gets balanceLabel gameobject
        if (balanceLabelObject == null)
            balanceLabelText = balanceLabel;
        else
            balanceLabelText = (ITextComponent)balanceLabelObject.GetComponent(typeof(ITextComponent));

        // If both premiumBalanceLabelObject and premiumBalanceLabel are unset,
        // premiumBalanceLabelText is null when it is passed to GUIBalanceComponent.Create.
        if (premiumBalanceLabelObject == null)
            premiumBalanceLabelText = premiumBalanceLabel;
        else
            premiumBalanceLabelText = (ITextComponent)premiumBalanceLabelObject.GetComponent(typeof(ITextComponent));

        //
        // gets scoreLabel gameobject
        if (scoreLabelObject == null)
            scoreLabelText = scoreLabel;
        else
            scoreLabelText = (ITextComponent)scoreLabelObject.GetComponent(typeof(ITextComponent));
        
        //
        // gets jackpotLabel gameobject
        if (jackpotLabelObject == null)
            jackpotLabelText = jackpotLabel;
        else
            jackpotLabelText = (ITextComponent)jackpotLabelObject.GetComponent(typeof(ITextComponent));
        
        //
        //
        if (levelLabelObject == null)
        {
            levelLabelObject = levelLabel.gameObject;
            levelLabelText = levelLabel;
        }
        else
            levelLabelText = (ITextComponent)levelLabelObject.GetComponent(typeof(ITextComponent));

        // The more-coins button is optional and is looked up only when its GameObject is assigned.
        if (m_MoreCoinsObject != null)
            m_MoreCoinsButton = m_MoreCoinsObject.GetComponent<tk2dUIItem>();
         
        
        // Both balance helpers are attached to this GameObject and given the label resolved above.
        // This is why the label resolution must run first.
        m_normalBalanceComponent = GUIBalanceComponent.Create(balanceLabelText, gameObject);
        m_premiumBalanceComponent = GUIBalanceComponent.Create(premiumBalanceLabelText, gameObject);
        // The level helper receives the resolved level and score text components, together with
        // the progress bar.
        m_levelComponent = new GUILevelComponent(scoreProgressBar, levelLabelText, scoreLabelText);
    }

    // Use this for initialization
    protected virtual void Start()
    {
        // openStoreButton must contain a tk2dSprite. Its GameObject becomes the store icon that
        // setCoinStoreCollectState toggles.
        storeIndication = openStoreButton.GetComponentInChildren<tk2dSprite>().gameObject;
        initSpinButton();
        // reelsSpinButton goes through onReelsSpinPressed, not straight to SpinPressed, so that
        // the spin button can react to a spin that did not start on itself.
        reelsSpinButton.OnClick += onReelsSpinPressed;
        moreGamesButton.OnClick += this.MoreGamesPressed;
        openStoreButton.OnClick += this.OpenStorePressed;
        if (openPremiumStoreButton != null)
            openPremiumStoreButton.OnClick += () => onOpenPremiumStorePressed();
        if (settingsButton != null)
            settingsButton.OnClick += this.SettingsPressed;
        if (payTableButton != null)
            payTableButton.OnClick += this.payTableButtonPressed;
        if (gambleButton != null)
            gambleButton.onClick += this.gambleButtonPressed;
        if (menuButton != null)
            menuButton.OnDown += this.MenuPressed;
        if (FBButton != null)
            FBButton.OnDown += this.FBPressed;
        
        betUpButton.OnClick += this.betUpPress;
        betDownButton.OnClick += this.betDownPress;
        // Skipped when the premium button is the same object as the normal one; otherwise each
        // click would raise bet up twice.
        if (premiumBetUpButton != null && premiumBetUpButton != betUpButton)
            premiumBetUpButton.OnClick += this.betUpPress;
        if (premiumBetDownButton != null && premiumBetDownButton != betDownButton)
            premiumBetDownButton.OnClick += this.betDownPress;
        
        if( linesUp !=null)
            linesUp.OnClick += linesUpPressed;
        
        if( linesDown !=null)
            linesDown.OnClick += linesDownPressed;
        if (btn_lines != null)
            btn_lines.OnClick += buttonLinesPressed;
          
        // Max bet adds two handlers, and they run in the order they were added: first maxBetPress
        // raises the max bet event, then onReelsSpinPressed starts a spin with the chosen speed.
        if (maxBetButton != null)
        {
            maxBetButton.OnClick += this.maxBetPress;
            maxBetButton.OnClick += onReelsSpinPressed;
        }
        
        if (collectButton != null)
        {
            collectButton.OnCollectPress += this.onCollectPress;
        }
        if (m_MoreCoinsButton != null)
        {
            m_MoreCoinsButton.OnClick += this.MoreCoinsPressed;
        }
        // The win label starts out with the localised word, not a number. m_lastDisplayedWinAmount
        // is 0, so the first positive win that is set counts as new and sparkles.
        m_lastDisplayedWinAmount = 0;
        winLabelText.text = LanguageManager.Instance.GetTextValue("word_win");
        
    }
    
    /// <summary>
    /// Prefers the tk2dTextMesh and then the label GameObject. If neither is assigned, it returns
    /// Vector3.zero.
    /// </summary>
    public Vector3 getBalanceLabelPosition()
    {
		if (balanceLabel != null)
			return balanceLabel.transform.position;
		else if (balanceLabelObject != null)
			return balanceLabelObject.transform.position;
		return Vector3.zero;
    }

    public Vector3 getPremiumBalanceLabelPosition()
    {
		if (premiumBalanceLabel != null)
			return premiumBalanceLabel.transform.position;
		else if (premiumBalanceLabelObject != null)
			return premiumBalanceLabelObject.transform.position;
		return Vector3.zero;
    }

    /// <summary>
    /// Stores the settings and adapts the layout to them: which free-spin container to use, room
    /// and panels for progressive jackpots, and premium-currency bet controls. setFreeSpins,
    /// addedFreeSpinsAnimation and the progressive setters all need this call first.
    /// </summary>
    public void setMachineSettings(MachineSettings machineSettings)
    {
        //
        // Set MachineSettings
        m_currentMachineSettings = machineSettings;

        // For a custom container, the prefab is loaded with the machine tag, instantiated, centred
        // on the spin button and parented under this GUI.
        if (machineSettings.data.hasCustomFreeSpinsContainer)
        {
                    
            // Try to load from resources folder
            GameObject asset = ResourceManager.sharedManager.LoadPrefab("BaseSlotEngine/FreeSpinsContainerGUI", machineSettings.MACHINE_TAG);	// LOAD FROM BASESLOTENGINE - since we have this on all games
                
            GameObject instance = (GameObject)Instantiate(asset);
            m_freeSpinsContainer = (IFreeSpinsContainer)instance.GetComponent(typeof(IFreeSpinsContainer));
            m_freeSpinsContainer.setPosition(spinButton.transform.position);
            instance.transform.parent = this.transform;
            // Resets the new container to zero free spins. On a container that hides the spin
            // button, this also makes sure the spin button is active.
            setFreeSpins(0);
        }
        else
            m_freeSpinsContainer = new FreeSpinsContainer(freeSpinsContainer, SparkelsOnFreeSpinsContainer, freeSpinsAmount);

        // Progressive jackpots need space in the top area, so buttons and labels are moved before
        // the panel is added.
        if (machineSettings.data.jackpotConfiguration.hasProgressiveJackpots)
        {
       		// Reset buttons positions
			if(progJackpotMoreGamesReposition != null)
				moreGamesButton.gameObject.transform.position = progJackpotMoreGamesReposition.transform.position;
			if(progJackpotSettingsReposition != null)
				settingsButton.gameObject.transform.position = progJackpotSettingsReposition.transform.position;
			
            // shift down score and balance for progressive jackpot space
			Transform positionTransform = null;
            // Each label's parent container gets local y -22. positionTransform ends up as the
            // last one that exists, checked in the order balance, score, premium balance, and that
            // container anchors the jackpot panel.
            if (balanceLabelObject != null)
            {
                positionTransform = balanceLabelObject.transform.parent;
                positionTransform.localPosition = new Vector3(positionTransform.localPosition.x, -22.0f, positionTransform.localPosition.z);
            }
            if (scoreLabelObject != null)
            {
                positionTransform = scoreLabelObject.transform.parent;
                positionTransform.localPosition = new Vector3(positionTransform.localPosition.x, -22.0f, positionTransform.localPosition.z);
            }
            if (premiumBalanceLabelObject != null)
            {
                positionTransform = premiumBalanceLabelObject.transform.parent;
                positionTransform.localPosition = new Vector3(positionTransform.localPosition.x, -22.0f, positionTransform.localPosition.z);
            }
                        
            // The panel prefab is loaded with the machine tag and must carry
            // ProgressiveJackpotsGUI.
            GameObject gameObj = ResourceManager.sharedManager.LoadPrefab("BaseSlotEngine/ProgressiveJackpotsGUI", machineSettings.MACHINE_TAG); // LOAD FROM BASESLOTENGINE - since we have this on all games
            GameObject gameObjIns = (GameObject)Instantiate(gameObj);
            m_ProgressiveJackpotsGUI = gameObjIns.GetComponent<ProgressiveJackpotsGUI>();
			
			// position progressive jackpot GUI - CHANGED TO DEPEND ON COORDINATES OF TOP ITEM - WIN LABEL OR BALANCE TEXT BOX
			float yCoOrd = 30;
            float xCoOrd = 20;
			
            // When a container was found, yCoOrd becomes its new y of -22, and the panel is
            // parented to that container's parent.
            if (positionTransform != null)
			{
                yCoOrd = positionTransform.localPosition.y;
				gameObjIns.transform.parent = positionTransform.parent;
			}
			else
			{
				gameObjIns.transform.parent = this.transform;
			}
            // Set after reparenting, so the value is local to the new parent. With a shifted label
            // container, the panel lands at (20, -22 - 33 = -55).
            m_ProgressiveJackpotsGUI.transform.localPosition = new Vector3(xCoOrd, yCoOrd - 33.0f, m_ProgressiveJackpotsGUI.transform.localPosition.z);
        }
        
        // Premium-currency machines show the premium bet box and write the bet to the premium
        // total bet label.
        if (machineSettings.data.currencyType == CurrencyType.PREMIUM_COINS)
        {
            // LOAD AND SET GUI AS REQUIRES - USE NON-PREMIUM PROPERTIES TO ACCOUNT FOR NON CONFORMING GAMES EG: MERM-II
            if (PremiumBetAmountBox != null)
            {
                TotalBetAmountBox.SetActive(false);
                BetAmountBox.SetActive(false);
                PremiumBetAmountBox.SetActive(true);
            }
            // From here on, setBet writes to the premium total bet label instead of the normal bet
            // label.
            if (premiumTotalBetLabelObject == null)
                betLabelText = premiumTotalBetLabel;
            else
                betLabelText = (ITextComponent)premiumTotalBetLabelObject.GetComponent(typeof(ITextComponent));
            
            // REASSIGN SEPERATE PREMIUM BUTTONS - DEBATABLE - CREATED THIS NEW WAY CAUSE OF GUI SUBCOMPONENTS
            betUpButton = premiumBetUpButton;
            betDownButton = premiumBetDownButton;
        }
    }

    /// <summary>
    /// Tells spinButton that a spin started elsewhere, then asks it for the chosen speed. This way
    /// reelsSpinButton and max bet start the same kind of spin as the main button.
    /// </summary>
    void onReelsSpinPressed()
    {
        spinButton.onSpinPressedOutsideThisButton();
        SpinPressed(spinButton.getChosenSpinSpeed());
    }

    /// <summary>
    /// Routes the spin button's own spin, auto-spin start and stop, and speed change into this
    /// class. It is virtual so that a subclass can wire a different spin button.
    /// </summary>
    protected virtual void initSpinButton()
    {
        spinButton.onSpin += this.SpinPressed;
        spinButton.onAutoSpin += this.OnAutoSpin;
        spinButton.stopAutoSpin += this.stopAutoSpin;
        spinButton.spinSpeedChanged += this.SpinSpeedChanged;
    }

    /// <summary>
    /// Forwards to the onAutoSpin delegate, which must be assigned.
    /// </summary>
    void OnAutoSpin()
    {
        onAutoSpin();
    }

    /// <summary>
    /// Forwards to the onAutoSpinStopped delegate, which must be assigned.
    /// </summary>
    void stopAutoSpin()
    {
        onAutoSpinStopped();
    }

    /// <summary>
    /// The flag changes how setButtonsToInSpinState treats the spin button during the next spins.
    /// </summary>
    public virtual void showAutoSpin()
    {
        m_canAutoSpin = true;
        spinButton.ShowAutoSpin();
    }

    /// <summary>
    /// Clears the flag and also tells the spin button to stop its auto spin.
    /// </summary>
    public virtual void disableAutoSpin()
    {
        m_canAutoSpin = false;
        spinButton.StopAutoSpin();
    }

    /// <summary>
    /// Locks or unlocks the controls when a spin starts or ends. In a spin, bet, lines, store,
    /// settings, more games and pay table are disabled, and the spin button depends on auto spin,
    /// the machine type and enableStopSpin. Out of a spin, everything is enabled again.
    /// </summary>
    public virtual void setButtonsToInSpinState(bool isInSpin, MachineType machineType, bool enableStopSpin)
    {
        m_isInSpin = isInSpin;
        
        if (isInSpin == true)
        {
            // Without auto spin the spin button stays usable as a stop button, except on cascade
            // machines or when the caller disallows stopping.
            if (!m_canAutoSpin)
            {
                //
                // Not auto spin mode
                
                //
                // the spin can't be stopped in cascade machines or when stopping is not enabled
                if( (machineType == MachineType.CASCADE) || !enableStopSpin)
                { 
                    Tools.disableButton(this.spinButton.UIButton, LanguageManager.Instance.GetTextValue("generic_stop_spin"));
                    Tools.disableButton(this.reelsSpinButton);
                }
            }
            else
            {
                // get current spinspeed and re-enable spinbutton clickble
                if(spinButton is SpinButtonBonanza)
                    Tools.enableButton(this.spinButton.UIButton, LanguageManager.Instance.GetTextValue("generic_stop_auto_spin"));
            }

            // Each disable call gets a localised "disabled" text key, which is passed to
            // Tools.disableButton with the button.
            Tools.disableButton(this.openStoreButton, LanguageManager.Instance.GetTextValue("generic_store_disabled"));
            Tools.disableButton(this.openPremiumStoreButton, LanguageManager.Instance.GetTextValue("generic_store_disabled"));
            Tools.disableButton(this.settingsButton, LanguageManager.Instance.GetTextValue("generic_menu_disabled"));
            Tools.disableButton(this.moreGamesButton, LanguageManager.Instance.GetTextValue("generic_more_games_disabled"));
            Tools.disableButton(this.betDownButton, LanguageManager.Instance.GetTextValue("generic_bet_disabled"));
            Tools.disableButton(this.betUpButton, LanguageManager.Instance.GetTextValue("generic_bet_title_disabled"));
            Tools.disableButton(this.maxBetButton, LanguageManager.Instance.GetTextValue("generic_lines_disabled"));
            Tools.disableButton(this.linesUp, LanguageManager.Instance.GetTextValue("generic_bet_title_disabled"));
            Tools.disableButton(this.linesDown, LanguageManager.Instance.GetTextValue("generic_bet_disabled"));
            Tools.disableButton(this.payTableButton, LanguageManager.Instance.GetTextValue("generic_paytable_disabled"));
            if (collectButton != null)
            {
                collectButton.setEnabled(false);
            }
        }
        else
        {
            // Leaving a spin re-enables both spin triggers, whatever rule disabled them above.
            Tools.enableButton(this.spinButton.UIButton, LanguageManager.Instance.GetTextValue("generic_spin"));
            Tools.enableButton(this.reelsSpinButton, null);
            Tools.enableButton(this.openStoreButton, LanguageManager.Instance.GetTextValue("generic_store_title"));
            Tools.enableButton(this.openPremiumStoreButton, LanguageManager.Instance.GetTextValue("generic_store_title"));
            Tools.enableButton(this.settingsButton, LanguageManager.Instance.GetTextValue("generic_menu_title"));
            Tools.enableButton(this.moreGamesButton, LanguageManager.Instance.GetTextValue("word_more_games"));
            Tools.enableButton(this.betDownButton, LanguageManager.Instance.GetTextValue("generic_bet"));
            Tools.enableButton(this.betUpButton, LanguageManager.Instance.GetTextValue("generic_bet_title"));
            Tools.enableButton(this.maxBetButton, LanguageManager.Instance.GetTextValue("generic_lines"));
            Tools.enableButton(this.linesUp, LanguageManager.Instance.GetTextValue("generic_bet_title"));
            Tools.enableButton(this.linesDown, LanguageManager.Instance.GetTextValue("generic_bet"));
            Tools.enableButton(this.payTableButton, LanguageManager.Instance.GetTextValue("generic_paytable"));
            
            // Collect comes back only when setCollectState said a collect is available. If that
            // happened during the spin, this is where it takes effect.
            if (m_canCollect && collectButton != null)
                collectButton.setEnabled(true);
        }
    }

    /// <summary>
    /// Disables both spin triggers outside the spin-state logic. A later
    /// setButtonsToInSpinState(false) or EnableSpinButton turns them back on.
    /// </summary>
    public void DisableSpinButton()
    {
        Tools.disableButton(this.spinButton.UIButton, LanguageManager.Instance.GetTextValue("generic_stop_spin"));
        Tools.disableButton(this.reelsSpinButton);
    }
    
    public void EnableSpinButton()
    {
        Tools.enableButton(this.spinButton.UIButton, LanguageManager.Instance.GetTextValue("generic_spin"));
        Tools.enableButton(this.reelsSpinButton, null);
    }
    
    /// <summary>
    /// Calls the gamble button's own DisableButton as well as the shared Tools helper. Nothing
    /// happens when there is no gamble button.
    /// </summary>
    public void DisableGambleButton()
    {
		if (gambleButton != null)
        {
			gambleButton.DisableButton();
            Tools.disableButton(gambleButton.UIButton, LanguageManager.Instance.GetTextValue("generic_gamble_disabled"));
        }
    }
    
    public void EnableGambleButton()
    {
		if (gambleButton != null)
		{
			gambleButton.EnableButton();
            Tools.enableButton(gambleButton.UIButton, LanguageManager.Instance.GetTextValue("generic_gamble_disabled"));
		}
    }
    
    /// <summary>
    /// Always stores the flag and updates the collect display. It enables or disables the button
    /// only when no spin is running; during a spin the enable waits for
    /// setButtonsToInSpinState(false).
    /// </summary>
    public void setCollectState(bool canCollect, String collectTimeString)
    {
        m_canCollect = canCollect;
        if (collectButton != null)
        {
            collectButton.Display(canCollect, collectTimeString);
            if (!m_isInSpin)
            {
                collectButton.setEnabled(canCollect);
            }
        }
    }
    
    /// <summary>
    /// Shows either the collect indication or the normal store icon on the store button. When the
    /// store may not be displayed, the icon always wins, whatever canCollect is.
    /// </summary>
    public void setCoinStoreCollectState(bool canCollect, String collectTimeString, bool hasTakenCoinStoreBonus)
    {
        if (CoinStoreManager.instance.canStoreBeDsiplayed)
        {
            if (canCollect)
            {
                // The start animation runs only when the indication goes from hidden to shown, so
                // repeated calls while it is active do not restart it.
                if (!coinStoreCollectIndication.activeSelf)
                {
                    coinStoreCollectIndication.GetComponent<CoinStoreCollectIndicationAnimation>().runStartAnimation(hasTakenCoinStoreBonus);
                    coinStoreCollectIndication.SetActive(true);
                }
                storeIndication.SetActive(false);
            }
            else
            {
                coinStoreCollectIndication.SetActive(false);
                storeIndication.SetActive(true);
            }
        }
        else    // hide store labels per configuration
        {
            coinStoreCollectIndication.SetActive(false);
            storeIndication.SetActive(true);
        }
    }

    public void setBetDownButtonState(bool enabled)
    {
        if (enabled)
        {
            Tools.enableButton(betDownButton, LanguageManager.Instance.GetTextValue("generic_bet"));
        }
        else
        {
            Tools.disableButton(betDownButton, LanguageManager.Instance.GetTextValue("generic_bet_disabled"));
        }
    }

    /// <summary>
    /// When enabled, the lock is always hidden. When disabled, the lock is shown only if
    /// displayLock is set; with displayLock false, a lock that is already visible stays as it is.
    /// </summary>
    public void setBetUpButtonState(bool enabled, bool displayLock)
    {
        if (enabled)
        {
            if (null != betLockObject)
            {
                betLockObject.SetActive(false);
            }
            Tools.enableButton(betUpButton, LanguageManager.Instance.GetTextValue("generic_bet_title"));
        }
        else
        {
            if (null != betLockObject && displayLock)
            {
                betLockObject.SetActive(true);
            }
            Tools.disableButton(betUpButton, LanguageManager.Instance.GetTextValue("generic_bet_title_disabled"));
        }
    }
    /// <summary>
    /// Acts on m_MoreCoinsButton, which is null when m_MoreCoinsObject is not assigned.
    /// </summary>
    public void setMoreCoinsButtonState(bool enabled)
    {
        if (enabled)
        {
            Tools.enableButton(m_MoreCoinsButton, LanguageManager.Instance.GetTextValue("generic_purchase"));
        }
        else
        {
            Tools.disableButton(m_MoreCoinsButton, LanguageManager.Instance.GetTextValue("generic_purchase_disabled"));
        }
    }

    public void setLineDownButtonState(bool enabled)
    {
        if (enabled)
        {
            Tools.enableButton(linesDown, LanguageManager.Instance.GetTextValue("generic_bet"));
        }
        else
        {
            Tools.disableButton(linesDown, LanguageManager.Instance.GetTextValue("generic_bet_disabled"));
        }
    }
    
    public void setLineUpButtonState(bool enabled)
    {
        if(enabled)
        {
            Tools.enableButton(linesUp, LanguageManager.Instance.GetTextValue("generic_bet_title"));
        }
        else
        {
            Tools.disableButton(linesUp, LanguageManager.Instance.GetTextValue("generic_bet_title_disabled"));
        }
    }
    
    public void setMaxBetButtonState(bool enabled)
    {
        if (enabled)
        {
            Tools.enableButton(maxBetButton, LanguageManager.Instance.GetTextValue("generic_lines"));
        }
        else
        {
            Tools.disableButton(maxBetButton, LanguageManager.Instance.GetTextValue("generic_lines_disabled"));
        }
    }

    /// <summary>
    /// Needs m_ProgressiveJackpotsGUI, which exists only after setMachineSettings on a machine with
    /// progressive jackpots.
    /// </summary>
    public void setProgressiveJackpotStatus(eJackpotType jackpotType, bool status)
    {
        m_ProgressiveJackpotsGUI.setProgressiveJackpotStatus(jackpotType, status);
    }

    /// <summary>
    /// Loads and instantiates the bet-available sparkle the first time, placed at the first
    /// tk2dSprite under the current betUpButton and parented here. Later calls only reactivate it.
    /// </summary>
    public void showNewMaxBet()
    {
        if (SparkelsOnBetUpObject == null)
        {
            //
            // Instanciate the prefab
            GameObject sparklePrefab = (GameObject)Resources.Load("Canvas/AdditionalGUIElements/BetAvailableGUI");
            SparkelsOnBetUpObject = (GameObject)Instantiate(sparklePrefab);
            // ADDED TO SAME POSITION AS OVERLAY CAUSE IT SHOULD NOT CHANGE
            SparkelsOnBetUpObject.gameObject.transform.position = betUpButton.GetComponentInChildren<tk2dSprite>().gameObject.transform.position;	// CHANGED TO SHOW BELOW BUTTON NOT ON TOP OF IT
            SparkelsOnBetUpObject.transform.parent = this.transform;
        }
        if (SparkelsOnBetUpObject != null)
        {
            SparkelsOnBetUpObject.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Destroys the sparkle and clears the reference, so that the next showNewMaxBet builds a fresh
    /// one.
    /// </summary>
    public void destroySparklesOnBet()
    {
        if (SparkelsOnBetUpObject != null)
        {
            Destroy(SparkelsOnBetUpObject);
            SparkelsOnBetUpObject = null;
        }
    }

    /// <summary>
    /// Forwards the count to the container. When that container hides the spin button during free
    /// spins, any positive count hides it, and zero or less shows it again.
    /// </summary>
    public void setFreeSpins(int freeSpins)
    {
        m_freeSpinsContainer.setFreeSpins(freeSpins);

        // OVERRIDE FOR MERM-II
        if (m_freeSpinsContainer.shouldHideSpinButton)
        {
            if (0 < freeSpins)  // game mode is free spin
                spinButton.gameObject.SetActive(false);
            else            // game mode is not free spin
                spinButton.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Uses MACHINE_TAG from the stored settings, so setMachineSettings must have been called.
    /// </summary>
    public void addedFreeSpinsAnimation(int freeSpins)
    {
        m_freeSpinsContainer.playAddedFreeSpinsAnimation(
            freeSpins
            ,   m_currentMachineSettings.MACHINE_TAG
            );
    }

    /// <summary>
    /// Stores the count for the bet message strip and writes it as plain digits to LineLabel when
    /// it exists.
    /// </summary>
    public void setLines(int lines)
    {
        m_lines = lines;
        
        if (LineLabel != null)
            LineLabel.text = String.Format("{0}", lines);
    }

    /// <summary>
    /// Writes to whichever label Awake or setMachineSettings last assigned to betLabelText.
    /// </summary>
    public void setBet(int bet)
    {
        betLabelText.text = Tools.getNumericFormatString(bet);
    }

	public void setTotalBet(int totalBet)
    {
        if (totalBetLabelText != null)
            totalBetLabelText.text = Tools.getNumericFormatString(totalBet);
    }

    /// <summary>
    /// Always writes the formatted amount. The sparkle fires only for a positive amount that
    /// differs from the last one that sparkled. Zero never updates m_lastDisplayedWinAmount, so
    /// setting 500, then 0, then 500 sparkles only once.
    /// </summary>
    public void setWinAmount(long winAmount)
    {
        
        if (m_lastDisplayedWinAmount != winAmount)
        {
            //
            // Update last win
            if (winAmount > 0)
            {
                this.m_lastDisplayedWinAmount = winAmount;
                
                //
                // Start display if needed
                if (hasWinLabelSparkle == true)
                {
                    GameObject prefab = (GameObject)Resources.Load("Prefab/EffectsAndAnimations/WinLabelExplo");
                    GameObject instance = (GameObject)GameObject.Instantiate(prefab);
                    // Places the effect at the win label's x and z, raised by the renderer's
                    // vertical half-extent, so that it sits on the label's top edge.
                    instance.transform.position = new Vector3(winLabelObject.gameObject.transform.position.x, winLabelObject.gameObject.transform.position.y + winLabelObject.gameObject.GetComponent<Renderer>().bounds.extents.y, winLabelObject.gameObject.transform.position.z);
                }
            }
        }
        
        winLabelText.text = Tools.getNumericFormatString(winAmount);
    }

    /// <summary>
    /// Uses a 1 second rise animation.
    /// </summary>
    public void setBalance(long balance)
    {
        //
        // Generic normal speed balance set
        setBalance(balance, 1.0f);
    }

    /// <summary>
    /// Sets the balance with no rise animation.
    /// </summary>
    public void setBalanceImmediate(long balance)
    {
        m_normalBalanceComponent.setImmediate(balance);
    }

    public void setBalance(long balance, float riseAnimationDuration)
    {
        m_normalBalanceComponent.setBalance(balance, riseAnimationDuration);
    }

    /// <summary>
    /// Changes the displayed balance by a relative amount through the balance component.
    /// </summary>
    public void addToDisplayedBalance(long change)
    {
        m_normalBalanceComponent.addToDisplayedBalance(change);
    }

    public void setPremiumBalanceImmediate(long balance)
    {
        m_premiumBalanceComponent.setImmediate(balance);
    }

    public void setPremiumBalance(long balance, float riseAnimationDuration)
    {
        m_premiumBalanceComponent.setBalance(balance, riseAnimationDuration);
    }
    
    public void setPremiumBalance(long balance)
    {
        // Same 1 second default as the normal balance.
        m_premiumBalanceComponent.setBalance(balance, 1.0f);
    }

    public void addToDisplayedPremiumBalance(long change)
    {
        m_premiumBalanceComponent.addToDisplayedBalance(change);
    }

    /// <summary>
    /// Score and level are handed to the level component, which drives the progress bar and the
    /// score text.
    /// </summary>
    public void setScore(long score, int currentLevel)
    {
        m_levelComponent.setScore(score, currentLevel);
    }

    public void setLevel(long level)
    {
        m_levelComponent.setLevel(level);
    }

    /// <summary>
    /// Amounts above 10,000,000 shrink the label to 90%, so 12,345,678 gets scale 0.9. Nothing here
    /// sets the scale back when a later amount is smaller.
    /// </summary>
    public void setJackpot(long jackpot)
    {
        jackpotLabelText.text = Tools.getNumericFormatString(jackpot);
        if (jackpot > 10000000)
            jackpotLabelText.gameObject.transform.localScale = new Vector3(0.9f, 0.9f, 1.0f);
    }

    public void setProgressiveJackpotAmount(eJackpotType jackpotType, long amount)
    {
        m_ProgressiveJackpotsGUI.setProgressiveJackpotAmount(jackpotType, amount);
    }
    
    public Vector3 getSpinButtonPosition()
    {
        return spinButton.gameObject.transform.position;
    }

    public Transform getLevelStarTransform()
    {
        return levelLabelObject.transform;
    }

    public Vector3 getWinTextPosition()
    {
        return winLabelObject.transform.position;
    }

    /// <summary>
    /// Acts only when the eligibility really changes. It pops the bar out for duration seconds
    /// unless the bar is already up or still retracting.
    /// </summary>
    public void showJackpotEligibiltyBanner(float duration, bool isEligible = true)
    {
        if (jackpotGUI != null)
        {
            if (jackpotGUI.IsEligible != isEligible)
            {
                jackpotGUI.ChangeEligibilityStatus(isEligible);
                if (!isJackpotBarUp)
                {
                    popOutJackpotBar(duration);
                }
            }
        }
    }

    /// <summary>
    /// Slides the bar down by JACKPOT_BAR_Y_OFFSET_TWEEN over 0.5 seconds with an overshooting
    /// ease, then schedules the retract. The flag is set before the tween starts, so banner
    /// requests made during the move are ignored.
    /// </summary>
    public void popOutJackpotBar(float duration)
    {
        //
        // Variables
        this.isJackpotBarUp = true;

        //
        // Prepare
        GoTweenConfig tweenConfig = new GoTweenConfig();
        // In GoKit, the two true flags make this a relative move in local space. With the default
        // 170, the bar ends up 170 units below where it started.
        PositionTweenProperty positionTween = new PositionTweenProperty(new Vector3(0,-JACKPOT_BAR_Y_OFFSET_TWEEN,0), true, true);
        tweenConfig.addTweenProperty(positionTween);
        tweenConfig.setEaseType(GoEaseType.BackOut);

        //
        // Start
        GoTween tween = new GoTween(jackpotBar.transform, 0.5f, tweenConfig);
        Go.addTween(tween);
        
        //
        // Wait for the given duration and retract the jackpot bar
        StartCoroutine(retractJackpotAfterDelay(duration));
    }

    /// <summary>
    /// A coroutine, so it stops if this GameObject is disabled or destroyed before the delay ends.
    /// </summary>
    private IEnumerator retractJackpotAfterDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        retractJackpotBar();
    }
    
    /// <summary>
    /// Moves the bar back up by the same relative offset over 0.5 seconds. Calling it without a
    /// matching pop-out shifts the bar upward from wherever it is.
    /// </summary>
    public void retractJackpotBar()
    {
        //
        // Prepare
        GoTweenConfig tweenConfig = new GoTweenConfig();
        PositionTweenProperty positionTween = new PositionTweenProperty(new Vector3(0,JACKPOT_BAR_Y_OFFSET_TWEEN,0), true, true);
        tweenConfig.addTweenProperty(positionTween);
        tweenConfig.setEaseType(GoEaseType.BackInOut);
        
        //
        // Start
        GoTween tween = new GoTween(jackpotBar.transform, 0.5f, tweenConfig);
        // The bar counts as down only once the tween finishes.
        tween.setOnCompleteHandler((t) => {
                this.isJackpotBarUp = false;
        } );
        Go.addTween(tween);
    }
    

    #region REACT TO PRESSED BUTTONS

    private void infoPress()
    {
        onInfoPressed();
    }

    /// <summary>
    /// Shows the bet info strip with the current line count, for example "20" when m_lines is 20,
    /// then removes the sparkle and raises the bet up event. The event needs a subscriber.
    /// </summary>
    private void betUpPress()
    {
        if (m_messageLabelGameObject != null)
            showButtomBarMessageStrip(String.Format(LanguageManager.Instance.GetTextValue("generic_info_bet"), m_lines.ToString()));
        destroySparklesOnBet();
        onBetUpPressed();
    }

    private void betDownPress()
    {
        if (m_messageLabelGameObject != null)
            showButtomBarMessageStrip(String.Format(LanguageManager.Instance.GetTextValue("generic_info_bet"), m_lines.ToString()));
        onBetDownPressed();
    }

    /// <summary>
    /// The lines events are null-checked, so these buttons work with no subscriber attached.
    /// </summary>
    private void linesUpPressed()
    {
        if(onLinesUpPressed != null)
            onLinesUpPressed();
    }

    private void linesDownPressed()
    {
        if (onLinesDownPressed != null)
        {
            onLinesDownPressed();
        }
    }

    private void buttonLinesPressed()
    {
        if(onLinesPressed != null)
            onLinesPressed();
    }

    /// <summary>
    /// Invoked without a null check, so a subscriber to onCollectPressed is required.
    /// </summary>
    private void onCollectPress()
    {
        onCollectPressed();
    }

    private void maxBetPress()
    {
        destroySparklesOnBet();
        onMaxBetPressed();
    }

    /// <summary>
    /// Every spin path ends here. The first spin only refreshes the spin button's text positions,
    /// then onSpinPressed is raised with the speed. It is virtual so that subclasses can add
    /// behaviour.
    /// </summary>
    public virtual void SpinPressed(SPIN_SPEED_SETTINGS speed)
    {
        if (m_isFirstGame)
        {
            m_isFirstGame = false;
            spinButton.updateTextualPositions();
        }
        onSpinPressed(speed);
    }

    /// <summary>
    /// Null-checked, so speed changes are ignored when nobody subscribes.
    /// </summary>
    public virtual void SpinSpeedChanged(SPIN_SPEED_SETTINGS speed)
    {
        if (onSpeedChangedDuringAutoSpin != null)
        {
            onSpeedChangedDuringAutoSpin(speed);
        }
    }

    /// <summary>
    /// These forwarders raise their events without null checks, so each button needs a subscriber
    /// before it is pressed.
    /// </summary>
    private void MoreGamesPressed()
    {
        onMoreGamesPressed();
    }

    private void MoreCoinsPressed()
    {
        onMoreCoinsPressed();
    }
    
    private void SettingsPressed()
    {
        onSettingsPressed();
    }

    private void payTableButtonPressed()
    {
        onPayTableButtonPressed();
    }

    private void gambleButtonPressed()
    {
        onGambleButtonPressed();
    }

    private void OpenStorePressed()
    {
        onOpenStorePressed();
    }

    private void MenuPressed()
    {
    }

    private void FBPressed()
    {
    }

    private void disableEvents()
    {
        reelsSpinButton.OnDown -= onReelsSpinPressed;
        openStoreButton.OnDown -= OpenStorePressed;
        moreGamesButton.OnDown -= MoreGamesPressed;
        menuButton.OnDown -= MenuPressed;
        if (openPremiumStoreButton != null)
            openPremiumStoreButton.OnDown -= onOpenPremiumStorePressed;
    }

    #endregion


    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Does nothing when no ILocalisedText was found under the more-games button in Awake.
    /// </summary>
    public void setMoreGamesButtonText(string text)
    {
        if (more_games_text != null)
            more_games_text.SetText(text);
    }
    
    /// <summary>
    /// Returns null when there is no background image, or when it has no IBackgroundChanger.
    /// </summary>
    public IBackgroundChanger getIBackgroundChanger()
    {
        if (backgroundImage != null)
        {
            return (IBackgroundChanger)backgroundImage.GetComponent(typeof(IBackgroundChanger));
        }
        return null;
    }

    /// <summary>
    /// Hides the quick-spin button and shifts the spin button left by half its collider's world
    /// half-width. A collider 200 units wide has extents.x 100, so localPosition.x drops by 50.
    /// </summary>
    public void disableQuickSpin()
    {
        spinButton.btn_quick.gameObject.SetActive(false);
        spinButton.transform.localPosition = new Vector3(spinButton.transform.localPosition.x - (spinButton.transform.GetComponent<BoxCollider>().bounds.extents.x * 0.5f) ,spinButton.transform.localPosition.y , spinButton.transform.localPosition.z);
    }
    
    /// <summary>
    /// Plays one message strip: the container rises 25 units in 0.5 seconds, the text crosses from
    /// x 1200 to x -1200 in 5 seconds, and the container returns in 0.5 seconds, about 6 seconds in
    /// all. Calls made while one is running are dropped.
    /// </summary>
    void showButtomBarMessageStrip(String message)
    {
        
        if (m_messageLabelText != null && !m_isMessageStripWorking)    // avoid double execution & collision
        {
            m_isMessageStripWorking = true;
            
            // Reassign text value 
            m_messageLabelText.text = message;
            
            // Get current properties     
            float yTweenOffset = 25.0f;
            // The parent of the text is moved vertically while the text itself scrolls
            // horizontally, so the two tweens never fight over one transform.
            Transform messageContainerTransform = m_messageLabelText.transform.parent; 
            Vector3 startPositionUp = messageContainerTransform.localPosition + new Vector3(0, yTweenOffset, 0);
            Vector3 originalPosition = messageContainerTransform.localPosition;
            Vector3 tweenPositionRight = new Vector3(1200, m_messageLabelText.gameObject.transform.localPosition.y, m_messageLabelText.gameObject.transform.localPosition.z);
            Vector3 tweenPositionLeft = new Vector3(-1200, m_messageLabelText.gameObject.transform.localPosition.y, m_messageLabelText.gameObject.transform.localPosition.z);
            // The text starts off to the right, keeping its own y and z, so it scrolls in from
            // outside the visible area.
            m_messageLabelText.transform.localPosition = tweenPositionRight;
            
            // Prepare
            m_messageStripTweenChain = new GoTweenChain();
            GoTween upTween = GoKitTweenExtensions.localPositionTo(messageContainerTransform, 0.5f, startPositionUp, false);			// first translation (up)
            upTween.easeType = GoEaseType.SineOut;
            m_messageStripTweenChain.append(upTween);
            GoTween swapTween = GoKitTweenExtensions.localPositionTo(m_messageLabelText.gameObject.transform, 5.0f, tweenPositionLeft, false);	// second translation (horizontal swap)
            swapTween.easeType = GoEaseType.Linear;
            m_messageStripTweenChain.append(swapTween);
            GoTween backTween = GoKitTweenExtensions.localPositionTo(messageContainerTransform, 0.5f, originalPosition, false);				// third translation (back to original position)
            backTween.easeType = GoEaseType.SineOut;
            m_messageStripTweenChain.append(backTween);
            
            // Start
            m_messageStripTweenChain.setOnCompleteHandler((AbstractGoTween tween) =>
                                                          {
                m_isMessageStripWorking = false;
            });
            // The complete handler clears the busy flag. It runs both when the chain ends normally
            // and when OnDestroy forces it to complete.
            m_messageStripTweenChain.play();
        }
    }

    /// <summary>
    /// Completes any running message strip, then removes the click handlers that Start added, using
    /// the same null checks. The bet handlers are removed from whichever buttons betUpButton and
    /// betDownButton refer to at that point.
    /// </summary>
    void OnDestroy()
    {
        if (m_messageStripTweenChain != null)
            m_messageStripTweenChain.complete();
        reelsSpinButton.OnClick -= onReelsSpinPressed;
        moreGamesButton.OnClick -= this.MoreGamesPressed;
        if (openPremiumStoreButton != null)
            openPremiumStoreButton.OnClick -= onOpenPremiumStorePressed;
        openStoreButton.OnClick -= this.OpenStorePressed;
        if (settingsButton != null)
            settingsButton.OnClick -= this.SettingsPressed;
        if (payTableButton != null)
            payTableButton.OnClick -= this.payTableButtonPressed;
        if (gambleButton != null)
            gambleButton.onClick -= this.gambleButtonPressed;
        if (menuButton != null)
            menuButton.OnDown -= this.MenuPressed;
        if (FBButton != null)
            FBButton.OnDown -= this.FBPressed;
        
        betUpButton.OnClick -= this.betUpPress;
        betDownButton.OnClick -= this.betDownPress;
        
        if (maxBetButton != null)
        {
            maxBetButton.OnClick -= this.maxBetPress;
            maxBetButton.OnClick -= onReelsSpinPressed;
        }
        
        if (collectButton != null)
        {
            collectButton.OnCollectPress -= this.onCollectPress;
        }
    }

}
#endregion
