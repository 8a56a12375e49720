using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public interface ILobbyInOutAnimationController
	{
		void RunStageEnterAnimationSequence(Action callback);
		void RunStageExitAnimationSequence(Action callback);
	}
}
