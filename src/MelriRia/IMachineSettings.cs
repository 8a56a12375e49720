/*
 * Read-only view of one machine's configuration: bet rules, feature switches, reel layout, symbol
 * odds and graphics, sound flags, win screens and the limits on special symbols. Nearly everything
 * is a getter, so callers can inspect the settings but cannot change them through this interface.
 * Three methods compute values: the bets for a player level, the table dimensions and whether
 * wilds are tall. Serialize and Deserialize take no arguments, so they can only work on state the
 * implementation keeps itself.
 */
using System.Collections.Generic;

namespace MelriRia
{
    public interface IMachineSettings
    {
        /// <summary>
        /// MACHINE_TAG is the only property here with a setter; every other setting is read-only
        /// through this interface.
        /// </summary>
        string MACHINE_TAG { get; set; }
        int MINIMUM_BET { get; }

        bool SHOULD_AUTO_RAISE_BET { get; }

        bool ENABLE_GAMBLE { get; }

        float CONSTANT_GAMBLE_PAYOUT { get; }

        bool ENABLE_STICKY_WILDS { get; }

        bool ENABLE_STOP_SPIN { get; }

        bool ENABLE_FLYING_SACK { get; }

        bool ENABLE_LINE_CONTROL { get; }

        int LOWEST_BONUS_DENOMINATION { get; }

        MachineType MACHINE_TYPE { get; }

        CurrencyType CURRENCY_TYPE { get; }

        CalculationType CALCULATION_TYPE { get; }

        CascadeType CASCADE_TYPE { get; }

        LineQuantity NUMBER_OF_LINES { get; }

        JackpotConfiguration JACKPOT_CONFIGURATION { get; }

        HeightConfiguration HEIGHT_CONFIGURATION { get; }

        SpecialEffectsConfiguration SpecialEffects { get; }

        BonusConfiguration BONUS_CONFIGURATION { get; }

        ScatterConfiguration SCATTER_CONFIGURATION { get; }

        MachineTableType MACHINE_TABLE_TYPE { get; }

        MachineTableDimensions MACHINE_TABLE_DIMENSIONS { get; }

        /// <summary>
        /// List&lt;int&gt; is a reference type, so a caller holding this list sees the same
        /// instance the getter returns, not a snapshot.
        /// </summary>
        List<int> SYMBOL_ODDS_LIST { get; }

        SymbolSpritesDefinitions SYMBOL_SPRITES_DEFINITIONS { get; }

        SymbolGeneratedGraphicPrefabDefinitions SYMBOL_GENERATED_GRAPHIC_PREFAB_DEFINATIONS { get; }

        SymbolsStopDefinitions SYMBOL_STOP_DEFINITIONS { get; }

        bool HAS_REAL_SPIN_SOUND { get; }

        bool HAS_SCATTER_SOUND { get; }

        bool HAS_SPIN_START_SOUND { get; }

        bool HAS_SCATTER_BUILD_UP { get; }

        WinScreensDefinitions WIN_SCREENS_DEFINITIONS { get; }

        /// <summary>
        /// The bet list depends on the level argument, so two players at different levels can get
        /// different lists from the same machine.
        /// </summary>
        List<int> GetPossibleBets(int level);

        /// <summary>
        /// Returns the same struct type as MACHINE_TABLE_DIMENSIONS. A struct copy still shares its
        /// reelLengths list, so editing that list changes what other copies see.
        /// </summary>
        MachineTableDimensions GetMachineTableDimensions();

        bool IsTallWilds();

        void Serialize();

        void Deserialize();

        bool HAS_FIVE_OF_A_KIND_SCREEN { get; }

        string FIVE_OF_A_KIND_PREFAB_NAME { get; }

        bool LIMIT_SPECIAL_SYMBOLS_TO_ONE_PER_REEL { get; }

        bool LIMIT_NUMBER_OF_SPECIAL_SYMBOLS { get; }

        int QUANTITY_OF_SPECIAL_SYMBOLS { get; }
    }
}
