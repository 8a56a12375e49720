/*
 * Shows a floating score label. Awake caches the text mesh and SetScore writes the number into it.
 * Start runs two tweens at once. One lifts the object 150 units relative to its position and
 * destroys it after 2 seconds. The other fades the text colour to transparent over 1.5 seconds.
 * SetScore needs Awake to have run, and Unity runs Awake during instantiation.
 */
using UnityEngine;

public class CoinScoreTextScript : MonoBehaviour {

    private tk2dTextMesh textMesh;

	// Use this for initialization
	void Awake()
	{
		this.textMesh = this.GetComponent<tk2dTextMesh>();
	}

	void Start () {
        FlyUpTween();
        FadeOutTween();
	}

    void FlyUpTween()
    {
        GoTweenConfig config = new GoTweenConfig()
            .setEaseType(GoEaseType.Linear)
            .setDelay(0.0f)
            .addTweenProperty(new PositionTweenProperty(new Vector3(0.0f, 150.0f, 0.0f), true, true))
            .setEaseType(GoEaseType.Punch);
        // The 2-second rise outlasts the 1.5-second fade, so the label is already transparent when
        // this completion callback destroys the whole object.
        GoTween flyUptween = new GoTween(this.gameObject.transform, 2, config,
            (AbstractGoTween tween) =>
            {
                DestroyObject(this.gameObject);
            });
        Go.addTween(flyUptween);
    }

    void FadeOutTween()
    {
        GoTweenConfig config = new GoTweenConfig()
            .setEaseType(GoEaseType.Linear)
            .setDelay(0.0f)
            .addTweenProperty(new ColorTweenProperty(new Color(1, 1, 1, 0), false))
            .setEaseType(GoEaseType.Punch);
        GoTween fadeOutTween = new GoTween(this.textMesh, 1.5f, config, OnFinishFadeOutTween);
        Go.addTween(fadeOutTween);
    }
	
    static void OnFinishFadeOutTween(AbstractGoTween tween)
    {

    }

	// Update is called once per frame
	void Update () {
	
	}

    public void SetScore(int score)
    {
        this.textMesh.text = score.ToString();
    }
}
