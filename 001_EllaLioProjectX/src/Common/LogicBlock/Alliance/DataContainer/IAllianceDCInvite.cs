using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.LogicBlock.Alliance.DataContainer
{
    #region Invite

    /// <summary>
    /// Invites are identified by a ulong instance id for both removal and lookup. Init sets the
    /// whole list, and AddInvite adds one invite.
    /// </summary>
    public interface IAllianceDCInvite
    {
        /// <summary>
        /// 初始化邀请列表
        /// </summary>
        /// <param name="inviteList"></param>
        void Init(List<AllianceInviteInfo> inviteList);

        /// <summary>
        /// 增加邀请
        /// </summary>
        /// <param name="invite"></param>
        void AddInvite(AllianceInviteInfo invite);

        /// <summary>
        /// 移除邀请
        /// </summary>
        /// <param name="instanceId"></param>
        void RemoveInvite(ulong instanceId);

        /// <summary>
        /// 邀请列表
        /// </summary>
        /// <returns></returns>
        List<AllianceInviteInfo> GetInviteList();

        /// <summary>
        /// 获取邀请信息
        /// </summary>
        /// <param name="instanceId"></param>
        /// <returns></returns>
        AllianceInviteInfo GetInvite(ulong instanceId);
    }
    #endregion
}
