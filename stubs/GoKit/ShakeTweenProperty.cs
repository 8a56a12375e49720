// Stand-in for GoKit (prime31 tween library): shakes a Transform and settles it back.
using System;
using UnityEngine;

/// <summary>
/// Offsets the position, scale or euler angles by a random amount up to the magnitude, fading
/// out over the tween, and ends back at the start value. A new offset is drawn every
/// <c>frequencyMod</c>-th tick. Offsets come from a generator of GoKit's own, so shaking does
/// not disturb the game's seeded UnityEngine.Random.
/// </summary>
public class ShakeTweenProperty : AbstractTweenProperty
{
	private static readonly System.Random random = new System.Random(31);

	private readonly Vector3 _shakeMagnitude;
	private readonly GoShakeType _shakeType;
	private readonly int _frequencyMod;
	private readonly bool _useLocalProperties;
	private Transform _target;
	private Vector3 _startValue;
	private Vector3 _offset;
	private int _ticks;

	public ShakeTweenProperty(Vector3 shakeMagnitude, GoShakeType shakeType, int frequencyMod = 1, bool useLocalProperties = false)
		: base(false)
	{
		_shakeMagnitude = shakeMagnitude;
		_shakeType = shakeType;
		_frequencyMod = Math.Max(1, frequencyMod);
		_useLocalProperties = useLocalProperties;
	}

	public override bool validateTarget(object target) => target is Transform;

	public override void prepareForUse()
	{
		_target = (Transform)_ownerTween.target;
		_startValue = value;
		_offset = Vector3.zero;
		_ticks = 0;
	}

	public override void tick(float totalElapsedTime)
	{
		float duration = _ownerTween.duration;
		if (totalElapsedTime >= duration || totalElapsedTime <= 0)
			shakeTo(Vector3.zero);
		else if (_ticks++ % _frequencyMod == 0)
			shakeTo(Vector3.Scale(_shakeMagnitude, randomUnit()) * (1 - totalElapsedTime / duration));
	}

	private void shakeTo(Vector3 offset)
	{
		value = _shakeType == GoShakeType.PositionAdditive ? value - _offset + offset : _startValue + offset;
		_offset = offset;
	}

	/// <summary>Each component between -1 and 1.</summary>
	private static Vector3 randomUnit() => new Vector3(next(), next(), next());

	private static float next() => (float)(random.NextDouble() * 2 - 1);

	private Vector3 value
	{
		get
		{
			switch (_shakeType)
			{
				case GoShakeType.Scale: return _target.localScale;
				case GoShakeType.Eulers: return _useLocalProperties ? _target.localEulerAngles : _target.eulerAngles;
				default: return _useLocalProperties ? _target.localPosition : _target.position;
			}
		}
		set
		{
			switch (_shakeType)
			{
				case GoShakeType.Scale: _target.localScale = value; break;
				case GoShakeType.Eulers when _useLocalProperties: _target.localEulerAngles = value; break;
				case GoShakeType.Eulers: _target.eulerAngles = value; break;
				default:
					if (_useLocalProperties)
						_target.localPosition = value;
					else
						_target.position = value;
					break;
			}
		}
	}
}
