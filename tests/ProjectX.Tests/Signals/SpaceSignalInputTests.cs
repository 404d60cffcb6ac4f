using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using Object = UnityEngine.Object;
using Xunit;

namespace ProjectX.Tests.Signals
{
    /// <summary>
    /// README's space signal run: UnityHost with --input UnityHost/signals.space.input,
    /// frame by frame: the GM's gravity scanner fitted and used in space finds the solar system's
    /// gravity signals (a second use within its CD refused), the star map's celestial tab lists
    /// them by name after a new login, a signal's Jump strikes from the station into the
    /// signal's scene, and there the other signal's Jump navigates in space into its scene.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class SpaceSignalInputTests
    {
        [Fact]
        public void TheScannerFindsTheGravitySignalsWhoseJumpStrikesFromTheStationAndInSpaceIntoTheSignalsScene()
        {
            using (var run = new StationInputRun("signals.space.input"))
            {
                var tips = run.CollectTexts("TipWindowTextItem(Clone)");
                var listed = new Dictionary<ulong, string>();
                run.OnFrame += () =>
                {
                    foreach (var item in Object.FindObjectsOfType<SpaceSignalMenuItemUIController>())
                    {
                        if (item.gameObject.activeInHierarchy && item.GetSignal() != null)
                        {
                            listed[item.GetSignal().m_instanceId] = item.GetMenuItemName();
                        }
                    }
                };
                // The whole input (about 2 minutes here).
                string pending;
                Assert.True(run.RunThroughJob(99, out pending), pending);
                lock (run.ServerLog)
                {
                    // One use reached the server: the scanner's launch and its scan.
                    Assert.Single(run.ServerLog.FindAll(line => line.Contains("FightOperationCmdReq EquipUse")));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("FightOperationCmdReq EquipUse ShipEquipSlotType_Middle slot group 0 -> 0"));
                    Assert.Contains(run.ServerLog, line => line.Contains("equipment 29101 scans solar system 1001: SignalType_SpaceSignalGravity signals 3:29101, 4:29102 until"));
                    // The login after the scan brought its signals back with the character's data.
                    Assert.Contains(run.ServerLog, line => line.EndsWith("DSSpaceSignalInfoNtf solar system 1001: SignalType_SpaceSignalGravity 3:29101 4:29102"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("SpaceStationLeaveForSpaceSignalReq ship 1 signal 4 in solar system 1001 -> 0"));
                    // The jump there ended in signal 4's scene before the other signal's Jump.
                    Assert.Contains(run.ServerLog, line => line.Contains("at space signal 4: enters scene") && line.EndsWith("(scene 29102)"));
                    // From signal 4's scene the other signal's Jump in space: the jump there and its scene.
                    Assert.Contains(run.ServerLog, line => line.EndsWith("ShipNavigationCmdReq SpaceSignal solar system 1001 id 0 -> 0"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("to space signal 3 -> taken"));
                    // Enter Station from close by flew the ship in (MoveToEnterStation) and voiced it.
                    Assert.Contains(run.ServerLog, line => line.Contains("ShipMoveCmdReq MoveToEnterStation target 1 -> taken"));
                }
                lock (run.Logs)
                {
                    Assert.DoesNotContain(run.Exceptions, e => e.Contains("PlaySpeech"));
                }
                // The second use, within the scanner's CD, was refused by the client with its tip.
                var loader = (ClientConfigDataLoader)GameManager.Instance.ConfigDataLoader;
                Assert.Contains(GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(
                    loader.GetConfigDataErrorCodeTip(ErrorCode.ErrCodeWeaponEquipLaunchOnGroupCD).ValueStrKey), tips);
                // The celestial tab listed both signals, each named by its row's scene (ST 29102,
                // 29103); the second one's scene holds the ship.
                Assert.Equal(new Dictionary<ulong, string> { { 3, "坍缩引力井" }, { 4, "漂流的引力子残骸" } }, listed);
                var playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
                var signals = playerCtx.GetLBSpaceSignal().GetSpaceSignalListBySolarSystemId(1001);
                Assert.Equal(new[] { 29101, 29102 }, signals.ConvertAll(signal => signal.m_configId));
                Assert.True(playerCtx.GetLBSpaceScene().IsInScene());
                Assert.Equal(SceneType.SceneType_SpaceSignal, playerCtx.GetLBSpaceScene().GetSpaceSceneConfInfo().SceneType);
                Assert.Equal(29101, playerCtx.GetLBSpaceScene().GetSpaceSceneConfInfo().ID);
            }
        }
    }
}
