using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.TaskNs;
using GameServer;
using Xunit;

namespace ProjectX.Tests.Hangar
{
    /// <summary>
    /// The hangar's requests through the screens' own net tasks against the stand-in server: a
    /// new character logged in and docked, as the login screens leave it.
    /// </summary>
    [Collection("GameManager")]
    public class HangarTests : IDisposable
    {
        private static readonly FieldInfo GameManagerInstance = typeof(GameManager).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static);

        private readonly GameServerHost m_server;
        private readonly GameManager m_previousGameManager;
        private readonly ProjectXGameManager m_gameManager;
        private readonly ProjectXPlayerContext m_ctx;

        public HangarTests()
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
            m_ctx = m_gameManager.PlayerContext as ProjectXPlayerContext;
            LogInNewCharacter();
        }

        public void Dispose()
        {
            TaskManager.Instance.StopAllTasks();
            m_ctx.CloseGameServerConnection();
            m_server.Stop();
            GameManagerInstance.SetValue(null, m_previousGameManager);
        }

        [Fact]
        public void TheStarterShipIsTheCurrentShipAndItsAmmoReloadIsAnswered()
        {
            // The space section names the starter ship as the one the character flies, so the
            // station's prepare finds it (SpaceStationUITask.AutoReLoadAmmo).
            var ship = m_ctx.GetLBCharacter().GetCurrShip() as LBStaticPlayerShipClient;
            Assert.NotNull(ship);
            Assert.Equal(0, ship.GetHangarIndex());
            var reload = new AutoReloadAmmoReqNetTask(ship.GetHangarIndex(), false);
            Run(reload);
            Assert.Equal(0, reload.AckResult);
            // One count a high slot; nothing is fitted, so nothing is loaded.
            Assert.Equal(new[] { 0, 0, 0 }, reload.m_ammoAddList);

            // A hangar that holds no ship is refused with the client's code.
            var refused = new AutoReloadAmmoReqNetTask(5, false);
            Run(refused);
            Assert.Equal(ErrorCode.ErrCodeAutoReloadAmmoNotValidData, refused.AckResult);
        }

        [Fact]
        public void TheShipFormulasReadTheShipRowAndTheCharacterGainsByTheirIds()
        {
            // ShipShield_Final reads its base (the row's ShieldMax) and the character's defence
            // gain by number; the enum's names must stand on those numbers.
            var ship = m_ctx.GetLBCharacter().GetCurrShip() as LBStaticPlayerShipClient;
            var calc = ship.GetLBPropertiesCalc();
            var row = ship.GetShipConfInfo();
            var defenceGain = calc.CalcPropertiesById(PropertiesId.PropertiesId_CharactorDefenceGain_Final);
            Assert.True(defenceGain > 0);
            Assert.Equal(row.ShieldMax * (1 + defenceGain), calc.CalcPropertiesById(PropertiesId.PropertiesId_ShipShield_Final), 3);
            Assert.Equal(row.CruiseSpeedMax * (1 + calc.CalcPropertiesById(PropertiesId.PropertiesId_CharactorDriveGain_Final)),
                calc.CalcPropertiesById(PropertiesId.PropertiesId_ShipMaxSpeedNoBooster_Final), 3);
            Assert.Equal(row.StoreSize, calc.CalcPropertiesById(PropertiesId.PropertiesId_ShipItemStoreSize_Final));
        }

        // Auth and session login, a new character, its data sections and the world enter.
        private void LogInNewCharacter()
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
            var create = new CreateCharactorReqNetTask("Ada Dock", GrandFaction.GrandFaction_ECD, ProfessionType.ProfessionType_Engineer, 1, GenderType.GenderType_Female);
            Run(create);
            Assert.Equal(0, create.CreateCharactorResult);
            m_ctx.InitDataSections();
            Run(new PlayerInfoInitReqNetTask(false));
            var enter = new WorldEnterReqNetTask(false);
            Run(enter);
            Assert.Equal(0, enter.m_result);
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
