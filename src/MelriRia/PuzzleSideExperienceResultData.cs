/*
 * Carries the reward of a completed puzzle in a spin's result set, tagged as the puzzle experience
 * type.
 */
namespace MelriRia
{
	public class PuzzleSideExperienceResultData : ISideExperienceResultData
	{
		private long _reward;

		public PuzzleSideExperienceResultData(long reward)
		{
			this.reward = reward;
		}

		public long reward
		{
			get { return _reward; }
			private set { _reward = value; }
		}

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.PUZZLE_EXPERIENCE; }
		}
	}
}
