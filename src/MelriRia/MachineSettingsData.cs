/*
 * Holds every per-machine setting as public fields with defaults, round-tripped through
 * XmlSerializer by MachineSettings. XmlSerializer builds the object with its implicit
 * parameterless constructor, so any field absent from a file keeps the default written here.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelriRia
{
	[Serializable]
	public class MachineSettingsData
	{
		public MachineType machineType = MachineType.STEPPER;
		public CascadeType cascadeType = CascadeType.NONE;
		public CalculationType calculationType = CalculationType.NORMAL;
		public CurrencyType currencyType = CurrencyType.STANDARD;
		public bool useBonanzaGetSymbolByOdds = false;
		public bool normalSoundLoop = false;
		
		[Tooltip("Used in predefined bonuses, makes sure that the number from the server can be devided using this value")]
		public int lowestBonusDenomination = 25;
		
		[Tooltip("Limit it minimum bet in this machines to this value")]
		public int minimumBet = 1;
		public int minimumBetJackpotEligibility = 1;
        
		[Tooltip("Randomise win sounds from a poll of win sound, desregard the win value")]
		public bool useRandomWinSounds = false;
		
		[Tooltip("Generate result symbols using a constant reel")]
		public bool useConstantReel = false;

		[Tooltip("When creating symbols for cascade don't create special symbols (used in bonanza)")]
		public bool disabelSpecialSymbolsOnCascade = false;
		
		[Tooltip("When leveling up and opening a new stage should the user see an unlock popup")]
		public bool hasStageUnlockPopup = false;

		/// <summary>
		/// Its two jackpot flags are combined by MachineSettings before being passed to the height
		/// configuration.
		/// </summary>
		public JackpotConfiguration jackpotConfiguration = new JackpotConfiguration();
		
		public bool should_auto_raise_bet = false;
		public bool enable_gamble = false;
		public bool enableLineControl = false;
		public bool enableFlyingSack = false;
		public bool enableDiamondSack = false;
		public bool enableStickyWilds = false;
		
		/// <summary>
		/// Must be a key of the MachineSettings layout table; the default maps to 4 rows and 5
		/// reels of 4.
		/// </summary>
		public MachineTableType machineTableType = MachineTableType.TABLE_4X5;

		[Tooltip("Length in seconds determning how fast reels should move by one symbol")]
		public float reelSpinDurationPerSymbol = 0.075f;
		
		[Tooltip("Value describing how many symbols should be added as part of a scatter anticipation")]
		public int scatterAnticipationLength = 12;
		
		public bool hasReelSpinSound = true;
		public bool hasScatterSound = true;
		public bool hasSpinStartSound = true;
		public bool hasScatterBuildup = false;
		public bool hasCustomFreeSpinsContainer = false;
		public bool useScenesInsteadOfScreens = false;
		public bool useMenuPrefab = false;
		public bool shouldDisableQuickSpin = false;


		/// <summary>
		/// MachineSettings normalizes its size on read and fills in the jackpot, machine type and
		/// resource tag in Awake and Deserialize.
		/// </summary>
		public HeightConfiguration heightConfiguration = new HeightConfiguration();
		public LineQuantity numberOfLines = LineQuantity.TWENTY_FIVE;
		public SpecialEffectsConfiguration specialEffects = new SpecialEffectsConfiguration();
		public CascadeAnimationSettings cascadeAnimationSettings = new CascadeAnimationSettings();
		
		public BonusConfiguration bonusConfiguration = new BonusConfiguration();
		public ScatterConfiguration scatterConfiguration = new ScatterConfiguration();
		
		/// <summary>
		/// These two lists have no initializer, so they are null in a newly constructed instance
		/// until deserialized.
		/// </summary>
		public List<int> SymbolOdds;
		public List<string> RandomiseSoundList;

		public float constant_gamble_payout = 0.97f;
		/// <summary>
		/// MachineSettings reports stop spin only when this is on and there are no tall non-stacked
		/// symbols.
		/// </summary>
		public bool enableStopSpin = true;

		public FlyingSackOdds flyingSackOdds = new FlyingSackOdds();

		public ScatterBuildupConfiguration scatterBuildupConfiguration = new ScatterBuildupConfiguration();

		public SymbolSpritesDefinitions symbolSpritesDefinitions = new SymbolSpritesDefinitions();
		public SymbolGeneratedGraphicPrefabDefinitions symbolGeneratedGraphicPrefabDefinitions = new SymbolGeneratedGraphicPrefabDefinitions();
		public SymbolsStopDefinitions symbolsStopDefenitions = new SymbolsStopDefinitions();

		/// <summary>
		/// No initializer: null in a newly constructed instance.
		/// </summary>
		public WinScreensDefinitions winScreensDefinitions;
		public SideExperiencesConfiguration sideExperiencesConfiguration = new SideExperiencesConfiguration();

		public bool hasFiveOfAKindScreen = false;
		public string fiveOfAKindPrefabName;

		public bool limitToOneSpecialSymbolPerReel = true;
		public bool limitNumberOfSpecialSymbols = false;
		/// <summary>
		/// Only read while limitNumberOfSpecialSymbols is on; otherwise MachineSettings reports 5.
		/// </summary>
		public int quantityOfSpecialSymbols = 5;
		public bool enableResultSetMirroring = false;
		
		public PremiumCoinConfigurations premiumCoinConfigurations = new PremiumCoinConfigurations();
		
		public InstanceStageData instanceStageData = new InstanceStageData();
	}
}
