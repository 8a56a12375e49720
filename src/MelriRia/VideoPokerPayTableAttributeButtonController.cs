/*
 * Controls one pay table row button. It shows a result's message and multiplier, and when clicked
 * it turns to its selected look and reports its index to every registered listener. Resetting to
 * the unselected look is left to the caller through SetBackToOriginal.
 */
using UnityEngine;

namespace MelriRia
{
    public class VideoPokerPayTableAttributeButtonController : MonoBehaviour
    {
        private int currentIndex;

        private System.Action<int> notifyClickEvent;

        private tk2dSprite tk2dSprite;

        public TMPro.TextMeshPro m_buttonText;

        public TMPro.TextMeshPro m_buttonMultiplayer;

        private VideoPokerPayTableAttributeData m_attributeData;

        public void Awake()
        {
            this.tk2dSprite = GetComponent<tk2dSprite>();
            // The click subscription made here is removed in OnDestroy.
            GetComponent<tk2dUIItem>().OnClick += this.onClick;
        }


        void OnDestroy()
        {

            GetComponent<tk2dUIItem>().OnClick -= this.onClick;
        }

        public void registerToNotifyClick(System.Action<int> notifyClick)
        {
            // Uses +=, so several listeners can register, and each one receives the index on every
            // click.
            this.notifyClickEvent += notifyClick;            
        }

        public void init(int index, VideoPokerPayTableAttributeData data)
        {
            currentIndex = index;
            m_attributeData = data;

            m_buttonText.text = data.Message;

            // The multiplier is shown with an X suffix, so a value of 25 reads "25X".
            m_buttonMultiplayer.text = data.BetMultiplayer + "X";
        }

        public void SetBackToOriginal()
        {
            // Restores the unselected sprite and text colors. The sprite call's result is not
            // checked.
            bool ok = this.tk2dSprite.SetSprite("B_Atributes");
            m_buttonText.color = new Color(255, 255, 255);
            m_buttonMultiplayer.color = new Color(255, 255, 255);

        }
        private void onClick()
        {
            // The selected sprite and the blue text are applied before listeners are notified, so
            // a listener can reset other buttons after this one has changed.
            bool ok = this.tk2dSprite.SetSprite("S_Atributes");
            m_buttonText.color = Color.blue;
            m_buttonMultiplayer.color = Color.blue;
            notifyClickEvent(currentIndex);
            
        }

        

    }
}
