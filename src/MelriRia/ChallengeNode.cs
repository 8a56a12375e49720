/*
 * Shows one challenge bubble on the trail and reports clicks on it. Create receives a state from
 * BonanzaChapter: -1 or lower hides the medals and disables the button, while 0 to 3 shows the
 * bubble with that many medals earned. initState applies this and records the state as the index
 * into challengeIds. GetActiveChallengeId then returns the id for the next tier, which the trail
 * looks up when a tk2dUIItem click forwards this node through the stored callback.
 */
using UnityEngine;

namespace MelriRia
{
    /// <summary>
    /// The tk2dUIItem is fetched in Awake, and its OnClick drives the callback.
    /// </summary>
    [RequireComponent(typeof(tk2dUIItem))]
    public class ChallengeNode : MonoBehaviour, IChallengeNode
    {
        /// <summary>
        /// Read by tier in BonanzaChapter.Create: index 0 for bronze, 1 for silver and 2 for gold,
        /// so three ids are needed.
        /// </summary>
        [Header("Challenge ID this node links to: ")]
        public string[] challengeIds;
        [Header("Challenges required to be completed: ")]
        public string[] requiredChallengeIds;

        [Header("Sprites:")]
        public tk2dSprite m_BubbleSpriteObject;
        public tk2dSprite m_GoldSpriteObject;
        public tk2dSprite m_SilverSpriteObject;
        public tk2dSprite m_BronzeSpriteObject;

        [Header("Texture Collection")]
        public tk2dSpriteCollectionData m_SpriteCollectionData;

        [Space(10)]
        public GameObject m_ChallengeTextObject;



        private ITextComponent m_ChallengeText;

        private System.Action<IChallengeNode> callback;

        private bool isActive = false;

        private int currentProgress = 0;
        private tk2dUIItem currentButton;

        /// <summary>
        /// Equal to the last state passed to initState; it selects the active challenge id.
        /// </summary>
        private int currentChallengeIndex;
        public string nodeTitle = "CHALLENGE";

        public bool IsActive { get { return isActive; } }

        GameObject IChallengeNode.gameObject { get { return this.gameObject; } }


        private GameObject nsb
        {
            get { return nsb; }
        }

        public System.Action<IChallengeNode> OnClick { set { callback = value; } }

        void Awake()
        {
            // Null when no text object is set, yet initState writes to it for every non-negative
            // state.
            m_ChallengeText = (m_ChallengeTextObject == null) ? null : m_ChallengeTextObject.GetComponent<ITextComponent>();
            currentButton = this.GetComponent<tk2dUIItem>();
            currentButton.OnClick += this.onClick;
        }

        void Start()
        {

        }

        void Update()
        {

        }



        private void setChallengeActive()
        {
            isActive = true;
            this.GetComponent<tk2dUIItem>().enabled = true;
            // Goes through initState with state 0, which gives an open node with no medals.
            initState(true, 0);
        }





        public string GetNodeTitle()
        {
            return nodeTitle;
        }

        private void setChallengeDisabled()
        {
            this.isActive = false;
            this.GetComponent<tk2dUIItem>().enabled = false;
            // State -1 takes the disabled branch of initState.
            initState(false, -1);
        }


        /// <summary>
        /// Create the specified challenge_title and challenge_progress.
        /// </summary>
        /// <param name="challenge_title">Challenge title.</param>
        /// <param name="challenge_progress">Challenge progress.</param>
        public void Create(string challenge_title, int challenge_progress)
        {
            currentProgress = challenge_progress;
            // Only challenge_progress affects the node, because initState decides everything from
            // the state value.
            initState(true, challenge_progress);
        }


        public void SetChallengeActiveImmediate(bool active)
        {
            if (active)
            {
                setChallengeActive();
            }
            else
            {
                setChallengeDisabled();
            }
        }

        /// <summary>
        /// Both branches set isActive and the button's enabled flag themselves, so the result
        /// depends only on state.
        /// </summary>
        void initState(bool active, int state)
        {
            currentChallengeIndex = state;
            if (state >= 0)
            {
                isActive = true;

                this.GetComponent<tk2dUIItem>().enabled = true;
                m_GoldSpriteObject.gameObject.SetActive(true);
                m_SilverSpriteObject.gameObject.SetActive(true);
                m_BronzeSpriteObject.gameObject.SetActive(true);
                m_ChallengeTextObject.SetActive(true);


                m_BubbleSpriteObject.SetSprite(7);
                m_ChallengeText.text = this.nodeTitle;



                // Sprite id 11 fills every medal slot above the reached tier, and 8, 10 and 9
                // appear in the bronze, silver and gold slots once that tier is reached; states
                // above 3 fall to default and show no medals earned.
                switch (state)
                {
                    case 3:
                        m_GoldSpriteObject.SetSprite(9);
                        m_SilverSpriteObject.SetSprite(10);
                        m_BronzeSpriteObject.SetSprite(8);
                        break;
                    case 2:
                        m_GoldSpriteObject.SetSprite(11);
                        m_SilverSpriteObject.SetSprite(10);
                        m_BronzeSpriteObject.SetSprite(8);
                        break;
                    case 1:
                        m_GoldSpriteObject.SetSprite(11);
                        m_SilverSpriteObject.SetSprite(11);
                        m_BronzeSpriteObject.SetSprite(8);
                        break;
                    default:
                        m_GoldSpriteObject.SetSprite(11);
                        m_SilverSpriteObject.SetSprite(11);
                        m_BronzeSpriteObject.SetSprite(11);
                        break;
                }


            }
            else
            {
                // Negative states hide the title and medals and switch the bubble to sprite 5.
                isActive = false;
                this.GetComponent<tk2dUIItem>().enabled = false;
                m_BubbleSpriteObject.SetSprite(5);
                m_ChallengeTextObject.SetActive(false);
                m_GoldSpriteObject.gameObject.SetActive(false);
                m_SilverSpriteObject.gameObject.SetActive(false);
                m_BronzeSpriteObject.gameObject.SetActive(false);
            }
        }

        public void SetChallengeActiveAnimation(bool active, System.Action onComplete)
        {

        }

        /// <summary>
        /// Sets the same field as the OnClick setter, so whichever is called last wins.
        /// </summary>
        public void SetOnChallengeUserClick(System.Action<IChallengeNode> action)
        {
            this.callback = action;
        }

        private void onClick()
        {
            // Invoking a null callback throws NullReferenceException, so a handler must be set
            // before the first click.
            this.callback(this);
        }
        public string[] GetChallengeIds()
        {
            return challengeIds;
        }

        public string[] GetRequiredChallengeIds()
        {
            return requiredChallengeIds;
        }

        public string GetActiveChallengeId()
        {
            // Only the upper end is clamped: with three ids, state 3 gives min(3, 2) = 2, the gold
            // id, and state 0 gives the first id.
            return challengeIds[Mathf.Min(currentChallengeIndex, challengeIds.Length - 1)];
        }
        public bool IsChallengeActive()
        {
            return isActive;
        }
    }
}
