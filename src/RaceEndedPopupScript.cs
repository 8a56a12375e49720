/*
 * Shows a race-ended popup with a loading circle that spins without end, and closes the popup from
 * either button.
 */
using UnityEngine;
using MelriRia;

public class RaceEndedPopupScript : MonoBehaviour {

	public GameObject loadingCircle;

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
		GoTweenConfig config = new GoTweenConfig();
		RotationTweenProperty randomRotationTwen = new RotationTweenProperty(new Vector3(0,0,360),true,true);
		config.setIterations(-1);
		config.loopType = GoLoopType.RestartFromBeginning;
		config.addTweenProperty(randomRotationTwen);
		// With iterations of -1 and restart looping, the circle turns one full turn every 1.5
		// seconds, forever.
		GoTween tween = new GoTween(loadingCircle.transform, 1.5f, config,(t) =>{});
		Go.addTween(tween);
	}
	
	private void onCloseButtonClick() {
		m_CloseButton.OnClick -= onCloseButtonClick;
		m_OkButton.OnClick -= onCloseButtonClick;
		screen.Close();
	}

	/// <summary>
	/// The loop never ends by itself, so its tweens are killed here to stop them driving a
	/// destroyed transform.
	/// </summary>
	void OnDestroy() {
		Go.killAllTweensWithTarget(loadingCircle.transform);
	}

}
