using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.LibClient;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Runtime.UI;
using GameServer;
using Xunit;

namespace ProjectX.Tests.Server
{
    /// <summary>
    /// The login as LoginUITask and CharacterUITask run it, through the game's own manager and
    /// player context (ProjectXGameManager makes the context and its network client), against the
    /// stand-in server: auth login, the player info init that asks for a character, the create
    /// requests (an empty and a taken name refused with the codes the client reads), the init
    /// that sends the data sections, and the world enter that puts the player in a station.
    /// </summary>
    [Collection("GameManager")]
    public class PlayerContextLoginTests : IDisposable
    {
        private static readonly FieldInfo GameManagerInstance = typeof(GameManager).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static);

        private readonly GameServerHost m_server;
        private readonly GameManager m_previousGameManager;
        private readonly ProjectXGameManager m_gameManager;
        private readonly ProjectXPlayerContext m_ctx;

        public PlayerContextLoginTests()
        {
            m_server = new GameServerHost(new ServerSettings { TcpPort = 0, HttpPort = 0 }, null);
            m_server.Start();
            // The game has one manager; the tests of this collection each make the one they need
            // and put the one before back.
            m_previousGameManager = GameManager.Instance;
            GameManagerInstance.SetValue(null, null);
            m_gameManager = GameManager.CreateAndInitGameManager<ProjectXGameManager>();
            Assert.NotNull(m_gameManager);
            LoadConfigData();
            m_ctx = m_gameManager.PlayerContext as ProjectXPlayerContext;
            Assert.NotNull(m_ctx);
        }

        public void Dispose()
        {
            // The screens a test started stop with its player context, not in a later test.
            TaskManager.Instance.StopAllTasks();
            m_ctx.CloseGameServerConnection();
            m_server.Stop();
            GameManagerInstance.SetValue(null, m_previousGameManager);
        }

        // The entry task's steps that the login needs: the asset index, then the tables and the
        // galaxy data (GameManager.StartLoadConfigData, ProjectXGameManager.OnLoadConfigDataEnd).
        private void LoadConfigData()
        {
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
        }

        [Fact]
        public void LoginAsksForACharacterAndRefusesAnEmptyOrTakenName()
        {
            int? authResult = null;
            m_ctx.EventOnLoginByAuthTokenAck += (result, needRedirect, sessionToken) => authResult = result;
            var initAcks = new List<PlayerInfoInitAck>();
            m_ctx.EventOnPlayerInfoInitAck += msg => initAcks.Add((PlayerInfoInitAck)msg);
            int? createResult = null;
            m_ctx.EventOnCreateCharactorAck += result => createResult = result;

            // Another player has taken a name already.
            CreateCharacterAs("other", "Grace Hopper");

            // LoginUITask: the auth login with the token of a client without a login service.
            Assert.True(m_ctx.StartGameAuthLogin("127.0.0.1", m_server.TcpPort, PlayerContextBase.CreateFakeAuthToken("pilot", "pw"), "en", 0, 0));
            Pump(() => authResult != null);
            Assert.Equal(0, authResult);

            // No character yet: the init ack asks for one (PlayerInfoInitReqNetTask stops there).
            Assert.True(m_ctx.SendPlayerInfoInitReq());
            Pump(() => initAcks.Count == 1);
            Assert.True(initAcks[0].NeedCreateCharactor);

            // CharacterUITask's create requests: an empty name is refused, a taken one refused with
            // the code the screen has its own message for (-152), a free one taken.
            Assert.Equal(ErrorCode.ErrCodePlayerNameInvalid, Create("", ref createResult));
            Assert.Equal(-152, Create("Grace Hopper", ref createResult));
            Assert.Equal((int)CreateCharactorReq.CreateCharactorResult.OKResult, Create("Ada Lovelace", ref createResult));
            // One character an account.
            Assert.NotEqual(0, Create("Ada Byron", ref createResult));
        }

