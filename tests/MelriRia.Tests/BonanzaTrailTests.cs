/*
 * Checks the SlotBonanza entry as a player meets it. After a second it shows the BonanzaTrail
 * stage with a 50,000 balance, level 1 and an enabled Wolves machine button, and tapping that
 * button opens the Wolves stage.
 */
using Example;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
    public class BonanzaTrailTests : GameTest
    {
        public BonanzaTrailTests() : base("SlotBonanza")
        {
        }

        [Fact]
        public void SlotBonanzaOpensTheTrailWithTheBalanceLevelAndItsMachine()
        {
            Launch.Wait(1f);

            Assert.Empty(EngineHost.Exceptions);
            Assert.Equal("BonanzaTrail", AppEnvironment.instance.getStageName());
            Assert.Equal("50,000", Text("BalanceText"));
            Assert.Equal("1", Text("LevelLabel"));
            // GameObject.Find returns only active objects, so the button must have an active
            // Enabled child and no active Disabled child.
            Assert.NotNull(GameObject.Find("WolvesButton/Enabled"));
            Assert.Null(GameObject.Find("WolvesButton/Disabled"));
        }

        [Fact]
        public void ATapOnTheTrailsMachineOpensItsStage()
        {
            Launch.Wait(1f);
            Assert.True(Launch.Tap("WolvesButton"));
            Launch.Wait(1f);

            Assert.Equal("Wolves", AppEnvironment.instance.getStageName());
        }
    }
}
