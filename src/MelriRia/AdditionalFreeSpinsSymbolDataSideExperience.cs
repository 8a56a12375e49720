/*
 * Attaches an extra free-spins count to a symbol. The count is fixed at construction, while the
 * symbol and reel start null and are assigned later through their setters.
 */
namespace MelriRia
{
    public class AdditionalFreeSpinsSymbolDataSideExperience : ISideExperienceSymbolData
    {
        private int additionalFreeSpins;
        private Symbol symbol;
        private Reel reel;
        
        public AdditionalFreeSpinsSymbolDataSideExperience(int freeSpins)
        {
            additionalFreeSpins = freeSpins;
        }

        /// <summary>
        /// Read-only: changing the count needs a new instance.
        /// </summary>
        public int AdditionalFreeSpins
        {
            get { return additionalFreeSpins; }
        }

        public Symbol Symbol
        {
            get { return symbol; }
            set { symbol = value; }
        }

        public Reel ReelObject
        {
            get { return reel; }
            set { reel = value; }
        }

        public SideExperienceDataType type
        {
            get { return SideExperienceDataType.ADDITIONAL_FREESPINS_FROM_SYMBOL; }
        }
    }
}
