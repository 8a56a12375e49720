/*
 * Marks a symbol as part of an all-ways-wild reel; it carries only a symbol reference, assigned
 * after creation, and its type tag.
 */
namespace MelriRia
{
    public class AllWaysWildSideExperienceSymbolData : ISideExperienceSymbolData
    {
        private Symbol symbol;

        public AllWaysWildSideExperienceSymbolData()
        {
        }

        public Symbol Symbol
        {
            get { return symbol; }
            set { symbol = value; }
        }

        public SideExperienceDataType type
        {
            get { return SideExperienceDataType.ALL_WAYS_WILD_EXPERIENCE; }
        }
    }
}
