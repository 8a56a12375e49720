// Stand-in for GoKit (prime31 tween library): the base of chains and flows.
using System;
using System.Collections.Generic;

/// <summary>
/// Drives child tweens placed at start times on its own timeline. Children are not run by Go
/// themselves; each starts (reading its start values) when the timeline reaches it.
/// </summary>
public abstract class AbstractGoTweenCollection : AbstractGoTween
{
	private readonly List<(float start, AbstractGoTween tween)> _children = new List<(float, AbstractGoTween)>();
	private float _lastTime;

	protected AbstractGoTweenCollection(GoTweenCollectionConfig config)
	{
		id = config.id;
		iterations = config.iterations;
		loopType = config.loopType;
		timeScale = config.timeScale;
		setOnCompleteHandler(config.onCompleteHandler);
	}

	/// <summary>Places a tween at a time on the timeline, after any placed at the same time.</summary>
	protected void add(float start, AbstractGoTween tween)
	{
		tween.owner = this;
		Go.removeTween(tween);
		int index = _children.FindLastIndex(child => child.start <= start) + 1;
		_children.Insert(index, (start, tween));
		duration = Math.Max(duration, start + tween.span);
	}

	/// <summary>Lengthens the timeline, for a gap at the end.</summary>
	protected void extend(float time)
	{
		duration = Math.Max(duration, time);
	}

	/// <summary>
	/// Moves every child to its local time. Going forward they are visited in timeline order,
	/// going back in reverse, so where children share a target the earliest one has the final
	/// say at the start and the latest at the end.
	/// </summary>
	protected override void apply(float iterationTime)
	{
		bool backward = iterationTime < _lastTime;
		_lastTime = iterationTime;
		for (int i = 0; i < _children.Count; i++)
		{
			var (start, tween) = _children[backward ? _children.Count - 1 - i : i];
			float local = iterationTime - start;
			if (tween.state == GoTweenState.Destroyed || tween.state == GoTweenState.Paused || (local < 0 && !tween.hasStarted))
				continue;
			// At the collection's end every child is at its own end, whatever float rounding says.
			float time = iterationTime >= duration ? tween.span : Math.Clamp(local, 0, tween.span);
			if (!tween.hasStarted || time != tween.time)
				tween.goTo(time);
		}
	}

	/// <summary>Every tween in the collection with that target, searching nested collections too.</summary>
	internal IEnumerable<GoTween> tweensWithTarget(object target)
	{
		foreach (var (_, tween) in _children)
		{
			if (tween is GoTween goTween && goTween.target == target)
				yield return goTween;
			else if (tween is AbstractGoTweenCollection collection)
				foreach (var nested in collection.tweensWithTarget(target))
					yield return nested;
		}
	}
}
