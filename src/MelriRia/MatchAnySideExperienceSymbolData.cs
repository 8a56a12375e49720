using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class MatchAnySideExperienceSymbolData
	{
		public enum matchExperienceType
		{
			REGULAR_WILD,
			SPECIAL_WILD
		}

		public matchExperienceType experienceType;
		public bool identifierWasChanged;
		public int origSymbolIdentifier;
		public Reel reelObject;
		public Symbol symbol;
	}
}
