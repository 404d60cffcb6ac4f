using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.LogicBlock.Alliance.DataContainer
{
    #region Members

    /// <summary>
    /// Members are guilds keyed by a uint id. Removal takes a GuildAllianceLeaveReason together
    /// with the guild id.
    /// </summary>
    public interface IAllianceDCMembers
    {
        /// <summary>
        /// 初始化成员列表
        /// </summary>
        /// <param name="memberList"></param>
        void Init(List<AllianceMemberInfo> memberList);

        /// <summary>
        /// 获取成员列表
        /// </summary>
        /// <returns></returns>
        List<AllianceMemberInfo> GetMemberList();

        /// <summary>
        /// 移除成员
        /// </summary>
        /// <param name="guildId"></param>
        /// <param name="reason"></param>
        void RemoveMember(uint guildId, GuildAllianceLeaveReason reason);
    }

    #endregion
}
