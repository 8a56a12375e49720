/*
 * Moves a shine across a sprite by writing a time-based value to the shader floats tAniVal,
 * tAniVal2 or both on this renderer's material. The value is written once at Start, or every frame
 * when Loop is set.
 */
using UnityEngine;

[RequireComponent (typeof (MeshRenderer))]
public class SpriteShineAnimator : MonoBehaviour {
	public enum Scroll{ SCROLL_X, SCROLL_Y, SCROLL_BOTH}
	public Scroll type;
	public float m_ScrollSpeed = 1.0f;
	public float m_ScrollRange = 4.0f;
	public bool Loop;
	private Material m_MeshRenderer;
	
	private readonly string _mainTexScrollX = "tAniVal";
	private readonly string _mainTexScrollY = "tAniVal2";
	
	void Start(){
		// Unity's material property makes a per-renderer copy, so other objects that share the
		// material keep their values.
		m_MeshRenderer = GetComponent<MeshRenderer> ().material;
		animate ();
	}
	void Update () {
		// Without Loop the value stays at what Start computed.
		if(Loop){
			animate ();
		}
	}
	
	private void animate(){
		// For non-negative time and speed, the value runs from -1 up to range minus 1 and then
		// wraps. Example: speed 1, range 4, time 5.5 gives 1.5 - 1 = 0.5.
		float val = (Time.time * m_ScrollSpeed) % m_ScrollRange - 1;
		switch (type)
		{
		case Scroll.SCROLL_X:
			m_MeshRenderer.SetFloat(_mainTexScrollX, val);
			break;
		case Scroll.SCROLL_Y:
			m_MeshRenderer.SetFloat(_mainTexScrollY, val);
			break;
		case Scroll.SCROLL_BOTH:
			m_MeshRenderer.SetFloat(_mainTexScrollX, val);
			m_MeshRenderer.SetFloat(_mainTexScrollY, val);
			break;
		}
	}
}
