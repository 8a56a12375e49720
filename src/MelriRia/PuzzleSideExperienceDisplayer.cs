/*
 * Runs the puzzle side experience on a slot machine. Create loads the puzzle bag prefab, places it
 * under a parent, attaches this component to it and passes in the bag and the atlas request tag.
 * On a puzzle win, DisplaySideExperience chains coroutines and callbacks: the piece flashes on the
 * reel, the bag opens, the piece flies along a spline to its item slot, the bag closes, and
 * onWinEnd receives the win amount. A positive win amount marks the puzzle as finished, which
 * plays the completion sequence and resets the bag after it closes. Spin start and spin end turn
 * the bag off and back on.
 */
using System.Collections;
using System.Collections.Generic;
using ConstantsCommon;
using GameLogicCommunicationOnly.Constants.Sounds;
using UnityEngine;

namespace MelriRia
{
    public class PuzzleSideExperienceDisplayer : MonoBehaviour, ISideExperienceDisplayer
    {
        /// <summary>
        /// Set only through Construct, which Create calls right after AddComponent; Unity runs
        /// Start later, so the bag is already assigned when Start uses it.
        /// </summary>
        private PuzzleBag bag;
        /// <summary>
        /// puzzleWasCompletedByPlayer is set in AddPieceExperience and read in the bag's close
        /// callback, after the completion sequence has ended.
        /// </summary>
        private bool              didShowInstructions,
                                  puzzleWasCompletedByPlayer;

        /// <summary>
        /// Request tag handed to the frame's SetAtlas each time a win sets the puzzle image.
        /// </summary>
        private string atlasResourceTag;

        public bool shouldDisableQuickSpin { get; set; }

        public bool shouldDisableStopSpin { get; set; }

        public void onBetUpPressed()
        {
        }

        public void onBetDownPressed()
        {
        }

        public void onMaxBetPressed()
        {
        }

        public System.Action<GameObject, System.Action<Screen>> addScreenToScreenLaunchingQueue { get; set; }

        public void SetOnFreeSpinsUpdate(System.Action onFreeSpinsUpdate)
        {
            
        }

        public void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult)
        {
        }

        public void SetOnDisplayWinGain(System.Action<long> onWinGain)
        {
            
        }

        private void Start()
        {
            // Only on the first visit recorded by this preference does the bag open with
            // instructions; the flag is then written so later visits skip this.
            bool didSeePuzzleExperience = PlayerPreferencesWriter.GetBool(PlayerPreferencesWriter.DID_SEE_PUZZLE_SIDE_EXPERIENCE_KEY);

            if (!didSeePuzzleExperience)
            {
                bag.Open(null);
                bag.puzzleFrame.ShowInstructions();

                PlayerPreferencesWriter.SetBool(PlayerPreferencesWriter.DID_SEE_PUZZLE_SIDE_EXPERIENCE_KEY, true);
            }
        }

        public void OnMachineExit()
        {
            // pieces_collected is sent as 10 minus the bag's currentPieces, so with 3 current
            // pieces the event carries "7".
            AnalyticsManager.instance.reportEventWithStandardParameters("side_experience_facebook_sharing_key", new Dictionary<string, string>()
            {
                {"side_experience_type", "Puzzle"},
                {"pieces_collected",  (10-bag.currentPieces).ToString()},
                {"action_type", "exit"}
            });
        }

        public bool shouldPromptProgressLossOnExit()
        {
            // Any piece held in the bag counts as progress that leaving the machine would lose.
            return (bag.currentPieces > 0);
        }

        public static ISideExperienceDisplayer Create(GameObject parent, string resourceRequestTag)
        {
            GameObject puzzleBag      = ResourceManager.sharedManager.LoadPrefab(PuzzleBag.PUZZLE_BAG_RESOURCE_PATH, requestTag: PuzzleBag.PUZZLE_BAG_RESOURCE_REQUEST_TAG);
            GameObject puzzleBagObject = GameObject.Instantiate(puzzleBag);

            puzzleBagObject.transform.parent = parent.transform;

            PuzzleSideExperienceDisplayer script = puzzleBagObject.AddComponent<PuzzleSideExperienceDisplayer>();

            // The PuzzleBag comes from the instantiated prefab, so this component and the bag
            // share one GameObject.
            script.Construct(puzzleBagObject.GetComponent<PuzzleBag>(), resourceRequestTag);

            return script;
        }

