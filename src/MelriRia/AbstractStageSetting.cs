using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Settings of a video-poker stage, set in its view (JacksOrBetterStageSettings,
	/// VideoPokerLobbyStageSettings): the names of its prefabs and sounds, and the assets and scenes
	/// the stage needs loaded.
	/// </summary>
	public abstract class AbstractStageSetting : MonoBehaviour
	{
		public string NAME_BUTTON_DEAL_DRAW;
		public string NAME_BUTTON_MULTIPLIER_1X;
		public string NAME_BUTTON_MULTIPLIER_2X;
		public string NAME_BUTTON_MULTIPLIER_5X;
		public string NAME_BUTTON_OPTIONS_SETTINGS;
		public string NAME_BUTTON_PANEL_SINGLE_LINE;
		public string NAME_BUTTON_SWITCH_PAY_TABLE_DOWN;
		public string NAME_BUTTON_SWITCH_PAY_TABLE_UP;
		public string NAME_JACKS_OR_BETTER_SINGLE_LINE_AUDIO;
		public string NAME_JACKS_OR_BETTER_SINGLE_LINE_PANEL;
		public string NAME_MACHINE_SPRITE_MULTIPLIER;
		public string NAME_PAY_TABLE_PANEL_SINGLE_LINE;
		public string NAME_PAY_TABLE_TIMER;

		public abstract List<string> extraPrefabs { get; }
		public abstract List<string> requiredPrefabs { get; }
		public abstract List<string> requiredScenes { get; }
		public abstract List<string> requiredSounds { get; }
		public abstract List<string> requiredTextAssets { get; }
	}
}
