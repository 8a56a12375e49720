/*
 * Snapshot of the side bar state carried in a result: accumulated reward, progress from 0 to 1,
 * collected count and goal, and the goal and symbol for the next round. Every value except
 * progressComplete is fixed at construction.
 */
namespace MelriRia
{
    public class SymbolSideExperienceData
    {
        /// <summary>
        /// The only value with a public setter; the constructor leaves it false.
        /// </summary>
        public bool progressComplete { get; set; }
        public string symbolToCollect { get; private set; }
        public string nextSymbolToCollect { get; private set; }
        public long currentReward { get; private set; }
        public float progress { get; private set; }
        public int numberOfSymbolsCollected { get; private set; }
        public int numberOfSymbolsToCollect { get; private set; }
        /// <summary>
        /// In the side bar's initial data this equals numberOfSymbolsToCollect; after a spin it
        /// holds the parser goal.
        /// </summary>
        public int nextNumberOfSymbolsToCollect { get; private set; }
        
        public SymbolSideExperienceData( long currentReward,
                                         float progress,
                                         int numberOfSymbolsCollected,
                                         int numberOfSymbolsToCollect,
                                         int nextNumberOfSymbolsToCollect,
                                         string symbolToCollect,
                                         string nextSymbolToCollect )
        {
            this.currentReward = currentReward;
            this.progress = progress;
            this.numberOfSymbolsCollected = numberOfSymbolsCollected;
            this.numberOfSymbolsToCollect = numberOfSymbolsToCollect;
            this.nextNumberOfSymbolsToCollect = nextNumberOfSymbolsToCollect;
            this.symbolToCollect = symbolToCollect;
            this.nextSymbolToCollect = nextSymbolToCollect;
        }
    }
}
