using UnityEngine;

namespace MelriRia.GUI
{
	/// <summary>
	/// Shows the player's level, and the progress of the score toward the next level on a bar and
	/// as a percentage.
	/// </summary>
	public class GUILevelComponent
	{
		private readonly tk2dUIProgressBar progressBar;
		private readonly ITextComponent levelText;
		private readonly ITextComponent progressText;

		public GUILevelComponent(tk2dUIProgressBar progressBar, ITextComponent levelText, ITextComponent progressText)
		{
			this.progressBar = progressBar;
			this.levelText = levelText;
			this.progressText = progressText;
		}

		public void setLevel(long level)
		{
			levelText.text = level.ToString();
		}

		public void setScore(long score, int level)
		{
			float progress = Mathf.Clamp01((float)(score / LevelComponent.getLevelUpNeededScore(level)));
			progressBar.Value = progress;
			progressText.text = Mathf.FloorToInt(progress * 100f) + "%";
		}
	}
}
