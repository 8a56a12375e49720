// Stand-in for GoKit (prime31 tween library): the base of every tweened property.
using System;

/// <summary>
/// One value a GoTween animates. The tween checks the property against its target with
/// <see cref="validateTarget"/> when built, calls <see cref="prepareForUse"/> when it begins,
/// and then <see cref="tick"/> with the time within the current iteration.
/// </summary>
public abstract class AbstractTweenProperty
{
	protected bool _isRelative;
	protected GoTween _ownerTween;
	/// <summary>Penner easing (elapsed, start, change, duration), set when the tween begins.</summary>
	protected Func<float, float, float, float, float> _easeFunction;

	private Func<float, float, float, float, float> _ownEaseFunction;

	public AbstractTweenProperty(bool isRelative = false)
	{
		_isRelative = isRelative;
	}

	/// <summary>Eases this property with its own curve instead of the tween's.</summary>
	public void setEaseType(GoEaseType easeType)
	{
		_ownEaseFunction = GoEasing.forType(easeType);
	}

	public virtual bool validateTarget(object target) => true;

	/// <summary>Reads the start value and works out the end value.</summary>
	public virtual void prepareForUse() { }

	public abstract void tick(float totalElapsedTime);

	/// <summary>0 at the start of an iteration to 1 at its end, shaped by the easing.</summary>
	protected float easedTime(float elapsed)
	{
		float duration = _ownerTween.duration;
		return duration > 0 ? _easeFunction(Math.Min(elapsed, duration), 0, 1, duration) : 1;
	}

	/// <summary>
	/// Attaches the property to its tween. A config can serve several tweens, so a property
	/// another tween already owns is copied first.
	/// </summary>
	internal AbstractTweenProperty bindTo(GoTween owner)
	{
		var property = _ownerTween == null || _ownerTween == owner ? this : (AbstractTweenProperty)MemberwiseClone();
		property._ownerTween = owner;
		return property;
	}

	internal void init()
	{
		_easeFunction = _ownEaseFunction ?? GoEasing.forType(_ownerTween.easeType);
		prepareForUse();
	}
}
