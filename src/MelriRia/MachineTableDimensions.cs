/*
 * Grid size: rows, columns and per-reel lengths, with a reference-type list.
 */
using System.Collections.Generic;

namespace MelriRia
{
    public struct MachineTableDimensions
    {
        public int numOfRows;
        public int numOfColumns;
        /// <summary>
        /// List&lt;int&gt; is a reference type: copying this struct shares the list, and
        /// default(MachineTableDimensions) leaves it null.
        /// </summary>
        public List<int> reelLengths;
    }
}
