// Stand-in for GoKit (prime31 tween library): the shared part of properties tweened by name.
using System;

/// <summary>
/// Tweens a member of the target found by name through reflection. A relative end value is
/// added to the start; a from-tween swaps start and end.
/// </summary>
public abstract class GenericTweenProperty<T> : AbstractTweenProperty, IGenericProperty
{
	protected T _originalEndValue;
	protected T _startValue;
	protected T _endValue;
	protected Func<T> _getter;
	protected Action<T> _setter;

	protected GenericTweenProperty(string propertyName, T endValue, bool isRelative) : base(isRelative)
	{
		this.propertyName = propertyName;
		_originalEndValue = endValue;
	}

	public string propertyName { get; private set; }

	public override bool validateTarget(object target)
	{
		_getter = GoTweenUtils.getterForProperty<Func<T>>(target, propertyName);
		_setter = GoTweenUtils.setterForProperty<Action<T>>(target, propertyName);
		return _getter != null && _setter != null;
	}

	public override void prepareForUse()
	{
		T current = _getter();
		T given = _isRelative ? add(current, _originalEndValue) : _originalEndValue;
		_startValue = _ownerTween.isFrom ? given : current;
		_endValue = _ownerTween.isFrom ? current : given;
	}

	public override void tick(float totalElapsedTime)
	{
		_setter(lerp(_startValue, _endValue, easedTime(totalElapsedTime)));
	}

	protected abstract T add(T a, T b);

	/// <summary>Interpolates without clamping, so overshooting eases overshoot.</summary>
	protected abstract T lerp(T from, T to, float t);
}
