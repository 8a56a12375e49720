// Stand-in for GoKit (prime31 tween library): the interface of properties tweened by name.

/// <summary>A tween property that finds its value on the target by member name.</summary>
public interface IGenericProperty
{
	string propertyName { get; }
}
