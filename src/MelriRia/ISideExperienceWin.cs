/*
 * An IWin that also reports its SIDE_WIN_TYPE.
 */
namespace MelriRia
{
    public interface ISideExperienceWin : IWin
    {
        SIDE_WIN_TYPE getSideWinType();
    }
}
