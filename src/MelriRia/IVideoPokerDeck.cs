/*
 * Card deck offering Top and Shuffle.
 */
namespace MelriRia
{
    public interface IVideoPokerDeck
    {
        VideoPokerCard Top();

        void Shuffle();
    }
}
