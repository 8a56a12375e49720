// Stand-in for GoKit (prime31 tween library): moves a Transform along a GoSpline.
using UnityEngine;

/// <summary>
/// Moves the target along the path; a relative path is offset by the start position. The
/// look-at options are accepted but the target is not turned (the game never asks for it).
/// </summary>
public class PositionPathTweenProperty : AbstractTweenProperty
{
	private readonly GoSpline _path;
	private readonly bool _useLocalPosition;
	private Transform _target;
	private Vector3 _offset;

	public PositionPathTweenProperty(GoSpline path, bool isRelative = false, bool useLocalPosition = false,
		GoLookAtType lookAtType = GoLookAtType.None, Transform lookTarget = null)
		: base(isRelative)
	{
		_path = path;
		_useLocalPosition = useLocalPosition;
	}

	public override bool validateTarget(object target) => target is Transform;

	public override void prepareForUse()
	{
		_target = (Transform)_ownerTween.target;
		_offset = _isRelative ? position : Vector3.zero;
	}

	public override void tick(float totalElapsedTime)
	{
		float t = easedTime(totalElapsedTime);
		position = _offset + _path.getPointOnPath(_ownerTween.isFrom ? 1 - t : t);
	}

	private Vector3 position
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
