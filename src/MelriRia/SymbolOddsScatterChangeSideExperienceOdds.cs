/*
 * Holds the odds increase for the chosen symbol and the per-symbol draw weights, starting from the
 * machine settings and overwritten by Parse when a JSON object names this experience in its
 * data_type field.
 */
namespace MelriRia
{
	using UnityEngine;
	
	internal class SymbolOddsScatterChangeSideExperienceOdds : ISideExperienceOdds, ISideExperienceOddsDebug
	{
		public float oddsIncreaseForChosenSymbol;
		public float defaultOddsIncreaseForChosenSymbol;
		
		/// <summary>
		/// Zero-based weights; pickRandomSymbol returns index plus one. Until Parse replaces it,
		/// this is the same array object as defaultOddsPerSymbol, not a copy.
		/// </summary>
		public int[] oddsPerSymbol = null;
		public int[] defaultOddsPerSymbol = null;
		
		public SymbolOddsScatterChangeSideExperienceOdds(MachineSettings machineSettings)
		{
			defaultOddsIncreaseForChosenSymbol = machineSettings.data.sideExperiencesConfiguration.symbolOddsScatterChangeValues.OddsIncreaseForChosenSymbol;
			defaultOddsPerSymbol = machineSettings.data.sideExperiencesConfiguration.symbolOddsScatterChangeValues.OddsPerSymbols;
			ApplyDefaultOdds();
		}
		
		private void ApplyDefaultOdds()
		{
			oddsIncreaseForChosenSymbol = defaultOddsIncreaseForChosenSymbol;
			oddsPerSymbol = defaultOddsPerSymbol;
		}
		
		public void Parse(JSONObject jsonObject)
		{
			bool valid = true;
			
			if (JSONObjectExtensions.hasFieldOfType(jsonObject, "data_type", JSONObject.Type.STRING))
			{
				// Each field is applied on its own: a valid odds_increase is kept even if
				// odds_per_symbol is missing or empty, and in that case the previous weights stay.
				if (string.Equals(jsonObject.GetField("data_type").str, this.getOddsUniqueName()))
                {
					
					if (JSONObjectExtensions.hasFieldOfType(jsonObject, "odds_increase", JSONObject.Type.NUMBER))
					{
						this.oddsIncreaseForChosenSymbol = jsonObject.GetField("odds_increase").f;
					}
					else
					{
						valid = false;
					}
						
					if (JSONObjectExtensions.hasFieldOfType(jsonObject, "odds_per_symbol", JSONObject.Type.ARRAY))
					{
						JSONObject oddsArray = jsonObject.GetField("odds_per_symbol");
						int arraySize = oddsArray.Count;
						
						if (arraySize > 0)
						{
							oddsPerSymbol = new int[arraySize];
						
							for (int i = 0; i < arraySize; i++)
							{
								// Truncated toward zero, so 2.7 becomes 2.
								oddsPerSymbol[i] = (int)(oddsArray[i].f);
							}
						}
						else
						{
							valid = false;
						}
					}
					else
					{
						valid = false;
					}
				}
			}
		}
		
		public string getOddsUniqueName()
		{
			return SideExperienceDataType.SYMBOL_ODDS_SCATTER_CHANGE.ToString();
		}
		
		public SideExperienceDataType getDataType()
		{
			return SideExperienceDataType.SYMBOL_ODDS_SCATTER_CHANGE;
		}
		
		public string getOddsIdentifier()
		{
			return null;
		}
		
		/// <summary>
		/// Both debug hooks do nothing.
		/// </summary>
		public void SetOddsToDebug()
		{
		}
		
		public void ResetOddsToOriginal()
		{
		}
	}
}
