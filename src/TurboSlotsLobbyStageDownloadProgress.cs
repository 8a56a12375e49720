/*
 * Drives a stage download display. StartDownloadSequence shows the group, empties the bar, shrinks
 * the stage button and starts the downloading text pulsing. SetProgress fills the bar.
 * FinishDownloadSequence hides the group, restores the button's scale and stops the pulse. Awake
 * hides the group at the start.
 */
using UnityEngine;

public class TurboSlotsLobbyStageDownloadProgress : MonoBehaviour {
    public GameObject _stageDownloadGroup;
    public tk2dSprite _downloadingTextSprite;
    public tk2dClippedSprite _downloadProgressSprite;
    public GameObject _stageButton;

    private enum FadeDirection {
        FadeIn,
        FadeOut
    }

    private enum ScaleDirection {
        ScaleUp,
        ScaleDown
    }

    // Use this for initialization
    void Awake() {
        SetVisibility(false);
    }

    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// Tweens the text to white or to mid grey over 1 second, and on completion starts the opposite
    /// fade, so the pulse repeats until its tweens are killed.
    /// </summary>
    private void RunTextFadeAnimation(FadeDirection direction) {
        Color color;
        if (direction == FadeDirection.FadeIn) {
            color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        } else {
            color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
        }

        var config = new GoTweenConfig();
        ColorTweenProperty property = new ColorTweenProperty(color, false);
        config.addTweenProperty(property).setEaseType(GoEaseType.SineInOut);
        GoTween goTween = new GoTween(_downloadingTextSprite, 1.0f, config, (t) => {
            // Flips the enum value: 0 becomes 1 and 1 becomes 0.
            var oppositeDirection = (FadeDirection)(((int)direction + 1) % 2);
            RunTextFadeAnimation(oppositeDirection);
        });
        Go.addTween(goTween);
    }

    private void RunButtonScaleAnimation(ScaleDirection direction) {

        Vector3 scale;
        // Shrinks to 0.75 in x and y, or returns to 1, over 0.5 seconds; z stays 1.
        if (direction == ScaleDirection.ScaleDown) {
            scale = new Vector3(0.75f, 0.75f, 1.0f);
        } else {
            scale = new Vector3(1.0f, 1.0f, 1.0f);
        }

        var config = new GoTweenConfig();
        ScaleTweenProperty property = new ScaleTweenProperty(scale, false);
        GoTweenConfig ease = config.addTweenProperty(property);
        config.setEaseType(GoEaseType.SineInOut);
        GoTween goTween = new GoTween(_stageButton.transform, 0.5f, config, (t) => {
            //This method needed
        });
        Go.addTween(goTween);
    }

    private void SetVisibility(bool show) {
        _stageDownloadGroup.SetActive(show);
    }

    public void StartDownloadSequence() {
        SetVisibility(true);
        SetProgress(0.0f);
        RunButtonScaleAnimation(ScaleDirection.ScaleDown);
        RunTextFadeAnimation(FadeDirection.FadeOut);
    }

    public void FinishDownloadSequence() {
        SetVisibility(false);
        RunButtonScaleAnimation(ScaleDirection.ScaleUp);
        // Stops the text pulse by killing the tweens on the text sprite.
        Go.killAllTweensWithTarget(_downloadingTextSprite);
    }

    public void SetProgress(float progress) {
        float clippedProgress = Mathf.Clamp(progress, 0, 1);
        var progressClippedSpriteRect = _downloadProgressSprite.ClipRect;
        // Progress sets the clip height, so this bar fills vertically. Values are clamped to 0..1.
        progressClippedSpriteRect.height = clippedProgress;
        _downloadProgressSprite.ClipRect = progressClippedSpriteRect;
    }
}
