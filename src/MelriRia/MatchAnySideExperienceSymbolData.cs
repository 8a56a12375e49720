namespace MelriRia
{
	/// <summary>
	/// Match-any data on one result symbol: whether it is a regular or special wild, the symbol's
	/// original identifier, and the symbol and reel that show it.
	/// </summary>
	public class MatchAnySideExperienceSymbolData : ISideExperienceSymbolData
	{
		public enum matchExperienceType
		{
			REGULAR_WILD,
			SPECIAL_WILD
		}

		public matchExperienceType experienceType;
		public bool identifierWasChanged;
		public int origSymbolIdentifier;
		public Reel reelObject;
		public Symbol symbol;

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.MATCH_ANY_EXPERIENCE; }
		}
	}
}
