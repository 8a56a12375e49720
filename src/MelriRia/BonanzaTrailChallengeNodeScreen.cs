/*
 * Fills a challenge popup's text fields and runs a callback when its play button is pressed. Awake
 * caches the text components and the Screen component and subscribes to the button. Create then
 * sets the texts and stores the callback, so it must be called before the button can be pressed.
 */
using UnityEngine;

/// <summary>
/// Bonanza challenge screen that shows up on trail when the player clicks a challenge
/// displays challenge info and a progress text for the challenge and a play button to start/resume the challenge
/// </summary>
namespace MelriRia
{
    public class BonanzaTrailChallengeNodeScreen : MonoBehaviour, IChallengeNodeScreen
    {
        public GameObject titleObject;
        public GameObject goalTitleObject;
        public GameObject infoObject;
        public GameObject progressObject;
        public GameObject challengeNumberObject;

        public tk2dUIItem playButtonObject;
        public tk2dSprite machineThemeObject;

        private ITextComponent titleText;
        private ITextComponent goalTitleText;
        private ITextComponent progressText;
        private ITextComponent infoText;
        private ITextComponent challengeNumberText;
        private System.Action<int> bottomButtonClickCallback;

		private Screen screen;


        void Awake()
        {

            // Each text is null when its object is not assigned; Create writes four of them
            // without a check, so those four must be assigned.
            titleText = titleObject ? (ITextComponent)titleObject.GetComponent<ITextComponent>() : null;
            goalTitleText = goalTitleObject ? (ITextComponent)goalTitleObject.GetComponent<ITextComponent>() : null;
            infoText = infoObject ? (ITextComponent)infoObject.GetComponent<ITextComponent>() : null;
            progressText = progressObject ? (ITextComponent)progressObject.GetComponent<ITextComponent>() : null;
            challengeNumberText = challengeNumberObject ? (ITextComponent)challengeNumberObject.GetComponent<ITextComponent>() : null;


			// This Screen component is what closes the popup after the callback runs.
			screen = this.GetComponent<Screen>();

            playButtonObject.OnClick += this.OnBottomButtonPress;
        }

		
        void Start()
        {

        }


        void Update()
        {

        }


      

        /// <summary>
        /// Passes index 0, then closes the screen; a press before Create invokes a null callback
        /// and throws.
        /// </summary>
        void OnBottomButtonPress()
        {
            bottomButtonClickCallback(0);
			screen.Close();
        }

        /// <summary>
        /// The goal title label shows challengeTitle, and progress reads as progress/progressGoal,
        /// so 3 and 10 give 3/10.
        /// </summary>
        public void Create(string title, string goalInfo, string goalTitle, string challengeTitle, int progress, int progressGoal, int rewardType, System.Action<int> action)
        {
            this.titleText.text = title;
            this.goalTitleText.text = challengeTitle;
            this.progressText.text = progress + "/" + progressGoal;
            this.infoText.text = goalInfo;



            this.bottomButtonClickCallback = action;
        }
    }


}
