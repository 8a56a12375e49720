using Example;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
	public class MachineStageTests : GameTest
	{
		[Fact]
		public void TheWolvesMachineOpensWithThePlayersBalanceAndItsLobbyButtonLeadsBackToTheLobby()
		{
			Launch.Wait(1f);
			AppEnvironment.instance.ReplaceStageAsync("Wolves", StageOpenTriggerType.OpenedFromAnotherStage, null);
			Launch.Wait(1f);

			Assert.Empty(EngineHost.Exceptions);
			Assert.Equal("Wolves", AppEnvironment.instance.getStageName());
			Assert.Equal("50,000", Text("BalanceLabel"));

			Assert.True(Launch.Tap("LobbyButton"));
			Launch.Wait(1f);

			Assert.Empty(EngineHost.Exceptions);
			Assert.Equal("50,000", Text("BalanceText"));
			Assert.Null(Object.FindObjectOfType<Machine>());
		}
	}
}
