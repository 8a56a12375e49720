/*
 * Shows a download overlay whose progress sprite fills horizontally through its clip rectangle.
 * StartDownloadSequence resets the look left by a previous exit, fades the mask in and sets the
 * progress to zero. SetProgress is then called as data arrives. FinishDownloadSequence fades the
 * mask and the progress sprite out while the sprite grows, and hides the group once that ends. The
 * three public calls are meant to run in that order.
 */
using UnityEngine;

namespace MelriRia {
    public class SlotMachineCasinoLobbyStageDownload : MonoBehaviour {
        /// <summary>
        /// Length in seconds of the mask fade-in and of every part of the exit animation.
        /// </summary>
        private float _downloadAnimationDuration = 0.3f;
        public GameObject _stageDownloadGroup;
        public tk2dClippedSprite _downloadProgressSprite;
        public tk2dSprite _downloadMask;

        private void runExitAnimation() {
            // Same white with zero alpha, so the mask and the progress sprite fade out rather than
            // change hue.
            Color maskToWhiteColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);

            var flow = new GoTweenFlow();
            var colorConfig = new GoTweenConfig();
            ColorTweenProperty colorProperty = new ColorTweenProperty(maskToWhiteColor, false);
            colorConfig.addTweenProperty(colorProperty).setEaseType(GoEaseType.ExpoOut);
            GoTween fadeSpriteGoTween = new GoTween(_downloadProgressSprite, _downloadAnimationDuration, colorConfig, (AbstractGoTween t) => {
                //This callback needed, but don't need to do anything on complete
            });

            GoTween fadeHidingMaskGoTween = new GoTween(_downloadMask, _downloadAnimationDuration, colorConfig, (AbstractGoTween t) => {
                //This callback needed, but don't need to do anything on complete
            });

            // All three tweens are inserted at time 0, so the scale to 2 and both fades run
            // together for 0.3 seconds.
            GoTweenFlow scaleSpriteExitFlow = flow.insert(0, _downloadProgressSprite.gameObject.transform.scaleTo(_downloadAnimationDuration, 2.0f));
            GoTweenFlow fadeSpriteExitFlow = flow.insert(0, fadeSpriteGoTween);
            GoTweenFlow fadeHidingMaskFlow = flow.insert(0, fadeHidingMaskGoTween);
            // The group is hidden only after the whole flow completes, so the fade stays visible
            // until it ends.
            flow.setOnCompleteHandler((AbstractGoTween tween) => {
                SetVisibility(false);
            });

            flow.play();
        }

        private void SetVisibility(bool show) {
            if (_stageDownloadGroup != null) {
                _stageDownloadGroup.SetActive(show);
            }
        }

        public void StartDownloadSequence() {
            Color whiteColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            // Undoes the end state of the exit animation (transparent mask, transparent sprite at
            // scale 2) before the group is shown again.
            _downloadMask.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
            _downloadProgressSprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            _downloadProgressSprite.gameObject.transform.localScale = Vector3.one;

            var colorConfig = new GoTweenConfig();
            ColorTweenProperty colorProperty = new ColorTweenProperty(whiteColor, false);
            colorConfig.addTweenProperty(colorProperty).setEaseType(GoEaseType.ExpoOut);
            GoTween fadeHiddingMaskGoTween = new GoTween(_downloadMask, _downloadAnimationDuration, colorConfig, (AbstractGoTween t) => {
                //This callback needed, but don't need to do anything on complete
            });
            Go.addTween(fadeHiddingMaskGoTween);

            SetVisibility(true);
            SetProgress(0.0f);
        }

        public void FinishDownloadSequence() {
            runExitAnimation();
        }

        public void SetProgress(float progress) {
            // Values outside 0..1 are clamped, so 1.4 gives a full bar and -0.2 an empty one. Only
            // the width changes, so the fill grows horizontally.
            float clippedProgress = Mathf.Clamp(progress, 0, 1);
            var progressClippedSpriteRect = _downloadProgressSprite.ClipRect;
            progressClippedSpriteRect.width = clippedProgress;
            progressClippedSpriteRect.height = 1.0f;
            _downloadProgressSprite.ClipRect = progressClippedSpriteRect;
        }
    }
}
