/*
 * Unity component that stores a coin pack id string, set only through setCoinPackID and readable
 * by any code.
 */
using UnityEngine;


    public class CoinPackID : MonoBehaviour
    {
        #region Members
        private string _coinPackID;
        #endregion

        #region Properties
        public string coinPackID
        {
            get { return _coinPackID; }
            private set { _coinPackID = value; }
        }
            
        #endregion
        
        public void setCoinPackID( string coinPackID )
        {
            this.coinPackID = coinPackID;
        }
        
    }
