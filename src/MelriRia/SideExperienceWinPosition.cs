/*
 * Points for which ISideExperienceDirector.getExperienceWinForPosition can be asked for a win.
 * Values 0 to 7 follow declaration order, not the order of the moments named, since AT_SPIN_START
 * is 6.
 */
namespace MelriRia
{
    public enum SideExperienceWinPosition
    {
        BEFORE_LINE_DISPLAY,
        AFTER_LINE_DISPLAY,
        AFTER_BONUS_DISPLAY,
        AFTER_SCATTER_DISPLAY,
        AFTER_BIG_WIN_DISPLAY,
        BEFORE_SCATTER_DISPLAY,
        AT_SPIN_START,
        BEFORE_SPIN_END
    }
}
