using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public abstract class AbstractStage : MonoBehaviour
	{
		public IStageData stageData;

		public virtual void close(Action callback) { throw new NotImplementedException(); }
		public virtual string getStageName() { throw new NotImplementedException(); }
		public virtual void open(Action callback) { throw new NotImplementedException(); }
		public virtual void setOpenTriggerType(StageOpenTriggerType stageOpenTriggerType) { throw new NotImplementedException(); }
		public virtual void setPlayer(Player player) { throw new NotImplementedException(); }
		public virtual void setStageData(IStageData iStageData) { throw new NotImplementedException(); }
		public virtual void setStageTransitionButtonsEnabledStatus(bool flag) { throw new NotImplementedException(); }
	}
}
