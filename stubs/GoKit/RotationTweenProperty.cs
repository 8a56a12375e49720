// Stand-in for GoKit (prime31 tween library): tweens a Transform's rotation.
using UnityEngine;

/// <summary>
/// Tweens the euler angles, so a relative (0, 0, -360) turns a full circle. An absolute
/// Quaternion end value is reached the short way round instead.
/// </summary>
public class RotationTweenProperty : TransformTweenProperty
{
	private readonly bool _useLocalRotation;
	private readonly Quaternion? _endRotation;
	private Quaternion _startRotation;

	public RotationTweenProperty(Vector3 endValue, bool isRelative = false, bool useLocalRotation = false)
		: base(endValue, isRelative)
	{
		_useLocalRotation = useLocalRotation;
	}

	/// <summary>A relative Quaternion turns by its euler angles, each within ±180 degrees.</summary>
	public RotationTweenProperty(Quaternion endValue, bool isRelative = false, bool useLocalRotation = false)
		: this(signed(endValue.eulerAngles), isRelative, useLocalRotation)
	{
		if (!isRelative)
			_endRotation = endValue;
	}

	private static Vector3 signed(Vector3 angles) =>
		new Vector3(signed(angles.x), signed(angles.y), signed(angles.z));

	private static float signed(float angle) => angle > 180 ? angle - 360 : angle;

	protected override Vector3 value
	{
		get => _useLocalRotation ? _target.localEulerAngles : _target.eulerAngles;
		set => rotation = Quaternion.Euler(value);
	}

	private Quaternion rotation
	{
		get => _useLocalRotation ? _target.localRotation : _target.rotation;
		set
		{
			if (_useLocalRotation)
				_target.localRotation = value;
			else
				_target.rotation = value;
		}
	}

	public override void prepareForUse()
	{
		base.prepareForUse();
		_startRotation = rotation;
	}

	public override void tick(float totalElapsedTime)
	{
		if (!_endRotation.HasValue)
			base.tick(totalElapsedTime);
		else if (_ownerTween.isFrom)
			rotation = Quaternion.SlerpUnclamped(_endRotation.Value, _startRotation, easedTime(totalElapsedTime));
		else
			rotation = Quaternion.SlerpUnclamped(_startRotation, _endRotation.Value, easedTime(totalElapsedTime));
	}
}
