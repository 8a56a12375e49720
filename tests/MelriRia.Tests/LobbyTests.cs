using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
    /// <summary>
    /// The Turbo Slots lobby: its machine buttons, downloads, scrolling and locks.
    /// </summary>
    public class LobbyTests : GameTest
    {
        private const string WolvesButton = "LobbyGUI/ScrollArea/MachineButtons/Wolves";

        public LobbyTests()
        {
            Launch.Wait(0.5f);
        }

        [Fact]
        public void FailedDownloadShowsPopupAndLobbyStays()
        {
            server.SetFailure("bundles/Wolves", true);
            Launch.Tap("Wolves");
            Launch.Wait(1f);

            Assert.NotNull(GameObject.Find("DownloadFailedOkButton"));
            Assert.False(AssetBundleManager.instance.isAssetBundleLoaded("Wolves"));
            Launch.Tap("DownloadFailedOkButton");
            Assert.Null(GameObject.Find("DownloadFailedOkButton"));
            Assert.True(GameObject.Find(WolvesButton).GetComponent<tk2dUIItem>().enabled);
            Assert.Equal("50,000", Text("BalanceText"));
        }

        [Fact]
        public void ScrollPositionIsKeptWhenTheLobbyIsBuiltAgain()
        {
            Launch.Scroll("ScrollArea", 0.4f);
            AppEnvironment.instance.ReplaceStage(GameConfig.data.FIRST_STAGE, StageOpenTriggerType.OpenedFromAnotherStage);
            Launch.Wait(0.5f);

            Assert.Equal(0.4f, GameObject.Find("ScrollArea").GetComponent<tk2dUIScrollableArea>().Value);
        }
    }
}
