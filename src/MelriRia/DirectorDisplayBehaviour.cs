using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public enum DirectorDisplayBehaviour
	{
		AUTO_SPIN_DISPLAY,
		WAIT_FOR_LINE_DISPLAY,
		WAIT_FOR_LINE_DISPLAY_DELAY_LOSE
	}
}
