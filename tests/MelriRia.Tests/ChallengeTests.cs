/*
 * Drives Slot Bonanza's challenge trail through its real screens, then checks each challenge
 * type's rules against ChallengeManager directly. The screen tests tap objects by name and wait
 * out animations with Launch.Wait. PlayWolfPack brings the first node's challenge to a ready
 * machine and seeds Random so the spins repeat, and SpinUntilComplete spins until the complete
 * screen appears. Relaunch restarts the program so a test can see that progress and medals survive
 * a restart. The rule tests build a bronze challenge through the Challenge helper and feed it spin
 * results from spinService on Wolves, some with big-win, sack, genie or bonus data set by hand.
 */
using Example;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
    /// <summary>
    /// Slot Bonanza's challenge trail as the program opens it: the chapters, a node's popup, its
    /// challenge played on Wolves_SingleLine, the reward and the progress kept; then each challenge
    /// type's counting and completion.
    /// </summary>
    public class ChallengeTests : SpinTest
    {
        /// <summary>
        /// Every test starts from the SlotBonanza entry, which opens on the trail stage.
        /// </summary>
        public ChallengeTests() : base("SlotBonanza")
        {
        }

        /// <summary>
        /// Reads the z rotation, in degrees, of the trail's first pivot, which a horizontal drag
        /// turns.
        /// </summary>
        private static float PivotAngle()
        {
            return GameObject.Find("Trail/Pivot0").transform.localRotation.eulerAngles.z;
        }

        /// <summary>
        /// Taps the first node and plays its open challenge (first collect 5 wolves), past the open screen.
        /// </summary>
        private void PlayWolfPack(int seed = 1)
        {
            Launch.Wait(1f);
            Launch.Tap("Node1");
            Launch.Wait(1f);
            Launch.Tap("ChallengePlayButton");
            Launch.Wait(2f);
            Launch.Tap("ChallengeGoButton");
            Launch.Wait(1f);
            // Random is seeded only after the Go tap, so the spins that follow start from this
            // seed whatever draws the navigation made; 1 is the default, and 326 gives the big-win
            // spin.
            Random.InitState(seed);
        }

        /// <summary>
        /// Spins from the machine's button until the complete screen shows, closing big win screens.
        /// </summary>
        private static int SpinUntilComplete()
        {
            int spins = 0;
            // The 30-spin cap ends the loop if the complete screen never shows, and the returned
            // count lets a test check how many spins the challenge took.
            while (GameObject.Find("ChallengeCompleteButton") == null && spins < 30)
            {
                // A big win screen from the previous spin could sit over the machine, so its close
                // button is tapped before every spin whether or not one is showing.
                Launch.Tap("BigWinCloseButton");
                Launch.Tap("SpinButton");
                Launch.Wait(6f);
                spins++;
            }
            return spins;
        }

        [Fact]
        public void TheTrailShowsTheOpenChapterWithItsMeterLocksTheNextAndScrollsOpensItsMenuAndGoesHome()
        {
            Launch.Wait(1f);
            // GameObject.Find skips inactive objects, so the null checks mean the second node's
            // title and the second chapter's meter are hidden while its gate shows: the chapter is
            // locked.
            Assert.Equal("0/1", Text("Chapter1/BronzeMeter/Count"));
            Assert.Equal("Wolf Pack", Text("Node1/NodeTitle"));
            Assert.Null(GameObject.Find("Node2/NodeTitle"));
            Assert.Null(GameObject.Find("Chapter2/BronzeMeter"));
            Assert.NotNull(GameObject.Find("Chapter2/Gate"));

            // A press at x 900 dragged to x 400 is a 500-unit horizontal drag, and the expected
            // pivot angle scales those 500 units by 40/1137, compared to two decimal places.
            EngineHost.PressMouse(new Vector3(900f, 300f, 0f));
            Launch.Wait(0.1f);
            EngineHost.MoveMouse(new Vector3(400f, 300f, 0f));
            Launch.Wait(0.1f);
            EngineHost.ReleaseMouse(new Vector3(400f, 300f, 0f));
            Launch.Wait(0.1f);
            Assert.Equal(40f * 500f / 1137f, PivotAngle(), 2);

            // The menu's home item exists only once the menu is opened.
            Assert.Null(GameObject.Find("MenuHomeButton"));
            Launch.Tap("MenuButton");
            Launch.Wait(1f);
            Assert.NotNull(GameObject.Find("MenuHomeButton"));

            Launch.Tap("HomeButton");
            Launch.Wait(1f);
            Assert.Equal("BonanzaTrail", AppEnvironment.instance.getStageName());
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ATappedNodeShowsItsChallengesGoalAndProgress()
        {
            Launch.Wait(1f);
            Launch.Tap("Node1");
            Launch.Wait(1f);

            Assert.Equal("Wolf Pack", Text("ChallengeNodeTitle"));
            Assert.Equal("Collect 5 wolves", Text("ChallengeGoal"));
            Assert.Equal("0/5", Text("ChallengeProgress"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void PlayStartsTheChallengeOnItsMachineWithTheBarAndTheOpenScreen()
        {
            Launch.Wait(1f);
            Launch.Tap("Node1");
            Launch.Wait(1f);
            Launch.Tap("ChallengePlayButton");
            Launch.Wait(2f);

            // Play loads the challenge's machine, the single-line Wolves stage, and removes the
            // popup; the instructions stay up until Go is tapped.
            Assert.Equal("Wolves_SingleLine", AppEnvironment.instance.getStageName());
            Assert.Null(GameObject.Find("ChallengePlayButton"));
            Assert.Equal("0/5", Text("ChallengeProgressText"));
            Assert.Equal("Collect 5 wolves", Text("ChallengeInstructions"));
            Launch.Tap("ChallengeGoButton");
            Launch.Wait(1f);
            Assert.Null(GameObject.Find("ChallengeInstructions"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void EachWolfSpunFillsTheBarAndTheFifthPaysTheRewardShowsTheMedalAndReturnsToTheTrail()
        {
            // Seed 1 makes the first spin land one wolf.
            PlayWolfPack();
            Launch.Tap("SpinButton");
            Launch.Wait(6f);
            Assert.Equal("1/5", Text("ChallengeProgressText"));
            // The bar's fill is clipped to progress over target, 1/5 = 0.2, checked to three
            // places.
            Assert.Equal(0.2f, GameObject.Find("Bar/Fill").GetComponent<tk2dClippedSprite>().ClipRect.height, 3);

            // Ten spins of one coin win nothing on the line: the balance grows by the reward alone.
            Assert.Equal(9, SpinUntilComplete());
            // Nine spins after the first make ten, and completion shows 5/5 and the bronze reward
            // of 5,000.
            Assert.Equal("5/5", Text("ChallengeProgressText"));
            Assert.Equal("Wolf Pack", Text("ChallengeCompleteTitle"));
            Assert.Equal("5,000", Text("ChallengeCompleteWin"));

            // The big win close is tapped first in case one is showing over the complete screen.
            Launch.Tap("BigWinCloseButton");
            Launch.Tap("ChallengeCompleteButton");
            Launch.Wait(2f);
            Assert.Equal("BonanzaTrail", AppEnvironment.instance.getStageName());
            // 50,000, less ten one-coin spins, plus the 5,000 reward gives 54,990.
            Assert.Equal("54,990", Text("BalanceText"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ABigWinChallengePaysItsRewardIntoTheBalance()
        {
            PlayWolfPack();
            // The bronze challenge is completed first so the node moves on to its silver
            // challenge.
            SpinUntilComplete();
            Launch.Tap("BigWinCloseButton");
            Launch.Tap("ChallengeCompleteButton");
            Launch.Wait(2f);
            Assert.Equal("54,990", Text("BalanceText"));
            // Wolf Pack's silver, land a big win, is worth 20,000: seed 326's spin wins 8, a big win.
            PlayWolfPack(326);
            Launch.Tap("SpinButton");
            Launch.Wait(6f);
            // Assert.True on the tap requires the big win screen to be there to close after the
            // single seeded spin.
            Assert.True(Launch.Tap("BigWinCloseButton"));
            Launch.Wait(2f);
            Assert.Equal("20,000", Text("ChallengeCompleteWin"));
            Launch.Tap("ChallengeCompleteButton");
            Launch.Wait(2f);
            // 54,990, less the one coin staked, plus the 8 won and the 20,000 reward gives 74,997.
            Assert.Equal("74,997", Text("BalanceText"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ProgressAndMedalsAreKeptAcrossRunsAndTheMedalOpensTheNextChapter()
        {
            PlayWolfPack();
            Launch.Tap("SpinButton");
            Launch.Wait(6f);
            // The restart comes after a single wolf at seed 1, and the popup must still show 1/5
            // afterwards.
            Relaunch();
            Launch.Wait(1f);
            Launch.Tap("Node1");
            Launch.Wait(1f);
            Assert.Equal("1/5", Text("ChallengeProgress"));

            Relaunch();
            PlayWolfPack();
            SpinUntilComplete();
            // A restart after completion makes the medal and chapter state be read after a fresh
            // start.
            Relaunch();
            Launch.Wait(1f);

            // The earned medal removes chapter 1's meter and opens chapter 2 with its own meter
            // and second node, while node 1 moves to its next challenge at 0/1.
            Assert.Null(GameObject.Find("Chapter1/BronzeMeter"));
            Assert.Equal("0/1", Text("Chapter2/BronzeMeter/Count"));
            Assert.Equal("Full Moon", Text("Node2/NodeTitle"));
            Launch.Tap("Node1");
            Launch.Wait(1f);
            Assert.Equal("Land a big win", Text("ChallengeGoal"));
            Assert.Equal("0/1", Text("ChallengeProgress"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheChallengeMachinesInfoButtonShowsTheBonanzaPayTable()
        {
            PlayWolfPack();
            Launch.Tap("PayTableButton");
            Launch.Wait(1f);

            BonanzaSlotsInfoScreen info = Object.FindObjectOfType<BonanzaSlotsInfoScreen>();
            // The first item's text lists three pays joined by newlines and slashes.
            Assert.Equal("300\n/80\n/20", info.itemsArray[0].GetComponentInChildren<TMPro.TextMeshPro>().text);
            Launch.Tap("InfoCloseButton");
            Launch.Wait(1f);
            // After closing, FindObjectOfType finds no active info screen.
            Assert.Null(Object.FindObjectOfType<BonanzaSlotsInfoScreen>());
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheTrailsCollectButtonPaysTheHourlyBonusAndShowsTheTimeToTheNext()
        {
            Launch.Wait(1f);
            Assert.True(Launch.Tap("CollectButton"));
            Launch.Wait(4f);

            // The collect pays a bonus, so the balance moves off 50,000; the countdown label reads
            // 02:59 plus seconds, and canCollect stays false meanwhile.
            Assert.NotEqual("50,000", Text("BalanceText"));
            Assert.StartsWith("02:59:", Text("CollectTime"));
            Assert.False(AppEnvironment.instance.canCollect());
            Assert.Empty(EngineHost.Exceptions);
        }

        // ---- the rules: each challenge type's counting and completion ----

        private ChallengeManager Challenge(eChallengeType type, int target, OddsData.SYMBOLS symbol = OddsData.SYMBOLS.NORMAL_1)
        {
            // Each rule test's challenge is a bronze worth 700 with the id rule on Wolves; the id
            // ends the preferences key its progress is saved under, PREFS_PROGRESS_KEYrule.
            ChallengeConstructorData data = new ChallengeConstructorData("rule", type, eChallengeRewardType.BRONZE_CHALLENGE, 700, "Rule", "Rule", new System.Collections.Generic.Dictionary<string, string>());
            data.target = target;
            data.symbolToCollect = symbol;
            return new ChallengeManager(data, "Wolves");
        }

        private ResultSet Spin()
        {
            // Stakes one coin on 9 lines; only the result set is used, not the spin's win.
            return spinService.spin(1, 9).resultSet;
        }

        private static int Count(ResultSet resultSet, OddsData.SYMBOLS symbol)
        {
            int count = 0;
            // Counts matching cells over every column of the grid by comparing symbolIdentifier
            // with the enum's integer value.
            foreach (ResultSymbolData[] row in resultSet.actualSymbols)
                foreach (ResultSymbolData cell in row)
                    if (cell.symbolIdentifier == (int)symbol) count++;
            return count;
        }

        [Fact]
        public void ASymbolCollectionCountsEveryCollectedSymbolAndCompletesOnceTheTargetIsReachedOrPassed()
        {
            // Seed 3 fixes the draws, so the number of spins the loop takes repeats from run to
            // run.
            OpenMachine("Wolves", 3);
            ChallengeManager challenge = Challenge(eChallengeType.SYMBOL_COLLECTION_CHALLENGE, 4, OddsData.SYMBOLS.NORMAL_4);
            int collected = 0;
            while (!challenge.IsChallengeComplete)
            {
                ResultSet resultSet = Spin();
                collected += Count(resultSet, OddsData.SYMBOLS.NORMAL_4);
                challenge.ModifyResultSetAfterCalculation(resultSet, 9, false, 0, 9);
                // After each spin the challenge must be complete exactly when the running count
                // reaches or passes 4, which checks both that it does not finish early and that
                // overshooting still completes it.
                Assert.Equal(collected >= 4, challenge.IsChallengeComplete);
            }
            Assert.Equal(700, challenge.getReward());
            // The saved progress holds the full count, which can exceed the target of 4.
            Assert.Equal("{\"complete\":true,\"accumulated\":" + collected + "}", PlayerPreferencesWriter.GetString("PREFS_PROGRESS_KEYrule"));
        }

        [Fact]
        public void ABigWinChallengeCountsOnlyItsOwnTierAndCompletesOnTheTarget()
        {
            OpenMachine("Wolves");
            ChallengeManager challenge = Challenge(eChallengeType.MEGA_WIN_CHALLENGE, 2);
            // The target is two mega wins: the BIG_WIN spin counts nothing, one MEGA_WIN leaves it
            // incomplete and the second completes it.
            SpinResult result = new SpinResult(Spin()) { bigWinType = BIG_WIN_TYPE.BIG_WIN };
            challenge.onSpinEnded(result);
            result = new SpinResult(Spin()) { bigWinType = BIG_WIN_TYPE.MEGA_WIN };
            challenge.onSpinEnded(result);
            Assert.False(challenge.IsChallengeComplete);
            challenge.onSpinEnded(new SpinResult(Spin()) { bigWinType = BIG_WIN_TYPE.MEGA_WIN });
            Assert.True(challenge.IsChallengeComplete);
            Assert.Equal(700, challenge.getReward());
        }

        [Fact]
        public void AGenieChallengeCountsOneAResultSetHowEverManyGeniesItHolds()
        {
            OpenMachine("Wolves");
            ChallengeManager challenge = Challenge(eChallengeType.GENIE_CHALLENGE, 2);
            ResultSet resultSet = Spin();
            // Two genie results in one result set count as one, and the following spin without any
            // counts nothing, so progress stands at 1 of 2 until the third call's single genie
            // completes it.
            resultSet.AddSideExperienceResultData(new GenieSideExperienceResultData());
            resultSet.AddSideExperienceResultData(new GenieSideExperienceResultData());
            challenge.ModifyResultSetAfterCalculation(resultSet, 9, false, 0, 9);
            challenge.ModifyResultSetAfterCalculation(Spin(), 9, false, 0, 9);
            Assert.False(challenge.IsChallengeComplete);
            resultSet = Spin();
            resultSet.AddSideExperienceResultData(new GenieSideExperienceResultData());
            challenge.ModifyResultSetAfterCalculation(resultSet, 9, false, 0, 9);
            Assert.True(challenge.IsChallengeComplete);
        }

        [Fact]
        public void SackAndDiamondChallengesCountOnlyACaughtSackOfTheirKind()
        {
            OpenMachine("Wolves");
            ChallengeManager sacks = Challenge(eChallengeType.FLYING_SACK_CHALLENGE, 1);
            ChallengeManager diamonds = Challenge(eChallengeType.FLYING_DIAMOND_CHALLENGE, 1);
            // The same BIG sack completes the diamond challenge but not the sack one; for sacks a
            // SMALL one with amount 0 does not count and one with 20 completes the target of 1.
            SpinResult big = new SpinResult(Spin()) { sackWinType = SackWinType.BIG, flyingSackWinAmount = 50 };
            sacks.OnAddFlyingSackToSpinResult(big);
            diamonds.OnAddFlyingSackToSpinResult(big);
            Assert.False(sacks.IsChallengeComplete);
            Assert.True(diamonds.IsChallengeComplete);
            sacks.OnAddFlyingSackToSpinResult(new SpinResult(Spin()) { sackWinType = SackWinType.SMALL, flyingSackWinAmount = 0 });
            Assert.False(sacks.IsChallengeComplete);
            sacks.OnAddFlyingSackToSpinResult(new SpinResult(Spin()) { sackWinType = SackWinType.SMALL, flyingSackWinAmount = 20 });
            Assert.True(sacks.IsChallengeComplete);
        }

        [Fact]
        public void ABonusScoreChallengeCompletesOnOneBonusScoringTheTarget()
        {
            OpenMachine("Wolves");
            ChallengeManager challenge = Challenge(eChallengeType.BONUS_SCORE_CHALLENGE, 30);
            // A bonus of 29 falls one short of the target of 30; a bonus scoring exactly 30
            // completes it.
            challenge.OnAddBonusToSpinResult(new SpinResult(Spin()) { hasBonus = true, bonusResult = new BonusResult { bonusScore = 29 } });
            Assert.False(challenge.IsChallengeComplete);
            challenge.OnAddBonusToSpinResult(new SpinResult(Spin()) { hasBonus = true, bonusResult = new BonusResult { bonusScore = 30 } });
            Assert.True(challenge.IsChallengeComplete);
        }
    }
}
