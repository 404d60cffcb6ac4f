using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Refresh takes the full invite list, while removal takes the instance id of a single invite.
    /// </summary>
    public interface IGuildAllianceClient : IGuildAllianceBase
    {
        /// <summary>
        /// 联盟信息更改
        /// </summary>
        /// <param name="allianceId"></param>
        /// <param name="allianceName"></param>
        /// <param name="allianceInfo"></param>
        void OnAllianceInfoChange(uint allianceId, string allianceName, AllianceLogoInfo allianceInfo);

        /// <summary>
        /// 更新联盟邀请列表
        /// </summary>
        /// <param name="inviteList"></param>
        void RefreshAllianceInviteList(List<GuildAllianceInviteInfo> inviteList);

        /// <summary>
        /// 联盟邀请移除
        /// </summary>
        /// <param name="instanceId"></param>
        void AllianceInviteRemove(ulong instanceId);
    }
}
