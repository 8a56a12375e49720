/*
 * Stage data tagged by its eStageDataType.
 */
namespace MelriRia
{
    public interface IStageData
    {
        eStageDataType getStageDataType();
    }
}
