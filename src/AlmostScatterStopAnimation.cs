/*
 * Makes the glow star and yellow twinkle flash once at Start, each starting fully transparent. The
 * star fades to 0.7 alpha and back to 0 while turning -90 degrees on Z over one second. The
 * twinkle runs on its own chain that adds delays and fades one after another.
 */
using UnityEngine;
using MelriRia;

public class AlmostScatterStopAnimation : MonoBehaviour {

	public SpriteRenderer yellowTwinkleRenderer;
	public SpriteRenderer glowStar;
	
	// Use this for initialization
	void Start () {

		glowStar.color = new Color (1,1,1,0);
		var sequenceanim = new GoTweenFlow();
		var goTween = GoKitExtensions.Fade(glowStar, 0.5f, 0.70f);
		sequenceanim.insert (0f, goTween);
		var goTween1 = GoKitExtensions.Fade(glowStar, 0.5f, 0.0f);
		// The first fade lasts 0.5s, so the fade-out starts exactly when it ends.
		sequenceanim.insert (0.5f, goTween1);
		var goTween2 =  glowStar.gameObject.transform.localRotationTo (1.0f, new Vector3 (0, 0, -90), true); 
		sequenceanim.insert (0f, goTween2);


		yellowTwinkleRenderer.color = new Color (1,1,1,0);
		var sequenceanim2 = new GoTweenChain();
		
		// Chain steps add up: fade-in 0.75 to 0.98s, hold until 1.18s, fade-out ends at 1.41s.
		var goTweenc = sequenceanim2.appendDelay(0.75f);
		var goTween3 = sequenceanim2.append (GoKitExtensions.Fade(yellowTwinkleRenderer, 0.23f, 1f));
		var goTweenb = sequenceanim2.appendDelay(0.2f);
		var goTween4 = sequenceanim2.append (GoKitExtensions.Fade(yellowTwinkleRenderer, 0.23f, 0f));

		sequenceanim.play ();
		sequenceanim2.play ();

	}


}
