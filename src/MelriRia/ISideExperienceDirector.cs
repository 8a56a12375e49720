/*
 * Gives the side feature win for a spin at a set point (before lines, after lines or any
 * SideExperienceWinPosition) and adds feature data to an existing IWin.
 */
namespace MelriRia
{
    public interface ISideExperienceDirector
    {
        IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult);

        IWin getExperienceWinAfterLines(ISpinResult spinResult);

        IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition);

        void addExperienceDataToWin(ISpinResult spinResult, IWin win);
    }
}
