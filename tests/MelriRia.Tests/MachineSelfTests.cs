using System.Linq;
using Example;
using UnityEngine;
using UnityTest;
using Xunit;

namespace MelriRia.Tests
{
    /// <summary>
    /// The machine self test as its test scene runs it: added to the launch scene with the test
    /// runner, it plays Panda Slots from the lobby, or the machine it is started in.
    /// </summary>
    public class MachineSelfTests : GameTest
    {
        public MachineSelfTests() : base("PandaSlots")
        {
        }

        [Fact]
        public void TheSelfTestOpensAMachineFromTheLobbyAndPassesAfterThreeSpins()
        {
            Launch.Wait(1);
            IntegrationTest.Results.Clear();
            // Seed 6 makes the AI player turn to the lobby's second page and pick Bamboo.
            Random.InitState(6);
            RunTheSelfTest();
        }

        [Fact]
        public void TheSelfTestStartedInATurboSlotsMachinePassesAfterThreeSpins()
        {
            Dispose();
            server = Launch.Start(dataFolder, "TurboSlots");
            Launch.Wait(1);
            Launch.Tap("Wolves");
            Launch.Wait(2);
            IntegrationTest.Results.Clear();
            RunTheSelfTest();
        }

        private static void RunTheSelfTest()
        {
            new GameObject("TestRunner").AddComponent<TestRunner>();
            new GameObject("MachineAutomaticTest").AddComponent<MachineAutomaticTest>();
            for (int i = 0; i < 120 && IntegrationTest.Results.Count == 0; i++)
            {
                Launch.Wait(0.5f);
            }

            Assert.Equal(("MachineAutomaticTest", true), IntegrationTest.Results.First());
            Assert.NotNull(Object.FindObjectOfType<Machine>());
        }
    }
}
