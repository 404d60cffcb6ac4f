/*
 * Client container call that takes the whole guild alliance invite list in one refresh; it extends
 * no base interface.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    public interface IGuildAllianceInviteDataContainerClient
    {
        /// <summary>
        /// 更新联盟邀请列表
        /// </summary>
        /// <param name="inviteList"></param>
        void RefreshAllianceInviteList(List<GuildAllianceInviteInfo> inviteList);
    }
}
