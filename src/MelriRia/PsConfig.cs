namespace MelriRia
{
	/// <summary>
	/// Names of the particle and shape prefabs that reel side experiences load (the sticky-wild
	/// particle, the respin line).
	/// </summary>
	public static class PsConfig
	{
		public static class PARTICLE_OPTIONS
		{
			public const string STICKY_WILD_PARTICLE = "StickyWildParticle";
		}

		public static class SHAPES_OPTIONS
		{
			public const string line = "line";
		}
	}
}
