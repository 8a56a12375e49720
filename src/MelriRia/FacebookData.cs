/*
 * Keeps the player's Facebook id and connect flag in player preferences. Each property setter
 * writes its value through and saves at once, while Load copies stored values straight into the
 * backing fields, so loading never triggers another save.
 */
using UnityEngine;



namespace MelriRia
{
    public class FacebookData
    {
        public const string FACEBOOK_ID_ENTRY_TAG = "fbid";
        public const string FACEBOOK_DID_CONNECT_ENTRY_TAG = "did_connect";

        public static readonly string NOT_CONNECTED_STRING = "";
        public static readonly string FACEBOOK_DATA_PREFIX = "sc_fb";

        private string _fbid;
        public string fbid { 
            get {
                return _fbid; 
            } 
            set {
                _fbid = value;
                PlayerPreferencesWriter.SetString (generatePrefsKey (FACEBOOK_ID_ENTRY_TAG), _fbid);
                PlayerPreferencesWriter.Save ();
            }
        }

        private bool _didConnect;

        public bool didConnectToFB { 
            get {
                return _didConnect; 
            } 
            set {
                _didConnect = value;
                PlayerPreferencesWriter.SetInt (generatePrefsKey (FACEBOOK_DID_CONNECT_ENTRY_TAG), _didConnect ? 1 : 0);
                PlayerPreferencesWriter.Save ();
            }
        }

        public FacebookData ()
        {
            _fbid = NOT_CONNECTED_STRING;
            _didConnect = false;
        }

        /// <summary>
        /// A missing key leaves that field at its constructor default, so on a fresh install Load
        /// keeps NOT_CONNECTED_STRING and false.
        /// </summary>
        public void Load ()
        {
            if (PlayerPreferencesWriter.HasKey (generatePrefsKey (FACEBOOK_ID_ENTRY_TAG))) {
                _fbid = PlayerPreferencesWriter.GetString (generatePrefsKey (FACEBOOK_ID_ENTRY_TAG));
            }

            if (PlayerPreferencesWriter.HasKey (generatePrefsKey (FACEBOOK_DID_CONNECT_ENTRY_TAG))) {
                // Stored as 1 or 0 by the setter; any nonzero value reads back as connected.
                _didConnect = PlayerPreferencesWriter.GetInt (generatePrefsKey (FACEBOOK_DID_CONNECT_ENTRY_TAG)) == 0 ? false : true;
            }
        }

        private string generatePrefsKey (string key)
        {
            // Combines FACEBOOK_DATA_PREFIX and the entry tag through
            // Globals.PLAYER_PREFS_ENTRY_FORMAT_TAG, so the read and the write of one entry land
            // on the same key.
            return string.Format (Globals.PLAYER_PREFS_ENTRY_FORMAT_TAG, FACEBOOK_DATA_PREFIX, key);
        }
    }
}
