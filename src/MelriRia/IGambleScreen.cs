using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public interface IGambleScreen
	{
		Func<float, long, IGambleResult> onGamble { get; set; }
		Action<IGambleResult> onScreenClose { get; set; }

		void Show(long amount, float value);
	}
}