        public bool hasSideExperienceToDisplay(IWin win)
        {
            // The cast throws InvalidCastException when win does not implement ISideExperienceWin;
            // only puzzle wins return true.
            ISideExperienceWin sideExperienceWin = (ISideExperienceWin) win;

            if (sideExperienceWin.getSideWinType() == SIDE_WIN_TYPE.PUZZLE_WIN)
            {
                return true;
            }

            return false;
        }

        private void Construct(PuzzleBag puzzleBag, string resourceRequestTag)
        {
            this.bag = puzzleBag;
            atlasResourceTag = resourceRequestTag;
        }

        public void DisplaySideExperience(IWin          win,
                                          bool          isStopSpinPressed,
                                          System.Action<long> onWinEnd)
        {
            // Cleared on every display so that a completion from an earlier win does not reset the
            // bag at the end of this one.
            puzzleWasCompletedByPlayer = false;

            ISideExperienceWin sideExperienceWin = (ISideExperienceWin) win;

            if (sideExperienceWin.getSideWinType() == SIDE_WIN_TYPE.PUZZLE_WIN)
            {
                PuzzleSideExperienceWin puzzleSideExperienceWin = (PuzzleSideExperienceWin) win;

                bag.puzzleFrame.SetAtlas(puzzleSideExperienceWin.getAtlasName(), atlasResourceTag);

                GameObject puzzlePieceObject = puzzleSideExperienceWin.getPuzzlePieceObject();
                PuzzlePiece           puzzlePieceScript = puzzlePieceObject.GetComponent<PuzzlePiece>();

                bag.puzzleFrame.HideInstructions();

                // Each step starts only from the previous step's callback: the reel flash (1 s),
                // the bag opening, the piece's flight, then the bag closing. onWinEnd is called
                // only after the close has finished.
                StartCoroutine(ShowPuzzlePieceOnReel(puzzlePieceScript, () =>
                {
                    bag.Open(() =>
                    {
                        StartCoroutine(AddPieceExperience(puzzlePieceScript, puzzleSideExperienceWin.getItemID(), puzzleSideExperienceWin, () =>
                        {
                            bag.Close(() =>
                            {
                                onWinEnd(puzzleSideExperienceWin.getWinAmount());

                                // After a completed puzzle the bag is emptied, the instructions
                                // return, and the overlay hidden during the completion sequence is
                                // shown again.
                                if (puzzleWasCompletedByPlayer)
                                {
                                    bag.Reset();
                                    bag.puzzleFrame.ShowInstructions();
                                    bag.puzzleFrame.frameOverlay.SetActive(true);
                                }
                            });
                        }));
                    });  
                }));
            }
            else
            {
                // A non-puzzle win is only logged, and onWinEnd is not called for it.
                LogManager.sharedManager.LogError("Puzzle Experience not found!");
            }
        }

        private IEnumerator ShowPuzzlePieceOnReel(PuzzlePiece puzzlePiece, System.Action onComplete)
        {
            puzzlePiece.Flash();

            puzzlePiece.FadeBackground();

            yield return new WaitForSeconds(1.0f);

            onComplete();
        }

