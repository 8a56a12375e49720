/*
 * Lets a side feature change the symbol dimensions list against the result symbols before
 * generation.
 */
using System.Collections.Generic;

namespace MelriRia
{
    public interface ISideExperienceReelSystem
    {
        void ModifySymbolDimensionsBeforeGeneration(List<SymbolDimensions> symbolDimensions, ResultSymbolData[] results);
    }
}
