using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class ResultSymbolData
	{
		public string itemIdentifier;
		public List<ISideExperienceSymbolData> sideExperiences;
		public int symbolIdentifier;

		public ResultSymbolData(string text, int number) { throw new NotImplementedException(); }

		public void AddSideExperienceData(ISideExperienceSymbolData iSideExperienceSymbolData) { throw new NotImplementedException(); }
		public void ClearSideExperienceData() { throw new NotImplementedException(); }
	}
}
