// Stand-in for GoKit (prime31 tween library): tweens a Vector2 member by name.
using UnityEngine;

public class Vector2TweenProperty : GenericTweenProperty<Vector2>
{
	public Vector2TweenProperty(string propertyName, Vector2 endValue, bool isRelative = false)
		: base(propertyName, endValue, isRelative) { }

	protected override Vector2 add(Vector2 a, Vector2 b) => a + b;
	protected override Vector2 lerp(Vector2 from, Vector2 to, float t) => from + (to - from) * t;
}
