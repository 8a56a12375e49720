using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class BonusResultEntry
	{
		public BonusResultEntryType EntryType;
		public object EntryValue;
	}
}
