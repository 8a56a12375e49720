// Stand-in for GoKit (prime31 tween library): tweens played side by side at given times.
public class GoTweenFlow : AbstractGoTweenCollection
{
	public GoTweenFlow() : this(new GoTweenCollectionConfig()) { }

	public GoTweenFlow(GoTweenCollectionConfig config) : base(config) { }

	/// <summary>Adds a tween to start at the given time of the flow.</summary>
	public GoTweenFlow insert(float startTime, AbstractGoTween tween)
	{
		add(startTime, tween);
		return this;
	}
}
