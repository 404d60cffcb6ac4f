using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using Dest.Math;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.TaskNs;
using GameServer;
using Xunit;

namespace ProjectX.Tests.Flight
{
    /// <summary>
    /// Leaving the station as the strike screen does it (CommonStrikeUtil.LeaveStationForCelestial's
    /// net task), against the in-process server: a new character is logged in and docked, then
    /// its hangar ship leaves the station into the solar system.
    /// </summary>
    [Collection("GameManager")]
    public class UndockTests : IDisposable
    {
        private static readonly FieldInfo GameManagerInstance = typeof(GameManager).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static);

        private readonly GameServerHost m_server;
        private readonly GameManager m_previousGameManager;
        private readonly ProjectXGameManager m_gameManager;
        private readonly ProjectXPlayerContext m_ctx;

        public UndockTests()
        {
            m_server = new GameServerHost(new ServerSettings { TcpPort = 0, HttpPort = 0 }, null);
            m_server.Start();
            m_previousGameManager = GameManager.Instance;
            GameManagerInstance.SetValue(null, null);
            m_gameManager = GameManager.CreateAndInitGameManager<ProjectXGameManager>();
            var indexing = ResourceManager.Instance.StartAssetBundleManifestLoading(ok => Assert.True(ok));
            while (indexing.MoveNext())
            {
            }
            bool? loaded = null;
            Assert.True(m_gameManager.StartLoadConfigData(ret => loaded = ret, null));
            for (var i = 0; loaded == null && i < 100000; i++)
            {
                ResourceManager.Instance.Tick();
            }
            Assert.True(loaded);
            m_ctx = (ProjectXPlayerContext)m_gameManager.PlayerContext;
        }

        public void Dispose()
        {
            TaskManager.Instance.StopAllTasks();
            m_ctx.CloseGameServerConnection();
            m_server.Stop();
            GameManagerInstance.SetValue(null, m_previousGameManager);
        }

        [Fact]
        public void TheHangarShipLeavesTheStationIntoTheSolarSystemBesideTheStation()
        {
            EnterStation();
            var stationId = m_ctx.GetLBCharacter().GetSpaceStationId();
            var station = m_ctx.CurrSolarSystemInfo.SpaceStations.Find(s => s.Id == stationId);

            // A ship the hangars do not hold is refused by the server, and the character stays docked.
            var refused = Leave(99);
            Assert.Equal(ErrorCode.ErrCodeHangarShipInsIdWrong, refused.m_leaveStationForCelestialAckResult);
            Assert.False(m_ctx.GetLBCharacter().IsInSpace());

            var leave = Leave(1);
            Assert.Equal(0, leave.m_leaveStationForCelestialAckResult);
            Assert.True(m_ctx.GetLBCharacter().IsInSpace());
            Assert.Equal(1ul, m_ctx.GetLBCharacter().GetCurrShipInstanceId());
            Tick(() => m_ctx.SelfShip != null);
            // The client's solar system and its own ship in it, put out of the station by the
            // server's simulation (the station's leave area, a few km from its centre).
            Assert.Equal(m_ctx.CurrSolarSystemId, m_ctx.CurrClientSolarSystem.ConfInfo.Id);
            var distance = Vector3D.Distance(m_ctx.SelfShip.GetLocation(), new Vector3D(station.LocationX, station.LocationY, station.LocationZ));
            Assert.InRange(distance, 1000, 10000);
        }

