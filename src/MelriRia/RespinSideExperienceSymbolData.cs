/*
 * Tags a result symbol with the respin state of one step: whether the sequence started or ended
 * there and how many follow-up spins remain. Its type is what the director filters on.
 */
namespace MelriRia {
	public class RespinSideExperienceSymbolData : ISideExperienceSymbolData {
		public Symbol symbol;
		public bool isFirstRun;
		public bool isLastRun;
		public int spinsRemaining;

		public RespinSideExperienceSymbolData (bool isFirstRun, bool isLastRun, int spinsRemaining) {
			this.isFirstRun = isFirstRun;
			this.isLastRun = isLastRun;
			this.spinsRemaining = spinsRemaining;
		}

		public SideExperienceDataType type {
			get { return SideExperienceDataType.RESPIN_EXPERIENCE; }
		}
	}
}
