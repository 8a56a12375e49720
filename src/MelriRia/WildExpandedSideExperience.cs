/*
 * Data holders for the expanded-wild feature: one result record per spin and one record per
 * affected symbol.
 */
using System.Collections;

namespace MelriRia
{
    /// <summary>
    /// Result record whose list starts empty; its ExperienceCompleted setter is private and never
    /// called here, so it reads false.
    /// </summary>
    public class WildExpandedSideExperienceResultData : ISideExperienceResultData
    {
        private ArrayList m_SideExperienceSymbolData;

        private bool m_ExperienceCompleted;

        public WildExpandedSideExperienceResultData()
        {
            m_SideExperienceSymbolData = new ArrayList();
        }

        public bool ExperienceCompleted
        {
            get { return m_ExperienceCompleted; }
            private set { m_ExperienceCompleted = value; }
        }

        public SideExperienceDataType type
        {
            get
            {
                return SideExperienceDataType.EXPANDED_WILD_EXPERIENCE;
            }
        }
    }

    /// <summary>
    /// Stores a symbol's original item and numeric id, its column and whether it sits in the
    /// middle; symbol and reel are set by callers through public members.
    /// </summary>
    public class WildExpandedSideExperienceSymbolData : ISideExperienceSymbolData
    {
        public string origItemIdentifier;
        public int origSymbolIdentifier;
        public bool isInTheMiddle;
        public Symbol symbol;
        public int column;
        
        Reel m_reel;

        public WildExpandedSideExperienceSymbolData(string origItemIdentifier, int origSymbolIdentifier, bool isInTheMiddle, int column)
        {
            this.origItemIdentifier = origItemIdentifier;
            this.origSymbolIdentifier = origSymbolIdentifier;
            this.isInTheMiddle = isInTheMiddle;
            this.column = column;
        }

        public SideExperienceDataType type
        {
            get 
            {
                return SideExperienceDataType.EXPANDED_WILD_EXPERIENCE;
            }
        }

        public Reel reel
        {
            get
            {
                return m_reel;
            }
            set
            {
                m_reel = value;
            }
        }
    }
}
