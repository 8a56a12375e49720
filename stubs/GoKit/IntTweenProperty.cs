// Stand-in for GoKit (prime31 tween library): tweens an int member by name.
using System;

public class IntTweenProperty : GenericTweenProperty<int>
{
	public IntTweenProperty(string propertyName, int endValue, bool isRelative = false)
		: base(propertyName, endValue, isRelative) { }

	protected override int add(int a, int b) => a + b;
	protected override int lerp(int from, int to, float t) => (int)Math.Round(from + (to - (double)from) * t);
}
