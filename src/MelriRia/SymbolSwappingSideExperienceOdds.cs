/*
 * Holds the symbol swapping total odds and an array of odds per number of symbols. Both start from
 * machine settings and are overwritten by Parse when a server JSON object names this experience.
 */
namespace MelriRia {

   public class SymbolSwappingSideExperienceOdds : ISideExperienceOdds
    {
        public float symbolSwappingOdds;
        public int[] oddsPerNumberOfSymbols;

        public float defaultSymbolSwappingOdds;
        public int[] defaultOddsPerNumberOfSymbols;

        public SymbolSwappingSideExperienceOdds(MachineSettings machineSettings) {
            defaultSymbolSwappingOdds = machineSettings.data.sideExperiencesConfiguration.symbolSwappingOdds;
            defaultOddsPerNumberOfSymbols = machineSettings.data.sideExperiencesConfiguration.oddsPerNumOfSymbolsToSwap;

            Reset();
        }

        private void Reset() {
            symbolSwappingOdds = defaultSymbolSwappingOdds;
            // The array reference is shared with the defaults, so writing its elements here would
            // also change defaultOddsPerNumberOfSymbols.
            oddsPerNumberOfSymbols = defaultOddsPerNumberOfSymbols;
        }

        public void Parse(JSONObject jsonObject) {
            bool success = true;

            if( jsonObject.hasFieldOfType( "experience_identifier", JSONObject.Type.STRING ) ) {
                if( string.Equals( jsonObject.GetField( "experience_identifier" ).str, getOddsUniqueName() ) ) {
                    if( jsonObject.hasFieldOfType( "total_odds", JSONObject.Type.NUMBER ) ) {
                        // Each field is applied on its own, so total_odds updates even when
                        // odds_per_number is missing or empty.
                        symbolSwappingOdds = jsonObject.GetField( "total_odds" ).f;
                    }
                    else {
                        success = false;
                    }

                    if( jsonObject.hasFieldOfType( "odds_per_number", JSONObject.Type.ARRAY ) ) {
                        JSONObject oddsAr = jsonObject.GetField( "odds_per_number" );
                        // An empty array keeps the previous odds array.
                        if( oddsAr.Count <= 0 ) {
                            success = false;
                        }
                        else{
                            int count = oddsAr.Count;
                            // A fresh array leaves the defaults array untouched; each entry is
                            // truncated to an int, e.g. 3.9 becomes 3.
                            oddsPerNumberOfSymbols = new int[count];
                            for( int i = 0; i < count; i++ ) {
                                oddsPerNumberOfSymbols[i] = (int)oddsAr[i].f;
                            }
                        }
                    }
                    else {
                        success = false;
                    }
                }
            }
        }

        public string getOddsUniqueName() {
            return SideExperienceDataType.SYMBOL_SWAPPING_EXPERIENCE.ToString();
        }

        public SideExperienceDataType getDataType() {
            return SideExperienceDataType.SYMBOL_SWAPPING_EXPERIENCE;
        }

        public string getOddsIdentifier() {
            return null;
        }
    }
}
