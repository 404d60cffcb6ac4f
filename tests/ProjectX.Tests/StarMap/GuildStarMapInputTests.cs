using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ZendaNex.Runtime.TaskNs;
using ProjectX.Tests.ConfigData;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ProjectX.Tests.StarMap
{
    /// <summary>
    /// README's guild star map run: UnityHost with --input UnityHost/starmap-guild.input, frame by
    /// frame, from the login screen through a guild's founding to the mother ship's guild galaxy
    /// panel and the guild star map; then, the GM panel having given the guild Epsilon, to the
    /// starfield map, whose occupancy names Epsilon's holder; a new login's star map opens on the
    /// solar system map again.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class GuildStarMapInputTests
    {
        [Fact]
        public void TheGuildStarMapShowsTheOccupancyTheServerSendsAndRefusesASwitchWithNoSolarSystemHeld()
        {
            using (var run = new StationInputRun("starmap-guild.input"))
            {
                var tips = run.CollectTexts("TipWindowTextItem(Clone)");
                // What the guild map shows while it runs (the input closes it later).
                var shown = new HashSet<string>();
                run.OnFrame += () =>
                {
                    var running = run.FindTask<StarMapForGuildUITask>(StarMapForGuildUITask.TaskName);
                    var layer = GameObject.Find("StarMapForGuildUILayer");
                    if (running != null && running.State == Task.TaskState.Running && layer != null)
                    {
                        shown.Add("solar system " + running.SolarSystemID);
                        foreach (var text in layer.GetComponentsInChildren<Text>())
                        {
                            shown.Add(text.transform.parent.name + "/" + text.name + ": " + text.text);
                        }
                    }
                };
                string pending;
                Assert.True(run.RunThroughJob(99, out pending), pending);

                // The guild map ran on the guild's solar system (its office, Alpha), held by no guild,
                // and counted no solar system of the guild's.
                Assert.Contains("solar system 1001", shown);
                Assert.Contains("SolarSystemInfoPanel/SolarSystemNameText: 阿尔法", shown);
                Assert.Contains("SolarSystemInfoPanel/OccupyGuildNameText: ", shown);
                Assert.Contains("SwitchSolarSystemButton/CountText: 0", shown);
                // The mistakes: the switch with no solar system held, and the guild building tab of a
                // solar system without guild buildings, each refused with its tip.
                Assert.Contains("军团没有占领星系", tips);
                Assert.Contains("该星系没有军团建筑", tips);
                lock (run.ServerLog)
                {
                    Assert.Contains(run.ServerLog, line => line.Contains("GuildCreateReq \"Star Wardens\" [STAR]") && line.Contains("-> 0, guild"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("GuildOccupiedSolarSystemInfoReq -> 0, 0 occupied solar systems"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("SolarSystemLostReportListGetReq -> 0, 0 reports"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("GuildSolarSystemBuildingInfoReq solar system 1001 -> 0, 0 buildings"));
                    // The map asked once for Alpha's occupier; the refused taps sent nothing.
                    Assert.Single(run.ServerLog, line => line.EndsWith("GuildSolarSystemBasicInfoReq solar system 1001 -> 0, occupied by guild 0"));
                    // The starfield map's occupancy, answered from the systems the guilds hold once
                    // the GM panel gave the guild Epsilon.
                    Assert.Contains(run.ServerLog, line => line.EndsWith("StarMapGuildOccupyInfoReq starfield 25001 -> 0, 1 occupied solar systems, guild 1: 25003"));
                }
                // Epsilon's pop-up on the starfield map names its holder.
                Assert.Equal("[STAR]Star Wardens", GameObject.Find("SSNodeClickPopMenu(Clone)").transform.Find("StarfieldInfoPanel/SovereignInfo/DetailText/Text").GetComponent<Text>().text);

                // A new login: the menu's star map opens the solar system map, not the starfield map
                // the first login showed last.
                Assert.True(run.RunThroughJob(99, out pending, "starmap-relogin.input"), pending);
            }
        }

        [Fact]
        public void AnAllianceMapPixelKeepsAnAllianceIdOf1024OrMore()
        {
            ShippedData.InitResourceManager();
            var gdb = new ClientGDBDataLoader();
            Assert.True(ShippedData.Load(gdb));
            EllaLio.ProjectX.Common.ConfigDataHelper.GDBDataLoader = gdb;
            var alpha = StarMapCommonData.Forces[1001];
            var guild = alpha.m_guildForce;
            var alliance = alpha.m_allianceForce;
            var leftBottom = GuildViewHelper.LeftBottom;
            try
            {
                // Alpha, held by guild 5 of alliance 1500, at pixel (64, 64) of the first block.
                alpha.m_guildForce = 5;
                alpha.m_allianceForce = 1500;
                GuildViewHelper.LeftBottom = alpha.m_pos - new Vector2(64, 64);
                var context = new ColorByteArrayContext { m_scaleLevel = 0, m_x = 0, m_y = 0 };
                context.Init(new byte[128 * 128 * 3]);
                GuildViewHelper.Calculate(context);
                var i = (64 * 128 + 64) * 3;
                var pixel = (context.m_byteArray[i] << 16) | (context.m_byteArray[i + 1] << 8) | context.m_byteArray[i + 2];
                Assert.Equal(1500, pixel / GuildViewHelper.MaxGuildCount);
                Assert.Equal(5, pixel % GuildViewHelper.MaxGuildCount);
            }
            finally
            {
                alpha.m_guildForce = guild;
                alpha.m_allianceForce = alliance;
                GuildViewHelper.LeftBottom = leftBottom;
            }
        }
    }
}
