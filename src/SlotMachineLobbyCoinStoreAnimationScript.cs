/*
 * Loops a child sprite animation forever: shown and playing for 2 seconds, then stopped and hidden
 * for 5, a 7-second cycle.
 */
using UnityEngine;

public class SlotMachineLobbyCoinStoreAnimationScript : MonoBehaviour {
    private tk2dSpriteAnimator _spriteAnimator;

    private void Awake() {
        _spriteAnimator = GetComponentInChildren<tk2dSpriteAnimator>();
    }

    /// <summary>
    /// Unity runs an IEnumerator Start as a coroutine, so the endless loop yields instead of
    /// blocking.
    /// </summary>
    System.Collections.IEnumerator Start() {

        while (true) {
            _spriteAnimator.gameObject.SetActive(true);
            _spriteAnimator.Play();
            yield return new WaitForSeconds(2f);

            _spriteAnimator.Stop();
            _spriteAnimator.gameObject.SetActive(false);
            yield return new WaitForSeconds(5f);
        }
    }

    private void OnDestroy() {
        StopCoroutine(Start());
    }
}
