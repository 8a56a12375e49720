// Stand-in for GoKit (prime31 tween library): the shared part of Transform vector properties.
using UnityEngine;

/// <summary>
/// Tweens one Vector3 of a Transform (position, scale, euler angles). A relative end value is
/// added to the start; a from-tween swaps start and end.
/// </summary>
public abstract class TransformTweenProperty : AbstractTweenProperty
{
	protected Transform _target;
	protected Vector3 _originalEndValue;
	protected Vector3 _startValue;
	protected Vector3 _endValue;

	protected TransformTweenProperty(Vector3 endValue, bool isRelative) : base(isRelative)
	{
		_originalEndValue = endValue;
	}

	/// <summary>The tweened vector of <see cref="_target"/>.</summary>
	protected abstract Vector3 value { get; set; }

	public override bool validateTarget(object target) => target is Transform;

	public override void prepareForUse()
	{
		_target = (Transform)_ownerTween.target;
		Vector3 current = value;
		Vector3 given = _isRelative ? current + _originalEndValue : _originalEndValue;
		_startValue = _ownerTween.isFrom ? given : current;
		_endValue = _ownerTween.isFrom ? current : given;
	}

	public override void tick(float totalElapsedTime)
	{
		value = Vector3.LerpUnclamped(_startValue, _endValue, easedTime(totalElapsedTime));
	}
}
