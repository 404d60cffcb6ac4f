using System;
using EllaLio.ProjectX.Protocol;
using EllaLio.ZendaNex.Runtime.TaskNs;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

namespace ProjectX.Tests.Guild
{
    /// <summary>
    /// guild.input founds the guild, a second player applies, and on the same
    /// server guild-members.input takes him in; in the jobs' grid (GuildMemberJobCtrlUITask) his cell
    /// tapped before he is chosen opens nothing, his HR officer cell after the member pop-up's EditJob
    /// opens the change's hint, whose Confirm gives the job and closes it; taken back, the staffing
    /// log's and the moments' lists show all three of their rows. With
    /// a third member, the member list and the grid show three rows, and the third is sent out.
    /// The recruit's leader cell hands the guild over to him and takes it back.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class GuildMemberJobInputTests
    {
        [Fact]
        public void TheJobHintOpensOnlyForTheChosenMembersCellAndClosesOnceTheJobIsGiven()
        {
            using var run = new StationInputRun("guild.input");
            // The rows the staffing log's and the moments' lists showed when last shown; the most
            // the member list and the jobs' grid showed at once.
            int logRows = 0, momentRows = 0, memberRows = 0, gridRows = 0;
            run.OnFrame += () =>
            {
                var rows = Object.FindObjectsOfType<Transform>();
                var shown = Array.FindAll(rows, t => t.name == "GuildMemberStaffingLogItemPrefab(Clone)" && t.parent != null && t.parent.name == "Content").Length;
                logRows = shown > 0 ? shown : logRows;
                shown = Array.FindAll(rows, t => t.name == "GuildMomentsListItem(Clone)" && t.parent != null && t.parent.name == "Content").Length;
                momentRows = shown > 0 ? shown : momentRows;
                memberRows = Math.Max(memberRows, Array.FindAll(rows, t => t.name == "GuildMemberItemUIPrefab" && t.parent != null && t.parent.name == "Content").Length);
                gridRows = Math.Max(gridRows, Array.FindAll(rows, t => t.name == "MemberNameItem" && t.parent != null && t.parent.name == "Content").Length);
            };
            Assert.True(run.RunThroughJob(99, out var pending), pending);
            TaskManager.Instance.StopAllTasks();
            EngineLoop.Broadcast("OnApplicationQuit");
            using (var recruit = new GuildServerWorld.OtherPlayer(run.Server.TcpPort, "recruit", "Kai Moreno"))
            {
                Assert.Equal(0, recruit.Ask<GuildJoinAck>(new GuildJoinReq { GuildId = 1 }).Result);
            }
            using (var pilot = new GuildServerWorld.OtherPlayer(run.Server.TcpPort, "pilot", "Ike Hart"))
            {
                Assert.Equal(0, pilot.Ask<GuildJoinAck>(new GuildJoinReq { GuildId = 1 }).Result);
            }
            // The grid's marks: the chosen row's (its name's ChooseImage, state Choose) and the held
            // jobs' (a cell's JobImage, state CanOperateJob or CanNotOperateJob).
            bool chosenMarked = false;
            int heldMarked = 0;
            run.OnFrame += () =>
            {
                var marks = UnityEngine.Object.FindObjectsOfType<Transform>();
                chosenMarked |= Array.Exists(marks, t => t.name == "ChooseImage" && t.parent.name == "MemberNameItem");
                heldMarked = Math.Max(heldMarked, Array.FindAll(marks, t => t.name == "JobImage").Length);
            };
            // The HR officer's column head counts its holders: the most it showed.
            int hrOfficers = 0;
            run.OnFrame += () =>
            {
                foreach (var title in Object.FindObjectsOfType<EllaLio.ProjectX.Runtime.UI.GuildJobCtrlTitleItemController>())
                {
                    if (title.m_job == EllaLio.ConfigData.GuildJobType.GuildJobType_HROfficer && int.TryParse(title.m_number.text, out var count))
                    {
                        hrOfficers = Math.Max(hrOfficers, count);
                    }
                }
            };
            // The Jurisdiction tab's permission rows (ConfigDataGuildPermissionInfo),
            // the names its rows show and each row's marks, one a job column.
            int permissionRows = 0;
            var permissionNames = new System.Collections.Generic.Dictionary<int, string>();
            var permissionMarks = new System.Collections.Generic.Dictionary<int, string>();
            run.OnFrame += () =>
            {
                var names = GameObject.Find("SceneRoot/UIRoot/GuildMemberJobCtrlLayer/GuildJobCtrlUIPrefab/Jurisdiction/NameGroup");
                if (names == null || !names.activeInHierarchy)
                {
                    return;
                }
                permissionRows = Math.Max(permissionRows, names.GetComponent<EllaLio.ProjectX.Runtime.UI.CrossScroll.CrossScrollRect>().totalCount);
                foreach (var item in Object.FindObjectsOfType<EllaLio.ProjectX.Runtime.UI.GuildJobCtrlJurisdictionNameItemController>())
                {
                    if (item.transform.parent.name == "Content")
                    {
                        permissionNames[item.GetItemIndex()] = item.m_name.text;
                    }
                }
                foreach (var item in Object.FindObjectsOfType<EllaLio.ProjectX.Runtime.UI.GuildJobCtrlJurisdictionContentItemController>())
                {
                    if (item.transform.parent.name == "Content")
                    {
                        permissionMarks[item.GetItemIndex()] = string.Join(" ", Array.ConvertAll(item.m_unitStates, unit => unit.GetCurrentUIState()?.StateName));
                    }
                }
            };
            Assert.True(run.RunThroughJob(99, out pending, "guild-members.input"), pending);

            lock (run.ServerLog)
            {
                Assert.Equal(new[] { "GuildMemberJobUpdateReq recruit job 3 appointed -> 0", "GuildMemberJobUpdateReq recruit job 3 fired -> 0", "GuildMemberJobUpdateReq recruit job 1 appointed -> 0" },
                    run.ServerLog.FindAll(line => line.Contains("GuildMemberJobUpdateReq")).ConvertAll(line => line.Substring(line.IndexOf("GuildMemberJobUpdateReq"))));
                // The leader's cell starts the handover to the recruit and, chosen again, takes it back.
                Assert.Contains(run.ServerLog, line => line.EndsWith("GuildLeaderTransferAbortReq -> 0"));
                Assert.Contains(run.ServerLog, line => line.EndsWith("GuildMemberListInfoReq -> 0, 3 members"));
                Assert.Contains(run.ServerLog, line => line.EndsWith("GuildMemberRemoveReq pilot -> 0"));
                Assert.Contains(run.ServerLog, line => line.EndsWith("GuildMomentsLatestListReq after 0 -> 0, 5 moments"));
            }
            Assert.Equal(3, memberRows);
            Assert.Equal(3, gridRows);
            // Each list shows every row it holds: the staffing log's three entries (the job taken
            // back, the job, the consent) and its trailing row, the moments' three (the join, the
            // announcement, the founding).
            Assert.Equal(6, logRows);
            Assert.Equal(5, momentRows);
            // The hint's content shows only in its AppointShow and RemoveShow states: closed again.
            var hint = Array.Find(GameObject.Find("SceneRoot").GetComponentsInChildren<Transform>(true), t => t.name == "ChangeJobHint");
            Assert.False(hint.Find("ContentGroup").gameObject.activeSelf);
            Assert.DoesNotContain(run.Logs, line => line.Contains("ChangeJobHint has no state"));
            foreach (var item in new[] { "MemberJobItem", "Unit", "MemberNameItem", "TitleItem", "ArrowsGroup", "MemberButton", "JurisdictionButton" })
            {
                Assert.DoesNotContain(run.Logs, line => line.Contains("CommonUIStateController " + item) && line.Contains(" has no state "));
            }
            // The permissions, each named; the leader, the deputy and the HR officer all review
            // applications, only the leader dissolves the guild.
            Assert.Equal(36, permissionRows);
            Assert.Equal("审核入团申请", permissionNames[0]);
            Assert.Equal("解散军团", permissionNames[3]);
            Assert.Equal("Choose Choose Choose", permissionMarks[0]);
            Assert.Equal("Choose Forbid Forbid", permissionMarks[3]);
            // The eleventh row on screen, past the pools' first four, is filled
            // too; the deputy may appoint a support officer.
            Assert.Equal("任命后勤官", permissionNames[10]);
            Assert.Equal("Choose Choose Forbid", permissionMarks[10]);
            // The diplomacy's tip for a missing permission names it from the same rows.
            Assert.Contains("设置外交关系", EllaLio.ProjectX.Runtime.UI.StringFormatUtil.GetNeedPermissionStrByPermission(EllaLio.ConfigData.GuildPermission.GuildPermission_DiplomacyUpdate));
            // At most: the leader's leader cell and the recruit's HR officer cell, before it is taken back.
            Assert.True(chosenMarked);
            Assert.Equal(2, heldMarked);
            // The job given to the recruit is counted at once (the job change refreshes the counts).
            Assert.Equal(1, hrOfficers);
        }
    }
}
