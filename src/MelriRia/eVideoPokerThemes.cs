/*
 * Two poker themes: JACKS_OR_BETTER 0 and DUCES_WILD 1.
 */
namespace MelriRia
{
    public enum eVideoPokerThemes
    {
        JACKS_OR_BETTER,
        DUCES_WILD
    }
}
