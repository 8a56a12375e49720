/*
 * Drives a coin store bonus button with a first-time dark overlay hint, fade-outs on collect and a
 * repeating shader scroll. setCollectState shows or hides the button; on the first collectable
 * state it also shows the dark layer and fades in the indication, then starts the idle loop. The
 * idle loop, while the button is active, tweens scrollProp from 1 to -1 over 0.5 seconds every 5
 * seconds, and the scrollProp setter writes each value to the button material. Pressing collect
 * fades the visuals out and then invokes onCollect. onStateChange reacts only when the collectable
 * state actually changes.
 */
using UnityEngine;
using System.Collections;

namespace MelriRia {

public class CoinStoreCollectComponent : MonoBehaviour {

	public GameObject indication;
	public tk2dUIItem collectButton;
	public TMPro.TextMeshPro amountText;
	public System.Action onCollect;

	public SpriteRenderer buttonRenderer;
	public SpriteRenderer indicationRenderer;
	public SpriteRenderer darkLayerRenderer;
	public tk2dUIItem darkLayerButton;
	private readonly string shaderPropName = "_AnimationProperty";
	private Material myMaterial;
	private float _scrollProp = 1f;

	private void Awake ()
	{
		// Reading renderer.material gives this renderer its own material instance, so the scroll
		// value does not change other sprites sharing the material.
		myMaterial = this.buttonRenderer.material;
	}

	// Use this for initialization
	void Start () {
		collectButton.OnClick += onCollectPressed;
		darkLayerButton.OnClick += onDarkLayerClick;
		// Puts the shader property at its start value of 1 before any animation.
		this.scrollProp = 1f;
	}

	private void onCollectPressed ()
	{	
		// The dark layer is active only on the first-time state; it is hidden and faded so it no
		// longer covers the screen.
		if(darkLayerButton.gameObject.activeSelf) {
			darkLayerButton.gameObject.SetActive(false);
			Go.addTween(darkLayerRenderer.Fade(0.5f, 0f));
		}
		if (amountText != null) {
			Go.addTween (this.amountText.Fade (0.75f, 0f));
		}
		Go.addTween (this.buttonRenderer.Fade(0.75f, 0f));
		Go.addTween (this.indicationRenderer.Fade(0.75f, 0f));

		if (onCollect != null) {
			onCollect ();
		}
	}

	public void setCollectState(bool canCollect, bool hasCollectedCoinStoreBonusBefore) {
		if(!canCollect) {
			collectButton.gameObject.SetActive (false);
		}
		else {
			if(!hasCollectedCoinStoreBonusBefore) {
				darkLayerButton.gameObject.SetActive(true);
				Go.addTween(indicationRenderer.Fade(0.5f, 1f));
			}
			collectButton.gameObject.SetActive (true);
			// The loop ends by itself once the button is deactivated, checked every 5 seconds.
			StartCoroutine(runIdleAnimation());
		}
	}

	public void setCollectAmount(int bonusAmount) {
		if (amountText != null) {
			amountText.text = Tools.getNumericFormatString (bonusAmount);
		}
	}

	/// <summary>
	/// currState starts false, so a first onStateChange(false) does nothing, while
	/// onStateChange(true) shows and fades in the button.
	/// </summary>
	private bool currState;
	public void onStateChange(bool canCollect) {
		if(currState != canCollect) {
			currState = canCollect;
			if(canCollect) {
				collectButton.gameObject.SetActive (true);
				if(amountText != null) {
					Go.addTween(amountText.Fade(0.75f, 1f));
				}
				if(buttonRenderer != null) {
					Go.addTween(buttonRenderer.Fade(0.75f, 1f));
				}
			} 
			else {
				collectButton.gameObject.SetActive (false);
			}
		}
	}

	public void onDarkLayerClick ()
	{
		darkLayerButton.gameObject.SetActive(false);
		Go.addTween(indicationRenderer.Fade(0.5f, 0f));
		Go.addTween(darkLayerRenderer.Fade(0.5f, 0f));
	}

	void OnDestroy() {
		if(amountText != null) {
			// Pending fade tweens on these targets are killed when this object is destroyed.
			Go.killAllTweensWithTarget (this.amountText);
		}
		Go.killAllTweensWithTarget (this.buttonRenderer);
		Go.killAllTweensWithTarget (this.indicationRenderer);
	}

	/// <summary>
	/// Must stay a public property named scrollProp, because the idle tween finds it by that name.
	/// </summary>
	public float scrollProp 
	{
		get { return _scrollProp; }
		set
		{	
			_scrollProp = value;
			myMaterial.SetFloat(shaderPropName, _scrollProp);
		}
	}

	private IEnumerator runIdleAnimation() {
		while (collectButton.gameObject.activeSelf) {
			this.scrollProp = 1;
			GoTweenConfig tweenProps = new GoTweenConfig ();
			// Not relative, so -1 is the absolute end value, reached from the 1 set just above.
			FloatTweenProperty scrollProp = new FloatTweenProperty ("scrollProp", -1f, false);
			tweenProps.addTweenProperty (scrollProp);
			GoTween tween = new GoTween(this, 0.5f, tweenProps, (a) => {
			});
			Go.addTween(tween);
			yield return new WaitForSeconds(5f);
		}
	}
}

}
