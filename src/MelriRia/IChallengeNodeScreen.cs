using System;

namespace MelriRia
{
	/// <summary>
	/// The panel that BonanzaTrail opens for a tapped challenge node: it shows the challenge's title,
	/// goal and progress, and reports the tap on its bottom button.
	/// </summary>
	public interface IChallengeNodeScreen
	{
		void Create(string title, string goalInfo, string goalTitle, string challengeTitle, int progress, int progressGoal, int rewardType, Action<int> action);
	}
}
