/*
 * Wraps one lobby machine button, which reports its machineName through the onMachinePress
 * callback when clicked. The callback is assigned by the lobby. The class also provides pop-out
 * and pop-in scale animations for the button.
 */
using System;
using Facebook.MiniJSON;
using UnityEngine;
using Valvitra.Analytics;
using MelriRia.GUI;

namespace MelriRia
{
    public class VideoPokerLobbyMachineButton : MonoBehaviour {

        public tk2dUIItem button;
        public string machineName;
        private string lockedPopupString;
        public Action<string> onMachinePress;
        private tk2dSprite disabledSprite;

        void Awake() {
            this.button.OnClick += this.onButtonPress;
            // GetComponentInChildren also searches this object itself. Whatever sprite it returns
            // is forced to full opacity while its RGB is kept.
            this.disabledSprite = this.gameObject.GetComponentInChildren<tk2dSprite>();
            this.button.enabled = true;
            this.disabledSprite.color = new Color(this.disabledSprite.color.r,this.disabledSprite.color.g,this.disabledSprite.color.b,1);
        }

        private void onButtonPress() {
            // Throws if no callback has been assigned yet. The lobby assigns it during its own
            // Awake.
            this.onMachinePress(this.machineName);
        }

        public void init(string lockedString) {
            // Stored for a locked popup. ShowMachineLockedPopup has an empty body, so the string
            // is not displayed by this class.
            this.lockedPopupString = lockedString;
        }

        public void setButtonStatus(bool enabled) {
            button.enabled = enabled;
        }

        private void ShowMachineLockedPopup() {

        }

        private void OnMachineLockedPopupClose() {
            this.button.enabled = true;
        }


        public void RunPopOutAnimation() {
            // Starts from zero scale and overshoots to 1.05, dips to 0.95, then settles at 1. Each
            // step takes 0.15 s, so the bounce lasts 0.45 s. Z scale stays at 1 throughout.
            this.gameObject.transform.localScale = Vector3.zero;
            GoTweenChain chain = new GoTweenChain();
            GoTweenChain to1 = chain.append(this.gameObject.transform.scaleTo(0.15f,new Vector3(1.05f,1.05f,1f),false));
            GoTweenChain to2 = chain.append(this.gameObject.transform.scaleTo(0.15f,new Vector3(0.95f,0.95f,1f),false));
            GoTweenChain to3 = chain.append(this.gameObject.transform.scaleTo(0.15f,new Vector3(1f,1f,1f),false));
            chain.play();
        }

        public void RunPopInAnimation() {
            // Swells briefly to 1.05 and then shrinks to zero, which takes 0.3 s in total. The
            // current scale is the starting point.
            GoTweenChain chain = new GoTweenChain();
            GoTweenChain to1 = chain.append(this.gameObject.transform.scaleTo(0.15f,new Vector3(1.05f,1.05f,1f),false));
            GoTweenChain to3 = chain.append(this.gameObject.transform.scaleTo(0.15f,Vector3.zero,false));
            chain.play();
        }

        private void OnDestroy() {
            this.button.OnClick -= this.onButtonPress;
        }

    }
}
