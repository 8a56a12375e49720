// Stand-in for GoKit (prime31 tween library): tweens a float member by name.

public class FloatTweenProperty : GenericTweenProperty<float>
{
	public FloatTweenProperty(string propertyName, float endValue, bool isRelative = false)
		: base(propertyName, endValue, isRelative) { }

	protected override float add(float a, float b) => a + b;
	protected override float lerp(float from, float to, float t) => from + (to - from) * t;
}
