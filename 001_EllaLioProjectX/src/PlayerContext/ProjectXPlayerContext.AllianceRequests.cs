using System.Collections.Generic;
using EllaLio.ProjectX.Protocol;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// The alliance requests of the guild leader's screens; each answer comes back through the
    /// handler of the matching ack in ProjectXPlayerContext.AllianceMessages.cs.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        public bool SendAllianceCreateReq(string allianceName, int region, ProAllianceLogoInfo logoInfo)
        {
            Debug.Log(string.Format("SendAllianceCreateReq name:{0} region:{1}", allianceName, region));
            var req = new AllianceCreateReq
            {
                AllianceName = allianceName,
                LanguageType = region,
                LogoInfo = logoInfo
            };
            return SendRequest(req, "SendAllianceCreateReq");
        }

        /// <summary>
        /// The alliances the guild can see.
        /// </summary>
        public bool SendAllianceListReq()
        {
            return SendRequest(new AllianceListReq(), "SendAllianceListReq");
        }

        public bool SendAllianceDismissReq(uint allianceId)
        {
            return SendRequest(new AllianceDismissReq { AllianceId = allianceId }, "SendAllianceDismissReq");
        }

        public bool SendAllianceInfoReq(uint allianceId)
        {
            return SendRequest(new AllianceInfoReq { AllianceId = allianceId }, "SendAllianceInfoReq");
        }

        /// <summary>
        /// The guild's alliance battle reports.
        /// </summary>
        public bool SendAllianceBattleListReq(uint allianceId)
        {
            return SendRequest(new AllianceGuildBattleSimpleReportInfoReq { AllianceId = allianceId }, "SendAllianceBattleListReq");
        }

        /// <summary>
        /// Invites the guild into the alliance.
        /// </summary>
        public bool SendAllianceInviteReq(uint allianceId, uint guildId)
        {
            return SendRequest(new AllianceInviteReq { AllianceId = allianceId, GuildId = guildId }, "SendAllianceInviteReq");
        }

        /// <summary>
        /// The player's guild joins the alliance by the invitation it got.
        /// </summary>
        public bool SendAllianceInviteAcceptReq(uint allianceId, ulong invitationId)
        {
            var req = new AllianceInviteAcceptReq { AllianceId = allianceId, InstanceId = invitationId };
            return SendRequest(req, "SendAllianceInviteAcceptReq");
        }

        public bool SendAllianceInviteRemoveReq(uint allianceId, ulong invitationId)
        {
            var req = new AllianceInviteRemoveReq { AllianceId = allianceId, InstanceId = invitationId };
            return SendRequest(req, "SendAllianceInviteRemoveReq");
        }

        /// <summary>
        /// The invitations the player's guild has received.
        /// </summary>
        public bool SendGuildAllianceInviteListReq()
        {
            return SendRequest(new GuildAllianceInviteListReq(), "SendGuildAllianceInviteListReq");
        }

        /// <summary>
        /// Hands the alliance's lead to the guild.
        /// </summary>
        public bool SendAllianceLeaderTransferReq(uint allianceId, uint guildId)
        {
            var req = new AllianceLeaderTransferReq { AllianceId = allianceId, GuildId = guildId };
            return SendRequest(req, "SendAllianceLeaderTransferReq");
        }

        /// <summary>
        /// The player's guild leaves the alliance.
        /// </summary>
        public bool SendAllianceLeaveReq(uint allianceId)
        {
            return SendRequest(new AllianceMemberLeaveReq { AllianceId = allianceId }, "SendAllianceLeaveReq");
        }

        public bool SendAllianceMemberRemoveReq(uint allianceId, uint guildId)
        {
            var req = new AllianceMemberRemoveReq { AllianceId = allianceId, GuildId = guildId };
            return SendRequest(req, "SendAllianceMemberRemoveReq");
        }

        public bool SendAllianceLogoSetReq(int bgId, int paintingId, int bgColorId, int paintingColorId)
        {
            var req = new AllianceLogoSetReq
            {
                BgId = bgId,
                PaintingId = paintingId,
                BgColorId = bgColorId,
                PaintingColorId = paintingColorId
            };
            return SendRequest(req, "SendAllianceLogoSetReq");
        }

        public bool SendAllianceNameSetReq(uint allianceId, string name)
        {
            return SendRequest(new AllianceNameSetReq { AllianceId = allianceId, Name = name }, "SendAllianceNameSetReq");
        }

        public bool SendAllianceSetRegionAndAnnouncementReq(uint allianceId, int region, string announcement)
        {
            var req = new AllianceSetRegionAndAnnouncementReq
            {
                AllianceId = allianceId,
                LanguageType = region,
                Announcement = announcement
            };
            return SendRequest(req, "SendAllianceSetRegionAndAnnouncementReq");
        }

        /// <summary>
        /// The simple infos of the alliances, for the names and logos shown beside guilds.
        /// </summary>
        public bool SendAllianceSimpleInfoGetReq(List<uint> allianceIdList)
        {
            var req = new AllianceSimpleInfoGetReq();
            req.AllianceIdList.AddRange(allianceIdList);
            return SendRequest(req, "SendAllianceSimpleInfoGetReq");
        }
    }
}
