/*
 * Declares what the video poker lobby stage needs loaded: prefab names, sounds, text assets, extra
 * prefabs and scenes. It exposes them through the AbstractStageSetting overrides. The inspector
 * flags choose which optional overlay prefabs join a fixed base list. The other lists come from
 * fields, and the inspector-set fields are returned as they are.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MelriRia {
    public class VideoPokerLobbyStageSettings : AbstractStageSetting {

        public string lobbyTag;

        public bool hasStageLoader = false;
        public bool usesCustomScreens = false;
        public bool hasFacebookConnect = false;
        public bool hasSpecialLobbySettingsScreen = false;
        public bool hasWhatsNewScreen = false;
        public bool hasDailyBonus = false;
        public bool loadsBannersFromServer = false;

        /// <summary>
        /// Returned as-is by requiredSounds, so a caller that edits that list edits this field.
        /// </summary>
        private List<string> reelSet = new List<string>(){"LobbySounds"};


        public List<string> _extraPrefabs;

        public List<string> _requiredScenes;

        public override List<string> requiredPrefabs {
            get {
                // A new list is built on every read, so callers may modify it. The twelve base
                // names are always present.
                var list = new List<string>(){
                    "LobbyCamera",
                    "LobbyGUI",
                    "ApplicationStatusIndicator",
                    "SettingsOverlayGUI",
                    "SmartLocalizationsManager",
                    "ResourceManager",
                    "MasterAudios",
                    "Store",
                    "EmptyPandaSlotsObject",
                    "DataManagement",
                    "NewFontSizeByDevices",
                    "AdditionalLobbyPrefab"
                };

                // When every flag is false, the result holds the 12 base names plus StoreGUI and
                // SlotsSettingsOverlayGUI, for 14 entries.
                if (!this.usesCustomScreens) {
                    list.Add("StoreGUI");
                }

                if (this.hasStageLoader) {
                    list.Add("StageLoadingOverlayGUI");
                }

                if (this.hasFacebookConnect) {
                    list.Add("FacebookConnectIncenitiveOverlay");
                }

                // Exactly one settings overlay is always added, chosen by
                // hasSpecialLobbySettingsScreen.
                if (hasSpecialLobbySettingsScreen) {
                    list.Add("PandaSlotsSettingsOverlayGUI");
                } else {
                    list.Add("SlotsSettingsOverlayGUI");
                }

                if (this.hasWhatsNewScreen) {
                    list.Add("WhatsNewOverlayGUI");
                }

                if (this.hasDailyBonus) {
                    list.Add("DailyBonusOverlayGUI");
                }

                return list;
            }
        }
        /// <summary>
        /// Starts empty and is never filled here, so requiredTextAssets returns an empty list.
        /// </summary>
        private List<string> textAssets = new List<string>();

        public override List<string> requiredSounds {
            get {
                return reelSet;
            }
        }

        public override List<string> requiredTextAssets {
            get {
                return textAssets;
            }
        }

        public override List<string> extraPrefabs {
            // Both inspector-set lists are returned as the same instances, with no copying.
            get { return this._extraPrefabs; }
        }

        public override List<string> requiredScenes {
            get {
                return _requiredScenes;
            }
        }

    }
}
