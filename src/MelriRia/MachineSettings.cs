/*
 * Exposes one machine's settings through IMachineSettings as read-only properties over a
 * MachineSettingsData object. Deserialize loads that object from an XML file in the editor or from
 * a text resource in play mode, and Serialize writes it back. The properties read from data on
 * every access, so replacing data takes effect immediately. Awake and Deserialize both pass
 * jackpot and machine-type facts into the height configuration, and Awake also resizes the two
 * symbol odds tables to the current symbol count. A static table maps each table type to its
 * layout.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace MelriRia
{
	public class MachineSettings : MonoBehaviour, IMachineSettings
	{
		#region IMACHINE_SETTINGS
		public bool SHOULD_AUTO_RAISE_BET					{ get { return data.should_auto_raise_bet; } }
		public bool ENABLE_GAMBLE							{ get { return data.enable_gamble; } }
		public float CONSTANT_GAMBLE_PAYOUT				{ get { return data.constant_gamble_payout; } }
		public bool ENABLE_STICKY_WILDS					{ get { return data.enableStickyWilds; } }
		/// <summary>
		/// Stop spin is reported only when the data flag is on and the height configuration has no
		/// tall non-stacked symbols.
		/// </summary>
		public bool ENABLE_STOP_SPIN						{ get { return data.enableStopSpin && !data.heightConfiguration.hasTallNotStack(); } }
		public bool ENABLE_LINE_CONTROL					{ get { return data.enableLineControl; } }
		public bool ENABLE_FLYING_SACK					{ get { return data.enableFlyingSack; } }
		public bool ENABLE_DIAMOND_SACK					{ get { return data.enableDiamondSack; } }
		public int MINIMUM_BET							{ get { return data.minimumBet; } }
		public int MINIMUM_BET_JACKPOT_ELIGIBILITY		{ get { return data.minimumBetJackpotEligibility; } }
		public int LOWEST_BONUS_DENOMINATION				{ get { return data.lowestBonusDenomination; } }
		public MachineType MACHINE_TYPE					{ get { return data.machineType; } }
		public CurrencyType CURRENCY_TYPE					{ get { return data.currencyType; } }
		public CalculationType CALCULATION_TYPE			{ get { return data.calculationType; } }
		public CascadeType CASCADE_TYPE					{ get { return data.cascadeType; } }
		public LineQuantity NUMBER_OF_LINES				{ get { return data.numberOfLines; } }
		public JackpotConfiguration JACKPOT_CONFIGURATION { get { return data.jackpotConfiguration; } }
		public HeightConfiguration HEIGHT_CONFIGURATION
		{
			get
			{
				// Calls makeSureSizeIsPositive on every read, changing the stored object before
				// handing it out.
				data.heightConfiguration.makeSureSizeIsPositive();
				return data.heightConfiguration;
			}
		}
		public SpecialEffectsConfiguration SpecialEffects { get { return data.specialEffects; } }
		public BonusConfiguration BONUS_CONFIGURATION { get { return data.bonusConfiguration; } }
		public ScatterConfiguration SCATTER_CONFIGURATION { get { return data.scatterConfiguration; } }

		public MachineTableType MACHINE_TABLE_TYPE { get { return data.machineTableType; } }

		/// <summary>
		/// Backed by the serialized machineTag field. That field names the XML file and the text
		/// resource that Deserialize reads, and it becomes the height configuration's resource tag
		/// when there is a mystery box.
		/// </summary>
		public string MACHINE_TAG { get { return machineTag; } set { machineTag = value; }}
		
		public List<int> SYMBOL_ODDS_LIST { get { return data.SymbolOdds; } }
		public List<string> RANDOM_SOUNDS_LIST { get { return data.RandomiseSoundList; } }
		public SymbolSpritesDefinitions SYMBOL_SPRITES_DEFINITIONS { get { return data.symbolSpritesDefinitions; } }
		public SymbolGeneratedGraphicPrefabDefinitions SYMBOL_GENERATED_GRAPHIC_PREFAB_DEFINATIONS { get { return data.symbolGeneratedGraphicPrefabDefinitions; } }
		public SymbolsStopDefinitions SYMBOL_STOP_DEFINITIONS { get { return data.symbolsStopDefenitions; } }

		/// <summary>
		/// Looked up in the static layout table on each read; a table type missing from that table
		/// throws KeyNotFoundException.
		/// </summary>
		public MachineTableDimensions MACHINE_TABLE_DIMENSIONS { get { return GetMachineTableDimensions(); } }

		public bool HAS_REAL_SPIN_SOUND { get { return data.hasReelSpinSound; } }
		public bool HAS_SCATTER_SOUND { get { return data.hasScatterSound; } }
		public bool HAS_SPIN_START_SOUND { get { return data.hasSpinStartSound; } }
		public bool HAS_SCATTER_BUILD_UP { get { return data.hasScatterBuildup; } }

		public bool STICKY_ON_FIRST_SCATTER_SPIN { get { return data.sideExperiencesConfiguration.stickyOnFirstScatterSpin; } }
		public WinScreensDefinitions WIN_SCREENS_DEFINITIONS { get { return data.winScreensDefinitions; } }

		public bool HAS_FIVE_OF_A_KIND_SCREEN							{ get { return data.hasFiveOfAKindScreen; } }
		public string FIVE_OF_A_KIND_PREFAB_NAME						{ get { return data.fiveOfAKindPrefabName; } }

		public bool LIMIT_SPECIAL_SYMBOLS_TO_ONE_PER_REEL				{ get { return data.limitToOneSpecialSymbolPerReel; } }
		public bool LIMIT_NUMBER_OF_SPECIAL_SYMBOLS					{ get { return data.limitNumberOfSpecialSymbols; } }
		/// <summary>
		/// With the limit off this reports 5 whatever quantityOfSpecialSymbols holds, e.g. limit
		/// false and quantity 3 gives 5; with the limit on, it gives 3.
		/// </summary>
		public int QUANTITY_OF_SPECIAL_SYMBOLS						{ get { return data.limitNumberOfSpecialSymbols ? data.quantityOfSpecialSymbols : 5; } }
		#endregion
		
		[Tooltip("Tag of the machine, should be the same as the machine's folder in 'Content'")]
		[SerializeField] string machineTag;

		/// <summary>
		/// Replaced wholesale by Deserialize; every property above reads through it, so they
		/// reflect the newly loaded object.
		/// </summary>
		public MachineSettingsData data;

		#region Pay Table Settings
		public PayTableData payTableData = new PayTableData();
		[HideInInspector] public int numberOfAdditionalSymbolOddsTables = 0;
		[HideInInspector] public SymbolOddsTableData[] symbolOddsTables;
		/// <summary>
		/// Awake resizes this table and the free-spin table to one entry per symbol; the additional
		/// tables are left as they are.
		/// </summary>
		[HideInInspector] public SymbolOddsTableData symbolOddsTable = new SymbolOddsTableData();
		[HideInInspector] public SymbolOddsTableData freeSpinSymbolOddsTable = new SymbolOddsTableData();
		#endregion

		// Odds Data is set globaly so to avoid overflow after refreshing due to previous machine we compensate.
		public void Awake ()
		{
			// Either regular or progressive jackpots count as having a jackpot for the height
			// configuration.
			data.heightConfiguration.setHasJackpot(data.jackpotConfiguration.hasJackpot || data.jackpotConfiguration.hasProgressiveJackpots);
			data.heightConfiguration.setMachineType(data.machineType);
			
			// The machine tag is handed over as the resource tag only when the height
			// configuration has a mystery box.
			if(data.heightConfiguration.hasMysteryBox)
				data.heightConfiguration.setResourceTag(MACHINE_TAG);
			
			refreshSymbolOddsTable();
		}

		/// <summary>
		/// Resizes each odds table to exactly OddsData.SYMBOLS_NUM entries. It keeps the leading
		/// entries that fit and creates fresh ones, with zero odds on all six reels, for missing
		/// symbol indices. A table already of the right length is left untouched.
		/// </summary>
		void refreshSymbolOddsTable()
		{
			if (OddsData.SYMBOLS_NUM != symbolOddsTable.table.Length)
			{
				SymbolOddsPerReel[] oddsPerReels = new SymbolOddsPerReel[OddsData.SYMBOLS_NUM];
				// Copies the smaller of the two lengths: with 10 stored entries and 12 symbols it
				// copies 10, and with 14 stored entries it copies 12 and drops the last two.
				System.Array.Copy(symbolOddsTable.table, oddsPerReels, (symbolOddsTable.table.Length > OddsData.SYMBOLS_NUM)? OddsData.SYMBOLS_NUM : symbolOddsTable.table.Length);

				// Fills the tail so that slot i holds the symbol cast from i; when the old table
				// was longer, the loop runs zero times.
				for (var i = symbolOddsTable.table.Length; i < OddsData.SYMBOLS_NUM; ++i)
					oddsPerReels[i] = new SymbolOddsPerReel((OddsData.SYMBOLS)i);

				symbolOddsTable.table = oddsPerReels;
			}

			// The free-spin table is resized the same way, independently of the main table.
			if (OddsData.SYMBOLS_NUM != freeSpinSymbolOddsTable.table.Length)
			{
				SymbolOddsPerReel[] oddsPerReels = new SymbolOddsPerReel[OddsData.SYMBOLS_NUM];
				System.Array.Copy(freeSpinSymbolOddsTable.table, oddsPerReels, (freeSpinSymbolOddsTable.table.Length > OddsData.SYMBOLS_NUM) ? OddsData.SYMBOLS_NUM : freeSpinSymbolOddsTable.table.Length);

				for (var i = freeSpinSymbolOddsTable.table.Length; i < OddsData.SYMBOLS_NUM; ++i)
					oddsPerReels[i] = new SymbolOddsPerReel((OddsData.SYMBOLS)i);

				freeSpinSymbolOddsTable.table = oddsPerReels;
			}
		}
		
		#region GETTERS / SETTERS
		/// <summary>
		/// Asks LevelComponent for the bets unlocked at the given level, passing this machine's
		/// minimum bet.
		/// </summary>
		public List<int> GetPossibleBets(int level)
		{
			return LevelComponent.getBetsUnlockedForLevel(level, ((IMachineSettings) this).MINIMUM_BET);
		}
		
		public List<int> GetPossiblePremiumBets(long premiumBalance)
		{
			// Premium bets pass a fixed 1 instead of the machine's minimum bet.
			return LevelComponent.getBetsUnlockedForPremiumBalance(premiumBalance, 1);
		}
		
		public int getMaxBetIndex()
		{
			return LevelComponent.getMaxBetIndexForLevel(int.MaxValue);
		}
		
		/// <summary>
		/// Shared by every instance, and callers receive the same dimension objects, so changing
		/// one entry's reelLengths changes it for every machine of that type. For uneven layouts
		/// reelLengths gives each reel's height, e.g. TABLE_4X4X4X3X2 has five reels of 4, 4, 4, 3
		/// and 2 symbols under numOfRows 4.
		/// </summary>
		static Dictionary<MachineTableType, MachineTableDimensions> tableTypesDictionary = new Dictionary<MachineTableType, MachineTableDimensions>()
		{
			{ MachineTableType.TABLE_3X5, new MachineTableDimensions()
				{
					numOfRows = 3,
					numOfColumns = 5,
					reelLengths = new System.Collections.Generic.List<int>{ 3, 3, 3, 3, 3 }
				}
			},
			{ MachineTableType.TABLE_4X5, new MachineTableDimensions()
				{
					numOfRows = 4,
					numOfColumns = 5,
					reelLengths = new System.Collections.Generic.List<int>{ 4, 4, 4, 4, 4 }
				}
			},
			{ MachineTableType.TABLE_3X3, new MachineTableDimensions()
				{
					numOfRows = 3,
					numOfColumns = 3,
					reelLengths = new System.Collections.Generic.List<int>{ 3, 3, 3}
				}
			},
			{ MachineTableType.TABLE_1X3, new MachineTableDimensions()
				{
					numOfRows = 1,
					numOfColumns = 3,
					reelLengths = new System.Collections.Generic.List<int>{ 1, 1, 1}
				}
			},
			{ MachineTableType.TABLE_4X4X4X3X2, new MachineTableDimensions()
				{
					numOfRows = 4,
					numOfColumns = 5,
					reelLengths = new System.Collections.Generic.List<int>{ 4, 4, 4, 3, 2}
				}
			},
			{ MachineTableType.TABLE_3X4X4X4X3, new MachineTableDimensions()
				{
					numOfRows = 4,
					numOfColumns = 5,
					reelLengths = new System.Collections.Generic.List<int>{ 3, 4, 4, 4, 3, }
				}
			},
			{ MachineTableType.TABLE_6X6, new MachineTableDimensions()
				{
					numOfRows = 6,
					numOfColumns = 6,
					reelLengths = new System.Collections.Generic.List<int>{ 6, 6, 6, 6, 6, 6}
				}
			},
			{ MachineTableType.TABLE_3X3_CLASSIC_RETRO, new MachineTableDimensions()
				{
					numOfRows = 4,
					numOfColumns = 3,
					reelLengths = new System.Collections.Generic.List<int>{ 3, 3, 3}
				}
			},
			{ MachineTableType.TABLE_6X4, new MachineTableDimensions()
				{
					numOfRows = 4,
					numOfColumns = 6,
					reelLengths = new System.Collections.Generic.List<int>{ 4, 4, 4, 4, 4, 4}
				}
			},
			{ MachineTableType.TABLE_6X5, new MachineTableDimensions()
				{
					numOfRows = 6,
					numOfColumns = 5,
					reelLengths = new System.Collections.Generic.List<int>{ 6, 6, 6, 6, 6}
				}
			}
		};
		
		public MachineTableDimensions GetMachineTableDimensions()
		{
			return tableTypesDictionary[data.machineTableType];
		}
		#endregion
		
		public bool IsTallWilds()
		{
			// Tall means taller than one cell: a wild height of 2 gives true, and 1 gives false.
			bool isTallWild = (1 < data.heightConfiguration.wildDimensions.height);
			return isTallWild;
		}
		
		/// <summary>
		/// Writes data as XML to Assets/Resources/MachinesSettings/&lt;machineTag&gt;.xml, a path
		/// relative to the working directory, replacing any existing file.
		/// </summary>
		public void Serialize()
		{
			XmlSerializer settingsSerializer = new XmlSerializer(typeof(MachineSettingsData));
			StreamWriter writer = new StreamWriter(string.Format("Assets/Resources/MachinesSettings/{0}.xml", machineTag));
			
			settingsSerializer.Serialize(writer, data);
			writer.Close();
		}
		
		/// <summary>
		/// Replaces data from XML. Outside play mode it reads the project file written by
		/// Serialize; in play mode it asks ResourceManager for the MachinesSettings text asset
		/// named by the tag.
		/// </summary>
		public void Deserialize()
		{
			XmlSerializer settingsSerializer = new XmlSerializer(typeof(MachineSettingsData));
			
			if (!Application.isPlaying)
			{
				StreamReader reader = new StreamReader (string.Format ("Assets/Resources/MachinesSettings/{0}.xml", machineTag));
				data = (MachineSettingsData)settingsSerializer.Deserialize (reader);
				reader.Close ();
			}
			else{
			TextAsset settingsTextFile = ResourceManager.sharedManager.LoadTextAsset("MachinesSettings", machineTag);
			// A missing asset returns here, keeping the previous data and skipping the height
			// setup below.
			if (settingsTextFile == null)
				return;
			StringReader settingsReader = new StringReader(settingsTextFile.text);
			data = (MachineSettingsData)settingsSerializer.Deserialize(settingsReader);

		}
			
			// Repeats Awake's setup because the height configuration just loaded is a new object
			// that has not yet received the jackpot, machine type or resource tag.
			data.heightConfiguration.setHasJackpot(data.jackpotConfiguration.hasJackpot || data.jackpotConfiguration.hasProgressiveJackpots);
			data.heightConfiguration.setMachineType(data.machineType);
			
			if(data.heightConfiguration.hasMysteryBox)
				data.heightConfiguration.setResourceTag(MACHINE_TAG);

		}
	}
}
