using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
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
    /// README's personal relations run: UnityHost with --input UnityHost/social-diplomacy.input,
    /// frame by frame from the start, beside the second player (Kai Morrow) on the same server:
    /// the relations screen's player search finds him, his row's friend toggle makes him a friend,
    /// the friend list shows him and its delete button removes him.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class DiplomacyInputTests : IDisposable
    {
        private readonly GameServerHost m_server;
        private readonly List<string> m_serverLog = new List<string>();

        public DiplomacyInputTests()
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
        public void TheSearchedPlayerBecomesAFriendIsListedAndIsRemoved()
        {
            var second = new SocialInputRun.SecondPlayer(m_server.TcpPort);
            var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "UnityHost", "social-diplomacy.input")))
            {
                dir = dir.Parent;
            }
            var input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", "social-diplomacy.input"));
            var launcher = new GameObject("ProjectXGameLauncher");
            launcher.AddComponent(typeof(ProjectXGameLauncher));

            var tips = new HashSet<string>();
            var friendRows = new HashSet<string>();
            var clock = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                while (clock.Elapsed.TotalSeconds < 100 && !input.Done)
                {
                    input.Step();
                    EngineLoop.RunFrame();
                    second.Tick();
                    System.Threading.Thread.Sleep(16);
                    foreach (var text in Object.FindObjectsOfType<Text>())
                    {
                        if (text.transform.parent != null && text.transform.parent.name == "TipWindowTextItem(Clone)")
                        {
                            tips.Add(text.text);
                        }
                        // A row of the friend (or enemy) list: RelationGroup/DiplomacyItemList/Viewport/Content/row/ItemInfo/NameText.
                        var list = text.name == "NameText" ? text.transform.parent?.parent?.parent?.parent?.parent?.parent : null;
                        if (list != null && list.name == "RelationGroup" && text.transform.parent.parent.parent.name == "Content")
                        {
                            friendRows.Add(text.text);
                        }
                    }
                }
            }
            finally
            {
                second.Close();
            }

            Assert.True(input.Done, input.Pending);
            lock (m_serverLog)
            {
                // The empty search sent nothing; the name found the other player.
                Assert.Equal(new[] { "PlayerSearchReq \"Kai Morrow\" -> Kai Morrow" }, m_serverLog.FindAll(line => line.Contains("PlayerSearchReq")).ConvertAll(line => line.Substring(line.IndexOf("PlayerSearchReq"))));
                Assert.Single(m_serverLog.FindAll(line => line.EndsWith("PlayerDiplomacyUpdateReq FriendAdd Kai Morrow -> 0, friends 1, enemies 0")));
                Assert.Single(m_serverLog.FindAll(line => line.EndsWith("PlayerSimpleInfoGetReq 1 players -> 0, 1 found")));
                Assert.Single(m_serverLog.FindAll(line => line.EndsWith("PlayerDiplomacyUpdateReq FriendRemove Kai Morrow -> 0, friends 0, enemies 0")));
            }
            Assert.Contains(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SetPersonalDiplomacyFriend), tips);
            Assert.Contains("Kai Morrow", friendRows);
            // The client applied both acks: the friend list is empty again.
            var ctx = (ProjectXPlayerContext)EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext;
            Assert.Empty(((LogicBlockDiplomacyClient)ctx.GetLBDiplomacy()).GetPlayerDiplomacyFriendPlayerIdList());
            Object.Destroy(launcher);
        }
    }
}
