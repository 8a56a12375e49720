// Stand-in for GoKit (prime31 tween library): the properties and settings of a GoTween.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Collects tween properties and settings with fluent calls. One config may build several
/// tweens; each gets its own copy of a property already in use.
/// </summary>
public class GoTweenConfig
{
	public int id;
	public float delay;
	/// <summary>Number of passes; -1 loops forever.</summary>
	public int iterations = 1;
	public GoLoopType loopType = GoLoopType.RestartFromBeginning;
	public GoEaseType easeType = GoEaseType.Linear;
	public float timeScale = 1;
	public bool isFrom;

	internal Action<AbstractGoTween> onCompleteHandler;
	internal readonly List<AbstractTweenProperty> tweenProperties = new List<AbstractTweenProperty>();

	public GoTweenConfig addTweenProperty(AbstractTweenProperty tweenProperty)
	{
		tweenProperties.Add(tweenProperty);
		return this;
	}

	public GoTweenConfig position(Vector3 endValue, bool isRelative = false) =>
		addTweenProperty(new PositionTweenProperty(endValue, isRelative));

	public GoTweenConfig localPosition(Vector3 endValue, bool isRelative = false) =>
		addTweenProperty(new PositionTweenProperty(endValue, isRelative, true));

	public GoTweenConfig scale(Vector3 endValue, bool isRelative = false) =>
		addTweenProperty(new ScaleTweenProperty(endValue, isRelative));

	/// <summary>The same as <see cref="scale"/>.</summary>
	public GoTweenConfig scaleTo(Vector3 endValue, bool isRelative = false) => scale(endValue, isRelative);

	public GoTweenConfig localRotation(Quaternion endValue, bool isRelative = false) =>
		addTweenProperty(new RotationTweenProperty(endValue, isRelative, true));

	public GoTweenConfig floatProp(string propertyName, float endValue, bool isRelative = false) =>
		addTweenProperty(new FloatTweenProperty(propertyName, endValue, isRelative));

	public GoTweenConfig setEaseType(GoEaseType easeType)
	{
		this.easeType = easeType;
		return this;
	}

	public GoTweenConfig setDelay(float seconds)
	{
		delay = seconds;
		return this;
	}

	public GoTweenConfig setIterations(int iterations)
	{
		this.iterations = iterations;
		return this;
	}

	public GoTweenConfig setIterations(int iterations, GoLoopType loopType)
	{
		this.iterations = iterations;
		this.loopType = loopType;
		return this;
	}

	public GoTweenConfig onComplete(Action<AbstractGoTween> onComplete)
	{
		onCompleteHandler = onComplete;
		return this;
	}
}
