using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using ProjectX.Tests.Start;
using Xunit;

namespace ProjectX.Tests.Social
{
    /// <summary>
    /// The team as social.input plays it: the menu's team button creates a team, the other
    /// player's chat head opens its simple info panel, whose team button invites it; it takes the
    /// invitation and the team screen shows both; a second invitation to the member is refused by
    /// the client (nothing sent); the chat's team tab shows the join's notice with no player on its
    /// row; Leave takes the player out, the other member stays.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class TeamTests
    {
        private readonly SocialInputRun m_run = SocialInputRun.Run;

        [Fact]
        public void ATeamIsCreatedTheOtherPlayerInvitedAndJoinsAndThePlayerLeaves()
        {
            Assert.True(m_run.InputDone, m_run.Pending);
            Assert.Contains(m_run.ServerLog, line => line.EndsWith("TeamCreateReq -> 0, team 1"));
            Assert.Contains("OnLoadAllResCompleted task=CharacterSimpleInfoUITask(CharacterSimpleInfoUITask)", m_run.ClientLog);
            var invite = Assert.Single(m_run.ServerLog, line => line.Contains("TeamInviteReq"));
            Assert.EndsWith("TeamInviteReq Kai Morrow -> 0", invite);
            Assert.Contains(m_run.ServerLog, line => line.EndsWith("TeamInviteConfirmReq team 1 -> 0, members [Kai Morrow, Nova Reyes]"));
            Assert.Contains("【提示】Kai Morrow 加入了队伍", m_run.SystemNotices);
            Assert.Empty(m_run.NoticesWithAPlayer);
            Assert.Contains("OnTeamLeaveAck Result:0", m_run.ClientLog);
            Assert.Contains(m_run.ServerLog, line => line.EndsWith("TeamLeaveReq team 1 -> 0, members left [Kai Morrow]"));
            Assert.Contains("OnTeamInfoNtf TeamInstanceId:1 members:1", m_run.ClientLog);
            Assert.Contains("OnLoadAllResCompleted task=TeamMainUITask(TeamMainUITask)", m_run.ClientLog);
        }

        [Fact]
        public void TheClientSendsNoInvitationToAMemberOrIntoAFullTeam()
        {
            var team = new LogicBlockTeamClient();
            var members = new List<TeamMemberInfo> { new TeamMemberInfo { m_playerGameUserId = "player" }, new TeamMemberInfo { m_playerGameUserId = "pilot" } };
            team.OnTeamInfoNtf(1, members);
            int errCode;
            Assert.False(team.CheckCondForSendTeamInvite("pilot", out errCode));
            Assert.Equal((int)ErrorCodes.ErrTeamMemberAlready, errCode);
            team.OnTeamMemberAddNtf(new TeamMemberInfo { m_playerGameUserId = "third" });
            Assert.False(team.CheckCondForSendTeamInvite("fourth", out errCode));
            Assert.Equal((int)ErrorCodes.TeamMembersNum, errCode);
            // One left: the fourth player may be invited again.
            team.OnTeamMemberLeaveNtf("third");
            Assert.True(team.CheckCondForSendTeamInvite("fourth", out errCode));
        }
    }
}
