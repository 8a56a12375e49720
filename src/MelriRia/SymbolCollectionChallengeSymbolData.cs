/*
 * Marks a result symbol as collected for a challenge; the reel handler later fills in the
 * displayed Symbol.
 */
namespace MelriRia
{
	public class SymbolCollectionChallengeSymbolData : IChallengeSymbolData
	{
		private Symbol  m_symbol;

		public SideExperienceDataType type{ get { return SideExperienceDataType.CHALLENGE_EXPERIENCE; } }

		public Symbol Symbol { get { return m_symbol; } set{ m_symbol = value; } }
	}
}
