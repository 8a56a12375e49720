using System.Collections.Generic;


namespace MelriRia{
    /// <summary>
    /// Holds the symbol grid for a cascade step together with the symbols that cascaded into it.
    /// </summary>
    public class CascadeGenerateResultContainer{

        //first index being the reel number
        //second index being the row number
        //index 0 of second index being empty when creating cascading symbols
        public ResultSymbolData[][] resultSymbols;

        /// <summary>
        /// The symbols that dropped in during this cascade step.
        /// </summary>
        public List< ResultSymbolData > cascadedSymbols;
    }
}
