/*
 * Plays the Genie animation for a Genie side-experience win. Create adds the component to a parent
 * object and stores the machine settings; Unity's Start then loads the machine's
 * GenieAnimationController prefab, parents it here and sets it up. DisplaySideExperience turns the
 * win's symbol data into two lists, the changed symbols and all marked symbols, and runs the
 * animation. When the animation ends, it passes the win amount to onWinEnd. Most other displayer
 * hooks do nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class GenieSideExperienceDisplayer : MonoBehaviour, ISideExperienceDisplayer
    {
        private MachineSettings m_machineSettings;

        private IGenieAnimationController m_genieAC;

        /// <summary>
        /// Plain flags for callers to read; nothing in this class sets them.
        /// </summary>
        private bool m_shouldDisableQuickSpin;
        private bool m_shouldDisableStopSpin;

        public bool shouldDisableQuickSpin
        {
            get
            {
                return m_shouldDisableQuickSpin;
            }
            set
            {
                m_shouldDisableQuickSpin = value;
            }
        }

        public bool shouldDisableStopSpin
        {
            get
            {
                return m_shouldDisableStopSpin;
            }
            set
            {
                m_shouldDisableStopSpin = value;
            }
        }

        public void onBetUpPressed()
        {
            //Do Nothing
        }

        public void onBetDownPressed()
        {
            // Do Nothing
        }


        public void onMaxBetPressed()
        {
            //Do Nothing
        }

        #region Add Screen To Queue
        private Action<GameObject, Action<Screen>> m_addScreenToScreenLaunchingQueue;
        public Action<GameObject, Action<Screen>> addScreenToScreenLaunchingQueue
        {
            set
            {
                m_addScreenToScreenLaunchingQueue = value;
            }
            get
            {
                return m_addScreenToScreenLaunchingQueue;
            }
        }
        #endregion



        #region create

        public void SetOnFreeSpinsUpdate(Action onFreeSpinsUpdate)
        {

        }

        public static ISideExperienceDisplayer Create(GameObject parent, MachineSettings machineSettings)
        {
            // Construct runs right after AddComponent, before Unity calls Start, so
            // m_machineSettings is ready when Start loads the prefab.
            GenieSideExperienceDisplayer ge = parent.AddComponent<GenieSideExperienceDisplayer>();
            ge.Construct(machineSettings);
            return ge;
        }

        private void Construct(MachineSettings machineSettings)
        {
            m_machineSettings = machineSettings;
        }

        public void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult)
        {
            // Do nothing
        }
        #endregion

        #region displaySe

        public void SetOnDisplayWinGain(Action<long> onWinGain)
        {
            // do nothing
        }

        public void DisplaySideExperience(IWin win, bool isStopSpinPressed, Action<long> onWinEnd)
        {
            DisplaySideExperienceCoroutine(win, isStopSpinPressed, onWinEnd);
        }

        public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult)
        {
            // do nothing
        }

        public void DisplaySideExperienceOnSpinEnd()
        {
            // do nothing
        }

        public void DisplayInitialState(ResultSet spinResult)
        {
            // do nothing
        }

        public bool hasSideExperienceToDisplay(IWin win)
        {
            // The win must be a side-experience win and its side type must be GENIE_WIN, the same
            // test the display path applies before casting to the Genie type.
            if (win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE)
            {
                var sideWin = (ISideExperienceWin)win;
                if (sideWin.getSideWinType() == SIDE_WIN_TYPE.GENIE_WIN)
                {
                    return true;
                }
            }

            return false;
        }


        public bool shouldPromptProgressLossOnExit()
        {
            return false;
        }

        public void OnMachineExit()
        {

        }

        private void DisplaySideExperienceCoroutine(IWin win, bool isStopSpinPressed, Action<long> onWinEnd)
        {
            // Only a win that is not a side-experience win is logged; a side-experience win of
            // another kind is neither shown nor logged, and onWinEnd is not called for it.
            if (win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE)
            {
                var sideWin = (ISideExperienceWin)win;
                if (sideWin.getSideWinType() == SIDE_WIN_TYPE.GENIE_WIN)
                {
                    var genieSideExperienceWin = (GenieSideExperienceWin)win;
                    // The changed list is a copy made by the win; the second list holds every
                    // visible symbol that got Genie data on that spin, changed or not.
                    var changingExperienceList = genieSideExperienceWin.getSymbolsSideExperienceData();
                    var symbolsToChangeList = new List<Symbol>();
                    var allSymbolsList = new List<Symbol>();

                    foreach (var experience in changingExperienceList)
                    {
                        symbolsToChangeList.Add(experience.Symbol);
                    }

                    foreach (var experience in genieSideExperienceWin.getAllSymbolsSideExperienceData())
                    {
                        allSymbolsList.Add(experience.Symbol);
                    }

                    // The amount reaches the caller only when the animation reports its end, so
                    // the credit for the win waits for the animation.
                    Action onAnimationEnd = () => onWinEnd(genieSideExperienceWin.getWinAmount());

                    // m_genieAC is assigned only in Start, so this call needs Start to have run
                    // first.
                    m_genieAC.RunGenieAnimation(symbolsToChangeList, allSymbolsList, onAnimationEnd);
                }
            }
            else
            {
                LogManager.sharedManager.LogError("Trying to display side experience but we are failing to do so");
            }

        }

        #endregion

        #region Init

        void Start()
        {
            var geniePrfab = ResourceManager.sharedManager.LoadPrefab("Prefabs/GenieAnimationController", m_machineSettings.MACHINE_TAG);
            GameObject gameObjectMidLayer = UnityEngine.Object.Instantiate(geniePrfab);
            // Parenting under this object keeps the controller in this displayer's hierarchy, so
            // it is destroyed along with this object.
            gameObjectMidLayer.transform.parent = transform;
            this.m_genieAC = (IGenieAnimationController)gameObjectMidLayer.GetComponent(typeof(IGenieAnimationController));
            this.m_genieAC.SetupGenie(m_machineSettings);
        }

        #endregion
    }
}
