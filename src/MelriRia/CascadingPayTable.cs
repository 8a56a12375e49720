/*
 * Builds and serves a per-symbol payout table for cascading slot machines. The constructor fills a
 * dictionary from symbol to a list of typed value arrays. It takes these arrays either from the
 * machine settings' configured data or, when that is off, from one hard-coded layout chosen by
 * table type, then logs the result through ToString. Each array is indexed by match count, and
 * getPayTableValue looks up one entry by symbol, value type and count. The thresholds and
 * combination configuration are set once during construction and exposed through read-only
 * properties.
 */
using UnityEngine;
using System.Collections.Generic;	

using MelriRia;

namespace MelriRia{
	public class CascadingPayTable : IPayTable {
        /// <summary>
        /// Each symbol maps to a list holding at most one PayTableValue per value type;
        /// addEntryToPayTable enforces this by rejecting a second array of a type already present.
        /// </summary>
        Dictionary< OddsData.SYMBOLS, List< PayTableValue > > m_PayTable; 

        


        /// <summary>
        /// Both thresholds are assigned only by the hard-coded generate methods, so a table built
        /// from settings data leaves them at zero.
        /// </summary>
        int m_lowPayoutThreshold;
        int m_highPayoutThreshold;

        CombinationConfiguration m_combinationConfiguration;

        public CascadingPayTable(MachineSettings machineSettings, bool isFreeSpinsTable = false){
            MachineTableType machineTableType = machineSettings.MACHINE_TABLE_TYPE;

            m_PayTable = new Dictionary< OddsData.SYMBOLS, List< PayTableValue > >();
            // A default configuration with symbol combinations off is created first so the
            // hard-coded path still has one; the settings-data path replaces it below.
            combinationConfiguration = new CombinationConfiguration();
            combinationConfiguration.hasSymbolCombination = false;

            if(machineSettings.payTableData.useTableData){
                // Free-spin data is read only when the caller passes isFreeSpinsTable and the
                // settings also enable useScatterTableData; otherwise the regular data array is
                // used.
                SymbolPayData[] payTableData = isFreeSpinsTable && machineSettings.payTableData.useScatterTableData
                    ? machineSettings.payTableData.scatterData
                    : machineSettings.payTableData.data;

                foreach(SymbolPayData symbolPayData in payTableData){
                    addEntryToPayTable(symbolPayData.symbolIdentifier, symbolPayData.pay, symbolPayData.valueType);
                }

                // Replaces the default configuration created above with the settings' own object,
                // after all entries are added.
                combinationConfiguration =  machineSettings.payTableData.combinationConfiguration;
            }
            else{
                // Unlisted table types hit the default label and get the same 3x5 layout as
                // TABLE_3X5.
                switch(machineTableType){
                default:
                    generateThreeByFiveTable(machineSettings);
                    break;
                case MachineTableType.TABLE_3X5:
                    generateThreeByFiveTable(machineSettings);
                    break;
                case MachineTableType.TABLE_4X5:
                    generateFourByFiveTable();
                    break;
                case MachineTableType.TABLE_3X3:
                    generateThreeByThreeTable();
                    break;
                }
            }

            // The finished table is logged once, formatted by ToString.
            LogManager.sharedManager.Log("CASCADE_PAY_TABLE_" + ToString());
        }

