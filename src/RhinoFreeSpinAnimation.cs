using UnityEngine;

/// <summary>
/// Replays a two-second, 100-unit upward slide from the position captured in Awake.
/// </summary>
public class RhinoFreeSpinAnimation : MonoBehaviour {

	private Vector3 init;

	void Awake()
	{

		this.init = transform.localPosition;

	}
	
	// Use this for initialization
	void Start () {

		runAnimation ();

	}
	
	void OnEnable()
	{

		runAnimation ();

	}

	private void runAnimation()
	{
		// Resetting first keeps replays from drifting upward.
		transform.localPosition = this.init;
		var goTween = transform.localPositionTo(2f, new Vector3(0, 100f, 0), true);
		Go.addTween(goTween);
	}
	
}
