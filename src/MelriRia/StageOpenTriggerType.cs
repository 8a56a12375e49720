/*
 * How a stage was opened: at launch (0) or from another stage (1).
 */
namespace MelriRia
{
    public enum StageOpenTriggerType
    {
        OnApplicationLaunch,
        OpenedFromAnotherStage
    }
}
