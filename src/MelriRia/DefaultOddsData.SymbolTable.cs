namespace MelriRia
{
    public static partial class DefaultOddsData
    {
        /// <summary>
        /// One odds set per reel, each symbol row giving its weight on that reel; the table's added
        /// rows weigh single items of a symbol.
        /// </summary>
        private static OddsTypeData getOddsForSymbolTable(MachineSettings settings, SymbolOddsTableData table)
        {
            OddsTypeData odds = new OddsTypeData(settings.data.flyingSackOdds);
            for (int reel = 0; reel < settings.GetMachineTableDimensions().numOfColumns; reel++)
            {
                OddsData oddsData = new OddsData();
                foreach (SymbolOddsPerReel row in table.table)
                {
                    oddsData.setOddForSymbol(row.symbol, row.odds[reel]);
                }
                if (table.tableAddedOdds != null)
                {
                    foreach (CustomSymbolOddsPerReel row in table.tableAddedOdds)
                    {
                        oddsData.setOddsForSymbol(row.symbol, row.itemName, row.odds[reel]);
                    }
                }
                odds.Odds.Add(oddsData);
            }
            return odds;
        }
    }
}
