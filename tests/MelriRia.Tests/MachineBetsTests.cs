/*
 * Drives a machine's bet controls. Open first sets the lobby player's level and balances, reaching
 * the private player through reflection, and then taps the machine button. Random is seeded only
 * after the machine has opened, so the spins in a test draw from a known sequence. The outcomes
 * named here hold only for these seeds, balances and tap orders. Assertions read labels, label
 * colours, the auto-spin sprite name, and the Player kept in player, whose event counter is read
 * as the number of spins made.
 */
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
    /// <summary>
    /// Bets, lines, max bet and auto spin on a machine opened as the Turbo Slots lobby opens it
    /// (Wolves: 9 lines, line control; Emperors: premium coins), through the machine's own buttons.
    /// The level's bets come from the server's unlock list: at level 5 they are 1, 5, 10, 20, 50.
    /// </summary>
    public class MachineBetsTests : GameTest
    {
        /// <summary>
        /// The lobby's Player, read in Open; it is null until Open has run.
        /// </summary>
        private Player player;

        /// <summary>
        /// Gives the lobby's player the level and coins asked for, then opens the machine. At level
        /// 5 none of these spins levels up.
        /// </summary>
        private void Open(string machine, int level = 5, long balance = 50000, long premiumBalance = 0, int seed = 1)
        {
            Launch.Wait(2);
            Lobby lobby = Object.FindObjectOfType<Lobby>();
            // Read through reflection because the lobby keeps its player in a private field.
            player = (Player)typeof(Lobby).GetField("player", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(lobby);
            // Level and balance are added as differences, so the player ends exactly at the
            // requested values. Premium coins are added to whatever the player already has.
            player.addLevel(level - player.getLevel());
            player.addBalance(balance - player.getBalance());
            player.addPremiumBalance(premiumBalance);
            Launch.Tap(machine);
            Launch.Wait(2);
            // Seeded after the two-second wait, so the spins' draws start from the seed.
            Random.InitState(seed);
        }

        private static Color LabelColor(string name)
        {
            return GameObject.Find(name).GetComponent<tk2dTextMesh>().color;
        }

        private static string AutoSpinTick()
        {
            return GameObject.Find("AutoSpinButton").GetComponent<tk2dSprite>().CurrentSprite.name;
        }

        [Fact]
        public void BetAndLinesButtonsChangeTheLabelsAndTheNextSpinsStake()
        {
            Open("Wolves");
            // A fresh machine starts at bet 1 on 9 lines, for a total of 9.
            Assert.Equal(new[] { "1", "9", "9" }, new[] { Text("BetLabel"), Text("TotalBetLabel"), Text("LineLabel") });

            // Two steps up take the bet from 1 through 5 to 10, making a total of 10 × 9 = 90.
            Launch.Tap("BetUpButton");
            Launch.Tap("BetUpButton");
            Assert.Equal(new[] { "10", "90" }, new[] { Text("BetLabel"), Text("TotalBetLabel") });
            // Down to 5, and lines down to 8, giving a total of 40.
            Launch.Tap("BetDownButton");
            Launch.Tap("LinesDownButton");
            Assert.Equal(new[] { "5", "40", "8" }, new[] { Text("BetLabel"), Text("TotalBetLabel"), Text("LineLabel") });
            // The lines button cycles 8, 9, then back to 1.
            Launch.Tap("LinesButton");
            Launch.Tap("LinesButton");
            Assert.Equal(new[] { "1", "5" }, new[] { Text("LineLabel"), Text("TotalBetLabel") });
            // Lines up from 1 to 2, so the spin below stakes 5 × 2.
            Launch.Tap("LinesUpButton");

            Launch.Tap("SpinButton");
            Launch.Wait(5);
            // Seed 1 draws no win: the spin cost bet 5 on 2 lines.
            Assert.Equal("0", Text("WinLabel"));
            Assert.Equal(50000 - 5 * 2, player.getBalance());
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void MaxBetSetsTheLevelsHighestBetAndSpins()
        {
            Open("Wolves");
            // Max bet picks the level's highest bet, 50 × 9 lines = 450, and starts a spin
            // straight away.
            Launch.Tap("MaxBetButton");
            Assert.Equal(new[] { "50", "450" }, new[] { Text("BetLabel"), Text("TotalBetLabel") });
            Assert.True(Object.FindObjectOfType<MachineView>().IsSpinAnimationInProgress());
            Launch.Wait(5);
            // Whatever the win, the balance minus the win must equal the starting balance minus
            // the 450 stake.
            Assert.Equal(50000 - 450, player.getBalance() - long.Parse(Text("WinLabel")));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheBetLabelsTurnGreyWhileTheBalanceCannotCoverTheStake()
        {
            // With 100 coins, a bet of 10 costs 90 and stays white; the next step, 20, costs 180
            // and turns grey.
            Open("Wolves", balance: 100);
            Launch.Tap("BetUpButton");
            Launch.Tap("BetUpButton");
            Assert.Equal(Color.white, LabelColor("TotalBetLabel"));

            Launch.Tap("BetUpButton");
            Assert.Equal("180", Text("TotalBetLabel"));
            Assert.Equal(Color.grey, LabelColor("BetLabel"));
            Assert.Equal(Color.grey, LabelColor("TotalBetLabel"));

            Launch.Tap("BetDownButton");
            Assert.Equal(Color.white, LabelColor("BetLabel"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void APremiumMachinesBetsFollowThePremiumBalance()
        {
            Open("Emperors", premiumBalance: 12);
            Launch.Tap("OkButton");
            for (int i = 0; i < 5; i++)
            {
                Launch.Tap("PremiumBetUpButton");
            }
            // The premium bets are 1, 3, 5, 10, 15, ...: up to 10 with 12 premium coins.
            Assert.Equal("10", Text("PremiumTotalBetLabel"));

            Launch.Tap("SpinButton");
            Launch.Tap("OkButton");
            Launch.Wait(5);
            // 12 premium coins minus the stake of 10 leaves 2, plus any win; normal coins stay at
            // 50,000.
            Assert.Equal(2 + long.Parse(Text("WinLabel")), player.getPremiumBalance());
            Assert.Equal(50000, player.getBalance());

            // The test expects max bet here to show 1, the bet that the remaining premium coins
            // cover.
            Launch.Tap("MaxBetButton");
            Assert.Equal("1", Text("PremiumTotalBetLabel"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void APremiumMachinesLevelUpPaysItsRewardAndGivesTheSpinButtonBack()
        {
            // Emperors' own menu: the third premium spin at bet 1 reaches level 2, worth 350 coins.
            Open("Emperors", level: 1, premiumBalance: 12);
            Launch.Tap("OkButton");
            for (int i = 0; i < 3; i++)
            {
                Launch.Tap("SpinButton");
                Launch.Tap("OkButton");
                Launch.Wait(5);
            }
            // The balance is taken before closing the level-up screen, so the 350 reward is
            // measured from the close.
            long balance = player.getBalance();
            Assert.True(Launch.Tap("LevelUpCloseButton"));
            Launch.Wait(2);
            Assert.Equal("2", Text("LevelLabel"));
            Assert.Equal(balance + 350, player.getBalance());
            // After the level-up the spin button must be enabled again.
            Assert.True(GameObject.Find("SpinButton").GetComponent<tk2dUIItem>().enabled);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void AutoSpinKeepsSpinningUntilATapStopsIt()
        {
            Open("Wolves");
            // Baseline count, so only spins made by auto spin are measured.
            long spins = player.getEventCounter();
            Launch.Tap("AutoSpinButton");
            Launch.Wait(20);
            // At least three spins in 20 seconds, with the tick sprite showing ON.
            Assert.True(player.getEventCounter() - spins >= 3);
            Assert.Equal("WhiteTick_Button_ON", AutoSpinTick());

            // Spin stops auto spin. After the running spin ends, ten more seconds must add no
            // spin.
            Launch.Tap("SpinButton");
            Launch.Wait(6);
            Assert.Equal("WhiteTick_Button", AutoSpinTick());
            spins = player.getEventCounter();
            Launch.Wait(10);
            Assert.Equal(spins, player.getEventCounter());
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void AutoSpinStopsByItselfWhenTheStakeCannotBePaid()
        {
            // With 30 coins and a stake of 9, only a few spins can be paid.
            Open("Wolves", balance: 30);
            Launch.Tap("AutoSpinButton");
            Launch.Wait(60);
            // Auto spin must end with less than the 9-coin stake left, and add no spin after that.
            Assert.True(player.getBalance() < 9);
            long spins = player.getEventCounter();
            Launch.Wait(10);
            Assert.Equal(spins, player.getEventCounter());
            // Then the coin store opens, whose view ships with the store's own job.
            Assert.All(EngineHost.Exceptions, e => Assert.Contains("CoinStoreScreen.Create", e.StackTrace));
        }
    }
}
