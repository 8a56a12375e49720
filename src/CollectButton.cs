/*
 * Shows a collect button that either offers a collect or shows a countdown text, and can fade
 * itself away after a delay. Awake picks the text target: textMesh when no textObject is set,
 * otherwise the ITextComponent found on textObject. Display(true) makes the graphic and text
 * opaque, activates the object and collect sprite, and clears the text. Display(false) shows the
 * time string instead and, if shouldDisapear is set, starts a one-shot routine that waits 5
 * seconds, fades text and graphic, then deactivates the object. setEnabled separately toggles
 * interaction and dims the collect sprite.
 */
using UnityEngine;
using System.Collections;
using System;
using MelriRia;

public class CollectButton : MonoBehaviour {

	public tk2dUIItem button;
	public tk2dSprite buttonGraphic;
	public GameObject collectSprite;
	public GameObject textObject;
	private ITextComponent textComp;
	public tk2dTextMesh textMesh;
	public Action OnCollectPress;
	public bool shouldDisapear = true;

	private bool _visible;
	private bool _disapearing;

	void Awake ()
	{
		if (textObject == null) {
			textComp = textMesh;
		} else {
			this.textComp = (ITextComponent)textObject.GetComponent (typeof(ITextComponent));
		}
	}

	// Use this for initialization
	void Start () {
		// Bound to OnDown, so the handler runs as soon as the button is pressed rather than on
		// release.
		button.OnDown+= onCollect;
	}
	
	private void onCollect() {
		// OnCollectPress must be assigned before the first press, since it is invoked without a
		// check.
		OnCollectPress ();
	}

	public void Display(bool canCollect, string newTimeString)
	{
		if (canCollect) {
			_visible = true;
			this.buttonGraphic.color = new Color (1f, 1f, 1f, 1f);
			if(textMesh != null) {
				this.textMesh.color = new Color(1f, 1f, 1f, 1f);
			}
			if(textObject != null) {
				Fade(this.textComp, 1f, 1f, () => {});
			}
			this.gameObject.SetActive (true);
			this.collectSprite.SetActive (true);
			this.textComp.text = string.Empty;
			if(this.textMesh == null) {
				// With a separate textObject, its object is hidden while collecting is offered and
				// shown again for the countdown.
				this.textComp.gameObject.SetActive(false);
			}
		} else {
			if(this.textMesh == null) {
				this.textComp.gameObject.SetActive(true);
			}
			this.collectSprite.SetActive (false);
			if(this.textComp != null) {
				this.textComp.text = newTimeString;
			}

			if(shouldDisapear) {
				// _visible is only set by a collectable Display and cleared by onFadeComplete, so
				// the fade starts only after the button was shown. _disapearing keeps repeated
				// countdown updates from starting more routines.
				if(!_disapearing && _visible) {
					StartCoroutine(DisapearRoutine());
				}
			}
		}

		
	}

	IEnumerator DisapearRoutine() {
		_disapearing = true;
		yield return new WaitForSeconds(5);
		Fade(this.textComp,1f,0f,() => {});
		// Only the graphic fade's completion ends the cycle, deactivating the object and resetting
		// both flags.
		Fade (this.buttonGraphic, 1f, 0f, () => {
			this.onFadeComplete();});
	}

	/// <summary>
	/// Tweens the target's "color" property to white with alpha newAlpha using sine-in easing, so
	/// the target must expose a settable color.
	/// </summary>
	private void Fade(object target, float duration, float newAlpha, Action onCompletion) {
		GoTweenConfig tweenConfig = new GoTweenConfig();
		tweenConfig.setEaseType (GoEaseType.SineIn);
		ColorTweenProperty tweenColor = new ColorTweenProperty ("color", new Color (1f, 1f, 1f, newAlpha), false);
		tweenConfig.addTweenProperty (tweenColor);
		GoTween tween = new GoTween ( target, 1f, tweenConfig, (a) => onCompletion());
		Go.addTween (tween);
	}

	private void onFadeComplete ()
	{	
		_visible = false;
		this.gameObject.SetActive (false);
		_disapearing = false;
	}

	public void setEnabled(bool isEnabled) 
	{
		button.enabled = isEnabled;
		if (isEnabled) {
			Tools.enableButton(button, "FreeCoins_Button.png");
			collectSprite.GetComponent<Renderer>().material.color = new Color(1f,1f,1f,1f);
		} else {
			Tools.disableButton(button, "FreeCoins_Button.png");
			// Disabled state halves the collect sprite's alpha through its renderer's material.
			collectSprite.GetComponent<Renderer>().material.color = new Color(1f,1f,1f,0.5f);
		}

	}

	void Update () {
	
	}
}
