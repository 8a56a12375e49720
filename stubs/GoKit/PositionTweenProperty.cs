// Stand-in for GoKit (prime31 tween library): tweens a Transform's position.
using UnityEngine;

public class PositionTweenProperty : TransformTweenProperty
{
	private readonly bool _useLocalPosition;

	public PositionTweenProperty(Vector3 endValue, bool isRelative = false, bool useLocalPosition = false)
		: base(endValue, isRelative)
	{
		_useLocalPosition = useLocalPosition;
	}

	protected override Vector3 value
	{
		get => _useLocalPosition ? _target.localPosition : _target.position;
		set
		{
			if (_useLocalPosition)
				_target.localPosition = value;
			else
				_target.position = value;
		}
	}
}
