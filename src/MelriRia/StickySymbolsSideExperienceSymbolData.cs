/*
 * Per-cell data that carries one sticky symbol decision from the result set to the animation. It
 * records whether the symbol becomes sticky, the name and original id to show, the animation
 * flags, the cell, whether the run ends, and a win amount set after calculation.
 */
using MelriRia;

namespace MelriRia
{
	public class StickySymbolsSideExperienceSymbolData : ISideExperienceSymbolData
	{
		public bool shouldBecomeSticky;
		public Symbol symbol;
		public string symbolName;
		public int originalSymbolId;
		public bool shouldSwapSprite;
		public bool shouldChangeSymbolForAnimation;
		/// <summary>
		/// Row is the inner index and column the outer one, matching the [column][row] grids in
		/// StickySymbolsSideExperience and the animation controller.
		/// </summary>
		public int row;
		public int column;
	    public bool shouldEndExperience;
	    public Reel reelObject;
	    public long winAmount;

	    public StickySymbolsSideExperienceSymbolData(bool shouldBecomeSticky, string symbolName, int originalId, bool shouldSwapSprite, bool shouldChangeSymbolForAnimation, int row, int column, bool shouldEndExperience)
		{
			this.shouldBecomeSticky = shouldBecomeSticky;
			this.symbolName = symbolName;
			this.originalSymbolId = originalId;
			this.shouldSwapSprite = shouldSwapSprite;
			this.shouldChangeSymbolForAnimation = shouldChangeSymbolForAnimation;
			this.row = row;
			this.column = column;
		    this.shouldEndExperience = shouldEndExperience;
		}

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.STICKY_SYMBOLS_EXPERIENCE; }
		}
	}
}
