/*
 * Popup whose OK button closes its Screen and whose text states the level needed. Level 7 gives
 * "YOU MUST BE LEVEL 7 TO\nACCESS THIS LEVEL".
 */
using UnityEngine;

public class SlotMachineLockedLayerPopUpScript : MonoBehaviour {
    public TMPro.TextMeshPro levelText;
    public tk2dUIItem okButton;

    MelriRia.Screen screen;

	void Awake () {
        okButton.OnClick += onOkClick;
	}

    void Start() {
        screen = GetComponent<MelriRia.Screen>();
    }

    void onOkClick() {
        // Unsubscribed first so that further clicks cannot call Close again.
        okButton.OnClick -= onOkClick;
        screen.Close();
    }

    public void setLevelText(int level) {
        this.levelText.text = "YOU MUST BE LEVEL " + level + " TO\nACCESS THIS LEVEL";
    }
}
