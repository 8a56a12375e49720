/*
 * Holds one coin pack: its store tag, its price and three coin amounts. DynamicNoMoreCoins builds
 * it from server data, and PurchaseValidator reads its tag, price and total coins.
 */
using System.Collections.Generic;

namespace MelriRia
{
	public class CoinPackData
	{
        #region Members
        private string _coinPackTag;
        private double _dollars;

        private int _coins;
        private int _premiumCoins;
        private int _freeCoins;

        public List<string> DisplayProperties = new List<string>();

        
        #endregion

        #region Properties
        public string coinPackTag
        {
            get { return _coinPackTag; }
            set { _coinPackTag = value; }
        }

        public double dollars
        {
            get { return _dollars; }
            set { _dollars = value; }
        }

        public int coins
        {
            get { return _coins; }
            set { _coins = value; }
        }

        public int premiumCoins
        {
            get { return _premiumCoins; }
            set { _premiumCoins = value; }
        }

        public int freeCoins
        {
            get { return _freeCoins; }
            set { _freeCoins = value; }
        }

        /// <summary>
        /// Adds free and regular coins but leaves out premium coins: coins 100, freeCoins 20 and
        /// premiumCoins 5 give 120.
        /// </summary>
        public int totalCoins
        {
            get { return freeCoins + coins; }
        }

        #endregion

        /// <summary>
        /// freeCoins comes before premiumCoins in the parameter order, so positional callers must
        /// keep that order.
        /// </summary>
        public CoinPackData( string coinPackTag, double dollars, int coins, int freeCoins, int premiumCoins )
        {
            this.coinPackTag = coinPackTag;

            this.dollars = dollars;
            this.coins = coins;
            this.freeCoins = freeCoins;
            this.premiumCoins = premiumCoins;
        }

        public override string ToString()
        {
            // For tag "pack1", dollars 4.99 and coins 100 this gives "pack1:[$4.99=100]"; it shows
            // regular coins only, and "F2" follows the current culture's decimal separator.
            return coinPackTag + ":[$" + dollars.ToString( "F2" ) + "=" + coins + "]";
        }
	}
}
