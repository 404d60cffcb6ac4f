using System;
using Dest.Math;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using ProjectX.Tests.Guild;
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
        private readonly GuildServerWorld m_world = new GuildServerWorld("pilot", "Ada Lovelace");

        private ProjectXPlayerContext m_ctx => m_world.Ctx;

        public void Dispose() => m_world.Dispose();

        [Fact]
        public void TheHangarShipLeavesTheStationIntoTheSolarSystemBesideTheStation()
        {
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
            m_world.Tick(() => m_ctx.SelfShip != null);
            // The client's solar system and its own ship in it, put out of the station by the
            // server's simulation (the station's leave area, a few km from its centre).
            Assert.Equal(m_ctx.CurrSolarSystemId, m_ctx.CurrClientSolarSystem.ConfInfo.Id);
            var distance = Vector3D.Distance(m_ctx.SelfShip.GetLocation(), new Vector3D(station.LocationX, station.LocationY, station.LocationZ));
            Assert.InRange(distance, 1000, 10000);
        }

        [Fact]
        public void TheSolarSystemsWormholeGateSceneReachesTheClientOnTheUndock()
        {
            Assert.Equal(0, Leave(1).m_leaveStationForCelestialAckResult);
            var solarSystemInfo = m_ctx.GetLBSolarSystemInfo();
            m_world.Tick(() => solarSystemInfo.GetGlobalSceneListInOrder().Count > 0);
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
            // The starfield map's wormhole brush asks for both starfields' gates.
            m_world.Run(new StarFieldWormholeGateInfoMultiReqNetTask(new System.Collections.Generic.HashSet<int> { 1, 25001 }, true, true, false));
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

        [Fact]
        public void AClientThatQuitInSpaceEntersTheWorldDockedAndUndocksAgain()
        {
            Assert.Equal(0, Leave(1).m_leaveStationForCelestialAckResult);
            m_world.Tick(() => m_ctx.SelfShip != null);
            // The client quits with its ship in space; started again, it logs in to the same server.
            m_ctx.CloseGameServerConnection();
            int? authResult = null;
            m_ctx.EventOnLoginByAuthTokenAck += (result, needRedirect, sessionToken) => authResult = result;
            Assert.True(m_ctx.StartGameAuthLogin("127.0.0.1", m_world.Server.TcpPort, PlayerContextBase.CreateFakeAuthToken("pilot", "pw"), "en", 0, 0));
            m_world.Tick(() => authResult != null);
            m_world.Run(new PlayerInfoInitReqNetTask(false));
            m_world.Run(new WorldEnterReqNetTask(false));
            // The world enter docks it at its station, on both sides, and the ship leaves again.
            Assert.False(m_ctx.GetLBCharacter().IsInSpace());
            Assert.False(m_world.Server.Store.FindCharacter(m_ctx.m_gameUserId).IsInSpace);
            Assert.Equal(0, Leave(1).m_leaveStationForCelestialAckResult);
        }

        private HangarShipLeaveStationForCelestialNetTask Leave(ulong shipInstanceId)
        {
            return m_world.Run(new HangarShipLeaveStationForCelestialNetTask(shipInstanceId, (int)NavigationNodeType.SolarSystem, 0, m_ctx.CurrSolarSystemId, 0, 0));
        }
    }
}
