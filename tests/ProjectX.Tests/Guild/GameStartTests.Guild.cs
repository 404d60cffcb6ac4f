using System;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ProjectX.Tests.Start
{
    public partial class GameStartTests
    {
        [Fact]
        public void TheGuildInputFoundsAGuildAndItsScreenShowsIt()
        {
            // README's run: UnityHost with --input UnityHost/guild.input (login.input's lines, the
            // menu's guild button, the emblem, the empty name refused, the founding, the guild's
            // screen on its info tab).
            var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "UnityHost", "guild.input")))
            {
                dir = dir.Parent;
            }
            var input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", "guild.input"));
            var launcher = new GameObject("ProjectXGameLauncher");
            launcher.AddComponent(typeof(ProjectXGameLauncher));

            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < 300 && !input.Done)
            {
                input.Step();
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(16);
            }

            Assert.True(input.Done, input.Pending);
            lock (m_serverLog)
            {
                Assert.Contains(m_serverLog, line => line.Contains("GuildCreateReq \"Star Wardens\" [STAR]") && line.Contains("-> 0, guild"));
                Assert.Contains(m_serverLog, line => line.Contains("GuildMainPanelInfoReq guild") && line.EndsWith("-> 0"));
            }
            // The founding opens the guild's screen (the manager and its five tabs) on the info
            // tab, which shows the founded guild from the server's main panel answer.
            Assert.NotNull(UIManager.Instance.FindUITaskWithName("GuildManagerUITask"));
            var shown = Array.ConvertAll(UnityEngine.Object.FindObjectsOfType<Text>(), text => text.transform.parent.name + "/" + text.name + ": " + text.text);
            Assert.Contains("Details/NameText: [STAR]Star Wardens", shown);
            Assert.Contains("MemberCountText/ValueText: 1/50", shown);
        }
    }
}
