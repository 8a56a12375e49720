using System;
using Example;
using GameServer;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MelriRia.Tests
{
    /// <summary>
    /// Starts the game as the host does, for a new player: engine, server stand-in, launch scene.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string dataFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "melriria-test-" + Guid.NewGuid().ToString("N"));
        protected GameServerStandIn server;
        private readonly string app;

        protected GameTest(string app = Launch.DEFAULT_APP)
        {
            this.app = app;
            server = Launch.Start(dataFolder, app);
        }

        public void Dispose()
        {
            EngineHost.Shutdown();
            server.Dispose();
        }

        /// <summary>
        /// Quits the game and starts it again on the same device.
        /// </summary>
        protected void Relaunch()
        {
            Dispose();
            server = Launch.Start(dataFolder, app);
        }

        protected static string Text(string name)
        {
            GameObject go = GameObject.Find(name);
            return ((ITextComponent)go.GetComponent(typeof(ITextComponent))).text;
        }
    }
}
