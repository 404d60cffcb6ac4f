using System.Collections.Generic;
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
    /// README's produce guide run: on a new server quests.produce.input gives the guide's
    /// blueprints, and the station's return to its normal state starts the produce guide, whose
    /// steps are tapped through from the station's menu to the blueprint in the production line;
    /// frame by frame from the start.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class QuestProduceGuideInputTests
    {
        [Fact]
        public void TheProduceGuideTapsFromTheStationMenuToTheBlueprintInTheLineAndTheServerKeepsItsGroup()
        {
            using (var run = new StationInputRun("quests.produce.input"))
            {
                // The steps whose element was found on screen by their OpAreaHierarchyPath while they ran.
                var pointed = new HashSet<int>();
                run.OnFrame = () =>
                {
                    var guide = UIManager.Instance.FindUITaskWithName(UserGuideUITask.TaskName, true) as UserGuideUITask;
                    var step = guide?.CurrUserGuideStepConfigInfo;
                    if (step != null && !string.IsNullOrEmpty(step.OpAreaHierarchyPath)
                        && SceneManager.Instance.GetRectTransformFromSceneByPath(step.OpAreaHierarchyPath) is RectTransform rect
                        && rect.gameObject.activeInHierarchy)
                    {
                        pointed.Add(step.ID);
                    }
                };
                // The run takes about 60 s here.
                string pending;
                Assert.True(run.RunThroughJob(99, out pending), pending);
                lock (run.ServerLog)
                {
                    for (var stepId = 28010; stepId <= 28017; stepId++)
                    {
                        Assert.Contains(run.ServerLog, line => line.Contains("UserGuideStepCompletedNtf step " + stepId + " noted"));
                    }
                    Assert.Contains(run.ServerLog, line => line.Contains("UserGuideSaveGroup4CompletedReq group 28002 step 28017 -> 0"));
                    // The save point's tap on Start is not passed on: nothing is produced.
                    Assert.DoesNotContain(run.ServerLog, line => line.Contains("ProductionLineStartReq"));
                }
                // Menu, building panel, blueprint slot, Choose and Start; steps 4 to 6 find theirs in the store's lists.
                Assert.Equal(new[] { 28010, 28011, 28012, 28016, 28017 }, new SortedSet<int>(pointed));
            }
        }
    }
}
