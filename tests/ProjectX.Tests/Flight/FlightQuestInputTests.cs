using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using UnityEngine;
using Xunit;

namespace ProjectX.Tests.Flight
{
    /// <summary>
    /// README's quest run: UnityHost with --input UnityHost/flight-quest.input, frame by
    /// frame. The GM panel gives the quest whose NPC is at Beta's station; its Contact at Alpha
    /// offers the way there (ReturnToMotherShipUITask), whose Confirm docks the ship at Beta; there
    /// the quest is taken and its Strike with a frigate, which the quest refuses, opens
    /// MsgBoxForShipNotMeetTheRequirementsEnterStationUITask, whose Cancel sends nothing.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class FlightQuestInputTests
    {
        [Fact]
        public void TheQuestAtBetaOffersTheWayThereAndItsStrikeWithAFrigateOffersTheWayBackToTheBase()
        {
            using (var run = new StationInputRun("flight-quest.input"))
            {
                var texts = new HashSet<string>();
                run.OnFrame = () =>
                {
                    Read(texts, "ReturnToMotherShipUITask", "ReturnToMotherShipUILayer/ReturnToMotherShipUIPrefab/Detail/InfoGroup/TargetSpaceStationNameText");
                    Read(texts, "MsgBoxForShipNotMeetTheRequirementsEnterStationUITask",
                        "MsgBoxForShipNotMeetTheRequirementsEnterStationUILayer/NonconformityOfShipUIPrefab/Detail/InfoGroup/JumpDistanceText");
                };
                // The whole input (about 150 s here).
                string pending;
                Assert.True(run.RunThroughJob(99, out pending), pending);
                Assert.Contains("ReturnToMotherShipUITask: 贝塔 I", texts);
                Assert.Contains("MsgBoxForShipNotMeetTheRequirementsEnterStationUITask: 阿尔法(1跳)", texts);
                lock (run.ServerLog)
                {
                    Assert.Contains(run.ServerLog, line => line.Contains("GMClientProtocolReq \"GMADDQUEST QuestId 21001\" -> 0"));
                    Assert.Contains(run.ServerLog, line => line.Contains("ship 1 docked at station 21001 in solar system 1002"));
                    Assert.Contains(run.ServerLog, line => line.Contains("QuestAcceptReq quest 21001 -> 0"));
                    // The box's Cancel left the ship docked: only the strike for Beta left a station.
                    Assert.Single(run.ServerLog.FindAll(line => line.Contains("SpaceStationLeaveForCelestialReq")));
                }
            }
        }

        private static void Read(HashSet<string> texts, string taskName, string path)
        {
            var task = UIManager.Instance?.FindUITaskWithName(taskName);
            var text = task != null && task.State == Task.TaskState.Running ? GameObject.Find("SceneRoot/UIRoot/" + path) : null;
            if (text != null)
            {
                texts.Add(taskName + ": " + text.GetComponent<UnityEngine.UI.Text>().text);
            }
        }
    }
}
