using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime.TaskNs;
using GameServer;
using ProjectX.Tests.Start;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Xunit;

namespace ProjectX.Tests.Quests
{
    /// <summary>
    /// README's user guide run: quests.input, quests.handin.input and quests.story.input
    /// complete chapter 1 on one server, and on the same server quests.guide.input's station starts
    /// the guide group, whose two steps are tapped through, then opens the branch stories;
    /// quests.wormhole.input and quests.mineral.input tap through the wormhole and delegate mining
    /// guides that follow; frame by frame from the start.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class QuestGuideInputTests : IDisposable
    {
        private readonly GameServerHost m_server;
        private readonly List<string> m_serverLog = new List<string>();

        public QuestGuideInputTests()
        {
            EllaLio.ZendaNex.Runtime.GameManager.Instance?.OnApplicationQuit();
            var cache = System.IO.Path.Combine(Application.persistentDataPath, "ServerDataSection");
            if (System.IO.Directory.Exists(cache))
            {
                System.IO.Directory.Delete(cache, true);
            }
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
        public void AfterChapterOneTheGuideInputsTapThroughTheStationWormholeAndMiningGuidesAndTheServerKeepsTheirGroups()
        {
            // Each run takes about 70 s here (the guide's 85 s).
            // The Story tab's reward button is pointed at by the repeatable guide (quests.story.input).
            var repeatable = false;
            // The NPC dialogs' options as shown (Old Miner Roka's greeting closes with the dialog's
            // close label, StringTable row 0x6d).
            var options = new HashSet<string>();
            // quests.input's accepts (quests without an accept dialog): the list shows each accepted
            // quest's detail.
            var acceptedDetails = new HashSet<string>();
            // The offered quests' details (quests.input shows 首航's) and the items whose
            // config the client could not find (a reward read in another form).
            var offeredDetails = new HashSet<string>();
            var unknownItems = new List<string>();
            // The quests the server reported waiting for their confirm (the client's log).
            var waiting = new List<string>();
            // The tips shown (the Branch tab's lock before chapter 1).
            var lockTips = new HashSet<string>();
            // Whether 首航's detail still showed when its re-offered row was tapped after its Abort.
            bool cancelled = false, detailAfterAbort = false;
            Action<LogType, string> onLog = (type, text) =>
            {
                cancelled |= text.StartsWith("OnQuestCancelAck Result:0");
                if (cancelled && text == "OnUnAcceptQuestListItemClick: 500101")
                {
                    detailAfterAbort = GameObject.Find("SceneRoot/UIRoot/QuestListUILayer/QuestListUIPrefabNew/QuestDetail") is GameObject detail && detail.activeInHierarchy;
                }
                if (text.StartsWith("OnQuestCompleteWaitNtf"))
                {
                    waiting.Add(text);
                }
                if (text.StartsWith("GetItemConfigData("))
                {
                    unknownItems.Add(text.Substring(0, text.IndexOf(')') + 1));
                }
            };
            Debug.LogWritten += onLog;
            foreach (var chapterOne in new[] { "quests.input", "quests.handin.input", "quests.story.input" })
            {
                var before = Run(chapterOne, FullStartCaps.QuestGuide, () =>
                {
                    repeatable |= GameObject.Find("RepeatableUserGuideUIPrefab") != null;
                    foreach (var text in Object.FindObjectsOfType<Text>())
                    {
                        if (text.name == "OptionText")
                        {
                            options.Add(text.text);
                        }
                        if (text.transform.parent != null && text.transform.parent.name == "TipWindowTextItem(Clone)")
                        {
                            lockTips.Add(text.text);
                        }
                    }
                    var name = GameObject.Find("SceneRoot/UIRoot/QuestListUILayer/QuestListUIPrefabNew/QuestDetail/QuestItem/TargetInfo/Info/TextGroup/NameText");
                    if (name != null && name.activeInHierarchy)
                    {
                        acceptedDetails.Add(name.GetComponent<Text>().text);
                    }
                    var offered = GameObject.Find("SceneRoot/UIRoot/QuestListUILayer/QuestListUIPrefabNew/UnacceptedQuestDetail/QuestItem/TargetInfo/Info/TextGroup/NameText");
                    if (offered != null && offered.activeInHierarchy)
                    {
                        offeredDetails.Add(offered.GetComponent<Text>().text);
                    }
                });
                Assert.True(before.Done, chapterOne + " " + before.Pending);
            }
            Debug.LogWritten -= onLog;
            Assert.Contains("首航", offeredDetails);
            Assert.Contains("支线故事尚未开放：完成任务“第一章：抵达”后开放。", lockTips);
            Assert.False(detailAfterAbort);
            Assert.Empty(unknownItems);
            Assert.True(repeatable);
            Assert.DoesNotContain(options, option => option.Contains("{0}"));
            Assert.Contains("空间站熟悉", acceptedDetails);
            Assert.Contains("补给运输", acceptedDetails);
            lock (m_serverLog)
            {
                Assert.Contains(m_serverLog, line => line.Contains("QuestAcceptReq quest 28001 -> 0"));
                // 首航, taken and given up from its detail's Abort, is offered again.
                Assert.Contains(m_serverLog, line => System.Text.RegularExpressions.Regex.IsMatch(line, @"QuestCancelReq instance \d+ quest 500101 -> 0"));
                Assert.Contains(m_serverLog, line => line.Contains("QuestWaitForAcceptListAddNtf quest 500101"));
                // Roka's talk goal (quests.handin.input): its two dialog pages report the talk,
                // once, and Drill Rumours (its one goal) then waits for its confirm.
                Assert.Single(m_serverLog, line => line.Contains("NpcDialogQuestCondDialogCompleteReq"));
                Assert.Contains(m_serverLog, line => System.Text.RegularExpressions.Regex.IsMatch(line, @"NpcDialogQuestCondDialogCompleteReq instance \d+ goal 0 -> 0$"));
                // quests.story.input's entry confirms it with its one reward (300 bind money).
                Assert.Contains(m_serverLog, line => System.Text.RegularExpressions.Regex.IsMatch(line, @"QuestCompleteConfirmReq instance \d+ quest 28060 -> 0, 1 rewards$"));
            }
            Assert.Contains("OnQuestCompleteWaitNtf QuestInstanceId:5", waiting);
            var tips = new HashSet<string>();
            var described = false;
            // The opened story's detail: its quest rows' names and its reward icons' counts as
            // shown.
            var plotRows = new HashSet<string>();
            var rewardCounts = new HashSet<string>();
            // The puzzle quests' tip panel, which no code opens in this run.
            var tipPanel = false;
            var input = Run("quests.guide.input", FullStartCaps.QuestGuide, () =>
            {
                tipPanel |= GameObject.Find("SceneRoot/UIRoot/BranchStoryUILayer/BranchUIPrefab/BranchDetailInfoPanelUIPrefab") is GameObject tip && tip.activeInHierarchy;
                foreach (var list in new[] { "PlotScrollView", "AwardGroup/Scroll View" })
                {
                    var content = GameObject.Find("SceneRoot/UIRoot/BranchStoryUILayer/BranchUIPrefab/" + list + "/Viewport/Content");
                    if (content == null || !content.activeInHierarchy)
                    {
                        continue;
                    }
                    foreach (Transform row in content.transform)
                    {
                        if (row.gameObject.activeSelf)
                        {
                            var shown = list == "PlotScrollView" ? plotRows : rewardCounts;
                            shown.Add(row.Find(list == "PlotScrollView" ? "PlotTitleGroup/PlotNameText" : "CountText").GetComponent<Text>().text);
                        }
                    }
                }
                // The Explore tab's help shows its description over a copy of the tab's toggle.
                described |= GameObject.Find("ExploreToggle(Clone)") is GameObject copy && copy.transform.parent.name == "CustomRoot";
                foreach (var text in Object.FindObjectsOfType<Text>())
                {
                    if (text.transform.parent != null && text.transform.parent.name == "TipWindowTextItem(Clone)")
                    {
                        tips.Add(text.text);
                    }
                }
            });

            Assert.True(input.Done, input.Pending);
            lock (m_serverLog)
            {
                // Both steps were noted and the group's save point kept the group.
                Assert.Contains(m_serverLog, line => line.Contains("UserGuideStepCompletedNtf step 28001 noted"));
                Assert.Contains(m_serverLog, line => line.Contains("UserGuideStepCompletedNtf step 28002 noted"));
                Assert.Contains(m_serverLog, line => line.Contains("UserGuideSaveGroup4CompletedReq group 28001 step 28002 -> 0"));
                // The Old Outpost, chosen again after the Lost Convoy's row (the rows are one
                // choice), opened; the Lost Convoy's Open was refused by the client.
                Assert.Single(m_serverLog, line => line.Contains("BranchStoryQuestListStartReq"));
                Assert.Contains(m_serverLog, line => line.Contains("BranchStoryQuestListStartReq story 28001 -> 0"));
            }
            Assert.Contains("这段支线故事尚未开放。", tips);
            // The Old Outpost's quest row, underway, and its two Repair Parts.
            Assert.Equal(new[] { "勘察旧前哨站" }, plotRows);
            Assert.Equal(new[] { "2" }, rewardCounts);
            Assert.False(tipPanel);
            Assert.True(described);

            // The next login's station starts the wormhole guide, whose last step's Jump opens the
            // strike screen; the one after starts the delegate mining guide, whose scan finds the
            // mining signals that chapter 1 opened and whose Assign opens the strike screen.
            var struck = false;
            var wormhole = Run("quests.wormhole.input", FullStartCaps.QuestGuide, () => struck |= GameObject.Find("ShipStrikeUIPrefab") != null);
            Assert.True(wormhole.Done, wormhole.Pending);
            Assert.True(struck);
            var mining = false;
            var mineral = Run("quests.mineral.input", FullStartCaps.QuestGuide, () =>
            {
                foreach (var text in Object.FindObjectsOfType<Text>())
                {
                    mining |= text.name == "SignalNameText" && text.text == "矿带勘采";
                }
            });
            Assert.True(mineral.Done, mineral.Pending);
            Assert.True(mining);
            lock (m_serverLog)
            {
                Assert.Contains(m_serverLog, line => line.Contains("StarFieldWormholeGateInfoReq starfield 1: 2 wormhole gates"));
                Assert.Contains(m_serverLog, line => line.Contains("UserGuideStepCompletedNtf step 28028 noted"));
                Assert.Contains(m_serverLog, line => line.Contains("UserGuideSaveGroup4CompletedReq group 28003 step 28029 -> 0"));
                Assert.Contains(m_serverLog, line => line.Contains("SignalDelegateScanReq -> 0") && line.Contains(":28040"));
                Assert.Contains(m_serverLog, line => line.Contains("UserGuideStepCompletedNtf step 28034 noted"));
                Assert.Contains(m_serverLog, line => line.Contains("UserGuideSaveGroup4CompletedReq group 28004 step 28035 -> 0"));
            }
        }

        private UnityHost.InputScript Run(string inputName, int seconds, Action onFrame)
        {
            var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "UnityHost", inputName)))
            {
                dir = dir.Parent;
            }
            var input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", inputName));
            // Each input is a new run of UnityHost: it begins with no scene or screens of an earlier start.
            Station.StationInputRun.ResetScreens();
            var launcher = UnityHost.Program.OpenGameScene();
            var clock = System.Diagnostics.Stopwatch.StartNew();
            // The input's last lines wait on their screens: a second more after its end.
            var after = 60;
            while (clock.Elapsed.TotalSeconds < seconds && (!input.Done || after-- > 0))
            {
                input.Step();
                EngineLoop.RunFrame();
                onFrame?.Invoke();
                System.Threading.Thread.Sleep(16);
            }
            // The game quits before the next input starts.
            TaskManager.Instance.StopAllTasks();
            EngineLoop.Broadcast("OnApplicationQuit");
            Object.Destroy(launcher);
            return input;
        }
    }
}
