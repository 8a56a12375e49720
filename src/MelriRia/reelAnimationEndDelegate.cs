namespace MelriRia
{
	/// <summary>
	/// Called by SpinAnimator when a reel's spin animation has ended, with the reel's index.
	/// </summary>
	public delegate void reelAnimationEndDelegate(int reelIndex);
}
