/*
 * Plays the game unattended. Start speeds up game time and launches a group of endless watcher
 * coroutines, each of which looks for one kind of popup or win screen and clicks its close or
 * collect button after a delay. Start also launches a stage check that either browses the lobby
 * and opens a machine or starts spinning the current machine. Machine play is an event loop: each
 * spin-end from the machine view raises spinEnded, bumps a counter and queues the next spin, until
 * the limit sends the bot back through the more-games button to the stage check. The watchers
 * share no state with the spin loop; they run alongside it. The spin loop's shared state is the
 * cached machine GUI and the spin counter, both set when machine play begins.
 */
using System.Collections;
using UnityEngine;

namespace MelriRia
{
    /// <summary>
    /// All work begins in Start, so attaching the component to a scene object is enough to run it.
    /// </summary>
    public class AIPlayer : MonoBehaviour
    {
        public delegate void onSpinEnded();

        /// <summary>
        /// Raised first thing in OnSpinEnd, before the counter changes, so listeners hear about
        /// every finished spin, including the one that triggers leaving the machine.
        /// </summary>
        public event onSpinEnded spinEnded;

        private MachineGUI _machineGUI;

        /// <summary>
        /// Spins per machine visit; reaching it exactly makes the bot leave the machine instead of
        /// spinning again.
        /// </summary>
        private const int _spinLimit = 20;

        /// <summary>
        /// Finished spins in the current visit; set to 0 when a machine is entered and again after
        /// the limit is reached.
        /// </summary>
        private int _spinCounter;

        private void Start()
        {
            // WaitForSeconds counts scaled time, so every delay in this class runs three times
            // faster in real time; a 3 second wait lasts about one real second.
            Time.timeScale = 3f;
            // StartCoroutine runs each routine up to its first yield and then leaves it to Unity's
            // scheduler, so all these watchers run side by side every frame.
            StartCoroutine(ClosePromoScreenCoroutine());
            StartCoroutine(CloseLevelUpScreenCoroutine());
            StartCoroutine(CloseWinScatterScreenCoroutine());
            StartCoroutine(CloseWinBigScreenCoroutine());
            StartCoroutine(CloseRateWindowCoroutine());
            StartCoroutine(CloseJackpotWinScreenCoroutine());
            StartCoroutine(CloseWinBonusScreenCoroutine());
            StartCoroutine(CloseCoinStoreScreenCoroutine());
            StartCoroutine(CloseBonusScreenCoroutine());
            StartCoroutine(CloseInterstitialScreenCoroutine());
            StartCoroutine(CloseStageUnlockPopupCoroutine());
            StartCoroutine(CloseSideExperienceScreens());
            StartCoroutine(InteractAccordingToStage());
        }

        private IEnumerator InteractAccordingToStage()
        {
            // Gives the scene time to load before looking for a stage root; 5 scaled seconds is
            // about 1.7 real seconds at the 3x time scale.
            yield return new WaitForSeconds(5f);
            // The ?? operator falls back to the second name only when the first Find returns null;
            // GameObject.Find only returns active objects.
            var stageLayer = GameObject.Find("Stage1") ?? GameObject.Find("PandaStage1");
            if (stageLayer == null)
            {
                Debug.LogError("Stage1 not found");
            }

            // The stage root is checked for both a Lobby and a Machine component, and the routine
            // started depends on which one it holds; if it held both, both would start.
            var lobby = stageLayer.GetComponent<Lobby>();
            if (lobby != null)
                StartCoroutine(LobbyInteractionRoutine());

            var machine = stageLayer.GetComponent<Machine>();
            if (machine != null)
            {
                StartCoroutine(MachineInteractionCoroutine());
            }
        }

