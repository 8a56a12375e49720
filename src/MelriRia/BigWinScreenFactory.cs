using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class BigWinScreenFactory
	{
		public static IBigWinScreen Create(MachineSettings machineSettings, BIG_WIN_TYPE big_win_type, long amount, GameObject gameObject) { throw new NotImplementedException(); }
	}
}
