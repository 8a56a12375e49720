/*
 * Per-symbol record of a pending swap. It holds the symbol's original identifiers, the method that
 * chose it and, for SINGULAR swaps, the target and return symbols. The constructor leaves symbol,
 * symbolNames and swappingSymbol unset.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class SymbolSwappingSideExperienceSymbolData : ISideExperienceSymbolData
    {
        public bool shouldChangeSymbol;
        public string originalItemIdentifier;
        public int originalSymbolIdentifier;
        public Symbol symbol;
        public List<string> symbolNames;
        public GameObject swappingSymbol;
        public e_swappingMethod swappingMethod;
        public string uniformSymbolToChangeTo;
        public string endSymbol;

        public SymbolSwappingSideExperienceSymbolData(bool shouldChangeSymbol, string originalItemIdentifier, int originalSymbolIdentifier, e_swappingMethod swappingMethod)
        {
            this.shouldChangeSymbol = shouldChangeSymbol;
            this.originalItemIdentifier = originalItemIdentifier;
            this.originalSymbolIdentifier = originalSymbolIdentifier;
            this.swappingMethod = swappingMethod;
        }

        public SideExperienceDataType type => SideExperienceDataType.SYMBOL_SWAPPING_EXPERIENCE;

        /// <summary>
        /// Stores the SINGULAR target in uniformSymbolToChangeTo.
        /// </summary>
        public void setSingularSymbolToTurnTo(string symbolToSwapTo)
        {
            uniformSymbolToChangeTo = symbolToSwapTo;
        }

        /// <summary>
        /// Sets endSymbol; the caller passes either an added symbol's symbolIdentifier text or the
        /// sticky symbol name.
        /// </summary>
        public void setSymbolToGoBackToAfterTransition(string endSymbol)
        {
            this.endSymbol = endSymbol;
        }
    }
}
