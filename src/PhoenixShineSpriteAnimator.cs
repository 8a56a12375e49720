/*
 * Swings the mesh material's shine float back and forth between m_ScrollRange and its negative
 * with an endless ping-pong Go tween. The shineValue setter writes to the material that
 * startShineAnimation fetches, so that method has to run first.
 */
using UnityEngine;

[RequireComponent (typeof (MeshRenderer))]
public class PhoenixShineSpriteAnimator : MonoBehaviour {
    public float m_ScrollSpeed      = 1.0f;
    public float m_ScrollRange 	    = 4.0f;

    private Material reel_material;
	private readonly string _shineKey = "_ShineControl";

	private readonly string ScrollSpeedKey  = "_Scroll";

    private bool _paused            = false;
    private float _shineValue = 0;

	public float shineValue{
		set{
			_shineValue = value;
			reel_material.SetFloat(_shineKey, _shineValue);
		}

		get{
			return _shineValue;
		}
	}

	public void startShineAnimation () {
		reel_material = GetComponent<MeshRenderer>().material;
		shineValue = m_ScrollRange; 
		_paused = true;

		GoTweenConfig config = new GoTweenConfig()
			.setIterations(-1, GoLoopType.PingPong)
				.floatProp( "shineValue", -m_ScrollRange,false);
		
		// With the default range of 4, each 4-second half-cycle moves shineValue from 4 to -4 and
		// the next brings it back.
		var tween = new GoTween(this,4f,config,tweenRef => { 
		});
		Go.addTween(tween);
	}  

	void Update () {
	}
}
