/*
 * Lists the assets a Jacks or Better single-line stage needs: twelve prefab names and one audio
 * name, with no text assets, extra prefabs or scenes.
 */
using System.Collections.Generic;

namespace MelriRia
{
    public class JacksOrBetterStageSettings : AbstractStageSetting
    {
        public bool hasSpecialLobbySettingsScreen = false;

        /// <summary>
        /// Every get builds a new list, so a caller that changes it does not affect later reads.
        /// </summary>
        public override List<string> requiredPrefabs
        {
            get
            {
                List<string> list = new List<string>
                {
                    NAME_JACKS_OR_BETTER_SINGLE_LINE_PANEL,
                    NAME_PAY_TABLE_PANEL_SINGLE_LINE,
                    NAME_BUTTON_PANEL_SINGLE_LINE,
                    NAME_BUTTON_MULTIPLIER_1X,
                    NAME_BUTTON_MULTIPLIER_2X,
                    NAME_BUTTON_MULTIPLIER_5X,
                    NAME_BUTTON_DEAL_DRAW,
                    NAME_BUTTON_OPTIONS_SETTINGS,
                    NAME_BUTTON_SWITCH_PAY_TABLE_UP,
                    NAME_BUTTON_SWITCH_PAY_TABLE_DOWN,
                    NAME_PAY_TABLE_TIMER,
                    NAME_MACHINE_SPRITE_MULTIPLIER
                };

                return list;
            }
        }

        /// <summary>
        /// A single audio entry.
        /// </summary>
        public override List<string> requiredSounds
        {
            get
            {
                List<string> list = new List<string>
                {
                    NAME_JACKS_OR_BETTER_SINGLE_LINE_AUDIO
                };

                return list;
            }
        }

        /// <summary>
        /// This and the last two properties return empty lists, not null.
        /// </summary>
        public override List<string> requiredTextAssets
        {
            get
            {
                List<string> list = new List<string>();

                return list;
            }
        }

        public override List<string> extraPrefabs
        {
            get
            {
                List<string> list = new List<string>();
                return list;
            }
        }

        public override List<string> requiredScenes
        {
            get
            {
                List<string> list = new List<string>();
                return list;
            }
        }
    }
}
