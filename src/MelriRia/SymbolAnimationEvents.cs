/*
 * Events that can trigger a symbol animation, numbered 0 to 2.
 */
namespace MelriRia
{
    public enum SymbolAnimationEvents
    {
        ON_LINE_DISPLAY_WIN,
        ON_WINNING_LINE_DRAWING,
        AT_SYMBOL_BIRTH
    }
}
