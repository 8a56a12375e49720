/*
 * Timed popup that fires its "PopOut" animator trigger, waits 1.5 seconds and fires "PopIn". It
 * then waits for the animation event that marks PopIn done before raising OnPopupClosed and
 * destroying itself.
 */
using System;
using System.Collections;
using UnityEngine;

public class TurboSlotsLobbyMachineLockedPopup : MonoBehaviour {
    public tk2dTextMesh _textMesh;
    public Action OnPopupClosed;

    private Animator _animator;
    private bool _popIn;
    private bool _popOut;

    void Awake() {
        _animator = GetComponent<Animator>();
    }

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void Show() {
        var popupCoroutine = StartCoroutine(ShowPopupCoroutine());
    }

    private IEnumerator ShowPopupCoroutine() {
        _popIn = false;
        _popOut = false;
        PopOut();
        yield return new WaitForSeconds(1.5f);
        PopIn();
        // Checked once per frame. PopInAnimationCompletedEvent, called from the animation, ends
        // the wait.
        while (_popIn == false) {
            //Waiting for pop in completed
            yield return null;
        }

        // Destroy runs only inside this check, so the popup stays in the scene if no handler is
        // attached.
        if (OnPopupClosed != null) {
            OnPopupClosed();
            Destroy(gameObject);
        }
    }

    private void PopIn() {
        _animator.SetTrigger("PopIn");
    }

    private void PopOut() {
        _animator.SetTrigger("PopOut");
    }

    public void SetText(string text) {
        _textMesh.text = text;
    }

    //Called from animation events
    public void PopInAnimationCompletedEvent() {
        _popIn = true;
    }

    //Called from animation events
    public void PopOutAnimationCompletedEvent() {
        _popOut = true;
    }
}
