// Stand-in for GoKit (prime31 tween library): a tween of one target's properties.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tweens the properties of a config on one target. Each property reads its start value when
/// the tween begins (after the delay), so tweens queued in a chain start where the previous
/// one ended.
/// </summary>
public class GoTween : AbstractGoTween
{
	public GoEaseType easeType;
	/// <summary>A from-tween runs from the given values to the target's current ones.</summary>
	public bool isFrom { get; private set; }

	private readonly List<AbstractTweenProperty> _properties = new List<AbstractTweenProperty>();

	public GoTween(object target, float duration, GoTweenConfig config, Action<AbstractGoTween> onComplete = null)
	{
		this.target = target;
		this.duration = duration;
		id = config.id;
		delay = config.delay;
		iterations = config.iterations;
		loopType = config.loopType;
		timeScale = config.timeScale;
		easeType = config.easeType;
		isFrom = config.isFrom;
		setOnCompleteHandler(onComplete ?? config.onCompleteHandler);

		foreach (var property in config.tweenProperties)
		{
			var own = property.bindTo(this);
			if (own.validateTarget(target))
				_properties.Add(own);
			else
				Debug.LogWarning("GoKit: " + own.GetType().Name + " cannot tween " + (target == null ? "null" : target.GetType().Name) + "; it is skipped");
		}
	}

	protected override bool isTargetAlive() => !(target is UnityEngine.Object engineObject) || engineObject != null;

	protected override void onBegin()
	{
		foreach (var property in _properties)
			property.init();
	}

	protected override void apply(float iterationTime)
	{
		foreach (var property in _properties)
			property.tick(iterationTime);
	}
}
