using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime.TaskNs;
using GameServer;
using ProjectX.Tests.Start;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Xunit;

namespace ProjectX.Tests.Social
{
    /// <summary>
    /// README's location link run: UnityHost with --input UnityHost/social-location.input, frame by
    /// frame from the start: the starfield map's solar system detail window sends Beta's location
    /// through the link's channel choice into the local chat, once no channel is ticked (refused),
    /// then with the local channel.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class LocationLinkInputTests : IDisposable
    {
        private readonly GameServerHost m_server;
        private readonly List<string> m_serverLog = new List<string>();

        public LocationLinkInputTests()
        {
            EllaLio.ZendaNex.Runtime.GameManager.Instance?.OnApplicationQuit();
            m_server = new GameServerHost(new ServerSettings(), line => { lock (m_serverLog) { m_serverLog.Add(line); } });
            m_server.Start();
        }

        public void Dispose()
        {
            TaskManager.Instance.StopAllTasks();
            EngineLoop.Broadcast("OnApplicationQuit");
            m_server.Stop();
        }

        [Fact]
        public void TheDetailWindowSendsTheSolarSystemsLocationIntoTheLocalChatOnlyWithAChannel()
        {
            var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "UnityHost", "social-location.input")))
            {
                dir = dir.Parent;
            }
            var input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", "social-location.input"));
            var launcher = new GameObject("ProjectXGameLauncher");
            launcher.AddComponent(typeof(ProjectXGameLauncher));

            var tips = new HashSet<string>();
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < 100 && !input.Done)
            {
                input.Step();
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(16);
                foreach (var text in Object.FindObjectsOfType<Text>())
                {
                    if (text.transform.parent != null && text.transform.parent.name == "TipWindowTextItem(Clone)")
                    {
                        tips.Add(text.text);
                    }
                }
            }

            Assert.True(input.Done, input.Pending);
            // Issue with no channel ticked was refused by the client with its tip, and one location
            // went out, with the local channel.
            Assert.Contains(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NotSelectAnyChannelWhenSendLink), tips);
            lock (m_serverLog)
            {
                Assert.Single(m_serverLog.FindAll(line => line.Contains("Chat local (Location) \"solar system 1002 at ") && line.EndsWith("-> 0")));
            }
            // The server's broadcast brought it back into the local channel as Beta's location.
            var ctx = (ProjectXPlayerContext)EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext;
            var local = (ctx.GetLBChat() as LogicBlockChatClient).GetChatInfoList(ChatChannel.Local);
            var location = Assert.IsType<ChatContentLocation>(Assert.Single(local.FindAll(info => info is ChatContentLocation)));
            Assert.Equal(1002, location.m_solarSystemId);
            Assert.Equal(ctx.m_gameUserId, location.m_playerInfo.m_gameUserId);
            Object.Destroy(launcher);
        }
    }
}
