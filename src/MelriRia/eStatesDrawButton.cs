/*
 * Internal draw button states, DEAL to TAKE_WIN, numbered 0 to 3.
 */
namespace MelriRia
{
    internal enum eStatesDrawButton
    {
        DEAL,
        DEAL_CARDS_VISIBLE,
        DRAW,
        TAKE_WIN
    }
}
