/*
 * Holds the two tuning values for the puzzle feature: the 1-in-N chance of getting a piece, and
 * the multiplier applied to the summed bet for the reward. Parse overwrites them from a JSON
 * object when its oddsName matches this feature's name. If that object lacks either numeric field,
 * both values fall back to the defaults.
 */
namespace MelriRia
{
	public class PuzzleSideExperienceOdds : ISideExperienceOdds, ISideExperienceOddsDebug
	{
		private int _oldChanceToGetPiece;
		private float _oldTotalBetModifier;

		public int chanceToGetPiece { get; private set; }
		public float totalBetModifier { get; private set; }

		public PuzzleSideExperienceOdds()
		{
			initOdds();
		}

		private void initOdds()
		{
			// Defaults: a 1-in-10 chance of a piece, and a reward of 1% of the summed bet.
			chanceToGetPiece = 10;
			totalBetModifier = 0.01f;
		}

		public void Parse(JSONObject jsonObject)
		{
			// When the name is missing or does not match, this flag stays true, so the current
			// values are kept unchanged and no error is logged.
			bool isValidOdds = true;
			if (jsonObject.hasFieldOfType("oddsName", JSONObject.Type.STRING) &&
				string.Equals(jsonObject.GetField("oddsName").str, getOddsUniqueName()))
			{
				if (jsonObject.hasFieldOfType("chanceToGetPiece", JSONObject.Type.NUMBER))
				{
					// The JSON number is cast to int, which drops any fractional part.
					chanceToGetPiece = (int)jsonObject.GetField("chanceToGetPiece").n;
				}
				else
				{
					isValidOdds = false;
				}

				if (jsonObject.hasFieldOfType("totalBetModifier", JSONObject.Type.NUMBER))
				{
					totalBetModifier = jsonObject.GetField("totalBetModifier").f;
				}
				else
				{
					isValidOdds = false;
				}
			}


			// A single missing field resets both values, including one that was just parsed
			// successfully.
			if (!isValidOdds)
			{
				LogManager.sharedManager.LogError("Puzzle Experience odds were wrongly parsed! Using default.");
				initOdds();
			}

			_oldChanceToGetPiece = chanceToGetPiece;
			_oldTotalBetModifier = totalBetModifier;
		}

		public string getOddsUniqueName()
		{
			return SideExperienceDataType.PUZZLE_EXPERIENCE.ToString();
		}

		public SideExperienceDataType getDataType()
		{
			return SideExperienceDataType.PUZZLE_EXPERIENCE;
		}

		public string getOddsIdentifier()
		{
			return null;
		}
	}
}
