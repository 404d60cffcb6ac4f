using System.Collections.Generic;
using System.Reflection;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using UnityEngine;
using Xunit;

namespace ProjectX.Tests.Quests
{
    /// <summary>
    /// README's free quest guide run: on a new server quests.freequest.input raises the
    /// character to level 3, and the station's return to its normal state starts the free quest
    /// guide, tapped through from the station's strike button to the taken quest's strike button;
    /// frame by frame from the start.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class QuestFreeQuestGuideInputTests
    {
        private static readonly FieldInfo CurrStepInfo = typeof(UserGuideUITaskBase).GetField("m_currStepInfo", BindingFlags.NonPublic | BindingFlags.Instance);

        [Fact]
        public void TheFreeQuestGuideScansTakesTheFirstQuestSignalInItsDialogAndStrikesForItOnTheQuestTab()
        {
            using (var run = new StationInputRun("quests.freequest.input"))
            {
                // The task each step ran on: step 4 on the signal's dialog, which its own trigger
                // point starts, step 5 on the map that comes back from it.
                var targets = new Dictionary<int, string>();
                // The steps whose element was found on screen by their OpAreaHierarchyPath while they ran.
                var pointed = new HashSet<int>();
                run.OnFrame = () =>
                {
                    var guide = UIManager.Instance.FindUITaskWithName(UserGuideUITask.TaskName, true) as UserGuideUITask;
                    var step = guide != null ? CurrStepInfo.GetValue(guide) as UserGuideStepInfo : null;
                    if (step != null && step.m_targetTask != null)
                    {
                        targets[step.m_stepId] = step.m_targetTask.Name;
                    }
                    var config = guide?.CurrUserGuideStepConfigInfo;
                    if (config != null && !string.IsNullOrEmpty(config.OpAreaHierarchyPath)
                        && SceneManager.Instance.GetRectTransformFromSceneByPath(config.OpAreaHierarchyPath) is RectTransform rect
                        && rect.gameObject.activeInHierarchy)
                    {
                        pointed.Add(config.ID);
                    }
                };
                // The run takes about 55 s here.
                string pending;
                Assert.True(run.RunThroughJob(99, out pending), pending);
                lock (run.ServerLog)
                {
                    for (var stepId = 28040; stepId <= 28045; stepId++)
                    {
                        Assert.Contains(run.ServerLog, line => line.Contains("UserGuideStepCompletedNtf step " + stepId + " noted"));
                    }
                    Assert.Contains(run.ServerLog, line => System.Text.RegularExpressions.Regex.IsMatch(line, @"ManualQuestAcceptReq signal 3 -> 0, quest 29001, instance \d+$"));
                    Assert.Contains(run.ServerLog, line => line.Contains("UserGuideSaveGroup4CompletedReq group 28005 step 28045 -> 0"));
                    // The strike screen's Strike leaves for the quest's scene.
                    Assert.Contains(run.ServerLog, line => System.Text.RegularExpressions.Regex.IsMatch(line, @"SpaceStationLeaveForQuestReq ship 1 quest instance \d+ -> 0, quest 29001 scene 29101 in solar system 1001$"));
                    Assert.Contains(run.ServerLog, line => System.Text.RegularExpressions.Regex.IsMatch(line, @"quest 29001 \(instance \d+\) enters scene 9 \(scene 29101\)$"));
                }
                // The strike button, the scan probe and the dialog's first option.
                Assert.Equal(new[] { 28040, 28041, 28043 }, new SortedSet<int>(pointed));
                Assert.Equal("QuestAcceptDialogUITask", targets[28043]);
                Assert.Equal("StarMapForSolarSystemUITask", targets[28044]);
                // The save point's end is the quest's strike: the strike screen, whose Strike (the
                // server's line above) took the ship into space.
                Assert.NotNull(UIManager.Instance.FindUITaskWithName("SolarSystemUITask", true));
            }
        }
    }
}
