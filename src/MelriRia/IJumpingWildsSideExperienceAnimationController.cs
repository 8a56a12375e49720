using System.Collections;

namespace MelriRia
{
	/// <summary>
	/// A machine's jumping-wilds animation (RedRidingHoodJumpingWildAnimationController) that
	/// JumpingWildsSideExperienceDisplayer runs at spin start, after the symbols change and at spin end.
	/// </summary>
	public interface IJumpingWildsSideExperienceAnimationController
	{
		IEnumerator PostSymbolsTransformedEvent(JumpingWildsSideExperienceWin win);
		IEnumerator SpinEndEvent(JumpingWildsSideExperienceWin win);
		IEnumerator SpinStartEvent(JumpingWildsSideExperienceWin win);
	}
}
