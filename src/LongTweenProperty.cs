/*
 * Tweens a long property: validateTarget binds the setter, prepareForUse sets start, end and
 * change from the current value, and tick writes quadratic ease-out values rounded to whole
 * numbers.
 */
using System;
using UnityEngine;

public class LongTweenProperty : AbstractTweenProperty, IGenericProperty
{
	private Action<long> _setter;

	protected long _originalEndValue;
	protected long _startValue;
	protected long _endValue;
	protected long _diffValue;


	public LongTweenProperty(string propertyName, long endValue, bool isRelative = false)
		:base(isRelative)
	{
		this.propertyName = propertyName;
		_originalEndValue = endValue;
	}


	public string propertyName { get; private set; }

	public override bool validateTarget(object target)
	{
		_setter = GoTweenUtils.setterForProperty<Action<long>>(target, propertyName);
		return _setter != null;
	}

	public override void prepareForUse()
	{
		var getter = GoTweenUtils.getterForProperty<Func<long>>(_ownerTween.target, propertyName);

		_endValue = _originalEndValue;

		// For a from-tween the configured value becomes the start and the property's current value
		// becomes the end.
		if(_ownerTween.isFrom)
		{
			_startValue = _endValue;
			_endValue = getter();
		}
		else
		{
			_startValue = getter();
		}

		// A relative forward tween treats the end value as the change itself: start 100 with end
		// 50 finishes at 150.
		if(_isRelative && !_ownerTween.isFrom)
			_diffValue = _endValue;
		else
			_diffValue = _endValue - _startValue;
	}

	public override void tick(float totalElapsedTime)
	{
		double val = GoEaseQuadraticDouble.EaseOut(totalElapsedTime, _startValue, _diffValue, _ownerTween.duration);
		
		_setter(Convert.ToInt64(Math.Round(val)) );
	}
}
