/*
 * Lobby screen that connects machine buttons and the balance, level, collect and settings controls
 * to the callbacks of its base lobby class. Awake finds or creates a named host object for the
 * saved scroll position, maps each machine button by its machine name and restores the scroll.
 * Start wires up the buttons and the scroll handler. Calls keyed by stage name go through the map
 * to the matching button, which drives its own lock and download state. Several base-class hooks
 * have empty bodies here.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace MelriRia {
    public class TurboSlotsLobbyGUI : AbstractLobbyGUI {

        public tk2dUIItem openStoreButton;
        public tk2dTextMesh balanceText;

        MelriRia.GUI.GUIBalanceComponent balanceComponent;

        public tk2dTextMesh levelLabel;
        public tk2dUIProgressBar levelProgress;
        public tk2dTextMesh levelProgressLabel;
        MelriRia.GUI.GUILevelComponent levelComponent;
        public TurboSlotsLobbyCollectButton collectButton;

        public tk2dUIItem settingsButton;

        public tk2dUIItem comingsoonButton;

        public UnityEngine.GameObject TurboSlotsLobbyMachineButtonsHost;
        public GameObject _machineLockedPopupPrefab;
        public GameObject _downloadFailedPopupPrefab;

        TurboSlotsLobbyPersistentData _persistentData;
        public tk2dUIScrollableArea scrollableArea;

        public GameObject rightArrow;
        public GameObject leftArrow;

        TurboSlotsLobbyMachineButton[] _machineButtons;
        /// <summary>
        /// Keyed by each button's machineName. Names must be unique, because Dictionary.Add throws
        /// on a duplicate key.
        /// </summary>
        Dictionary<string, TurboSlotsLobbyMachineButton> _machineToButtonMap = new Dictionary<string, TurboSlotsLobbyMachineButton>();

        void Awake()
        {
            balanceComponent = MelriRia.GUI.GUIBalanceComponent.Create(balanceText, gameObject);

            levelComponent = new MelriRia.GUI.GUILevelComponent(levelProgress, levelLabel, levelProgressLabel);

            // The host is looked up by name so that one saved scroll position is shared. It is
            // created with its component only when it is absent.
            GameObject persistentDataHost = UnityEngine.GameObject.Find("TurboSlots Lobby Persistent Data");
            if (persistentDataHost == null)
            {
                persistentDataHost = new UnityEngine.GameObject("TurboSlots Lobby Persistent Data");
                persistentDataHost.AddComponent<TurboSlotsLobbyPersistentData>();
            }
            _persistentData = persistentDataHost.GetComponent<TurboSlotsLobbyPersistentData>();

            float newValue = 0;
            _machineButtons = TurboSlotsLobbyMachineButtonsHost.GetComponentsInChildren<TurboSlotsLobbyMachineButton> ();

            foreach(TurboSlotsLobbyMachineButton button in _machineButtons){
                string buttonName = button.machineName;
                _machineToButtonMap.Add (buttonName, button);
                // Each button's press is forwarded by name to the base class's OnMachinePress.
                button.onMachinePress += (string name) => {
                    this.OnMachinePress(name);
                };
            }

            newValue = _persistentData._lastScrollAreaPosition;

            // Restores the last scroll position without raising OnScroll, so the handler added in
            // Start does not fire for it.
            scrollableArea.SetScrollPercentWithoutEvent(newValue);
        }

        // Use this for initialization
        void Start () 
        {
            openStoreButton.OnClick += onOpenStorePress;
            collectButton.OnCollectPress += onCollectPress;
            settingsButton.OnClick += onSettingsPress;
            comingsoonButton.OnClick += onMoreGamesPress;

            // Every scroll saves the new position for the next Awake and refreshes the arrow
            // hints.
            scrollableArea.OnScroll += (tk2dUIScrollableArea scroll) => {
                _persistentData._lastScrollAreaPosition = scroll.Value;
                setScrollArrows(scroll.Value);
            };

            // The scroll starts at 0, so at first only the right arrow emits.
            setScrollArrows(0);
        }

        /// <summary>
        /// Emits one particle on each arrow that still has content past it: at 0 only the right
        /// one, at 1 only the left one, at 0.5 both.
        /// </summary>
        void setScrollArrows(float value){
            if (value > 0) {
                leftArrow.GetComponent<ParticleSystem>().Emit(1);
            }

            if(value < 1) {
                rightArrow.GetComponent<ParticleSystem>().Emit(1);
            }
        }

        void onCollectPress()
        {
            OnCollectPress ();
        }

        void onSettingsPress()
        {
            OnSettingsPress ();
        }

        void onMoreGamesPress()
        {
            OnMoreGamesPress ();
        }

        public override void setStagesRequirements(List<StageRequirements> listOfRequirements)
        {
            // For each button, finds the requirements whose stageName matches its machineName. It
            // passes them on with the locked text built from the required level and balance; the
            // button's init expects that text to contain "\n LEVEL".
            foreach (TurboSlotsLobbyMachineButton button in _machineButtons) {

                StageRequirements requirements = listOfRequirements.Find(delegate (StageRequirements reqs) {
                    return reqs.stageName == button.machineName;
                });

                string lockedString = this.getLockedString(requirements.requiredLevel, requirements.requiredBalance);
                button.init (_machineLockedPopupPrefab, lockedString, requirements);
            }
        }

        public override void setLevelProgress(int level, long progress)
        {
            levelComponent.setScore(progress, level);
        }

        public override void setLevel(int level)
        {
            levelComponent.setLevel(level);
        }

        public override void setStageLockState(string stageName, bool isLocked) 
        {
            // Scans every button by name instead of indexing the map, so an unknown stageName is
            // simply ignored.
            foreach (TurboSlotsLobbyMachineButton button in _machineToButtonMap.Values) {
                if (button.machineName.Equals(stageName)) {
                    button.updateLockState(isLocked);
                }
            }
        }

        public override void setCollectState(bool canCollect, string collectTimeString)
        {
            // The text and look are set first, then clicking is enabled only when collecting is
            // possible.
            collectButton.Display (canCollect, collectTimeString);
            collectButton.setEnabled (canCollect);
        }

        public override void setCoinStoreCollectState(bool canCollect, string collectTimeString, bool hasTakeCoinStoreBonusBefore)
        {
        }

        public override void disableCoinStoreCollectIndication()
        {
        }

        public override void setBalance(long balance)
        {
            // Same as the overload below with a duration of 1.
            balanceComponent.setBalance(balance, 1f);
        }

        public override void setBalanceImmediate(long balance)
        {
            balanceComponent.setImmediate(balance);
        }

        public override void setBalance(long balance, float duration)
        {
            balanceComponent.setBalance(balance, duration);
        }

        public override void shootCoinsAnimation()
        {
            Tools.ShootCoinsAt(this.collectButton.transform.position, this.balanceText.transform.position, 2f, 20, this);     
        }

        public override void shootCoinsAnimationFromPosition(Vector3 shootingSourcePosition){

            // The coins start one unit lower on z than the given point and fly to the balance
            // text's x and y at that same z.
            Vector3 shootFromPosition = shootingSourcePosition - new Vector3(0,0,1);
            Vector3 shootToPosition = new Vector3(this.balanceText.transform.position.x, this.balanceText.transform.position.y, shootFromPosition.z);
         
            Tools.ShootCoinsAt(shootFromPosition, shootToPosition, 1f, 7, this);
        }

        public override void setStageDownloadProgress(string stageName, float progress)
        {
            // The indexer throws KeyNotFoundException for a stage with no button, unlike
            // setStageDownloadStatus, which checks first.
            _machineToButtonMap[stageName].setStageDownloadProgress(progress);
        }
            
        public override void onStageDownloadCompleted(string stageName, bool downloadSucceeded, string resultString)
        {
            // On failure, a popup is created as a child of this lobby and moved 5 units lower on
            // z, and the button hears the result only when the popup's callback runs. On success,
            // the button hears it at once.
            if (!downloadSucceeded) {
                // SetUIStatus has an empty body in this class, so these calls change nothing here.
                this.SetUIStatus (false);
                GameObject popupHost = GameObject.Instantiate (_downloadFailedPopupPrefab);
                popupHost.transform.parent = this.transform;

                Vector3 newPosition = popupHost.transform.position;
                newPosition.z = newPosition.z - 5;

                popupHost.transform.position = newPosition;

                LobbyDownloadFailedPopup popup = popupHost.GetComponent<LobbyDownloadFailedPopup> ();
                popup.Show (delegate {
                    this.SetUIStatus (true);
                    _machineToButtonMap[stageName].onStageDownloadCompleted(downloadSucceeded, resultString);
                });
            } else {
                _machineToButtonMap[stageName].onStageDownloadCompleted(downloadSucceeded, resultString);
            }
        }

        public override void runStageLaunchAnimationSequence(string stageName, System.Action onComplete)
        {
            // Calls onComplete at once with no animation, so the launch goes ahead immediately.
            onComplete.Invoke();
        }

        public override void runStageLockedAnimationSequence(string stageName, System.Action onComplete)
        {
        }

        public override void onStageDownloadStarted(string stageName)
        {
            _machineToButtonMap [stageName].onStageDownloadStarted ();
        }

        public override void SetUIStatus(bool enabled){
        }

        public override void setStageDownloadStatus(string stageName, bool isDownloading)
        {
            // Unknown stage names are ignored here.
            if (!_machineToButtonMap.ContainsKey (stageName)) {
                return;
            }

            _machineToButtonMap [stageName].setStageDownloadStatus (isDownloading);
        }

        void onMachineButtonPress(string machineName)
        {
            OnMachinePress (machineName);
        }

        void onOpenStorePress()
        {
            OnOpenStore ();
        }

        void Update ()
        {
        }
    }
}