        private IEnumerator CloseSideExperienceScreens()
        {
            while (true)
            {
                var respinScreen = FindObjectOfType<RespinEndScreen>();
                if (respinScreen != null)
                {
                    yield return new WaitForSeconds(3f);
                    respinScreen.m_CloseButton.SimulateClick();
                    yield return new WaitForSeconds(3f);
                    continue;
                }

                var raceEndScreen = FindObjectOfType<RaceEndedPopupScript>();
                if (raceEndScreen != null)
                {
                    yield return new WaitForSeconds(3f);
                    raceEndScreen.m_CloseButton.SimulateClick();
                    yield return new WaitForSeconds(3f);
                    continue;
                }

                var raceStartScreen = FindObjectOfType<RaceStartedPopupScript>();
                if (raceStartScreen != null)
                {
                    yield return new WaitForSeconds(3f);
                    raceStartScreen.m_CloseButton.SimulateClick();
                    yield return new WaitForSeconds(3f);
                    continue;
                }

                var instructionScreen = FindObjectOfType<SymbolSideBarInstructionScreen>();
                if (instructionScreen != null)
                {
                    yield return new WaitForSeconds(3f);
                    instructionScreen.closeButton.SimulateClick();
                    yield return new WaitForSeconds(3f);
                    continue;
                }

                var winScreen = FindObjectOfType<SymbolSideBarWinScreen>();
                if (winScreen != null)
                {
                    yield return new WaitForSeconds(3f);
                    winScreen.button.SimulateClick();
                    yield return new WaitForSeconds(3f);
                    continue;
                }


                var progressiveJackpotScreen = FindObjectOfType<ProgressiveJackpotScreen>();
                if (progressiveJackpotScreen != null)
                {
                    yield return new WaitForSeconds(3f);
                    // This screen is dismissed by choosing its bronze button rather than a close
                    // button.
                    progressiveJackpotScreen.m_BronzeButton.SimulateClick();
                    yield return new WaitForSeconds(3f);
                    continue;
                }

                var singlePackScreen = FindObjectOfType<SinglePackScreen>();
                if (singlePackScreen != null)
                {
                    yield return new WaitForSeconds(3f);
                    // This screen is closed through its own Close method. The loop then falls
                    // through to the one-frame yield instead of using continue.
                    singlePackScreen.Close();
                    yield return new WaitForSeconds(3f);
                }

                // Waiting one frame when nothing was found keeps the endless loop from blocking
                // the game.
                yield return null;
            }
        }
    
        private IEnumerator LobbyInteractionRoutine()
        {
            var lobby = FindObjectOfType<PandaSlotsLobbyGUI>();
            // The integer Random.Range excludes its upper bound, so with 4 pages this clicks next
            // 0 to 3 times, one second apart.
            var pageCount = Random.Range(0, lobby.m_Pages.Length);
            for (var i = 0; i < pageCount; ++i)
            {
                lobby._nextPageButton.SimulateClick();
                yield return new WaitForSeconds(1f);
            }

            // pressing the machines
            var machineButtons = FindObjectsOfType(typeof(PandaSlotsLobbyMachineButton));
            // If no machine buttons exist yet, it waits a second, starts a fresh copy of this
            // routine (which redoes the page browsing) and ends this one.
            if (machineButtons.Length == 0)
            {
                yield return new WaitForSeconds(1f);
                StartCoroutine(LobbyInteractionRoutine());
                yield break;
            }
            // Picks one button uniformly at random; FindObjectsOfType returns plain Objects, so
            // the cast recovers the button component.
            var machineButton = machineButtons[Random.Range(0, machineButtons.Length)];
            var machineButtonComp = machineButton as PandaSlotsLobbyMachineButton;
            // The first click starts the stage download. The loop below polls every 0.1 seconds
            // until the download layer is no longer active, and the second click then opens the
            // machine.
            machineButtonComp.button.SimulateClick();
            yield return new WaitForSeconds(0.1f);
            while (machineButtonComp.stageDownloadLayer.isActiveAndEnabled)
            {
                yield return new WaitForSeconds(0.1f);
            }

            machineButtonComp.button.SimulateClick();
            // Returns to the stage check, which waits 5 seconds and then picks the next routine by
            // what the stage root holds.
            StartCoroutine(InteractAccordingToStage());
        }

        private IEnumerator MachineInteractionCoroutine()
        {
            var example = FindObjectOfType<MachineView>();
            // OnSpinEnd drives the whole spin loop, because each finished spin queues the next
            // one.
            example.onSpinEnd += OnSpinEnd;
            // Cached for PerformSpinCoroutine and ExitMachineRoutine, which click its buttons.
            _machineGUI = FindObjectOfType<MachineGUI>();
            _spinCounter = 0;
            // Only the first spin is started here; every later one comes from OnSpinEnd.
            PerformSpin();
            yield return null;
        }

