using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public interface IWin
	{
		List<ISideExperienceResultData> SideExperienceResultData { get; set; }

		long getWinAmount();
		WIN_TYPE getWinType();
	}
}
