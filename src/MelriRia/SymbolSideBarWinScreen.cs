/*
 * Win screen for the side bar: Awake resolves the text component on scoreTextObj, and Close
 * delegates to the Screen on the same object.
 */
using UnityEngine;

namespace MelriRia
{
    [RequireComponent(typeof(Screen))]
    public class SymbolSideBarWinScreen : MonoBehaviour
    {
        public GameObject scoreTextObj;
        public tk2dUIItem button;
        public long winAmount;

        private ITextComponent _scoreText;
        public ITextComponent scoreText
        {
            get { return _scoreText; }
            set { _scoreText = value; } 
        }

        void Awake()
        {
            // scoreTextObj must be assigned; scoreText is null if that object has no
            // ITextComponent.
            scoreText = (ITextComponent)scoreTextObj.GetComponent(typeof(ITextComponent));
        }

        void Update()
        {
        }

        public void Close()
        {
            gameObject.GetComponent<Screen>().Close();
        }
    }
}
