using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// A chapter of the Bonanza trail (BonanzaChapter): set up from its chapter and challenge data, it
	/// holds the chapter's challenge nodes.
	/// </summary>
	public interface IChapter
	{
		void Create(bool lastChapterComplete, BonanzaChapterData chapterData, Dictionary<string, BonanzaChallengeData> challengeData);
		IChallengeNode[] GetChallengeNodes();
		int GetChapterIndex();
		bool isChapterComplete();
	}
}
