/*
 * Drives a lobby collect button. It keeps pulsing a sprite, shows the countdown text only while
 * collecting is unavailable, and swaps the enabled and disabled visuals together with the button's
 * enabled flag. Presses are forwarded to OnCollectPress.
 */
using System;
using UnityEngine;

public class SlotBonanzaLobbyCollectButton : MonoBehaviour
{
	public tk2dUIItem button;

	public GameObject textMeshGameObject;

	public GameObject collectSprite;
    public GameObject collectEnabled;
    public GameObject collectDisabled;


	public Action OnCollectPress;

	private ITextComponent textMesh;

	void Awake ()
	{
		textMesh = (ITextComponent) textMeshGameObject.GetComponent(typeof(ITextComponent));
	}

	void Start ()
	{
		// The handler is attached to OnDown, so it fires when the button is pressed, not when it
		// is released.
		button.OnDown += onCollect;
		TweenCollectSprite();
	}

	private void TweenCollectSprite()
	{
		GoTweenChain chain = new GoTweenChain();
		GoTween q1 = new GoTween(collectSprite.transform, 0.7f, new GoTweenConfig().scaleTo(new Vector2(0.9f, 0.9f)), t => { });
		GoTweenChain c1 = chain.append(q1);
		// The completion of the second tween builds a fresh chain. That makes the 0.7-second
		// shrink to 0.9 and the 0.7-second return to full size repeat indefinitely.
		GoTween q2 = new GoTween(collectSprite.transform, 0.7f, new GoTweenConfig().scaleTo(new Vector2(1.0f, 1.0f)), t => { TweenCollectSprite(); });
		GoTweenChain c2 = chain.append(q2);
		chain.play();

	}

	private void onCollect ()
	{
		OnCollectPress();
	}

	public void Display (bool canCollect, string newTimeString)
	{
		if (canCollect)
		{
			// While collecting is available, the countdown text is cleared.
			textMesh.text = string.Empty;
		}
		else
		{
			textMesh.text = newTimeString;
		}
	}

	public void setEnabled (bool isEnabled)
	{
		// The two visuals are always opposite, and the button's input follows the enabled one.
		collectEnabled.SetActive(isEnabled);
        collectDisabled.SetActive (!isEnabled);
        button.enabled = isEnabled;
	}

	void Update ()
	{

	}

}
