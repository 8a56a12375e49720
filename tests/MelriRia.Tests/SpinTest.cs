using System.Reflection;
using Example;
using UnityEngine;

namespace MelriRia.Tests
{
    /// <summary>
    /// Opens a shipped machine's stage from the app's start, as the lobby opens it, and spins
    /// through the spin service and player that Machine.Start wired for it.
    /// </summary>
    public abstract class SpinTest : GameTest
    {
        protected ISpinService spinService;
        protected Player player;
        protected MachineSettings settings;

        protected SpinTest(string app = Launch.DEFAULT_APP) : base(app)
        {
        }

        /// <summary>
        /// Opens the machine, then seeds Random so that the spins that follow draw the same grids.
        /// </summary>
        protected void OpenMachine(string machineTag, int seed = EngineHost.DefaultSeed)
        {
            Launch.Wait(0.5f);
            AppEnvironment.instance.ReplaceStage(machineTag, StageOpenTriggerType.OpenedFromAnotherStage);
            Launch.Wait(0.5f);
            Machine machine = Object.FindObjectOfType<Machine>();
            spinService = (ISpinService)Field(machine, "spinService");
            player = (Player)Field(machine, "player");
            settings = (MachineSettings)Field(machine, "machineSettings");
            Random.InitState(seed);
        }

        private static object Field(Machine machine, string name)
        {
            return typeof(Machine).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(machine);
        }
    }
}
