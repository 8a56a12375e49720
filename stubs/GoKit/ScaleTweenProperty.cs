// Stand-in for GoKit (prime31 tween library): tweens a Transform's local scale.
using UnityEngine;

public class ScaleTweenProperty : TransformTweenProperty
{
	public ScaleTweenProperty(Vector3 endValue, bool isRelative = false) : base(endValue, isRelative) { }

	protected override Vector3 value
	{
		get => _target.localScale;
		set => _target.localScale = value;
	}
}
