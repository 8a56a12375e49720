using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public interface IChapter
	{
		void Create(bool flag, BonanzaChapterData bonanzaChapterData, Dictionary<string, BonanzaChallengeData> dictionary);
		IChallengeNode[] GetChallengeNodes();
		int GetChapterIndex();
		bool isChapterComplete();
	}
}