        [Fact]
        public void TheSolarSystemsWormholeGateSceneReachesTheClientOnTheUndock()
        {
            EnterStation();
            Assert.Equal(0, Leave(1).m_leaveStationForCelestialAckResult);
            var solarSystemInfo = m_ctx.GetLBSolarSystemInfo();
            Tick(() => solarSystemInfo.GetGlobalSceneListInOrder().Count > 0);
            // Alpha's wormhole gate (the galaxy's WormholeGates) as a global scene of type
            // WormholeGate, with the star group whose entries hold the gate's destination; the
            // client keeps wormhole scenes always visible.
            var scene = Assert.Single(solarSystemInfo.GetGlobalSceneListInOrder());
            Assert.Equal(SceneType.SceneType_WormholeGate, ConfigDataHelper.ConfigDataLoader.GetConfigDataSceneInfo(scene.m_sceneId).SceneType);
            var gate = ConfigDataHelper.GDBDataLoader.GetWormholeGateBetweenSolarSystem(m_ctx.CurrSolarSystemId, Assert.Single(scene.m_wormholeGateInfo.Value.m_destSolarSystemIdList));
            Assert.NotNull(gate);
            Assert.Contains(gate.DestSolarSystemId, ConfigDataHelper.ConfigDataLoader.GetConfigDataWormholeStarGroupInfo(scene.m_wormholeGateInfo.Value.m_wormholeStarGroupId).EntrySolarSystemIdListForFrigate);
            Assert.Equal(scene.m_sceneInstanceId, Assert.Single(solarSystemInfo.GetAlwaysVisibleGlobalSceneListInOrder()).m_sceneInstanceId);
        }

        [Fact]
        public void TheStarMapsWormholeRequestGivesEachSystemsGateItsStarGroup()
        {
            EnterStation();
            // The starfield map's wormhole brush asks for both starfields' gates.
            Run(new StarFieldWormholeGateInfoMultiReqNetTask(new System.Collections.Generic.HashSet<int> { 1, 25001 }, true, true, false));
            var wormholes = m_ctx.GetLBWormhole();
            ConfigDataWormholeStarGroupInfo group;
            Assert.True(wormholes.TryGetWormholeStargroupInfo(1, 1001, out group));
            Assert.Equal(21001, group.ID);
            Assert.True(wormholes.TryGetWormholeStargroupInfo(1, 1002, out group));
            Assert.Equal(21002, group.ID);
            // Far Reach's systems have no wormhole gate.
            Assert.NotEqual(0u, wormholes.GetWormholeInfoDataVersion(25001));
            Assert.False(wormholes.TryGetWormholeStargroupInfo(25001, 25001, out group));
        }

        private HangarShipLeaveStationForCelestialNetTask Leave(ulong shipInstanceId)
        {
            var task = new HangarShipLeaveStationForCelestialNetTask(shipInstanceId, (int)NavigationNodeType.SolarSystem, 0, m_ctx.CurrSolarSystemId, 0, 0);
            Run(task);
            return task;
        }

        // The login, character creation and world enter of the login screens' net tasks.
        private void EnterStation()
        {
            int? authResult = null;
            m_ctx.EventOnLoginByAuthTokenAck += (result, needRedirect, sessionToken) => authResult = result;
            Assert.True(m_ctx.StartGameAuthLogin("127.0.0.1", m_server.TcpPort, PlayerContextBase.CreateFakeAuthToken("pilot", "pw"), "en", 0, 0));
            Tick(() => authResult != null);
            int? sessionResult = null;
            m_ctx.EventOnLoginBySessionTokenAck += result => sessionResult = result;
            Assert.True(m_ctx.StartGameSessionLogin());
            Tick(() => sessionResult != null);
            Run(new PlayerInfoInitReqNetTask(true));
            Run(new CreateCharactorReqNetTask("Ada Lovelace", GrandFaction.GrandFaction_ECD, ProfessionType.ProfessionType_Engineer, 1, GenderType.GenderType_Female));
            m_ctx.InitDataSections();
            Run(new PlayerInfoInitReqNetTask(false));
            var enter = new WorldEnterReqNetTask(false);
            Run(enter);
            Assert.Equal(WorldEnterReqNetTask.WorldEnterReqResultState.SpaceStationEnter, enter.ResultState);
        }

        private void Run(NetWorkTransactionTask task)
        {
            var stopped = false;
            task.EventOnStop += t => stopped = true;
            Assert.True(task.Start());
            Tick(() => stopped);
            Assert.False(task.IsNetworkError);
        }

        private void Tick(Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(clock.ElapsedMilliseconds < 10000, "the server did not answer");
                UnityEngine.EngineLoop.RunFrame();
                m_gameManager.Tick();
                Thread.Sleep(5);
            }
        }
    }
}
