/*
 * Sets up one chapter of the trail from saved challenge results. Create walks every child
 * challenge node and picks a state from -1 to 3 from which of its three challenge ids are
 * complete. It counts bronze, silver and gold medals, then decides whether the chapter is locked,
 * in progress or complete. Awake must run first, since it caches the child nodes and the three
 * progress texts that Create fills. The outcome is kept in a flag that isChapterComplete returns,
 * and the trail reads that flag to unlock the next chapter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace MelriRia
{

    /// <summary>
    /// Bonanza chapter.
    /// a chapter has its own chapter index to reference its data.
    /// a chapter can reference a gate door object.
    /// challenges are children of this object and the physical implementation of the challenges
    /// displayed in the trail.
    /// </summary>
    public class BonanzaChapter : MonoBehaviour, IChapter
    {
        /// <summary>
        /// Index into the trail data's chapter array; BonanzaTrail uses it to pick this chapter's
        /// BonanzaChapterData, so it must be a valid position in that array.
        /// </summary>
        public int chapterIndex;

        public GameObject bronzeProgressObject;
        public GameObject silverProgressObject;
        public GameObject goldProgressObject;
        public GameObject gateDoorObject;


        [SerializeField]
        private int m_RequiredBronzeMedals;

        [SerializeField]
        private int m_RequiredSilverMedals;

        [SerializeField]
        private int m_RequiredGoldMedals;



        /// <summary>
        /// Set only in Create when the previous chapter is complete; otherwise it keeps its last
        /// value, which is false on a new instance.
        /// </summary>
        private bool m_CalculatedEndChapterComplete = false;

        /// <summary>
        /// The progress meters for every medal type.
        /// </summary>
        private ITextComponent m_BronzeProgress;
        private ITextComponent m_SilverProgress;
        private ITextComponent m_GoldProgress;

        private IChallengeNode[] m_challengeNodes;

        /// <summary>
        /// call back to button clicks.
        /// </summary>
        private Action<IChapter, IChallengeNode> challengeClickCallback;
        public Action<IChapter, IChallengeNode> OnChallengeClick { set { challengeClickCallback = value; } }


        void Awake()
        {
            // Collected once here; this order is the order in which Create builds the nodes and in
            // which the trail wires their clicks.
            m_challengeNodes = GetComponentsInChildren<IChallengeNode>();

            // Each of the three progress objects must be assigned and hold an ITextComponent on
            // itself or a child, or the text writes in Create fail.
            m_BronzeProgress = bronzeProgressObject.GetComponentInChildren<ITextComponent>();
            m_SilverProgress = silverProgressObject.GetComponentInChildren<ITextComponent>();
            m_GoldProgress = goldProgressObject.GetComponentInChildren<ITextComponent>();
        }
        void Start()
        {

        }

        /// <summary>
        /// Create this instance. this initializes all challenges and the medal progress.
        /// </summary>
        public void Create(bool lastChapterComplete, BonanzaChapterData chapter_data, Dictionary<string, BonanzaChallengeData> challenge_data)
        {
            // Medal counters: a node at state 3 adds one to all three, state 2 to bronze and
            // silver, and state 1 to bronze only.
            int bronzeProgress = 0;
            int silverProgress = 0;
            int goldProgress = 0;
            


            foreach (var challengeNode in m_challengeNodes)
            {
                // State 0 means open with no medal yet; it stays 0 unless a tier is complete or a
                // required challenge is still open.
                int challengeState = 0;
                if (lastChapterComplete)
                {
                    // Each node needs at least three ids, and every id read below must be a key of
                    // challenge_data, or the dictionary indexer throws KeyNotFoundException.
                    string[] ids = challengeNode.GetChallengeIds();

                    // The highest tier is checked first, so a complete third id earns all three
                    // medals whatever the lower ids hold.
                    if (challenge_data[ids[2]].complete)
                    {
                        challengeState = 3;
                        bronzeProgress++;
                        silverProgress++;
                        goldProgress++;
                    }
                    else if (challenge_data[ids[1]].complete)
                    {
                        challengeState = 2;
                        bronzeProgress++;
                        silverProgress++;
                    }
                    else if (challenge_data[ids[0]].complete)
                    {
                        challengeState = 1;
                        bronzeProgress++;
                    }
                    else
                    {
                        // Prerequisites matter only for a node with no medal; one incomplete
                        // required id locks it at -1, and an empty list leaves it at 0.
                        string[] requiredIds = challengeNode.GetRequiredChallengeIds();
                        if (requiredIds.Length > 0)
                        {
                            foreach (string requiredId in requiredIds)
                            {
                                if (!challenge_data[requiredId].complete)
                                {
                                    challengeState = -1;
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // When the previous chapter is not complete, every node is locked and no
                    // medals are counted, so this chapter cannot complete either.
                    challengeState = -1;
                }

                string challengeTitle = "CHALLENGE";
                challengeNode.Create(challengeTitle, challengeState);
            }


            // Chapter state: 0 locked, 1 open but short of medals, 2 complete.
            int chapterState = 1;
            if (!lastChapterComplete)
            {
                chapterState = 0;
            }
            else
            {
                // All three thresholds must be met, and they come from this component's serialized
                // fields. Example: four nodes at states 3, 2, 1 and 0 give bronze 3, silver 2 and
                // gold 1, which completes a chapter needing 3, 2 and 1 but not one needing 2 gold.
                m_CalculatedEndChapterComplete = bronzeProgress >= m_RequiredBronzeMedals && goldProgress >= m_RequiredGoldMedals && silverProgress >= m_RequiredSilverMedals;
                if (m_CalculatedEndChapterComplete)
                {
                    chapterState = 2;
                }
            }




            switch (chapterState)
            {
                case 1:
                    bronzeProgressObject.SetActive(true);
                    silverProgressObject.SetActive(true);
                    goldProgressObject.SetActive(true);
                    gateDoorObject.SetActive(true);


                    // Counts are capped at the requirement for display, so 5 bronze against 3
                    // required shows 3/3.
                    m_BronzeProgress.text = string.Format("{0}/{1}", Mathf.Min(bronzeProgress, m_RequiredBronzeMedals), m_RequiredBronzeMedals);
                    m_SilverProgress.text = string.Format("{0}/{1}", Mathf.Min(silverProgress, m_RequiredSilverMedals), m_RequiredSilverMedals);
                    m_GoldProgress.text = string.Format("{0}/{1}", Mathf.Min(goldProgress, m_RequiredGoldMedals), m_RequiredGoldMedals);
                    break;


                // A complete chapter hides its meters and its gate.
                case 2:
                    bronzeProgressObject.SetActive(false);
                    silverProgressObject.SetActive(false);
                    goldProgressObject.SetActive(false);
                    gateDoorObject.SetActive(false);
                    
                    break;


                // A locked chapter hides the meters but keeps the gate shown.
                default:
                    bronzeProgressObject.SetActive(false);
                    silverProgressObject.SetActive(false);
                    goldProgressObject.SetActive(false);
                    gateDoorObject.SetActive(true);
                    break;
            }
        }

        /// <summary>
        /// Passes this chapter along with the clicked node; OnChallengeClick must have been set
        /// first, since invoking a null delegate throws NullReferenceException.
        /// </summary>
        private void onChallengeClick(IChallengeNode challenge)
        {
            this.challengeClickCallback(this, challenge);
        }

        public IChallengeNode[] GetChallengeNodes()
        {
            return m_challengeNodes;
        }

        public void SetChapterCompleteImmediate()
        {

        }

        public void SetChapterCompleteAnimation(Action onComplete)
        {

        }

        public void SetChapterActiveImmediate()
        {

        }

        public void SetChapterActiveAnimation(Action onComplete)
        {

        }

        public int GetChapterIndex()
        {
            return chapterIndex;
        }

        /// <summary>
        /// Reflects the most recent Create call.
        /// </summary>
        public bool isChapterComplete()
        {
            return m_CalculatedEndChapterComplete;
        }
    }
}
