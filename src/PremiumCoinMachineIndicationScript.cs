/*
 * Closes this object's Screen component when the OK button is clicked, unsubscribing first so a
 * second click does nothing.
 */
using UnityEngine;
using MelriRia;

public class PremiumCoinMachineIndicationScript : MonoBehaviour {

    private MelriRia.Screen screen;
    public tk2dUIItem m_OkButton;

    void Awake() {
        m_OkButton.OnClick += onCloseButtonClick;
    }

	// Use this for initialization
	void Start () {
        screen = GetComponent<MelriRia.Screen>();
	}

    private void onCloseButtonClick(){
        m_OkButton.OnClick -= onCloseButtonClick;
        screen.Close();
    }
}
