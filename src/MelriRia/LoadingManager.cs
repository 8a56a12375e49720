using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class LoadingManager
	{
		public static LoadingManager instance;

		public void LoadStage(string text, string text2, StageOpenTriggerType stageOpenTriggerType) { throw new NotImplementedException(); }
		public void setResourceRequestTag(string text) { throw new NotImplementedException(); }
		public static LoadingManager sharedManager() { throw new NotImplementedException(); }
		public void startLoading(float value, string text) { throw new NotImplementedException(); }
		public void stopLoading() { throw new NotImplementedException(); }
	}
}