        [Fact]
        public void TheScreensNetTasksTakeANewCharacterIntoTheStationAndChooseItAgainAfterAReconnect()
        {
            // GameEntryUITaskBase: the audio manager starts, and the game's UI tasks are registered
            // before the login screen (LaunchLogin).
            m_gameManager.StartAudioManager(null);
            Assert.NotNull(ClassLoader.Instance.CreateInstance(new TypeDNName(m_gameManager.GameClientSetting.LoginSetting.UITaskRegisterTypeDNName)));
            int? authResult = null;
            m_ctx.EventOnLoginByAuthTokenAck += (result, needRedirect, sessionToken) => authResult = result;
            Assert.True(m_ctx.StartGameAuthLogin("127.0.0.1", m_server.TcpPort, PlayerContextBase.CreateFakeAuthToken("navigator", "pw"), "en", 0, 0));
            Tick(() => authResult != null);
            Assert.Equal(0, authResult);
            // LoginUITaskBase: the session login follows the auth login.
            int? sessionResult = null;
            m_ctx.EventOnLoginBySessionTokenAck += result => sessionResult = result;
            Assert.True(m_ctx.StartGameSessionLogin());
            Tick(() => sessionResult != null);
            Assert.Equal(0, sessionResult);

            // LoginUITask: the init asks for a character.
            var init = new PlayerInfoInitReqNetTask(true);
            Run(init);
            Assert.Equal(PlayerInfoInitReqNetTask.InitReqResultState.CreateCharactor, init.InitReqState);

            // CharacterUITask.StartCreateCharacterReq (the refused names: the test above).
            var create = new CreateCharactorReqNetTask("Mary Somerville", GrandFaction.GrandFaction_ECD, ProfessionType.ProfessionType_Engineer, 1, GenderType.GenderType_Female);
            Run(create);
            Assert.Equal(0, create.CreateCharactorResult);

            // StartPlayerInfoInitAfterCreateCharacterReq, then StartWorldEnterReq.
            m_ctx.InitDataSections();
            init = new PlayerInfoInitReqNetTask(false);
            Run(init);
            Assert.Equal(PlayerInfoInitReqNetTask.InitReqResultState.InitEndNtf, init.InitReqState);
            Assert.True(m_ctx.IsInited());
            // The logic blocks read the data sections the server sent: level, the solar system the
            // new character is based at, the config's init ship (ConfigableConst 38) in the first
            // hangar, and no quest yet but the battle pass challenge week's, which the login gives.
            var character = m_ctx.GetLBCharacter();
            Assert.Equal(1, character.GetLevel());
            Assert.NotNull(m_ctx.CurrSolarSystemInfo);
            Assert.Equal(1, m_ctx.GetLBShipHangars().GetAvailableShipInHangarCount());
            Assert.NotNull(m_ctx.GetLBShipHangars().GetILBStaticPlayerShipByInstanceId(1));
            Assert.All(m_ctx.GetQuestDC().GetProcessingQuestList(), quest => Assert.Equal(QuestType.QuestType_BattlePass, ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestInfo(quest.m_questId).QuestType));
            var enter = new WorldEnterReqNetTask(false);
            Run(enter);
            Assert.Equal(0, enter.m_result);
            Assert.Equal(WorldEnterReqNetTask.WorldEnterReqResultState.SpaceStationEnter, enter.ResultState);
            // Docked: the station context holds a station of the character's solar system.
            Assert.True(m_ctx.GetLBStationContext().IsInSpaceStation());
            Assert.Contains(m_ctx.CurrSolarSystemInfo.SpaceStations, station => station.Id == character.GetSpaceStationId());
            // LoginUITask.OnEnterWorldAck starts the game's common tasks; then
            // CharacterUITask.StartSpaceStationUITask: after the fade out a new character skips the
            // first-visit guide group and sees its cutscene; then the station's reserve and the
            // task's prepare requests, answered by the server, end true, and UIManager starts the
            // task: its pipeline (the station screen's own) runs to the end.
            CommonUITaskHelper.StartCommonUITasksWhenEnterGame();
            bool? prepared = null;
            SpaceStationUITask.StartSpaceStationUITaskWithPrepare(res => prepared = res);
            Tick(() => prepared != null);
            Assert.True(prepared);
            var stationTask = UIManager.Instance.FindUITaskWithName(SpaceStationUITask.TaskName);
            Assert.IsType<SpaceStationUITask>(stationTask);
            Tick(() => !stationTask.IsAnyPipeLineRuning());
            Assert.Equal(Task.TaskState.Running, stationTask.State);
            // The first-visit guide group (1) is done: the next entry takes the second-visit check.
            Assert.True(m_ctx.GetLBUserGuide().IsStepGroupAlreadyCompleted(1));

            // The connection drops; the session login connects again and the character the
            // account has is chosen: its init ends with the data sections, and it enters the
            // world again (resuming) in its station.
            m_ctx.CloseGameServerConnection();
            Tick(() => m_server.Store.OnlineCount == 0);
            sessionResult = null;
            Assert.True(m_ctx.StartGameSessionLogin());
            Tick(() => sessionResult != null);
            Assert.Equal(0, sessionResult);
            // LoginUITask.StartPlayerInfoInitReq: the sections start again from the local cache.
            m_ctx.InitDataSections();
            init = new PlayerInfoInitReqNetTask(true);
            Run(init);
            Assert.Equal(PlayerInfoInitReqNetTask.InitReqResultState.InitEndNtf, init.InitReqState);
            Assert.Equal("Mary Somerville", m_ctx.m_playerName);
            // The server's user guide section: the first visit is not played again.
            Assert.True(m_ctx.GetLBUserGuide().IsStepGroupAlreadyCompleted(1));
            enter = new WorldEnterReqNetTask(true);
            Run(enter);
            Assert.Equal(WorldEnterReqNetTask.WorldEnterReqResultState.SpaceStationEnter, enter.ResultState);
            Assert.True(m_ctx.IsResumeEnterWorld);
        }

