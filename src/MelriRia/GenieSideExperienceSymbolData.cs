/*
 * Per-symbol Genie data, attached to every visible symbol when Genie wilds are placed.
 * initSymbolData keeps a changed symbol's original item and symbol identifiers and sets
 * IsNeedsToBeChanged. The director uses that flag to split changed symbols from unchanged ones,
 * and the displayer reads Symbol for the animation.
 */
namespace MelriRia
{
    public class GenieSideExperienceSymbolData : ISideExperienceSymbolData
    {
        public string m_origItemIdentifier;
        public int m_origSymbolIdentifier;
        public Symbol m_symbol;
        private bool m_isNeedsToBeChanged;

        public bool IsNeedsToBeChanged
        {
            get { return m_isNeedsToBeChanged; }
            set { m_isNeedsToBeChanged = value; }
        }

        public int OrigSymbolIdentifier
        {
            get { return m_origSymbolIdentifier; }
            set { m_origSymbolIdentifier = value; }
        }

        public string OrigItemIdentifier
        {
            get { return m_origItemIdentifier; }
            set { m_origItemIdentifier = value; }
        }

        public Symbol Symbol
        {
            get { return m_symbol; }
            set { m_symbol = value; }
        }

        public void initSymbolData(string origItemIdentifier, int origSymbolIdentifier)
        {
            m_origItemIdentifier = origItemIdentifier;
            m_origSymbolIdentifier = origSymbolIdentifier;
            
            // The only place in this class that sets the flag to true; unchanged symbols keep
            // false.
            this.m_isNeedsToBeChanged = true;
        }

        public SideExperienceDataType type
        {
            get
            {
                return SideExperienceDataType.GENIE_SIDE_EXPERIENCE;
            }
        }
    }
}
