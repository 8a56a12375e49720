using System;

namespace MelriRia
{
	/// <summary>
	/// Default odds of the Wild Dragon experience in a machine's settings (read by
	/// WildDragonSideExperienceOdds): the chance a spin brings the dragon, the chance each eligible
	/// symbol then turns wild, their free-spin counterparts, the teaser's chance, and whether the
	/// experience rests during sticky wilds.
	/// </summary>
	[Serializable]
	public class WildDragonValues
	{
		public bool DisableDuringStickyWilds;
		public float SymbolReplaceOdds;
		public float FreeSpinSymbolReplaceOdds;
		public float BuildupDisplayOdds;
		public float ExperienceDisplayOdds;
		public float FreeSpinExperienceDisplayOdds;

		public WildDragonValues(bool disableDuringStickyWilds, float symbolReplaceOdds, float freeSpinSymbolReplaceOdds, float buildupDisplayOdds, float experienceDisplayOdds, float freeSpinExperienceDisplayOdds)
		{
			DisableDuringStickyWilds = disableDuringStickyWilds;
			SymbolReplaceOdds = symbolReplaceOdds;
			FreeSpinSymbolReplaceOdds = freeSpinSymbolReplaceOdds;
			BuildupDisplayOdds = buildupDisplayOdds;
			ExperienceDisplayOdds = experienceDisplayOdds;
			FreeSpinExperienceDisplayOdds = freeSpinExperienceDisplayOdds;
		}
	}
}
