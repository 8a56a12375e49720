/*
 * Closes the race-not-active screen when either its close or its OK button is clicked.
 */
using UnityEngine;
using MelriRia;

public class RaceNotActiveScreenScript : MonoBehaviour {

	private MelriRia.Screen screen;
	public tk2dUIItem m_CloseButton;
	public tk2dUIItem m_OkButton;
	void Awake() {
		m_CloseButton.OnClick += onCloseButtonClick;
		m_OkButton.OnClick += onCloseButtonClick;
	}
	// Use this for initialization
	void Start () {
		screen = GetComponent<MelriRia.Screen>();
	}
	
	/// <summary>
	/// Removing both handlers first means a second tap cannot call Close again.
	/// </summary>
	private void onCloseButtonClick() {
		m_CloseButton.OnClick -= onCloseButtonClick;
		m_OkButton.OnClick -= onCloseButtonClick;
		screen.Close();
	}
}
