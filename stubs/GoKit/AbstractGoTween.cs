// Stand-in for GoKit (prime31 tween library): the base of tweens, chains and flows.
using System;
using System.Collections;

/// <summary>
/// Holds the timing every tween shares: a delay, then <c>iterations</c> passes of
/// <c>duration</c> seconds each (-1 loops forever), with handlers fired along the way. Go (or the
/// collection that owns the tween) moves it through time with <see cref="goTo"/>.
/// </summary>
public abstract class AbstractGoTween
{
	public int id;
	public float timeScale = 1;
	/// <summary>When set, Go forgets the tween once it completes.</summary>
	public bool autoRemoveOnComplete = true;

	private Action<AbstractGoTween> _onInit, _onBegin, _onUpdate, _onComplete;
	private bool _didInit, _didBegin;
	private float _time;
	private int _iteration;

	/// <summary>The chain or flow driving this tween, if any; Go then leaves it alone.</summary>
	internal AbstractGoTweenCollection owner;

	public GoTweenState state { get; protected set; } = GoTweenState.Running;
	/// <summary>The object tweened, or null for a chain or flow.</summary>
	public object target { get; protected set; }
	/// <summary>Length of one iteration.</summary>
	public float duration { get; protected set; }
	public float delay { get; protected set; }
	public int iterations { get; protected set; } = 1;
	public GoLoopType loopType { get; protected set; }
	/// <summary>Length of all iterations, without the delay; infinite when looping forever.</summary>
	public float totalDuration => iterations < 0 ? float.PositiveInfinity : duration * iterations;

	internal float time => _time;
	internal bool hasStarted => _didInit;
	/// <summary>The time the tween takes inside a chain or flow, delay included.</summary>
	internal float span => delay + totalDuration;

	public AbstractGoTween setOnInitHandler(Action<AbstractGoTween> handler) { _onInit = handler; return this; }
	public AbstractGoTween setOnBeginHandler(Action<AbstractGoTween> handler) { _onBegin = handler; return this; }
	public AbstractGoTween setOnUpdateHandler(Action<AbstractGoTween> handler) { _onUpdate = handler; return this; }
	public AbstractGoTween setOnCompleteHandler(Action<AbstractGoTween> handler) { _onComplete = handler; return this; }

	/// <summary>Resumes a paused tween; a tween that no collection owns is handed to Go.</summary>
	public void play()
	{
		if (state == GoTweenState.Paused)
			state = GoTweenState.Running;
		if (state == GoTweenState.Running && owner == null)
			Go.addTween(this);
	}

	public void pause()
	{
		if (state == GoTweenState.Running)
			state = GoTweenState.Paused;
	}

	/// <summary>
	/// Jumps to the end, applying the final values and firing onComplete; as in GoKit this also
	/// finishes a destroyed tween (a chain stopped by hand is then completed).
	/// </summary>
	public void complete()
	{
		if (state == GoTweenState.Complete)
			return;
		// A tween that loops forever ends with its current iteration.
		float end = iterations >= 0 ? totalDuration : (_iteration + 1) * duration;
		state = GoTweenState.Running;
		goTo(delay + end, true);
	}

	/// <summary>Stops the tween for good; Go drops it.</summary>
	public void destroy()
	{
		state = GoTweenState.Destroyed;
		Go.removeTween(this);
	}

	/// <summary>Moves to the given time (after the delay when skipDelay) and runs on from there.</summary>
	public void goToAndPlay(float time, bool skipDelay = true)
	{
		if (state == GoTweenState.Destroyed)
			return;
		state = GoTweenState.Running;
		goTo(skipDelay ? delay + time : time);
		play();
	}

	/// <summary>Yields until the tween completes or is destroyed, for use in a coroutine.</summary>
	public IEnumerator waitForCompletion()
	{
		while (state != GoTweenState.Complete && state != GoTweenState.Destroyed)
			yield return null;
	}

	/// <summary>Advances a running tween by one frame's time; Go calls this.</summary>
	internal void update(float deltaTime)
	{
		if (state == GoTweenState.Running)
			goTo(_time + deltaTime * timeScale);
	}

	/// <summary>
	/// Sets the tween to a time counted from its start, delay included, firing onInit the first
	/// time, onBegin once the delay is over, onUpdate on every move and onComplete at the end.
	/// </summary>
	internal void goTo(float time, bool forceComplete = false)
	{
		if (!isTargetAlive())
		{
			destroy();
			return;
		}
		if (!_didInit)
		{
			_didInit = true;
			_onInit?.Invoke(this);
		}
		_time = Math.Max(0, time);
		if (_time < delay && !_didBegin)
			return;
		if (!_didBegin)
		{
			_didBegin = true;
			onBegin();
			_onBegin?.Invoke(this);
		}

		float elapsed = Math.Max(0, _time - delay);
		bool done = forceComplete || (iterations >= 0 && elapsed >= totalDuration);

		// The iteration and the time in it; a finished tween rests at the end of its last one.
		int iteration;
		float iterationTime;
		if (done)
		{
			iteration = iterations < 0 ? _iteration : Math.Max(0, iterations - 1);
			iterationTime = iterations == 0 ? 0 : duration;
		}
		else
		{
			iteration = duration > 0 ? (int)(elapsed / duration) : 0;
			iterationTime = duration > 0 ? Math.Min(duration, elapsed - iteration * duration) : 0;
		}

		// Finish the pass that was running before starting the next one, so a collection's
		// children see their ends.
		if (iteration > _iteration)
			apply(isReversed(_iteration) ? 0 : duration);
		_iteration = iteration;
		apply(isReversed(iteration) ? duration - iterationTime : iterationTime);
		_onUpdate?.Invoke(this);

		if (done && state == GoTweenState.Running)
		{
			state = GoTweenState.Complete;
			_onComplete?.Invoke(this);
		}
		else if (!done && state == GoTweenState.Complete)
		{
			state = GoTweenState.Running;
		}
	}

	private bool isReversed(int iteration) => loopType == GoLoopType.PingPong && iteration % 2 == 1;

	/// <summary>False once the tweened engine object has been destroyed; the tween then dies too.</summary>
	protected virtual bool isTargetAlive() => true;

	/// <summary>Called once, when the delay is over and the tween starts moving.</summary>
	protected virtual void onBegin() { }

	/// <summary>Shows the tween at the given time within one iteration (0 to duration).</summary>
	protected abstract void apply(float iterationTime);
}
