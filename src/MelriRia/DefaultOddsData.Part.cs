using System;

namespace MelriRia
{
    public static partial class DefaultOddsData
    {
        private static OddsTypeData getOddsForSymbolTable(MachineSettings settings, SymbolOddsTableData table)
        {
            throw new NotImplementedException();
        }
    }
}
