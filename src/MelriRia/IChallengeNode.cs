using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public interface IChallengeNode
	{
		GameObject gameObject { get; }

		void Create(string text, int number);
		string GetActiveChallengeId();
		string[] GetChallengeIds();
		string GetNodeTitle();
		string[] GetRequiredChallengeIds();
		void SetOnChallengeUserClick(Action<IChallengeNode> callback);
	}
}
