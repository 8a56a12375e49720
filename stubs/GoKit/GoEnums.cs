// Stand-in for GoKit (prime31 tween library): the small enums that configure tweens.

/// <summary>Easing curves; GoKit's default is Linear.</summary>
public enum GoEaseType
{
	Linear,
	SineIn, SineOut, SineInOut,
	QuadIn, QuadOut, QuadInOut,
	CubicIn, CubicOut, CubicInOut,
	QuartInOut,
	ExpoIn, ExpoOut,
	CircInOut,
	BackIn, BackOut, BackInOut,
	BounceOut,
	/// <summary>A decaying wobble that ends back at the start value.</summary>
	Punch
}

/// <summary>How an iteration after the first plays: from the beginning again, or reversed.</summary>
public enum GoLoopType
{
	RestartFromBeginning,
	PingPong,
	/// <summary>Same as RestartFromBeginning.</summary>
	Restart
}

public enum GoTweenState
{
	Running,
	Paused,
	Complete,
	Destroyed
}

/// <summary>
/// What a shake moves. PositionAdditive adds its offset on top of whatever else moves the
/// position meanwhile; the others set start value plus offset.
/// </summary>
public enum GoShakeType
{
	Position,
	PositionAdditive,
	Scale,
	Eulers
}

/// <summary>Where a transform following a path looks.</summary>
public enum GoLookAtType
{
	None,
	NextPathNode,
	TargetTransform
}
