// Stand-in for GoKit (prime31 tween library): tweens a Transform's euler angles.
using UnityEngine;

/// <summary>Tweens (local) euler angles; the same as a RotationTweenProperty with a Vector3.</summary>
public class EulerAnglesTweenProperty : RotationTweenProperty
{
	public EulerAnglesTweenProperty(Vector3 endValue, bool isRelative = false, bool useLocalEulers = false)
		: base(endValue, isRelative, useLocalEulers) { }
}
