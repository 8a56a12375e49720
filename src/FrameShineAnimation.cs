/*
 * Loops a shine across the renderer's material by animating the texture offset of its _FXLayer1
 * layer. Start sets the offset to (0,0) and calls animateShine, which waits five seconds and then
 * tweens VectorProp linearly toward (-1,-1) over three seconds; the completion handler snaps it
 * back to (0,0) and calls animateShine again.
 */
using UnityEngine;

public class FrameShineAnimation : MonoBehaviour {

	private Renderer m_Renderer;

	private const string propFXLayer = "_FXLayer1";

	private float m_Delay = 5f;

	private Vector2 m_StartPosition = new Vector2(-1, -1);

	private Vector2 m_EndPosition = new Vector2(0, 0);

	private Vector2 m_VectorProp;

	/// <summary>
	/// The tween reaches this property by its name, and the setter writes every value to the
	/// material, so m_Renderer must be set before any assignment.
	/// </summary>
	public Vector2 VectorProp {
		get { return m_VectorProp; }
		set { 
			m_VectorProp = value;
			m_Renderer.material.SetTextureOffset(propFXLayer, VectorProp);
		}
	}



	// Use this for initialization
	void Start () {
		m_Renderer = this.GetComponent<Renderer>();

		VectorProp = m_EndPosition;

		animateShine();
	}
	
	void FixedUpdate () {
		
	}


	private void animateShine() {
		GoTweenConfig config = new GoTweenConfig();
		config.delay = m_Delay;
		config.setEaseType(GoEaseType.Linear);

		Vector2TweenProperty startAnimationProperty = new Vector2TweenProperty("VectorProp",m_StartPosition,false);
		config.addTweenProperty(startAnimationProperty);

		GoTween shineAnimationTween = new GoTween(this, 3f, config,tween =>{

			VectorProp = m_EndPosition;
			animateShine();
		});
		Go.addTween(shineAnimationTween);
	
	}


}