        [Fact]
        public void ACutsceneAskedForWhileAnotherPlaysPlaysAfterItAndBothEndCallbacksRun()
        {
            // The first station visit's cutscene, asked for again while it plays: the player
            // queues the second and plays it when the first ends.
            m_gameManager.StartAudioManager(null);
            Assert.NotNull(ClassLoader.Instance.CreateInstance(new TypeDNName(m_gameManager.GameClientSetting.LoginSetting.UITaskRegisterTypeDNName)));
            const string cutScene = "Assets/GameProject/RuntimeAssets/CutScenes_ABS/Other/Cutscene_U_Spacestation_002.prefab";
            var ended = new List<string>();
            var task = CutScenePlayerUITask.StartPlayCutSceneAnimation(cutScene, () => ended.Add("first"));
            Tick(() => !task.IsAnyPipeLineRuning());
            Assert.Same(task, CutScenePlayerUITask.StartPlayCutSceneAnimation(cutScene, () => ended.Add("second")));
            var clock = Stopwatch.StartNew();
            Tick(() => ended.Count == 2 || clock.ElapsedMilliseconds > 5000);
            Assert.Equal(new[] { "first", "second" }, ended);
            Assert.Equal(Task.TaskState.Stopped, task.State);
        }

        // Starts the task and runs the game's frames until it stops, as the screens wait for it.
        private void Run(NetWorkTransactionTask task)
        {
            var stopped = false;
            task.EventOnStop += t => stopped = true;
            Assert.True(task.Start());
            Tick(() => stopped);
            Assert.False(task.IsNetworkError);
        }

        // A frame of the game: the engine's player loop (behaviours, playing directors,
        // coroutines), then the game manager's tick.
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

        private int Create(string name, ref int? createResult)
        {
            createResult = null;
            Assert.True(m_ctx.SendCreateCharactorReq(name, (int)GrandFaction.GrandFaction_ECD, (int)ProfessionType.ProfessionType_Engineer, (int)GenderType.GenderType_Female, 1));
            var clock = Stopwatch.StartNew();
            while (createResult == null)
            {
                Assert.True(clock.ElapsedMilliseconds < 10000, "the server did not answer");
                m_ctx.Tick();
                Thread.Sleep(5);
            }
            return createResult.Value;
        }

        // A second player, on a connection of its own, creates a character.
        private void CreateCharacterAs(string user, string name)
        {
            var events = new ClientEvents();
            var client = new NetWorkClient(ClientFactory.CreateClient(events, null, false));
            try
            {
                Assert.True(client.LoginByAuthToken("127.0.0.1", m_server.TcpPort, PlayerContextBase.CreateFakeAuthToken(user, "pw"), "1.0.0", "device-2", "en", 0, 0, null));
                var clock = Stopwatch.StartNew();
                while (!events.Messages.Exists(msg => msg is int))
                {
                    Assert.True(clock.ElapsedMilliseconds < 10000, "the server did not answer");
                    client.Tick();
                    Thread.Sleep(5);
                }
                Assert.Equal(0, events.Messages.Find(msg => msg is int));
                Assert.True(client.SendMessage(new CreateCharactorReq { CharactorPlayerName = name, GrandFaction = (int)GrandFaction.GrandFaction_ECD, Profession = (int)ProfessionType.ProfessionType_Engineer, Gender = (int)GenderType.GenderType_Male, AvatarId = 1 }));
                clock.Restart();
                while (!events.Messages.Exists(msg => msg is CreateCharactorAck))
                {
                    Assert.True(clock.ElapsedMilliseconds < 10000, "the server did not answer");
                    client.Tick();
                    Thread.Sleep(5);
                }
                Assert.Equal(0, ((CreateCharactorAck)events.Messages.Find(msg => msg is CreateCharactorAck)).Result);
            }
            finally
            {
                client.Close();
            }
        }

        private class ClientEvents : IClientEventHandler
        {
            public readonly List<object> Messages = new List<object>();

            public void OnConnected() { }
            public void OnDisconnected() { }
            public void OnError(int err, string excepionInfo = null) { }
            public void OnLoginByAuthTokenAck(int result, bool needRedirect, string sessionToken) { Messages.Add(result); }
            public void OnLoginBySessionTokenAck(int result) { }
            public void OnMessage(object msg, int msgId) { Messages.Add(msg); }
        }

        private void Pump(Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(clock.ElapsedMilliseconds < 10000, "the server did not answer");
                m_ctx.Tick();
                Thread.Sleep(5);
            }
        }
    }
}
