using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public static class TextTableSharedUtils
	{
		public const string TEXT_ERROR_WIN_NOT_A_SIDE_EXPERIENCE_WIN = "TEXT_ERROR_WIN_NOT_A_SIDE_EXPERIENCE_WIN";
	}
}
