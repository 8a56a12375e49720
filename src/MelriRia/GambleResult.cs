/*
 * Stores the bet and the amount won in a gamble as plain read-write long values, both zero until
 * set, with no other logic attached.
 */
namespace MelriRia
{
    public class GambleResult : IGambleResult
    {
        private long _winAmount;
        private long _bet;

        public GambleResult()
        { 
        }

        public long winAmount
        {
            get
            {
                return _winAmount;
            }
            set
            {
                _winAmount = value;
            }
        }

        public long bet
        {
            get
            {
                return _bet;
            }
            set
            {
                _bet = value;
            }
        }

    }
}
