using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using EllaLio.ConfigData;
using EllaLio.LibClient;
using EllaLio.ProjectX.LibClient;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using GameServer;
using Xunit;

namespace ProjectX.Tests.Guild
{
    /// <summary>
    /// The stand-in server in-process and the game's manager and player context, logged in with a
    /// new character that has entered its station, as the login screens' net tasks do it; the
    /// guild screens' net tasks then run against it.
    /// </summary>
    sealed class GuildServerWorld : IDisposable
    {
        private static readonly FieldInfo GameManagerInstance = typeof(GameManager).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static);

        public readonly GameServerHost Server;
        public readonly ProjectXPlayerContext Ctx;
        private readonly GameManager m_previousGameManager;
        private readonly ProjectXGameManager m_gameManager;

        public GuildServerWorld(string user, string name)
        {
            Server = new GameServerHost(new ServerSettings { TcpPort = 0, HttpPort = 0 }, null);
            Server.Start();
            m_previousGameManager = GameManager.Instance;
            GameManagerInstance.SetValue(null, null);
            // The tasks and UI manager an earlier start in this process left (its tip window among
            // them) would take this player's tips, which has no screens: none, as in a process
            // of its own.
            TaskManager.Instance.StopAllTasks();
            typeof(UIManager).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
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
            Ctx = (ProjectXPlayerContext)m_gameManager.PlayerContext;
            int? authResult = null;
            Ctx.EventOnLoginByAuthTokenAck += (result, needRedirect, sessionToken) => authResult = result;
            Assert.True(Ctx.StartGameAuthLogin("127.0.0.1", Server.TcpPort, PlayerContextBase.CreateFakeAuthToken(user, "pw"), "en", 0, 0));
            Tick(() => authResult != null);
            Run(new PlayerInfoInitReqNetTask(true));
            Run(new CreateCharactorReqNetTask(name, GrandFaction.GrandFaction_ECD, ProfessionType.ProfessionType_Engineer, 1, GenderType.GenderType_Female));
            Ctx.InitDataSections();
            Run(new PlayerInfoInitReqNetTask(false));
            Run(new WorldEnterReqNetTask(false));
        }

        public void Dispose()
        {
            TaskManager.Instance.StopAllTasks();
            Ctx.CloseGameServerConnection();
            Server.Stop();
            GameManagerInstance.SetValue(null, m_previousGameManager);
        }

        /// <summary>
        /// Starts the net task and ticks the game until it stops; it must have had its answer.
        /// </summary>
        public T Run<T>(T task) where T : NetWorkTransactionTask
        {
            var stopped = false;
            task.EventOnStop += t => stopped = true;
            Assert.True(task.Start());
            Tick(() => stopped);
            Assert.False(task.IsNetworkError);
            return task;
        }

        public void Tick(Func<bool> done)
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

        /// <summary>
        /// Another player on a connection of its own: logged in and its character created, in its
        /// station (with no name, the character it has).
        /// </summary>
        public sealed class OtherPlayer : IClientEventHandler, IDisposable
        {
            public readonly List<object> Messages = new List<object>();
            private readonly NetWorkClient m_client;

            public OtherPlayer(GuildServerWorld world, string user, string name)
                : this(world.Server.TcpPort, user, name)
            {
            }

            /// <summary>A player beside a full start's client, on that run's server (its own, with the login screen's password).</summary>
            public OtherPlayer(int tcpPort, string user, string name, string password = "pw")
            {
                m_client = new NetWorkClient(ClientFactory.CreateClient(this, null, false));
                Assert.True(m_client.LoginByAuthToken("127.0.0.1", tcpPort, PlayerContextBase.CreateFakeAuthToken(user, password), "1.0.0", "device-2", "en", 0, 0, null));
                Assert.Equal(0, Wait<int>());
                if (name == null)
                {
                    return;
                }
                Assert.Equal(0, Ask<CreateCharactorAck>(new CreateCharactorReq { CharactorPlayerName = name, GrandFaction = (int)GrandFaction.GrandFaction_ECD, Profession = (int)ProfessionType.ProfessionType_Engineer, Gender = (int)GenderType.GenderType_Male, AvatarId = 1 }).Result);
            }

            /// <summary>
            /// Sends the request and waits for the first answer of type T that came after it.
            /// </summary>
            public T Ask<T>(object req)
            {
                Messages.Clear();
                Assert.True(m_client.SendMessage(req));
                return Wait<T>();
            }

            public T Wait<T>()
            {
                var clock = Stopwatch.StartNew();
                while (!Messages.Exists(msg => msg is T))
                {
                    Assert.True(clock.ElapsedMilliseconds < 10000, "the server did not answer");
                    m_client.Tick();
                    Thread.Sleep(5);
                }
                return (T)Messages.Find(msg => msg is T);
            }

            public void Dispose()
            {
                m_client.Close();
            }

            public void OnConnected() { }
            public void OnDisconnected() { }
            public void OnError(int err, string excepionInfo = null) { }
            public void OnLoginByAuthTokenAck(int result, bool needRedirect, string sessionToken) { Messages.Add(result); }
            public void OnLoginBySessionTokenAck(int result) { }
            public void OnMessage(object msg, int msgId) { Messages.Add(msg); }
        }
    }
}
