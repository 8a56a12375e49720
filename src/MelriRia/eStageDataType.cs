/*
 * Stage data kinds: challenge 0 and race 1.
 */
namespace MelriRia
{
    public enum eStageDataType
    {
        CHALLENGE_DATA,
        RACE_DATA
    }
}
