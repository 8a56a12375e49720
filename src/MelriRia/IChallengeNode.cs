using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// A challenge node on a Bonanza trail chapter (ChallengeNode): the challenges it stands for, its
	/// title, and the player's tap on it.
	/// </summary>
	public interface IChallengeNode
	{
		GameObject gameObject { get; }

		void Create(string challengeTitle, int challengeProgress);
		string GetActiveChallengeId();
		string[] GetChallengeIds();
		string GetNodeTitle();
		string[] GetRequiredChallengeIds();
		void SetOnChallengeUserClick(Action<IChallengeNode> action);
	}
}
