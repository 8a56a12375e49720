/*
 * Serializable odds table: an identifier, a flag that turns it on, per-reel odds as an array, and
 * a list of added custom odds.
 */
using System;
using System.Collections.Generic;

namespace MelriRia
{
    [Serializable]
    public class SymbolOddsTableData
    {
        public string symbolOddsIdentifier;
        public bool useSymbolOddsTable;
        public SymbolOddsPerReel[] table;
        public List<CustomSymbolOddsPerReel> tableAddedOdds;
    }
}
