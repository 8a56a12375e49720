/*
 * Holds inspector-assigned sprite and text references for one leaderboard row; it has no logic of
 * its own.
 */
using UnityEngine;
using TMPro;

namespace MelriRia {
	public class LeaderboardPlayerScript : MonoBehaviour {

		public tk2dSprite frame;
		public TextMeshPro rank;
		public TextMeshPro score;
		public TextMeshPro name;
		public SpriteRenderer playerPicture;
		public SpriteRenderer countryFlag;
		public tk2dSprite background;

	}
}
