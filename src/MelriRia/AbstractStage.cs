using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// A stage of the game (a lobby, a machine): AppEnvironment hands it the player, how it was
	/// opened and any data left for it, and opens and closes it.
	/// </summary>
	public abstract class AbstractStage : MonoBehaviour, IStage
	{
		protected IStageData stageData;
		protected StageOpenTriggerType openTriggerType;

		public abstract void setPlayer(Player player);

		public abstract string getStageName();

		public virtual void open(Action onCompletion)
		{
			if (onCompletion != null)
			{
				onCompletion();
			}
		}

		public virtual void close(Action onCompletion)
		{
			if (onCompletion != null)
			{
				onCompletion();
			}
		}

		public virtual void setStageTransitionButtonsEnabledStatus(bool isEnabled)
		{
		}

		public virtual void setOpenTriggerType(StageOpenTriggerType openTriggerType)
		{
			this.openTriggerType = openTriggerType;
		}

		public void setStageData(IStageData stageData)
		{
			this.stageData = stageData;
		}
	}
}
