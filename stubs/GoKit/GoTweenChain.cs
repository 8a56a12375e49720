// Stand-in for GoKit (prime31 tween library): tweens played one after another.
public class GoTweenChain : AbstractGoTweenCollection
{
	public GoTweenChain() : this(new GoTweenCollectionConfig()) { }

	public GoTweenChain(GoTweenCollectionConfig config) : base(config) { }

	/// <summary>Adds a tween to start when everything before it has finished.</summary>
	public GoTweenChain append(AbstractGoTween tween)
	{
		add(duration, tween);
		return this;
	}

	/// <summary>Adds a pause before whatever is appended next.</summary>
	public GoTweenChain appendDelay(float delay)
	{
		extend(duration + delay);
		return this;
	}
}
