using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public interface ICompetitionWinScreen
	{
		Vector3 CollectButtonPosition { get; }
		Action OnClose { get; set; }
		Action OnCollect { get; set; }
		Action OnCollectShare { get; set; }

		void Create(string text, string text2, string text3);
	}
}