		/// <summary>
		/// The 3x5 layout depends on cascade type only when special symbols are disabled on
		/// cascade. In that case NORMAL and MATCH_ANY share one set, BURSTING gets another, and any
		/// other cascade type adds no entries and leaves both thresholds at zero. When special
		/// symbols are not disabled, one default set is used.
		/// </summary>
		private void generateThreeByFiveTable(MachineSettings machineSettings){
            if(machineSettings.data.disabelSpecialSymbolsOnCascade){
                if(machineSettings.CASCADE_TYPE == CascadeType.NORMAL 
                || machineSettings.CASCADE_TYPE == CascadeType.MATCH_ANY){

                    // Arrays are indexed by match count: for NORMAL_1 here a count of 3 returns
                    // 200 and 4 returns 800. Index 0 is zero, and five-element arrays accept
                    // counts 0 to 4.
                    addEntryToPayTable(OddsData.SYMBOLS.NORMAL_1, new int[]{0, 5, 35, 200, 800} );
                    addEntryToPayTable(OddsData.SYMBOLS.NORMAL_2, new int[]{0, 3, 30, 150, 600} );
                    addEntryToPayTable(OddsData.SYMBOLS.NORMAL_3, new int[]{0, 2, 25, 100, 400} );
                    addEntryToPayTable(OddsData.SYMBOLS.NORMAL_4, new int[]{0, 0, 20, 70, 200} );
                    addEntryToPayTable(OddsData.SYMBOLS.NORMAL_5, new int[]{0, 0, 15, 50, 150} );
                    addEntryToPayTable(OddsData.SYMBOLS.NORMAL_6, new int[]{0, 0, 10, 35, 100} );
                    addEntryToPayTable(OddsData.SYMBOLS.NORMAL_7, new int[]{0, 0, 7, 20, 60} );
                    addEntryToPayTable(OddsData.SYMBOLS.NORMAL_8, new int[]{0, 0, 5, 15, 40} );

                    addEntryToPayTable(OddsData.SYMBOLS.WILD, new int[]{0, 10, 50, 200, 1000} );
                    // SCATTER, BONUS and JACKPOT are stored as SPECIAL, so lookups must ask for
                    // that type; asking for BET_MULTIPLIER on them finds no entry, logs an error
                    // and returns 0.
                    addEntryToPayTable(OddsData.SYMBOLS.SCATTER, new int[]{0, 0, 5, 10, 15}, PayTableValue.PayTableValueType.SPECIAL );
                    addEntryToPayTable(OddsData.SYMBOLS.BONUS, new int[]{0, 0, 1, 2, 3}, PayTableValue.PayTableValueType.SPECIAL );
                    addEntryToPayTable(OddsData.SYMBOLS.JACKPOT, new int[]{0, 0, 0, 1, 2}, PayTableValue.PayTableValueType.SPECIAL );

                    m_lowPayoutThreshold = 50;
                    m_highPayoutThreshold = 100;

                }
                else if(machineSettings.CASCADE_TYPE == CascadeType.BURSTING){
                     // The BURSTING set keeps the same WILD and special rows and changes only the
                     // NORMAL payouts.
                     addEntryToPayTable(OddsData.SYMBOLS.NORMAL_1, new int[]{0, 5, 30, 150, 1200} );
                    addEntryToPayTable(OddsData.SYMBOLS.NORMAL_2, new int[]{0, 5, 25, 100, 400} );
                    addEntryToPayTable(OddsData.SYMBOLS.NORMAL_3, new int[]{0, 2, 20, 80, 250} );
                    addEntryToPayTable(OddsData.SYMBOLS.NORMAL_4, new int[]{0, 0, 15, 60, 150} );
                    addEntryToPayTable(OddsData.SYMBOLS.NORMAL_5, new int[]{0, 0, 12, 40, 100} );
                    addEntryToPayTable(OddsData.SYMBOLS.NORMAL_6, new int[]{0, 0, 10, 35, 80} );
                    addEntryToPayTable(OddsData.SYMBOLS.NORMAL_7, new int[]{0, 0, 7, 25, 50} );
                    addEntryToPayTable(OddsData.SYMBOLS.NORMAL_8, new int[]{0, 0, 5, 20, 30} );

                    addEntryToPayTable(OddsData.SYMBOLS.WILD, new int[]{0, 10, 50, 200, 1000} );
                    addEntryToPayTable(OddsData.SYMBOLS.SCATTER, new int[]{0, 0, 5, 10, 15}, PayTableValue.PayTableValueType.SPECIAL );
                    addEntryToPayTable(OddsData.SYMBOLS.BONUS, new int[]{0, 0, 1, 2, 3}, PayTableValue.PayTableValueType.SPECIAL );
                    addEntryToPayTable(OddsData.SYMBOLS.JACKPOT, new int[]{0, 0, 0, 1, 2}, PayTableValue.PayTableValueType.SPECIAL );

                    m_lowPayoutThreshold = 50;
                    m_highPayoutThreshold = 100;
                }
            }
            else{
                // Default 3x5 set, used whenever special symbols stay enabled on cascade, whatever
                // the cascade type.
                addEntryToPayTable(OddsData.SYMBOLS.NORMAL_1, new int[]{0, 3, 30, 200, 800} );
                addEntryToPayTable(OddsData.SYMBOLS.NORMAL_2, new int[]{0, 2, 20, 150, 600} );
                addEntryToPayTable(OddsData.SYMBOLS.NORMAL_3, new int[]{0, 2, 20, 100, 400} );
                addEntryToPayTable(OddsData.SYMBOLS.NORMAL_4, new int[]{0, 0, 10, 70, 200} );
                addEntryToPayTable(OddsData.SYMBOLS.NORMAL_5, new int[]{0, 0, 10, 50, 150} );
                addEntryToPayTable(OddsData.SYMBOLS.NORMAL_6, new int[]{0, 0, 7, 30, 100} );
                addEntryToPayTable(OddsData.SYMBOLS.NORMAL_7, new int[]{0, 0, 5, 20, 60} );
                addEntryToPayTable(OddsData.SYMBOLS.NORMAL_8, new int[]{0, 0, 3, 10, 40} );

                addEntryToPayTable(OddsData.SYMBOLS.WILD, new int[]{0, 10, 50, 200, 1000} );
                addEntryToPayTable(OddsData.SYMBOLS.SCATTER, new int[]{0, 0, 5, 10, 15}, PayTableValue.PayTableValueType.SPECIAL );
                addEntryToPayTable(OddsData.SYMBOLS.BONUS, new int[]{0, 0, 1, 2, 3}, PayTableValue.PayTableValueType.SPECIAL );
                addEntryToPayTable(OddsData.SYMBOLS.JACKPOT, new int[]{0, 0, 0, 1, 2}, PayTableValue.PayTableValueType.SPECIAL );

                m_lowPayoutThreshold = 50;
                m_highPayoutThreshold = 100;
            }
        }

