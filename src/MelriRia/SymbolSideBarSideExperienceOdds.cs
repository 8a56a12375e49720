/*
 * Supplies the symbol side bar goal and total-bet multiplier, starting from configuration values.
 * Parse overwrites them from a server JSON object whose experience_identifier equals this
 * experience's enum name. If either expected number is missing, it logs an error and restores both
 * configuration values.
 */
using System;

namespace MelriRia
{
    public class SymbolSideBarSideExperienceOdds : ISideExperienceOdds, ISideExperienceOddsDebug
    {
        private SymbolSideBarConfiguration _symbolSideBarConfiguration;
        private float _modifier;
        private int _goal;
        private float _totalBetModifier;

        public SymbolSideBarSideExperienceOdds( SymbolSideBarConfiguration symbolSideBarConfiguration )
        {
            _symbolSideBarConfiguration = symbolSideBarConfiguration;
            Reset();
        }

        public int goal
        {
            get { return _goal; }
            private set { _goal = value; }
        }

        public float totalBetModifier
        {
            get { return _totalBetModifier; }
            private set { _totalBetModifier = value; }
        }

        private void Reset()
        {
            goal = _symbolSideBarConfiguration.goal;
            totalBetModifier = _symbolSideBarConfiguration.totalBetModifier;
            _modifier = totalBetModifier;
        }

        public void Parse( JSONObject jsonObject )
        {
            bool success = true;
            // A missing or non-matching identifier leaves success true, so such objects change
            // nothing and log nothing.
            if( jsonObject.hasFieldOfType( "experience_identifier", JSONObject.Type.STRING ) )
            {
                if( string.Equals( jsonObject.GetField( "experience_identifier" ).str, getOddsUniqueName() ) )
                {
                    if( jsonObject.hasFieldOfType( "goal", JSONObject.Type.NUMBER ) )
                    {
                        // The cast truncates, e.g. 12.7 becomes a goal of 12.
                        goal = (int) jsonObject.GetField( "goal" ).n;
                    }
                    else
                    {
                        success = false;
                    }

                    if( jsonObject.hasFieldOfType( "total_bet_modifier", JSONObject.Type.NUMBER ) )
                    {
                        totalBetModifier = jsonObject.GetField( "total_bet_modifier" ).f;
                    }
                    else
                    {
                        success = false;
                    }
                }
            }

            if( !success )
            {
                LogManager.sharedManager.LogError( "Server response provided invalid Symbol Side Bar parameters." );
                // Restores both values, including one that did parse. E.g. goal 50 present but
                // total_bet_modifier missing puts the goal back to the configuration goal.
                Reset();
            }

            _modifier = totalBetModifier;
        }

        public string getOddsUniqueName()
        {
            // The enum name doubles as the identifier compared in Parse.
            return SideExperienceDataType.SYMBOL_SIDE_BAR_EXPERIENCE.ToString();
        }

        public SideExperienceDataType getDataType()
        {
            return SideExperienceDataType.SYMBOL_SIDE_BAR_EXPERIENCE;
        }

        public string getOddsIdentifier()
        {
            return null;
        }
    }
}