        private IEnumerator WaitForStageToBeReadyCoroutine()
        {
            // Yields one frame at a time until a MachineView exists in the scene.
            while (FindObjectOfType<MachineView>() == null)
            {
                yield return null;
            }
        }

        private IEnumerator ClosePromoScreenCoroutine()
        {
            while (true)
            {
                var promoScreen = FindObjectOfType<SalePromoScreen>();
                // Unlike the other watchers, this one ends with yield break after its first click,
                // so it handles a single promo screen per run.
                if (promoScreen != null)
                {
                    yield return new WaitForSeconds(2f);
                    promoScreen.closeButton.SimulateClick();
                    yield break;
                }

                yield return null;
            }
        }

        private IEnumerator CloseLevelUpScreenCoroutine()
        {
            while (true)
            {
                var levelUpScreen = FindObjectOfType<LevelUpScreen>();
                if (levelUpScreen != null)
                {
                    // The close button is clicked twice, one second apart, and then the loop
                    // checks again from the top on the next frame.
                    yield return new WaitForSeconds(1f);
                    levelUpScreen.closeButton.SimulateClick();
                    yield return new WaitForSeconds(1f);
                    levelUpScreen.closeButton.SimulateClick();
                    yield return null;
                    continue;
                }

                var newRoadScreen = FindObjectOfType<PandaLevelUpScreen>();
                if (newRoadScreen != null)
                {
                    // This screen is stepped through its close, collect and screen buttons in that
                    // order, with 3 second gaps.
                    newRoadScreen.closeButton.SimulateClick();
                    yield return new WaitForSeconds(3f);
                    newRoadScreen.collectButton.SimulateClick();
                    yield return new WaitForSeconds(3f);
                    newRoadScreen.screenButton.SimulateClick();
                    yield return new WaitForSeconds(3f);
                    continue;
                }

                yield return null;
            }
        }

        private IEnumerator CloseWinScatterScreenCoroutine()
        {
            while (true)
            {
                var winScreen = FindObjectOfType<WinScatterScreen>();
                // After the click the loop keeps going, so if the screen is still there on the
                // next frame it waits and clicks again.
                if (winScreen != null)
                {
                    yield return new WaitForSeconds(1f);
                    winScreen.m_CloseButton.SimulateClick();
                }

                yield return null;
            }
        }

        private IEnumerator CloseWinBigScreenCoroutine()
        {
            while (true)
            {
                var winBigScreen = FindObjectOfType<WinBigScreen>();
                if (winBigScreen != null)
                {
                    yield return new WaitForSeconds(1f);
                    winBigScreen.m_CloseButton.SimulateClick();
                    yield return new WaitForSeconds(1f);
                    winBigScreen.m_CloseButton.SimulateClick();
                    continue;
                }

                // The three win screens are checked in the order mega, big, ultra. The ultra
                // screen waits 10 seconds before collecting; the others wait 3.
                var mega = FindObjectOfType<PandaMegaWinScreen>();
                if (mega != null)
                {
                    yield return new WaitForSeconds(3f);
                    mega._collectButton.SimulateClick();
                    yield return new WaitForSeconds(3f);
                    continue;
                }
                var big = FindObjectOfType<PandaBigWinScreen>();
                if (big != null)
                {
                    yield return new WaitForSeconds(3f);
                    big._collectButton.SimulateClick();
                    yield return new WaitForSeconds(3f);
                    continue;
                }
                var ultra = FindObjectOfType<PandaUltraWinScreen>();
                if (ultra != null)
                {
                    yield return new WaitForSeconds(10f);
                    ultra._collectButton.SimulateClick();
                    yield return new WaitForSeconds(3f);
                    continue;
                }

                yield return null;
            }
        }

        private IEnumerator CloseRateWindowCoroutine()
        {
            while (true)
            {
                var rwScreen = FindObjectOfType<RateWindow>();
                if (rwScreen != null)
                {
                    yield return new WaitForSeconds(1f);
                    rwScreen.closeBtn.SimulateClick();
                }

                yield return null;
            }
        }

