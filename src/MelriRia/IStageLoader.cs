/*
 * Loads a stage by name with a trigger type.
 */
namespace MelriRia
{
    public interface IStageLoader
    {
        void LoadStage(string stageName, StageOpenTriggerType openTriggerType);
    }
}
