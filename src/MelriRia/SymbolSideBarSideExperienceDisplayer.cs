/*
 * Drives the side bar on screen as a Unity component. Create loads and parents the prefab, then
 * construct binds the SymbolSideBarComponent on the same object and zeroes its progress and
 * reward, so construct must run before any call that touches the bar. DisplayInitialState copies
 * progress, reward, collect counts and the next symbol from the result set, and opens the
 * instructions while the preference key is absent. For a side-bar win, DisplaySideExperience hands
 * the winning symbols to the component's grow animation; onGrownAnimtionEnd plays the completion
 * animation only when progress equals 1, then reports the win amount. The bar is disabled while
 * the reels spin and re-enabled when they stop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class SymbolSideBarSideExperienceDisplayer : MonoBehaviour, ISideExperienceDisplayer {

        /// <summary>
        /// Player preference key whose presence, not its stored value, marks that the instructions
        /// were opened.
        /// </summary>
        public static readonly String DID_SEE_SIDE_BAR_INSTRUCTIONS = "DID_SEE_SIDE_BAR_INSTRUCTIONS";

        /// <summary>
        /// Bound in construct from this same GameObject and null until then.
        /// </summary>
        private SymbolSideBarComponent symbolSideBarComponent;

        public string resourceRequestTag;

        /// <summary>
        /// Passed to completeExperinceAnimation when the bar completes.
        /// </summary>
        public Vector3 targetToShootObjectOnBarComplete;

        private bool _shouldDisableQuickSpin = false;

        public bool shouldDisableQuickSpin
        {
            get { return this._shouldDisableQuickSpin; }
            set { _shouldDisableQuickSpin = value; }
        }

        private bool _shouldDisableStopSpin = false;
        public bool shouldDisableStopSpin
        {
            get { return this._shouldDisableStopSpin; }
            set { this._shouldDisableStopSpin = value; }
        }

        public void onBetUpPressed()
        {
        }

        public void onBetDownPressed()
        {
        }

        public void onMaxBetPressed()
        {
        }


        public Action<GameObject, Action<Screen>> addScreenToScreenLaunchingQueue { get; set; }

        public void SetOnFreeSpinsUpdate(Action onFreeSpinsUpdate)
        {

        }

        public void OnMachineExit()
        {

        }

        public void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult)
        {
        }

        public void SetOnDisplayWinGain(Action<long> onWinGain)
        {

        }

        /// <summary>
        /// Leaving the machine never prompts about side-bar progress.
        /// </summary>
        public bool shouldPromptProgressLossOnExit()
        {
            return false;
        }



        /// <summary>
        /// The prefab must carry both this displayer and a SymbolSideBarComponent, because
        /// GetComponent is called on the instance for the displayer and construct looks up the
        /// component on the same object.
        /// </summary>
        public static ISideExperienceDisplayer Create(GameObject parent, string resourceRequestTag, Vector3 targetToShootObjectOnBarComplete)
        {

            GameObject asset = ResourceManager.sharedManager.LoadPrefab("SymbolSideBarSideExperience/SymbolSideBarComponent", resourceRequestTag);
            GameObject machinePanel = Instantiate(asset);
            // Assigning transform.parent keeps the world position the instance was created at.
            machinePanel.transform.parent = parent.transform;

            SymbolSideBarSideExperienceDisplayer sideBarExperienceDisplayer = machinePanel.GetComponent<SymbolSideBarSideExperienceDisplayer>();
            // The caller's tag and target are stored here for the later load and completion calls.
            sideBarExperienceDisplayer.resourceRequestTag = resourceRequestTag;
            sideBarExperienceDisplayer.targetToShootObjectOnBarComplete = targetToShootObjectOnBarComplete;

            sideBarExperienceDisplayer.construct();

            return sideBarExperienceDisplayer;
        }

        public void construct()
        {
            symbolSideBarComponent = gameObject.GetComponent<SymbolSideBarComponent>();
            symbolSideBarComponent.progress = 0;
            symbolSideBarComponent.currentReward = 0;
        }

        /// <summary>
        /// Only SYMBOL_SIDEBAR_WIN is claimed; the cast requires win to implement
        /// ISideExperienceWin.
        /// </summary>
        public bool hasSideExperienceToDisplay(IWin win)
        {
            ISideExperienceWin sideExperienceWin = (ISideExperienceWin)win;
            switch (sideExperienceWin.getSideWinType())
            {
                case SIDE_WIN_TYPE.SYMBOL_SIDEBAR_WIN:

                    break;
                default:
                    return false;
            }

            return true;

        }

        public void DisplaySideExperience(IWin win, bool isStopSpinPressed, Action<long> onWinEnd)
        {
            ISideExperienceWin sideExperienceWin = (ISideExperienceWin)win;
            switch (sideExperienceWin.getSideWinType())
            {
                case SIDE_WIN_TYPE.SYMBOL_SIDEBAR_WIN:
                    {
                        var sideBarSideExperienceWin = (SymbolSideBarSideExperienceWin)win;

                        List<SymbolSideBarSideExperienceData> symbolsSideExperiencesData = sideBarSideExperienceWin.getSymbolsSideExperienceData();
                        // Only the Symbol objects go to the component; the per-symbol data stays
                        // in the win.
                        List<Symbol> symbols = new List<Symbol>();

                        foreach (SymbolSideBarSideExperienceData data in symbolsSideExperiencesData)
                        {
                            symbols.Add(data.symbol);
                        }

                        // The completion chain runs in order: the grow animation ends,
                        // onGrownAnimtionEnd runs, then onWinEnd receives getWinAmount, which is
                        // the reward when progress is 1 and 0 otherwise.
                        symbolSideBarComponent.prepareForWinAnimtion
                        (
                           symbols,
                           sideBarSideExperienceWin,
                           resourceRequestTag,
                           () => onGrownAnimtionEnd
                           (
                               sideBarSideExperienceWin,
                               () => onWinEnd(sideBarSideExperienceWin.getWinAmount())
                           )
                           );
                    }
                    break;
                default:
                    {
                        LogManager.sharedManager.LogError("SYMBOL_SIDEBAR_WIN is not supported");
                    }
                    break;
            }
        }

        private void onGrownAnimtionEnd(SymbolSideBarSideExperienceWin win, Action onEnd)
        {
            // Progress 1 triggers the completion animation, which must call onEnd itself; any
            // other value calls onEnd at once.
            if (win.data.progress == 1)
            {
                symbolSideBarComponent.completeExperinceAnimation(targetToShootObjectOnBarComplete, resourceRequestTag, onEnd);
            }
            else
            {
                onEnd();
            }
        }

        /// <summary>
        /// Each side-bar entry overwrites the bar's state, so with several entries the last one
        /// decides what is shown.
        /// </summary>
        public void DisplayInitialState(ResultSet spinResult) {

            List<ISideExperienceResultData> sideExperiencesResultData = spinResult.GetSideExperiencesResultData();

            foreach (ISideExperienceResultData sideExperienceResultData in sideExperiencesResultData)
            {
                if (sideExperienceResultData.type == SideExperienceDataType.SYMBOL_SIDE_BAR_EXPERIENCE)
                {
                    SymbolSideBarSideExperienceResultData symbolSideBarSideExperienceResultData = (SymbolSideBarSideExperienceResultData)sideExperienceResultData;

                    symbolSideBarComponent.progress = symbolSideBarSideExperienceResultData.data.progress;
                    symbolSideBarComponent.currentReward = symbolSideBarSideExperienceResultData.data.currentReward;
                    symbolSideBarComponent.numberOfSymbolsToCollect = symbolSideBarSideExperienceResultData.data.numberOfSymbolsToCollect;
                    symbolSideBarComponent.numberOfSymbolsCollected = symbolSideBarSideExperienceResultData.data.numberOfSymbolsCollected;
                    if (symbolSideBarComponent.symbolSprite != null )
                    {
                        // Sprite names are looked up in lower case; for example, a next symbol of
                        // "BELL" selects the sprite "bell".
                        symbolSideBarComponent.symbolSprite.SetSprite(symbolSideBarSideExperienceResultData.data.nextSymbolToCollect.ToLower());
                    }

                    // The key is written before the instructions open, so later calls skip this
                    // block. The bar is enabled first, then the instructions are opened.
                    if (!PlayerPreferencesWriter.HasKey(DID_SEE_SIDE_BAR_INSTRUCTIONS))
                    {
                        PlayerPreferencesWriter.SetString(DID_SEE_SIDE_BAR_INSTRUCTIONS, "0");
                        symbolSideBarComponent.setIsEnabled(true);
                        symbolSideBarComponent.openInstructions();
                    }
                }
            }
        }

        public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult)
        {
            // Stays disabled until DisplaySideExperienceOnSpinEnd re-enables it.
            symbolSideBarComponent.setIsEnabled(false);
        }

        public void DisplaySideExperienceOnSpinEnd()
        {
            symbolSideBarComponent.setIsEnabled(true);
        }
    }
}
