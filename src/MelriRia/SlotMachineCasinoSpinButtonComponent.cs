/*
 * Swaps the spin button's sprite between two sprite collections when auto-spin starts and stops.
 * It keeps the current sprite name, so both collections need sprites with the same names.
 */
using UnityEngine;

namespace MelriRia {
    public class SlotMachineCasinoSpinButtonComponent : MonoBehaviour {
        tk2dSprite _spinButtonSprite;
        SpinButton _spinButton;
        public tk2dSpriteCollectionData autospinCollection;
        public tk2dSpriteCollectionData regularCollection;

        void Start() {
            _spinButton = GetComponent<SpinButton>();
            _spinButtonSprite = GetComponentInChildren<tk2dSprite>();
            // Plain assignment replaces any handler already set on the SpinButton instead of
            // adding to it.
            _spinButton.onShowAutoSpin = onShowAutoSpin;
            _spinButton.onStopAutoSpin = onStopAutoSpin;
        }

        void onShowAutoSpin() {
            bool spriteSetResult = _spinButtonSprite.SetSprite(autospinCollection, _spinButtonSprite.CurrentSprite.name);
        }

        void onStopAutoSpin() {
            _spinButtonSprite.SetSprite(regularCollection, _spinButtonSprite.CurrentSprite.name);
        }
    }
}
