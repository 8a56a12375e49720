/*
 * Odds parser for the sticky symbols experience that holds no odds. Parsing and the debug hooks do
 * nothing, and the name and identifier are null. Only the data type tag carries information.
 */
namespace MelriRia
{
	public class StickySymbolsSideExperienceOdds : ISideExperienceOdds, ISideExperienceOddsDebug
	{
		public StickySymbolsSideExperienceOdds()
		{
			
		}


		private void ParseOddsFromJSON()
		{
        }

		public void Parse(JSONObject jsonObject)
		{
			
		}

        public void SetOddsToDebug()
        {
			
        }

        public void ResetOddsToOriginal()
        {

        }

        public string getOddsUniqueName()
        {
            return null;
        }

		public SideExperienceDataType getDataType()
		{
			return SideExperienceDataType.STICKY_SYMBOLS_EXPERIENCE;
		}

	    public string getOddsIdentifier()
	    {
	        return null;
	    }
	}
}
