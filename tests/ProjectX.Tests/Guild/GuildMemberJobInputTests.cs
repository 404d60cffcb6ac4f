using System;
using EllaLio.ProjectX.Protocol;
using EllaLio.ZendaNex.Runtime.TaskNs;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using UnityEngine;
using Xunit;

namespace ProjectX.Tests.Guild
{
    /// <summary>
    /// Issue 57, point 3: guild.input founds the guild, a second player applies, and on the same
    /// server guild-members.input takes him in; in the jobs' grid (GuildMemberJobCtrlUITask) his cell
    /// tapped before he is chosen opens nothing, his HR officer cell after the member pop-up's EditJob
    /// opens the change's hint, whose Confirm gives the job and closes it.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class GuildMemberJobInputTests
    {
        [Fact]
        public void TheJobHintOpensOnlyForTheChosenMembersCellAndClosesOnceTheJobIsGiven()
        {
            using var run = new StationInputRun("guild.input");
            Assert.True(run.RunThroughJob(99, out var pending), pending);
            TaskManager.Instance.StopAllTasks();
            EngineLoop.Broadcast("OnApplicationQuit");
            using (var recruit = new GuildServerWorld.OtherPlayer(run.Server.TcpPort, "recruit", "Kai Moreno"))
            {
                Assert.Equal(0, recruit.Ask<GuildJoinAck>(new GuildJoinReq { GuildId = 1 }).Result);
            }
            // The grid's marks: the chosen row's (its name's ChooseImage, state Choose) and the held
            // jobs' (a cell's JobImage, state CanOperateJob or CanNotOperateJob).
            bool chosenMarked = false;
            int heldMarked = 0;
            run.OnFrame += () =>
            {
                var marks = UnityEngine.Object.FindObjectsOfType<Transform>();
                chosenMarked |= Array.Exists(marks, t => t.name == "ChooseImage" && t.parent.name == "MemberNameItem");
                heldMarked = Array.FindAll(marks, t => t.name == "JobImage").Length;
            };
            Assert.True(run.RunThroughJob(99, out pending, "guild-members.input"), pending);

            lock (run.ServerLog)
            {
                Assert.Single(run.ServerLog, line => line.Contains("GuildMemberJobUpdateReq"));
                Assert.Contains(run.ServerLog, line => line.EndsWith("GuildMemberJobUpdateReq recruit job 3 appointed -> 0"));
            }
            // The hint's content shows only in its AppointShow and RemoveShow states: closed again.
            var hint = Array.Find(GameObject.Find("SceneRoot").GetComponentsInChildren<Transform>(true), t => t.name == "ChangeJobHint");
            Assert.False(hint.Find("ContentGroup").gameObject.activeSelf);
            Assert.DoesNotContain(run.Logs, line => line.Contains("ChangeJobHint has no state"));
            foreach (var item in new[] { "MemberJobItem", "Unit", "MemberNameItem", "TitleItem", "ArrowsGroup", "MemberButton", "JurisdictionButton" })
            {
                Assert.DoesNotContain(run.Logs, line => line.Contains("CommonUIStateController " + item) && line.Contains(" has no state "));
            }
            // The leader's leader cell and the recruit's HR officer cell.
            Assert.True(chosenMarked);
            Assert.Equal(2, heldMarked);
        }
    }
}
