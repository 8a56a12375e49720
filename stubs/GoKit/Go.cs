// Stand-in for GoKit (prime31 tween library): the engine object that runs every tween.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using UnityEngine;

/// <summary>
/// Runs tweens over engine time: made on demand on a kept-alive GameObject named "GoKit", it
/// advances every running tween by Time.deltaTime in its Update. Tweens run newest first, so
/// where two tweens set the same value the older one has the final say.
/// </summary>
public class Go : MonoBehaviour
{
	private static Go _instance;
	private readonly List<AbstractGoTween> _tweens = new List<AbstractGoTween>();

	private static Go instance
	{
		get
		{
			if (_instance == null)
			{
				var host = new GameObject("GoKit");
				DontDestroyOnLoad(host);
				_instance = host.AddComponent<Go>();
			}
			return _instance;
		}
	}

	/// <summary>Creates a tween from the config and starts running it.</summary>
	public static GoTween to(object target, float duration, GoTweenConfig config)
	{
		var tween = new GoTween(target, duration, config);
		addTween(tween);
		return tween;
	}

	/// <summary>Like <see cref="to"/>, but runs from the config's values to the current ones.</summary>
	public static GoTween from(object target, float duration, GoTweenConfig config)
	{
		config.isFrom = true;
		return to(target, duration, config);
	}

	/// <summary>Starts running a tween; one already running or owned by a chain or flow is left as is.</summary>
	public static void addTween(AbstractGoTween tween)
	{
		if (tween.owner != null || tween.state == GoTweenState.Destroyed || instance._tweens.Contains(tween))
			return;
		instance._tweens.Add(tween);
	}

	/// <summary>Stops running a tween without changing it.</summary>
	public static bool removeTween(AbstractGoTween tween) => _instance != null && _instance._tweens.Remove(tween);

	/// <summary>Every tween with that target, including those inside chains and flows.</summary>
	public static List<GoTween> tweensWithTarget(object target)
	{
		var found = new List<GoTween>();
		if (_instance == null)
			return found;
		foreach (var tween in _instance._tweens)
		{
			if (tween is GoTween goTween && goTween.target == target)
				found.Add(goTween);
			else if (tween is AbstractGoTweenCollection collection)
				found.AddRange(collection.tweensWithTarget(target));
		}
		return found;
	}

	/// <summary>Destroys every tween with that target; chains and flows go on without them.</summary>
	public static void killAllTweensWithTarget(object target)
	{
		foreach (var tween in tweensWithTarget(target))
			tween.destroy();
	}

	private void Update()
	{
		float deltaTime = Time.deltaTime;
		// A handler may add, remove or kill tweens; those added now start next frame. A handler
		// that throws does not hold up the other tweens; its exception is rethrown at the end.
		List<Exception> errors = null;
		var running = _tweens.ToArray();
		for (int i = running.Length - 1; i >= 0; i--)
		{
			var tween = running[i];
			if (tween.state != GoTweenState.Running || !_tweens.Contains(tween))
				continue;
			try
			{
				tween.update(deltaTime);
			}
			catch (Exception exception)
			{
				(errors ??= new List<Exception>()).Add(exception);
			}
		}
		_tweens.RemoveAll(tween => tween.state == GoTweenState.Destroyed
			|| (tween.state == GoTweenState.Complete && tween.autoRemoveOnComplete));
		if (errors != null)
			ExceptionDispatchInfo.Throw(errors.Count == 1 ? errors[0] : new AggregateException(errors));
	}
}
