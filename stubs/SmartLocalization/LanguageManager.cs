// Stand-in for SmartLocalization: LanguageManager, looks up the text of a key in the current language.
//
// Choice: this project ships no language files, so GetTextValue returns the key itself
// (e.g. "word_win"); the game shows the key where a translation would stand.
using UnityEngine;

namespace SmartLocalization
{
    /// <summary>The one language manager; Instance finds it in the scene or makes it on demand.</summary>
    public class LanguageManager : MonoBehaviour
    {
        static LanguageManager instance;

        public static LanguageManager Instance
        {
            get
            {
                if (instance == null) instance = FindObjectOfType<LanguageManager>();
                if (instance == null)
                {
                    instance = new GameObject("LanguageManager").AddComponent<LanguageManager>();
                    DontDestroyOnLoad(instance.gameObject);
                }
                return instance;
            }
        }

        /// <summary>The key itself: there are no language files (see the top of this file).</summary>
        public string GetTextValue(string key) { return key; }
    }
}
