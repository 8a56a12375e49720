// Stand-in for GoKit (prime31 tween library): the settings of a chain or flow.
using System;

public class GoTweenCollectionConfig
{
	public int id;
	/// <summary>Number of passes; -1 loops forever.</summary>
	public int iterations = 1;
	public GoLoopType loopType = GoLoopType.RestartFromBeginning;
	public float timeScale = 1;

	internal Action<AbstractGoTween> onCompleteHandler;

	public GoTweenCollectionConfig setIterations(int iterations)
	{
		this.iterations = iterations;
		return this;
	}

	public GoTweenCollectionConfig setIterations(int iterations, GoLoopType loopType)
	{
		this.iterations = iterations;
		this.loopType = loopType;
		return this;
	}

	public GoTweenCollectionConfig onComplete(Action<AbstractGoTween> onComplete)
	{
		onCompleteHandler = onComplete;
		return this;
	}
}
