using UnityEngine;

public class CollectBonusVineAnimationControl : MonoBehaviour {

	private const string propFadeOut = "_FadeOut";

	private Renderer m_Renderer;

	public float speedMult = 1f;

	public float animationTime = 6f;

	// Use this for initialization
	void Start () {
		m_Renderer = this.GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update () {
		// Produces a triangle wave between animationTime and 0, e.g. with 6 the value goes 6 to 0
		// and back to 6 every 6 / speedMult seconds.
		m_Renderer.material.SetFloat(propFadeOut, Mathf.Abs(((Time.time * speedMult % animationTime) * 2) - animationTime));
	}
}
