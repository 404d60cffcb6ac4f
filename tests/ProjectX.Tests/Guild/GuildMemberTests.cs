using System;
using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime.UI;
using Xunit;

namespace ProjectX.Tests.Guild
{
    /// <summary>
    /// Members: the leader gives a member a job and takes it back through the job screen's
    /// net task (GuildMemberJobUpdateReq), the staffing log lists the joins and job changes, a
    /// member with a job may not be sent out, one without may, and a member leaves while the
    /// leader may not.
    /// </summary>
    [Collection("GameManager")]
    public class GuildMemberTests
    {
        [Fact]
        public void TheLeaderGivesJobsTheLogListsThemAndMembersLeaveOrAreSentOut()
        {
            using (var world = new GuildServerWorld("leader", "Ada Stone"))
            using (var recruit = new GuildServerWorld.OtherPlayer(world, "recruit", "Kai Moreno"))
            using (var pilot = new GuildServerWorld.OtherPlayer(world, "pilot", "Ike Hart"))
            {
                var chinese = (int)GuildAllianceLanguageType.GuildAllianceLanguageType_Chinese;
                Assert.Equal(0, world.Run(new GuildCreateReqNetworkTask("Star Wardens", "STAR", chinese, (int)GuildJoinPolicy.AutoJoin, new ProGuildLogoInfo())).Result);
                var guildId = world.Ctx.GetLBGuild().GetGuildId();
                Assert.Equal(0, recruit.Ask<GuildJoinAck>(new GuildJoinReq { GuildId = guildId }).Result);
                Assert.Equal(0, pilot.Ask<GuildJoinAck>(new GuildJoinReq { GuildId = guildId }).Result);
                // The founding told the leader its job (a notice after the answer), which the
                // client's permission checks read.
                world.Tick(() => world.Ctx.GetLBGuild().CheckGuildPermission(GuildPermission.GuildPermission_AppointHROfficer));

                var hr = GuildJobType.GuildJobType_HROfficer;
                recruit.Messages.Clear();
                Assert.Equal(0, world.Run(new GuildMemberJobCtrlUITask.GuildMemberJobUpdateNetTask("recruit", hr, true)).UpdateAck.Result);
                Assert.Equal(new[] { (int)hr }, recruit.Wait<GuildMemberJobUpdateNtf>().Jobs);
                // A job is given once; a member with a job is not sent out.
                Assert.Equal(-1838, world.Run(new GuildMemberJobCtrlUITask.GuildMemberJobUpdateNetTask("recruit", hr, true)).UpdateAck.Result);
                Assert.Equal(-1815, world.Run(new GuildMemberRemoveReqNetTask("recruit")).Result);
                // The new officer may not name a manager: its job does not give that permission.
                Assert.Equal(-1807, recruit.Ask<GuildMemberJobUpdateAck>(new GuildMemberJobUpdateReq { PlayerGameUserId = "pilot", Jobs = (int)GuildJobType.GuildJobType_Manager, IsAppoint = true }).Result);
                Assert.Equal(0, world.Run(new GuildMemberJobCtrlUITask.GuildMemberJobUpdateNetTask("recruit", hr, false)).UpdateAck.Result);

                var log = world.Run(new GuildMemberStaffingLogReqNetTask(true));
                Assert.Equal(0, log.Result);
                var entries = world.Ctx.GetLBGuild().GetStaffingLogListInfo().listInfo.m_logList;
                Assert.Equal(new[] { GuildStaffingLogType.JobFire, GuildStaffingLogType.JobAppoint, GuildStaffingLogType.MemberAutoAdd, GuildStaffingLogType.MemberAutoAdd },
                    entries.Select(entry => entry.m_type));
                Assert.Equal(new[] { "Ada Stone", "Kai Moreno", ((int)hr).ToString() }, entries[1].m_formatStrParamList.Select(param => param.P1));
                // Asked again, as each open of the screen asks, with the version it holds: nothing is added twice.
                Assert.Equal(0, world.Run(new GuildMemberStaffingLogReqNetTask(true)).Result);
                Assert.Equal(4, entries.Count);

                // The member without a job is sent out (and told so); the other leaves; the leader
                // may not.
                pilot.Messages.Clear();
                Assert.Equal(0, world.Run(new GuildMemberRemoveReqNetTask("pilot")).Result);
                pilot.Wait<GuildLeaveNtf>();
                Assert.Equal(0, recruit.Ask<GuildLeaveAck>(new GuildLeaveReq()).Result);
                Assert.Equal(-1830, world.Run(new GuildInfoEditNetTask(GuildInfoEditNetTask.GuildInfoEditAction.Quit)).m_result);
                world.Run(new GuildMemberListInfoReqNetTask());
                Assert.Equal(new[] { "Ada Stone" }, world.Ctx.GetLBGuild().GetMemberListInfo().m_members.Select(member => member.m_runtimeInfo.m_name));
            }
        }

        [Fact]
        public void AnOfflineMemberIsListedWithTheTimeHeWasLastOnline()
        {
            using (var world = new GuildServerWorld("leader", "Ada Stone"))
            {
                var chinese = (int)GuildAllianceLanguageType.GuildAllianceLanguageType_Chinese;
                Assert.Equal(0, world.Run(new GuildCreateReqNetworkTask("Star Wardens", "STAR", chinese, (int)GuildJoinPolicy.AutoJoin, new ProGuildLogoInfo())).Result);
                using (var recruit = new GuildServerWorld.OtherPlayer(world, "recruit", "Kai Moreno"))
                {
                    Assert.Equal(0, recruit.Ask<GuildJoinAck>(new GuildJoinReq { GuildId = world.Ctx.GetLBGuild().GetGuildId() }).Result);
                }
                var guild = world.Ctx.GetLBGuild();
                GuildMemberInfo kai = null;
                world.Tick(() =>
                {
                    world.Run(new GuildMemberListInfoReqNetTask());
                    kai = guild.GetMemberListInfo().m_members.Find(member => member.m_runtimeInfo.m_name == "Kai Moreno");
                    return kai != null && !kai.m_runtimeInfo.m_isOnline;
                });
                // The member row shows the time since then in its largest unit ("3 天" and the
                // "前" of StringTable 70 for three days).
                var since = world.Ctx.GetCurrServerTime() - kai.m_runtimeInfo.m_lastOnlineTime;
                Assert.InRange(since.TotalMinutes, 0, 1);
                Assert.Equal("3 天", StringFormatUtil.GetTimeSpanMaxUnitString(TimeSpan.FromDays(3.5)));
            }
        }
    }
}
