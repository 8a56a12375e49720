using System;

namespace MelriRia
{
	/// <summary>
	/// The animation a lobby GUI (slots or video poker) runs when a stage enters or leaves; it calls
	/// back when the sequence ends.
	/// </summary>
	public interface ILobbyInOutAnimationController
	{
		void RunStageEnterAnimationSequence(Action onCompletion);
		void RunStageExitAnimationSequence(Action onCompletion);
	}
}
