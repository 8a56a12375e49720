using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(MelriRia.Screen))]
public class RespinEndScreen : MonoBehaviour
{
    const string WIN_AMOUNT_PROPERTY = "winAmountProperty";
    //Exit buttons
    public tk2dUIItem m_CloseButton;
    public tk2dUIItem m_CollectButton;
    //win amount text object
    public TMPro.TextMeshPro winAmountText;
    //The game object that the text should be moved to at the beginning of the animation
    public Transform transformToMoveWinAmountTo;
    //The sound clip played during the win amount animation
    public AudioClip winClip;
    //The tiger idle animation
    public GameObject tigerAnimationObject;


    // The animation sequence defined a coroutine 
    GoTweenChain m_AnimSequence;

    // Variable to determine if we jumped to the final stage of the animation
    bool m_IsJumpToFinalStage;

    long m_WinAmount;

    public Action onWinClose;
    private MelriRia.Screen _screen;
    void Start()
    {
		// Starts after 0.5s and plays the tiger clip 4 times, 1s apart.
		var maintTigerLoop = StartCoroutine(runTigerAnimation(4));
        _screen = GetComponent<MelriRia.Screen>();
		// Coroutine for deciding how to handle the close button
		var closeDelayCoroutine = StartCoroutine(delayExitFromScreen());
        m_WinAmount = 0;
    }

    private void onCloseButtonClick()
    {
        // Unhooks both buttons first so a second click cannot call Close again.
        m_CloseButton.OnClick -= onCloseButtonClick;
        m_CollectButton.OnClick -= onCloseButtonClick;
        _screen.Close(hideScreen);
    }



    // Method for controling the close delay functionality
    IEnumerator delayExitFromScreen()
    {
        // 5.4s lets the count (1s wait, 0.4s move, 4s count) finish before clicks close the
        // screen.
        yield return new WaitForSeconds(5.4f);

        // Skipped if a skip click already rebound the buttons, so the close handlers are not added
        // twice.
        if (!m_IsJumpToFinalStage)
        {
            fixOnClickEventsForScreenClose();
        }
    }

    public void runScreenAnimation(long winAmount)
    { 
        StartCoroutine(runWinAmountAnimation(winAmount));
    }

    // Win amount property
    public long winAmountProperty
    {
        get { return m_WinAmount; }
        set {
            m_WinAmount = value;
            string formatString = Tools.getNumericFormatString(m_WinAmount);
            winAmountText.text = formatString;
        }
    }

    IEnumerator runWinAmountAnimation(long winAmount)
    {
        //play the sound
        MelriRia.SoundManager.sharedManager().stopSpinSound(1.0f);
        yield return new WaitForSeconds(1f);
        MelriRia.SoundManager.sharedManager().playEffect(winClip);
        
        m_AnimSequence = new GoTweenChain();
        var moveTween = winAmountText.transform.positionTo(0.4f, transformToMoveWinAmountTo.position);
        var config = new GoTweenConfig();
        // Tweens winAmountProperty by name through reflection, so WIN_AMOUNT_PROPERTY must match
        // that property's name.
        var prop = new LongTweenProperty(WIN_AMOUNT_PROPERTY, (long)winAmount);
        config.addTweenProperty(prop);
        // Counts up over 4s after the 0.4s move; each step goes through the setter, which updates
        // the text.
        var winTween = new GoTween(this, 4, config, (a) =>
            {

            });

        m_AnimSequence.append(moveTween);
        m_AnimSequence.append(winTween);

        m_AnimSequence.play();

        // Until the rebind, the first press on either button only skips the count instead of
        // closing.
        m_CloseButton.OnClick += onFirstCloseClickSkip;
        m_CollectButton.OnClick += onFirstCloseClickSkip;
    }

    void onFirstCloseClickSkip()
    {
        // Jumps the chain to its end so the text shows the full win at once.
        m_AnimSequence.complete();
        m_IsJumpToFinalStage = true;
        fixOnClickEventsForScreenClose();
    }

    void fixOnClickEventsForScreenClose()
    {
        m_CloseButton.OnClick -= onFirstCloseClickSkip;
        m_CollectButton.OnClick -= onFirstCloseClickSkip;

        m_CloseButton.OnClick += onCloseButtonClick;
        m_CollectButton.OnClick += onCloseButtonClick;
    }

    IEnumerator runTigerAnimation(int iterations)
	{
		yield return new WaitForSeconds(0.5f);
		var tigerSprite = tigerAnimationObject.GetComponent<tk2dSpriteAnimator> ();
		for (int i = 0; i < iterations; i++) 
		{
			tigerSprite.Play ();
			yield return new WaitForSeconds(1);
		}
	}
    void hideScreen()
    {
        if (onWinClose != null)
        {
            onWinClose();
        }
    }
}
