/*
 * Stage contract: open and close with completion callbacks, toggle transition buttons, and receive
 * a player, a trigger type and stage data.
 */
using System;

namespace MelriRia
{
    public interface IStage
    {
        /// <summary>
        /// open and close report completion through the callback, not a return value.
        /// </summary>
        void open(Action onCompletion);

        void close(Action onCompletion);

        void setStageTransitionButtonsEnabledStatus(bool isEnabled);

        void setPlayer(Player player);

        string getStageName();

        void setOpenTriggerType(StageOpenTriggerType openTriggerType);

        void setStageData(IStageData stageData);
    }
}
