/*
 * Card colours RED and BLACK, plus NONE as 2.
 */
namespace MelriRia
{
    public enum eCardsColor
    {
        RED,
        BLACK,
        NONE
    }
}