        private IEnumerator CloseJackpotWinScreenCoroutine()
        {
            while (true)
            {
                var jackpotWinScreen = FindObjectOfType<JackpotWinScreen>();
                if (jackpotWinScreen != null)
                {
                    yield return new WaitForSeconds(2f);
                    jackpotWinScreen.m_CloseButton.SimulateClick();
                }

                yield return null;
            }
        }

        private IEnumerator CloseWinBonusScreenCoroutine()
        {
            while (true)
            {
                var bonusWinScreen = FindObjectOfType<WinBonusScreen>();
                if (bonusWinScreen != null)
                {
                    yield return new WaitForSeconds(2f);
                    bonusWinScreen.m_CloseButton.SimulateClick();
                }

                yield return null;
            }
        }

        private IEnumerator CloseBonusScreenCoroutine()
        {
            while (true)
            {
                // The generic lookup matches any AbstractBonus subclass. After 3 seconds it closes
                // a Screen component on the same object if there is one, then after 3 more seconds
                // it asks the Machine to close its bonus screen.
                var bonusScreen = FindObjectOfType<AbstractBonus>();
                if (bonusScreen != null)
                {
                    yield return new WaitForSeconds(3f);
                    var sc = bonusScreen.GetComponent<Screen>();
                    if (sc != null)
                    {
                        sc.Close();
                    }

                    yield return new WaitForSeconds(3f);
                    var mach = FindObjectOfType<Machine>();
                    mach.closeBonusScreen();
                }

                yield return null;
            }
        }

        private IEnumerator CloseStageUnlockPopupCoroutine()
        {
            while (true)
            {
                var stageUnlockScreen = FindObjectOfType<PandaStageUnlockScreen>();
                if (stageUnlockScreen != null)
                {
                    yield return new WaitForSeconds(2f);
                    // This button is clicked through the tk2dUIItem component fetched from it.
                    var uiItem = stageUnlockScreen.closeButton.GetComponent<tk2dUIItem>();
                    uiItem.SimulateClick();
                    yield return new WaitForSeconds(2f);
                }

                yield return null;
            }
        }

        private IEnumerator CloseInterstitialScreenCoroutine()
        {
            while (true)
            {
                var screen = FindObjectOfType<InterstitialScreen>();
                if (screen != null)
                {
                    yield return new WaitForSeconds(2f);
                    screen.closeButton.SimulateClick();
                }

                yield return null;
            }
        }

        private IEnumerator CloseCoinStoreScreenCoroutine()
        {
            while (true)
            {
                var screen = FindObjectOfType<CoinStoreScreen>();
                if (screen != null)
                {
                    yield return new WaitForSeconds(2f);
                    screen.closeButton.SimulateClick();
                }

                yield return null;
            }
        }

        /// <summary>
        /// Leaves the machine through the more-games button, waits 5 seconds, then reruns the stage
        /// check, which again picks the lobby or machine routine.
        /// </summary>
        private IEnumerator ExitMachineRoutine()
        {
            _machineGUI.moreGamesButton.SimulateClick();
            yield return new WaitForSeconds(5f);
            StartCoroutine(InteractAccordingToStage());
        }

        private void OnSpinEnd()
        {
            if (spinEnded != null)
            {
                spinEnded();
            }

            _spinCounter++;
            // With a limit of 20, spins 1 to 19 each queue a new spin, and the 20th starts the
            // exit instead and resets the counter to 0.
            if (_spinCounter == _spinLimit)
            {
                StartCoroutine(ExitMachineRoutine());
                _spinCounter = 0;
            }
            else
            {
                PerformSpin();
            }
        }

        private void PerformSpin()
        {
            // The spin is pressed by a coroutine, so each spin starts one scaled second after it
            // is requested, not in the same frame as the previous spin end.
            StartCoroutine(PerformSpinCoroutine());
        }

        private IEnumerator PerformSpinCoroutine()
        {
            yield return new WaitForSeconds(1f);
            // Clicking spin leads to a spin-end event, which calls OnSpinEnd and closes the loop.
            _machineGUI.spinButton.UIButton.SimulateClick();
        }
    }
}
