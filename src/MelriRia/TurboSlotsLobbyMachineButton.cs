/*
 * A lobby machine button that is either locked or enabled and shows one of two state objects.
 * Pressing a locked button shows a locked popup built from the prefab and text given to init, and
 * disables the button until the popup closes. Pressing an enabled button raises onMachinePress
 * with machineName. Download calls disable the button and drive the attached download progress
 * component, and completion enables it again.
 */
using System;
using UnityEngine;

namespace MelriRia {

public class TurboSlotsLobbyMachineButton : MonoBehaviour {
    public tk2dUIItem button;
    public string machineName;
    public Action<string> onMachinePress;
    public GameObject enabledState, disabledState;
    public GameObject buttonCenterPlaceholder;

    private TurboSlotsLobbyStageDownloadProgress _downloadProgress;

    bool _isEnabled;
    string _lockedString;
    GameObject _machineLockedPopupPrefab;
    StageRequirements _stageRequirements;
	// Use this for initialization

    void Awake() {
        button.OnClick += onButtonPress;

        // Every button starts locked until updateLockState is called.
        _isEnabled = false;
        enabledState.SetActive(_isEnabled);
        disabledState.SetActive(!_isEnabled);

        _downloadProgress = GetComponent<TurboSlotsLobbyStageDownloadProgress>();
    }

    private void onButtonPress() {
        if (!_isEnabled) {
            ShowMachineLockedPopup();
        }
        if (_isEnabled) {
            onMachinePress(machineName);
        }
    }

	// Update is called once per frame
	void Update () {
		
	}

    public void init(GameObject machineLockedPopupPrefab, string lockedString, StageRequirements requirements) {
        this._machineLockedPopupPrefab = machineLockedPopupPrefab;
        // Keeps the text before the last "\n LEVEL", so "LOCKED\n LEVEL 5" becomes "LOCKED". If
        // the text does not contain it, LastIndexOf returns -1 and Substring throws.
        this._lockedString = lockedString.Substring(0, lockedString.LastIndexOf("\n LEVEL"));
        this._stageRequirements = requirements;
    }

    public void updateLockState(bool isLocked) {
        _isEnabled = !isLocked;
        enabledState.SetActive(_isEnabled);
        disabledState.SetActive(!_isEnabled);
    }

    private void ShowMachineLockedPopup() {
        // Disabled while the popup is up so a second press cannot stack popups.
        // OnMachineLockedPopupClose enables it again.
        button.enabled = false;
        var popupHost = (GameObject)Instantiate(_machineLockedPopupPrefab);
        popupHost.transform.parent = this.transform;
        //Needed to position the popup at the button position, so the animation never looks off even if we change UI again
        Vector3 newPosition = buttonCenterPlaceholder.transform.position;
        newPosition.z = newPosition.z - 10;
        popupHost.transform.position = newPosition;

        var popup = popupHost.GetComponent<TurboSlotsLobbyMachineLockedPopup>();
        popup.SetText(_lockedString);
        popup.OnPopupClosed += OnMachineLockedPopupClose;
        popup.Show();
    }

    void OnMachineLockedPopupClose() {
        button.enabled = true;
    }

    public void setStageDownloadProgress(float progress)
    {
        this._downloadProgress.SetProgress (progress);
    }

    public void onStageDownloadCompleted(bool downloadSucceeded, string resultString)
    {
        // Enabled again whether or not the download succeeded.
        button.enabled = true;
        this._downloadProgress.FinishDownloadSequence ();
    }

    public void onStageDownloadStarted()
    {
        button.enabled = false;
        this._downloadProgress.StartDownloadSequence ();
    }

    public void setStageDownloadStatus(bool isDownloading) {
        // Only true has an effect; false leaves the button and the progress display as they are.
        if (isDownloading) {
            onStageDownloadStarted();
        }
    }

}
}
