namespace MelriRia
{
    /// <summary>
    /// Tells which kind of side win this is.
    /// </summary>
    public interface ISideExperienceWin
    {
        SIDE_WIN_TYPE getSideWinType();
    }
}
