/*
 * Connects a stage unlock screen to a StageOpener. Construct creates the opener with this
 * component's callbacks, finds the AbstarctStageUnlockScreen on the same object and forwards its
 * machine presses to the opener. Download start, progress and completion are passed on to the
 * screen. When the opener asks to open a stage, openStage either hands the name to
 * onWillChangeStage subscribers or calls changeStage directly. The static helpers decide from
 * player preferences and lobby data which stages count as locked and which are newly unlocked.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class StageUnlock : MonoBehaviour
    {
        /// <summary>
        /// Called before changeStage is called with the machine name string as parameter.
        /// Any subscribers must call changeStage once they are ready to change the machine.
        /// </summary>
        public System.Action<string> onWillChangeStage;

        /// <summary>
        /// Whether the stage should be entered once a non-local download completes.
        /// </summary>
        public bool shouldEnterStageAfterDownload = true;

        /// <summary>
        /// Filled in by Construct, so Construct must run before any other instance method,
        /// including Reset and OnDestroy.
        /// </summary>
        private AbstarctStageUnlockScreen unlockStageScreen;
        private StageOpener opener;
        /// <summary>
        /// Set once changeStage succeeds. Nothing in this class clears it, so each instance opens
        /// at most one stage.
        /// </summary>
        private bool stageChanged = false;

        /// <summary>
        /// The opener's callbacks are given in the order: completion, start, progress, open,
        /// open-after-download test.
        /// </summary>
        public void Construct(string stageName, Player player, System.Action onClose)
        {
            opener = new StageOpener(onDownloadCompleted,
                                     onStageDownloadStarted,
                                     onDownloadProgressChange,
                                     openStage,
                                     shouldOpenStageAfterDownload);
            // The `as` cast gives null if no such screen is on this object, and the subscription
            // on the next line would then throw.
            unlockStageScreen = GetComponent(typeof(AbstarctStageUnlockScreen)) as AbstarctStageUnlockScreen;
            unlockStageScreen.OnMachinePress += onMachinePress;
            unlockStageScreen.Construct(stageName, player, onClose);
        }

        private void onMachinePress(string machine, Player player)
        {
            // Each press starts a new open request for the pressed machine; this component does
            // not check for requests already running.
            opener.startOpenStageRequest(machine, player);
        }

        private bool shouldOpenStageAfterDownload(AssetBundleManager.DownloadCompletionInfo downloadInfo)
        {
            // Local downloads always open the stage; other downloads open it only when
            // shouldEnterStageAfterDownload is true.
            if(downloadInfo.localDownload)
            {
                return true;
            }
            return shouldEnterStageAfterDownload;
        }

        public void changeStage(string stageName)
        {
            // If the screen refuses, nothing happens and stageChanged stays false, so a later
            // openStage can try again.
            if(unlockStageScreen.CanChangeStage)
            {
                unlockStageScreen.CloseScreen();
                AdManager.instance.startTransition();
                SoundManager.sharedManager().fadeOutSecondryBackgroundMusic();
                opener.openStage(stageName);
                // Marked only after the opener has been told to open the stage.
                stageChanged = true;
            }
        }

        private void openStage(string stageName)
        {
            // After a change has gone through, any further open requests are ignored.
            if(!stageChanged)
            {
                if(null != onWillChangeStage)
                {
                    // The change waits for the subscriber; if it never calls changeStage, the
                    // stage is not changed.
                    onWillChangeStage(stageName);
                }
                else
                {
                    // With no subscriber, the stage changes straight away.
                    changeStage(stageName);
                }
            }
        }

        private void onStageDownloadStarted(string stageName)
        {
            unlockStageScreen.onStageDownloadStarted(stageName);
        }

        private void onDownloadProgressChange(string stageName, float progress)
        {
            unlockStageScreen.setStageDownloadProgress(stageName, progress);
        }

        private void onDownloadCompleted(string stageName, bool downloadSucceeded, string downloadInfo)
        {
            unlockStageScreen.onStageDownloadCompleted(stageName, downloadSucceeded, downloadInfo);
        }

        /// <summary>
        /// Returns a list of the stages that were newly unlocked based on the player balance/level and the stage requirements.
        /// </summary>
        public static List<string> getNewMachinesUnlockedForPlayer(Player player)
        {
            List<string> newUnlockedMachines = new List<string>();

            List<StageRequirements> stagesRequirements = GameConfig.data.STAGES_REQUIREMENTS;

            foreach(StageRequirements requirements in stagesRequirements)
            {
                // Both limits are inclusive: a player at exactly the required balance and level
                // qualifies.
                if(player.getBalance() >= requirements.requiredBalance &&
                    player.getLevel() >= requirements.requiredLevel)
                {
                    // Stages that qualify but are already open, promoted or featured are left out,
                    // so only stages that are still locked are listed.
                    if(isStageLocked(requirements, player))
                    {
                        newUnlockedMachines.Add(requirements.stageName);
                    }
                }
            }

            return newUnlockedMachines;
        }

        public static void setStageUnlockedToPlayerPreferences(string stageName)
        {
            // isStageLocked checks this same key for the promo marker, so once this call is made
            // the stage no longer counts as locked.
            PlayerPreferencesWriter.SetString(Lobby.STAGE_UNLOCKED_STRING + stageName,
                                              StageUnlockPromoController.PROMO_SHOWN_STRING);
        }

        /// <summary>
        /// Returns true if the stage has not been opened yet and hence is locked.
        /// </summary>
        public static bool isStageLocked(StageRequirements requirements, Player player)
        {
            string promoShown = StageUnlockPromoController.PROMO_SHOWN_STRING;
            string promoType = Lobby.STAGE_UNLOCKED_STRING;

            // The featured machine's stage always counts as unlocked, whatever its requirements.
            if(PlayerPreferencesWriter.HasKey(Lobby.FEATURED_MACHINE_STRING))
            {
                string featuredMachineStage = PlayerPreferencesWriter.GetString(Lobby.FEATURED_MACHINE_STRING);
                if(featuredMachineStage.Equals(requirements.stageName))
                {
                    return false;
                }
            }

            if(PlayerPreferencesWriter.HasKey(promoType + requirements.stageName))
            {
                string promoShownOld = PlayerPreferencesWriter.GetString(promoType + requirements.stageName);
                // Only the exact promo marker value counts; any other value stored under the key
                // falls through to the lobby data.
                if(promoShownOld.Equals(promoShown))
                {
                    return false;
                }
            }

            // With no preference override, lockedness follows the lobby's record of open stages.
            return !LobbyPersistentData.instance.IsStageOpen(requirements.stageName);
        }

        public void Reset()
        {
            // Only the screen is reset; stageChanged keeps its value.
            unlockStageScreen.Reset();
        }

        private void OnDestroy()
        {
            // Relies on Construct having created the opener.
            opener.Unsubscribe();
        }
    }
}
