/*
 * Drives a lobby collect button that shows either a ready state with particles or a countdown
 * text. Display takes whether collecting is allowed and the time text, changes the sprite when the
 * state changes, and records the new state. Pressing the button shakes it and then raises
 * OnCollectPress.
 */
using UnityEngine;
using System;
using TMPro;

public class PandaSlotsLobbyCollectButton : MonoBehaviour {

    public tk2dUIItem button;
    public TextMeshPro timeText;
    public tk2dSprite buttonGraphic;
    public GameObject collectSprite;

    public Action OnCollectPress;

    public ParticleSystem onCollectSystem;
    public ParticleSystem onCollectReadySystem;

    public GameObject collectTextObject;
    public GameObject timerObject;
    public AudioClip gongSound;

    public string CollectSprite;
    public string CollectedSprite;

    private tk2dSprite collectSpriteComponent;

    private const int CollectableState = 1;
    private const int CollectState = 2;
    private static readonly int Incapable;

    /// <summary>
    /// Holds the last state Display set: Incapable, which keeps its default of 0, before the first
    /// call, CollectableState when collecting was allowed, and CollectState when it was not.
    /// </summary>
    private int m_Incapable = Incapable;

    private void Awake()
    {
        button.OnDown += onCollect;

        collectSpriteComponent = collectSprite.GetComponent<tk2dSprite>();
    }

    private void Start () {
	
	}

    private void onCollect()
    {
        // The gong plays at once, but OnCollectPress runs only after the 0.75-second shake ends.
        // It is called without a null check, so it must be assigned.
        onCollectReadySystem.Stop();
        onCollectSystem.Play();

        GoTweenConfig collectConfig = new GoTweenConfig();
        ShakeTweenProperty collectTween = new ShakeTweenProperty(new Vector3(7.5f, 7.5f, 0), GoShakeType.Position, 1, true);
        collectConfig.addTweenProperty(collectTween);
        GoTween tween = new GoTween(gameObject.transform,0.75f, collectConfig, t => {
            OnCollectPress();
        });

        //Play audio clip
        MelriRia.SoundManager.sharedManager().playEffect(gongSound); 


        Go.addTween(tween);

    }

    public void Display(bool canCollect, string newTimeString)
    {
        // Changes the sprite on entering the collectable state from any state, or on leaving it. A
        // first call with canCollect false skips this, but the else branch below sets the
        // collected sprite anyway.
        if (m_Incapable == CollectableState && !canCollect || m_Incapable == Incapable && canCollect || m_Incapable == CollectState && canCollect) {
            onStateChange (canCollect);
        }

        if (canCollect) {

            if (!onCollectReadySystem.isPlaying)
                onCollectReadySystem.Play();

            timerObject.SetActive(false);
            collectTextObject.SetActive(true);

            m_Incapable = CollectableState;

            gameObject.SetActive(true);

            collectSprite.SetActive(true);

        }
        else 
        {
            onCollectReadySystem.Stop();
            m_Incapable = CollectState;
            
            timerObject.SetActive(true);
            collectTextObject.SetActive(false);
            timeText.text = newTimeString;

            collectSpriteComponent.SetSprite(CollectedSprite);
        }
    }

    private void onStateChange(bool canCollect) {

        if (canCollect) 
        {
            bool didChange = collectSpriteComponent.SetSprite(CollectSprite);

        }
        else 
        {
            bool didChange = collectSpriteComponent.SetSprite(CollectedSprite);
        }
    }

    /// <summary>
    /// Only toggles input; the visuals set by Display stay as they are.
    /// </summary>
    public void setEnabled(bool isEnabled)
    {
        button.enabled = isEnabled;
    }

    private void Update () {
	
	}
}
