namespace MelriRia
{
	/// <summary>
	/// A scene component that SpinDirector finds and asks to animate the machine's entry points during
	/// scatter spins.
	/// </summary>
	public interface IEntryPointsAnimator
	{
		bool ShouldAnimateOnScatterSpin { get; }

		void runScatterSpinAnimation();
	}
}