        private IEnumerator AddPieceExperience(PuzzlePiece puzzlePiece, string itemID, PuzzleSideExperienceWin sideExperienceWin, System.Action onEnd)
        {
            // A positive win amount is taken to mean this piece completes the puzzle; a win amount
            // of zero means more pieces remain.
            bool isLastPieceForThisItem = 0 < sideExperienceWin.getWinAmount(); 

            Vector3 itemSlotTransform = bag.getPuzzleItemPosition(itemID);

            List<Vector3> path = new List<Vector3>();

            Vector3 initialPosition = puzzlePiece.puzzlePieceObject.transform.position;

            // The start is added twice and the slot twice at the end, giving the spline extra
            // points at both ends around the frame edge where the piece enters.
            path.Add(puzzlePiece.puzzlePieceObject.transform.position);
            path.Add(puzzlePiece.puzzlePieceObject.transform.position);

            var closestFrameEdge = findClosestFrameEdge(initialPosition);
            Vector3 initialPositionInFrame = closestFrameEdge;

            path.Add(initialPositionInFrame);
            path.Add(itemSlotTransform);
            path.Add(itemSlotTransform);


            GoSpline spline = new GoSpline(path);
            spline.buildPath();

            var time = 1.5f;
            var tweenFlow = new GoTweenFlow();
            var tween     = puzzlePiece.puzzlePieceObject.transform.FollowPath(time, spline);
            tween.easeType = GoEaseType.SineInOut;
            tweenFlow.insert(0.0f, tween);
            tweenFlow.play();
            
            AudioClip moveToFrameSound = ResourceManager.sharedManager.LoadSound(SoundId.puzzleMoveToFrame, requestTag: PuzzleBag.PUZZLE_BAG_RESOURCE_REQUEST_TAG);

            SoundManager.sharedManager().playEffect(moveToFrameSound);

            // The frame flashes 0.2 s after the 1.5 s flight ends. After another 0.2 s the piece
            // is destroyed and the item added, 1.9 s after the flight began.
            yield return new WaitForSeconds(time + 0.2f);

            bag.puzzleFrame.Flash();

            yield return new WaitForSeconds(0.2f);

            AudioClip completeHuntItemSound = ResourceManager.sharedManager.LoadSound(SoundId.puzzleCompleteHuntItem, requestTag: PuzzleBag.PUZZLE_BAG_RESOURCE_REQUEST_TAG);

            SoundManager.sharedManager().playEffect(completeHuntItemSound);

            Destroy(puzzlePiece.gameObject);

            GameObject item = bag.AddItem(itemID);

            // The item appears at 1.2 scale and shrinks to normal size over 0.5 s.
            item.transform.localScale = Vector3.one * 1.2f;
            Go.addTween(item.transform.scaleTo(0.5f, Vector3.one));

            if (isLastPieceForThisItem)
            {
                bag.puzzleFrame.ShowCompletePuzzle();

                yield return new WaitForSeconds(1.0f);

                AudioClip puzzleFadeOutSound = ResourceManager.sharedManager.LoadSound(SoundId.puzzleFadeOut, requestTag: PuzzleBag.PUZZLE_BAG_RESOURCE_REQUEST_TAG);

                SoundManager.sharedManager().playEffect(puzzleFadeOutSound);

                // Set before ShowCompleteExperience, so the flag is already true when the bag's
                // close callback reads it.
                puzzleWasCompletedByPlayer = true;

                bag.puzzleFrame.frameOverlay.SetActive(false);

                bag.ShowCompleteExperience(sideExperienceWin.getWinAmount(), () =>
                {
                    onEnd();
                });
            }
            else
            {
                // Without completion, this waits 1 s, which lets the item's 0.5 s scale tween
                // finish before the bag closes.
                yield return new WaitForSeconds(1.0f);

                onEnd();
            }
        }

        private Vector3 findClosestFrameEdge(Vector3 position)
        {
            // Picks the edge nearest by straight-line distance. Because the comparison is strict,
            // the first of two equally near edges is kept, and Vector3.zero is returned when there
            // are no edges.
            float closestDistance = float.MaxValue;
            Vector3 coordsOfClosestObject = Vector3.zero;

            foreach (var frameEdge in bag.puzzleFrame.puzzleFrameEdges)
            {
                float distance = Vector3.Distance(frameEdge.transform.position, position);

                if (distance < closestDistance)
                {
                    closestDistance = distance;
                    coordsOfClosestObject = frameEdge.transform.position;
                }
            }
            return coordsOfClosestObject;
        }

        public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult)
        {
            // Turns the bag off while the reels spin; DisplaySideExperienceOnSpinEnd turns it back
            // on.
            bag.setIsEnabled(false);
        }

        public void DisplaySideExperienceOnSpinEnd()
        {
            bag.setIsEnabled(true);
        }

        public void DisplayInitialState(ResultSet spinResult)
        {
            
        }
    }
}
