/*
 * Drives the guild-assets2 input script through the game loop, then checks the server log, the
 * tips and the War box's hour. The test walks up from the build output to the folder holding
 * UnityHost/guild-assets2.input and opens the game scene. It then steps the input once per frame,
 * with a 16 ms sleep, until the script is done or the FullStartCaps.GuildAssets2 cap passes. Tips
 * are collected into a set, so a tip shown on many frames counts once.
 */
using System;
using EllaLio.ProjectX.Static;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ProjectX.Tests.Start
{
    public partial class GameStartTests
    {
        [Fact]
        public void TheGuildAssets2InputSetsTheMiningBalanceTimeOnceACycleAndTheReinforcementEndTime()
        {
            // README's run: UnityHost with --input UnityHost/guild-assets2.input (guild.input's
            // founding, then the guild editor's Mining box set to 2:00, a second reset refused with
            // -1972, and the War box's reinforcement end time set).
            var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            // Moves up one directory per step until the folder containing
            // UnityHost/guild-assets2.input is reached.
            while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "UnityHost", "guild-assets2.input")))
            {
                dir = dir.Parent;
            }
            var input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", "guild-assets2.input"));
            UnityHost.Program.OpenGameScene();

            var tips = new System.Collections.Generic.HashSet<string>();
            var clock = System.Diagnostics.Stopwatch.StartNew();
            // The loop ends on whichever comes first, the script done or the cap reached; the
            // assertion after it tells the two apart.
            while (clock.Elapsed.TotalSeconds < FullStartCaps.GuildAssets2 && !input.Done)
            {
                input.Step();
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(16);
                foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>())
                {
                    // Only texts whose parent is a tip window item count as tips.
                    if (text.transform.parent != null && text.transform.parent.name == "TipWindowTextItem(Clone)")
                    {
                        tips.Add(text.text);
                    }
                }
            }

            // input.Pending is the failure message when the cap ended the loop first.
            Assert.True(input.Done, input.Pending);
            // m_serverLog is read under its lock, as its other readers do.
            lock (m_serverLog)
            {
                Assert.Contains(m_serverLog, line => line.EndsWith("GuildMiningBalanceTimeInfoReq -> 0, 0:00"));
                Assert.Contains(m_serverLog, line => line.EndsWith("GuildMiningBalanceTimeResetReq 2:00 -> 0, 2:00"));
                // The second reset in the same mining cycle is answered with -1972, and the
                // balance time stays at 2:00.
                Assert.Contains(m_serverLog, line => line.EndsWith("GuildMiningBalanceTimeResetReq 3:00 -> -1972, 2:00"));
                Assert.Contains(m_serverLog, line => line.EndsWith("GuildBattleReinforcementEndTimeSetReq 1:00 -> 0"));
            }
            Assert.Contains("采矿结算时间已设置", tips);
            Assert.Contains("一个采矿周期内仅允许重置一次", tips);
            Assert.Contains("增援结束时间已设置", tips);
            // The War box opened again shows the reinforcement end time just set.
            var shown = Array.ConvertAll(GameObject.Find("SceneRoot").GetComponentsInChildren<Text>(true), text => text.transform.parent.name + "/" + text.name + ": " + text.text);
            Assert.Contains("HourGroup/NumberText: 1", shown);
        }
    }
}