        /// <summary>
        /// The 4x5 layout ignores cascade type and uses one fixed set with the same thresholds as
        /// 3x5.
        /// </summary>
        private void generateFourByFiveTable(){
            addEntryToPayTable(OddsData.SYMBOLS.NORMAL_1, new int[]{0, 3, 25, 200, 600} );
            addEntryToPayTable(OddsData.SYMBOLS.NORMAL_2, new int[]{0, 2, 20, 150, 400} );
            addEntryToPayTable(OddsData.SYMBOLS.NORMAL_3, new int[]{0, 2, 15, 100, 200} );
            addEntryToPayTable(OddsData.SYMBOLS.NORMAL_4, new int[]{0, 0, 10, 40, 150} );
            addEntryToPayTable(OddsData.SYMBOLS.NORMAL_5, new int[]{0, 0, 7, 25, 120} );
            addEntryToPayTable(OddsData.SYMBOLS.NORMAL_6, new int[]{0, 0, 5, 15, 80} );
            addEntryToPayTable(OddsData.SYMBOLS.NORMAL_7, new int[]{0, 0, 3, 10, 50} );
            addEntryToPayTable(OddsData.SYMBOLS.NORMAL_8, new int[]{0, 0, 3, 7, 30} );

            addEntryToPayTable(OddsData.SYMBOLS.WILD, new int[]{0, 10, 50, 200, 1000} );
            addEntryToPayTable(OddsData.SYMBOLS.SCATTER, new int[]{0, 0, 5, 10, 15}, PayTableValue.PayTableValueType.SPECIAL );
            addEntryToPayTable(OddsData.SYMBOLS.BONUS, new int[]{0, 0, 1, 2, 3}, PayTableValue.PayTableValueType.SPECIAL );
            addEntryToPayTable(OddsData.SYMBOLS.JACKPOT, new int[]{0, 0, 0, 1, 2}, PayTableValue.PayTableValueType.SPECIAL );

            m_lowPayoutThreshold = 50;
            m_highPayoutThreshold = 100;
        }

        /// <summary>
        /// The 3x3 layout uses three-element arrays, so only counts 0 to 2 resolve. A count of 3 is
        /// out of range in getPayTableValue, which logs an error and returns 0. Its thresholds are
        /// lowered to 5 and 20.
        /// </summary>
        private void generateThreeByThreeTable(){
            addEntryToPayTable(OddsData.SYMBOLS.NORMAL_1, new int[]{0, 6, 60} );
            addEntryToPayTable(OddsData.SYMBOLS.NORMAL_2, new int[]{0, 5, 40} );
            addEntryToPayTable(OddsData.SYMBOLS.NORMAL_3, new int[]{0, 4, 30} );
            addEntryToPayTable(OddsData.SYMBOLS.NORMAL_4, new int[]{0, 3, 15} );
            addEntryToPayTable(OddsData.SYMBOLS.NORMAL_5, new int[]{0, 3, 8} );
            addEntryToPayTable(OddsData.SYMBOLS.NORMAL_6, new int[]{0, 2, 5} );
            addEntryToPayTable(OddsData.SYMBOLS.NORMAL_7, new int[]{0, 0, 2} );
            addEntryToPayTable(OddsData.SYMBOLS.NORMAL_8, new int[]{0, 0, 1} );

            addEntryToPayTable(OddsData.SYMBOLS.WILD, new int[]{0, 0, 150} );
            addEntryToPayTable(OddsData.SYMBOLS.SCATTER, new int[]{0, 0, 5}, PayTableValue.PayTableValueType.SPECIAL );
            addEntryToPayTable(OddsData.SYMBOLS.BONUS, new int[]{0, 0, 1}, PayTableValue.PayTableValueType.SPECIAL );
            addEntryToPayTable(OddsData.SYMBOLS.JACKPOT, new int[]{0, 0, 0}, PayTableValue.PayTableValueType.SPECIAL );

            m_lowPayoutThreshold = 5;
            m_highPayoutThreshold = 20;
        }

