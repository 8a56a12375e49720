/*
 * Runs the trail lobby. Awake indexes the challenge data by id and hooks up the GUI and the scroll
 * content. Start merges saved progress into that data, then builds every chapter in hierarchy
 * order, opening each one only when the chapter before it is complete. Clicking a node opens a
 * challenge info screen; its play button stores constructor data for the challenge and asks the
 * stage opener to load the machine's single-line stage. The dictionary and data.challengs hold the
 * same BonanzaChallengeData objects, so progress written through one is seen through the other.
 */
using UnityEngine;
using System.Collections.Generic;
using DeltaDNA;

namespace MelriRia
{
    public class BonanzaTrail : Lobby
    {
        /// <summary>
        /// A custom lobby gui for new bonanza trail.
        /// </summary>
        private BonanzaTrailGUI m_BonanzaTrailGUI;


        private float lastSpinTimer;

        public GameObject playerNodePrefab;


        public BonanzaTrailData data = new BonanzaTrailData();


        private BonanzaTrailScrollableContent scrollableContent;
        /// <summary>
        /// Keyed by challenge id; duplicate ids in data.challengs make Add throw ArgumentException
        /// in Awake.
        /// </summary>
        private Dictionary<string, BonanzaChallengeData> challengeData;
        private ChallengeSavedStateController controller;

        void Awake()
        {
            base.Awake();

            // A null stage gives the controller an empty stage part, so saved keys depend only on
            // the challenge id.
            controller = new ChallengeSavedStateController(null);

            challengeData = new Dictionary<string, BonanzaChallengeData>();
            foreach (var challenge in data.challengs)
            {
                challengeData.Add(challenge.id, challenge);
            }


            // The lobby GUI must be a BonanzaTrailGUI, or this cast throws InvalidCastException.
            m_BonanzaTrailGUI = (BonanzaTrailGUI)lobbyGUI;
            m_BonanzaTrailGUI.OnHomeButtonPressed = this.onHomeButtonPressed;


            scrollableContent = scrollableContent ?? GetComponentInChildren<BonanzaTrailScrollableContent>();
            scrollableContent.OnPivotReset = OnContentUpdateNeeded;

        }

        private void OnContentUpdateNeeded(BonanzaTrailScrollableContentPivot content_pivot)
        {


        }

        void Start()
        {
            base.Start();

            // Saved state must be copied in before the chapters are created below, because Create
            // reads each challenge's complete flag; challenges with no saved entry keep their
            // serialized values.
            foreach (var challengeData in data.challengs)
            {
                var state = controller.GetChallengeState(challengeData.id);
                if (state != null)
                {
                    challengeData.accumulated = state.accumulated;
                    challengeData.complete = state.complete;
                }
            }


            var chapters = GetComponentsInChildren<IChapter>();

            IChapter lastChapter = null;
            foreach (var chap in chapters)
            {
                int id = chap.GetChapterIndex();
                // The chapter's index must be a valid position in data.chapters.
                var chapData = data.chapters[id];

                // The first chapter is always open, and each later one opens only if the chapter
                // built just before it reports complete, so one incomplete chapter locks every
                // chapter after it.
                bool lastChapterComplete = lastChapter == null || lastChapter.isChapterComplete();
                chap.Create(lastChapterComplete,  chapData, challengeData);



                foreach (var node in chap.GetChallengeNodes())
                {
                    // Every node click goes to OnChapterNodeClick, replacing any callback set on
                    // the node earlier.
                    node.SetOnChallengeUserClick(OnChapterNodeClick);
                }

                lastChapter = chap;
            }
        }


        void unloadChapter(IChapter chapter)
        {

        }

		private void onHomeButtonPressed()
		{
			m_stageOpener.openStage(GameConfig.data.FIRST_STAGE);
		}


        private void OnChapterNodeClick(IChallengeNode challenge)
        {
            // The node's active id must be present in challengeData.
            var data = challengeData[challenge.GetActiveChallengeId()];

            var panelObject = ResourceManager.sharedManager.LoadPrefab("BonanzaChallengeScreen_", lobbyStageSettings.lobbyTag);
            var panelInstance = Object.Instantiate(panelObject);
            // The node title fills both title arguments, the challenge type name becomes the goal
            // title label, and the reward type argument is fixed at 2.
            panelInstance.GetComponent<IChallengeNodeScreen>().Create(
                challenge.GetNodeTitle(),
                data.info,
                challenge.GetNodeTitle(),
                data.type.ToString(),
                data.accumulated,
                data.target,
                2,
                (index) =>
                {
                    openChallenge(data);
                });
        }

        private void openChallenge(BonanzaChallengeData challenge_data)
        {


            ChallengeConstructorData cData = new ChallengeConstructorData(
                challenge_data.id,
                challenge_data.type,
                challenge_data.rewardType,
                challenge_data.reward,
                challenge_data.title,
                challenge_data.info,
                new Dictionary<string, string>());


			// Progress fields are copied after construction so a resumed challenge keeps its
			// accumulated count.
			cData.target = challenge_data.target;
            cData.accumulated = challenge_data.accumulated;
            cData.symbolToCollect = challenge_data.symbolToCollect;

            // The stage name is the challenge's machine name with _SingleLine appended; for
            // example, machine Foo gives Foo_SingleLine.
            string stage = challenge_data.machine + "_SingleLine";
			// The pending data is stored before the open request so the new stage can find it.
			AppEnvironment.instance.setPendingStageData(stage, cData);
            m_stageOpener.startOpenStageRequest(stage, player);
        }

        private void onMachinePress(string stage)
        {
        }
        private void chapterUnlock(int index)
        {
        }
    }
}
