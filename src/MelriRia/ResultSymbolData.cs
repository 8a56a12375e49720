using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// One cell of a spin's result: the item and symbol identifiers of the symbol there and the
	/// side-experience data attached to it.
	/// </summary>
	public class ResultSymbolData
	{
		public string itemIdentifier;
		public List<ISideExperienceSymbolData> sideExperiences;
		public int symbolIdentifier;

		public ResultSymbolData(string itemIdentifier, int symbolIdentifier)
		{
			this.itemIdentifier = itemIdentifier;
			this.symbolIdentifier = symbolIdentifier;
			this.sideExperiences = new List<ISideExperienceSymbolData>();
		}

		public void AddSideExperienceData(ISideExperienceSymbolData sideExperienceData)
		{
			sideExperiences.Add(sideExperienceData);
		}

		public void ClearSideExperienceData()
		{
			sideExperiences.Clear();
		}
	}
}