        /// <summary>
        /// Walks indices 0 to Count - 1 and casts each to a symbol, so which symbols print depends
        /// on the enum's numeric values, not on which keys were added. An index without an entry
        /// still prints its name and separators. A symbol with one BET_MULTIPLIER row {0, 5}
        /// appends NAME-BET_MULTIPLIER-0_5__.
        /// </summary>
        public override string ToString() {
            string rtval = string.Empty;
            for(int i = 0; i < m_PayTable.Count; ++i){
                OddsData.SYMBOLS symbol = (OddsData.SYMBOLS)i;

                rtval += symbol.ToString() + "-";

                if(m_PayTable.ContainsKey(symbol)){
                    foreach(PayTableValue payTableValue in m_PayTable[symbol]){
                        rtval += payTableValue.type.ToString() + "-";

                        for(int j = 0; j < payTableValue.values.Length; ++j){
                            rtval += payTableValue.values[j] + "_";
                        }
                    }
                }

                rtval += "_";
            }

            return rtval;
        }

		/// <summary>
		/// Returns the live dictionary, so changes a caller makes to it affect later
		/// getPayTableValue results.
		/// </summary>
		public Dictionary< OddsData.SYMBOLS, List< PayTableValue > > tableData{
			get{ return m_PayTable; }
			private set{ m_PayTable = value; }
		}

		public int lowPayoutThreshold{
			get{ return m_lowPayoutThreshold; }
			private set{ m_lowPayoutThreshold = value; }
		}

		public int highPayoutThreshold{
			get{ return m_highPayoutThreshold; }
			private set{ m_highPayoutThreshold = value; }
		}

        public CombinationConfiguration combinationConfiguration{
            get{ return m_combinationConfiguration; }
            private set{ m_combinationConfiguration = value; }
        }

        /// <summary>
        /// Creates the symbol's list on first use. A second array of a type already present for the
        /// same symbol is logged as an error and dropped, keeping the first. Different types may
        /// coexist under one symbol, and the type defaults to BET_MULTIPLIER.
        /// </summary>
        private void addEntryToPayTable(OddsData.SYMBOLS symbol, int[] values, PayTableValue.PayTableValueType valueType = PayTableValue.PayTableValueType.BET_MULTIPLIER){
            if( !m_PayTable.ContainsKey( symbol ) ){
                m_PayTable.Add(symbol, new List< PayTableValue >() );
            }

            bool containsType = m_PayTable[symbol].Exists(match => match.type == valueType);
            if(containsType){
                LogManager.sharedManager.LogError("CASCADING_PAY_TABLE_ADD_MULTI_TYPES_TO_SYMBOL_" + symbol.ToString() );
                return;
            }

            m_PayTable[symbol].Add(new PayTableValue(valueType, values));
        }

        /// <summary>
        /// Returns values[matches] from the entry of the requested type. A missing symbol, a
        /// missing type for that symbol, or a count at or past the array length all reach the same
        /// error log and return 0. A zero result can therefore be either a real zero entry or a
        /// failed lookup.
        /// </summary>
        public long getPayTableValue( OddsData.SYMBOLS symbol, PayTableValue.PayTableValueType valueType,int matches){
            if( m_PayTable.ContainsKey( symbol ) ){
                PayTableValue payTableValue = m_PayTable[symbol].Find(entry => entry.type == valueType);

                if(payTableValue != null){
                    if(matches < payTableValue.values.Length){
                        return payTableValue.values[matches];
                    }
                }
            }

            LogManager.sharedManager.LogError("CASCADING_PAY_TABLE_SYMBOL_NOT_FOUND_" + symbol.ToString() + "CASCADING_PAY_TABLE_VALUE_NOT_FOUND_" + valueType.ToString());
            return 0;
        }
    }
}
