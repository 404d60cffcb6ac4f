using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using EllaLio.ConfigData;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.TaskNs;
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
    }
}
