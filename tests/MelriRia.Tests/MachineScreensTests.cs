using System.Reflection;
using Example;
using TMPro;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
    /// <summary>
    /// The machine's screens, on machines opened from the Turbo Slots lobby and worked through their
    /// own buttons: level up, big win and the pay table.
    /// </summary>
    public class MachineScreensTests : GameTest
    {
        private void OpenMachine(string machine, int seed)
        {
            Launch.Wait(2);
            Launch.Tap(machine);
            Launch.Wait(2);
            Random.InitState(seed);
        }

        private static long Balance()
        {
            Machine machine = Object.FindObjectOfType<Machine>();
            return ((Player)typeof(Machine).GetField("player", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(machine)).getBalance();
        }

        [Fact]
        public void ASpinThatLevelsUpShowsTheLevelUpScreenAndClosingItRaisesTheLevelAddsTheBonusAndUnlocksTheNextBet()
        {
            // Sevens scores bet 1 x 5 lines x 25 = 125 a spin; level 1 needs 200, so the second spin
            // levels up, worth 300 + 50 x 1 = 350 coins.
            OpenMachine("Sevens", 1);
            Launch.Tap("SpinButton");
            Launch.Wait(4);
            Assert.Null(GameObject.Find("LevelUpCloseButton"));
            Launch.Tap("SpinButton");
            Launch.Wait(5);
            Assert.Equal("2", Text("NewLevelLabel"));
            Assert.Equal("350", Text("LevelBonusLabel"));
            Assert.Equal("1", Text("LevelLabel"));
            Assert.False(GameObject.Find("BetUpButton").GetComponent<tk2dUIItem>().enabled);
            long balance = Balance();

            Launch.Tap("LevelUpCloseButton");
            Launch.Wait(2);
            Assert.Null(GameObject.Find("LevelUpCloseButton"));
            Assert.Equal("2", Text("LevelLabel"));
            Assert.Equal("0%", Text("ScoreLabel"));
            Assert.Equal(balance + 350, Balance());
            // Level 2 unlocks bet 5: the bet-up button shows its sparkle and raises the bet.
            Assert.NotNull(GameObject.Find("BetAvailableGUI(Clone)"));
            Launch.Tap("BetUpButton");
            Assert.Equal("5", Text("BetLabel"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ABigWinShowsItsScreenWithTheAmountAndClosingItEndsTheSpin()
        {
            // Seed 32 draws a grid whose lines pay 80 on Wolves at bet 1 x 9 lines: over 8 times the
            // stake, a big win (not mega).
            OpenMachine("Wolves", 32);
            Launch.Tap("SpinButton");
            Launch.Wait(4);
            WinBigScreen screen = Object.FindObjectOfType<WinBigScreen>();
            Assert.Equal("80", Text("BigWinAmount"));
            Assert.True(screen.bigWinTitle.activeSelf);
            Assert.False(screen.megaWinTitle.activeSelf);

            Launch.Tap("BigWinCloseButton");
            Launch.Wait(2);
            Assert.Null(Object.FindObjectOfType<WinBigScreen>());
            Assert.True(GameObject.Find("SpinButton").GetComponent<tk2dUIItem>().enabled);
            Assert.Equal("50,071", Text("BalanceLabel"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ThePayTableButtonShowsTheInfoScreenWithEachSymbolsPayValuesOrAPlainOneForFewerSymbols()
        {
            // Wolves pays on four symbols: its screen has no values to fill.
            OpenMachine("Wolves", 1);
            Launch.Tap("PayTableButton");
            Launch.Wait(1);
            Assert.Null(Object.FindObjectOfType<BonanzaSlotsInfoScreen>());
            Assert.True(Launch.Tap("InfoCloseButton"));
            Assert.Empty(EngineHost.Exceptions);
            Launch.Tap("LobbyButton");

            OpenMachine("58-macenglishkentuckyada_mv", 1);
            Launch.Tap("PayTableButton");
            Launch.Wait(1);
            BonanzaSlotsInfoScreen info = Object.FindObjectOfType<BonanzaSlotsInfoScreen>();
            // Five, four and three of a kind, from the machine's pay table.
            Assert.Equal("300\n/80\n/20", info.itemsArray[0].GetComponentInChildren<TextMeshPro>().text);
            Assert.Equal("15\n/4\n/1", info.itemsArray[7].GetComponentInChildren<TextMeshPro>().text);

            Launch.Tap("InfoCloseButton");
            Launch.Wait(1);
            Assert.Null(Object.FindObjectOfType<BonanzaSlotsInfoScreen>());

            // A symbol that pays on two counts only (four and five of a kind) has no description to
            // show: its item stays empty and the others are filled.
            ISpinService spinService = (ISpinService)typeof(Machine).GetField("spinService", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Object.FindObjectOfType<Machine>());
            spinService.getPayTable.tableData[OddsData.SYMBOLS.NORMAL_8][0] = new PayTableValue(PayTableValue.PayTableValueType.BET_MULTIPLIER, new[] { 0, 0, 0, 4, 15, 0 });
            Launch.Tap("PayTableButton");
            Launch.Wait(1);
            info = Object.FindObjectOfType<BonanzaSlotsInfoScreen>();
            Assert.Null(info.itemsArray[7].GetComponentInChildren<TextMeshPro>());
            Assert.Equal("300\n/80\n/20", info.itemsArray[0].GetComponentInChildren<TextMeshPro>().text);
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
