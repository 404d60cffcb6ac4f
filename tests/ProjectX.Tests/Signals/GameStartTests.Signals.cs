using System;
using System.Collections.Generic;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace ProjectX.Tests.Start
{
    public partial class GameStartTests
    {
        [Fact]
        public void TheMissionsInputStartsTheFactionActivityFromTheActionPlanThenShowsTheCreditAndSignsAContract()
        {
            // README's run: UnityHost with --input UnityHost/missions.input (login.input's lines;
            // job 5: Station Orientation taken and confirmed at the next login, the Explore tab's
            // activities, Space Signals' Go refused, Faction Contracts' Go; job 1: the Faction
            // tab, the weekly reward box's Get refused, the ECD detail, its contract signed).
            var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "UnityHost", "missions.input")))
            {
                dir = dir.Parent;
            }
            var input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", "missions.input"));
            var launcher = new GameObject("ProjectXGameLauncher");
            launcher.AddComponent(typeof(ProjectXGameLauncher));

            var tips = new HashSet<string>();
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < 240 && !input.Done)
            {
                input.Step();
                EngineLoop.RunFrame();
                foreach (var text in Object.FindObjectsOfType<Text>())
                {
                    if (text.transform.parent != null && text.transform.parent.name == "TipWindowTextItem(Clone)")
                    {
                        tips.Add(text.text);
                    }
                }
                System.Threading.Thread.Sleep(16);
            }

            Assert.True(input.Done, input.Pending);
            // Job 5: the activity whose function is not open is refused by the client; Faction
            // Contracts' Go switched the action plan to its Faction tab.
            Assert.Contains("This activity has not started yet.", tips);
            var actionPlan = (ActionPlanManagerUITask)UIManager.Instance.FindUITaskWithName("ActionPlanManagerUITask", true);
            Assert.Equal(ActionPlanTabType.FactionCredit, actionPlan.m_currTabType);
            // The weekly reward before its five quests: the client's tip, and no request.
            Assert.Contains("The requirement for this reward is not met yet.", tips);
            Assert.Contains("Contract signed: Associate Contract.", tips);
            lock (m_serverLog)
            {
                Assert.Contains(m_serverLog, line => line.Contains("DSPlayerActivityNtf activities ActivityType_FactionQuest, ActivityType_PlayerTrade, ActivityType_SpaceSignal (not open)"));
                Assert.DoesNotContain(m_serverLog, line => line.Contains("FactionCreditQuestWeeklyRewardReq"));
                Assert.Contains(m_serverLog, line => line.Contains("DSFactionInfoNtf credit 11:800"));
                Assert.Contains(m_serverLog, line => line.Contains("FactionCreditLevelRewardReq reward 1 faction 11 -> 0, credit 900"));
            }
            var playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            Assert.Equal(900f, playerCtx.GetLBCharacterFaction().GetCreditByFactionId(11));
            Assert.True(playerCtx.GetCharacterFactionDC().GetFactionCreditLevelRewardInfo(11)[1].m_bRewardGet);
        }

        [Fact]
        public void TheSignalsInputOpensTheMotherShipsDelegateSignalTabOnTheSignalsTheServerFound()
        {
            // README's run: UnityHost with --input UnityHost/signals.input (login.input's lines; a
            // captain hired with a recruit permit; job 2: the mother ship's delegate panel opens the
            // star map on its delegate signal tab, which lists the server's signals).
            var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "UnityHost", "signals.input")))
            {
                dir = dir.Parent;
            }
            var input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", "signals.input"));
            var launcher = new GameObject("ProjectXGameLauncher");
            launcher.AddComponent(typeof(ProjectXGameLauncher));

            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < 180 && !input.Done)
            {
                input.Step();
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(16);
            }

            Assert.True(input.Done, input.Pending);
            lock (m_serverLog)
            {
                Assert.Contains(m_serverLog, line => line.Contains("DSSignalInfoNtf delegate signals 1:29001, 2:29002"));
            }
            var playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            Assert.Equal(2, playerCtx.GetLBSignal().GetDelegateSignalList().Count);
            var starMap = (StarMapForSolarSystemUITask)UIManager.Instance.FindUITaskWithName("StarMapForSolarSystemUITask", true);
            Assert.True(starMap.IsTabListOpen("DelegateSignalTab"));
        }
    }
}
