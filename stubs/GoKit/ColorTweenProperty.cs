// Stand-in for GoKit (prime31 tween library): tweens a Color member or material colour.
using UnityEngine;

/// <summary>
/// Tweens a Color by member name; without a name, the target's <c>color</c> (SpriteRenderer,
/// Material, text meshes...). On a Material, a name that is no C# member is a shader colour
/// ("_Color"). The two-colour form runs from the first colour to the second.
/// </summary>
public class ColorTweenProperty : GenericTweenProperty<Color>
{
	private readonly Color? _fixedStartValue;

	public ColorTweenProperty(string propertyName, Color endValue, bool isRelative = false)
		: base(propertyName, endValue, isRelative) { }

	public ColorTweenProperty(Color endValue, bool isRelative = false)
		: this("color", endValue, isRelative) { }

	public ColorTweenProperty(Color startValue, Color endValue)
		: this("color", endValue)
	{
		_fixedStartValue = startValue;
	}

	public override bool validateTarget(object target)
	{
		if (base.validateTarget(target))
			return true;
		if (!(target is Material material))
			return false;
		_getter = () => material.GetColor(propertyName);
		_setter = color => material.SetColor(propertyName, color);
		return true;
	}

	public override void prepareForUse()
	{
		base.prepareForUse();
		if (_fixedStartValue.HasValue)
			_startValue = _fixedStartValue.Value;
	}

	protected override Color add(Color a, Color b) => a + b;
	protected override Color lerp(Color from, Color to, float t) => from + (to - from) * t;
}
