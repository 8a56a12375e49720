/*
 * Number of paylines. Each value equals the count in its name, so (int)LineQuantity.TWENTY_FIVE is
 * 25, while default(LineQuantity) is 0 and matches no member.
 */
namespace MelriRia
{
    public enum LineQuantity
    {
        ONE = 1,
        FIVE = 5,
        NINE = 9,
        FIFTEEN = 15,
        TWENTY_FIVE = 25,
        THIRTY = 30,
        THIRTY_FIVE = 35,
        THIRTY_SIX = 36,
        FOURTY = 40,
        FIFTY = 50
    }
}
