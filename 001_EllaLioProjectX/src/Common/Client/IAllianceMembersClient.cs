using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Members are alliance guilds keyed by a uint guild id. A leader transfer names both the old
    /// and the new leader guild.
    /// </summary>
    public interface IAllianceMembersClient : IAllianceMembersBase
    {
        /// <summary>
        /// 联盟部门成员移除
        /// </summary>
        /// <param name="removedGuildId"></param>
        void AllianceMemberRemove(uint removedGuildId);
        
        /// <summary>
        /// 联盟盟主转让
        /// </summary>
        /// <param name="srcGuildId"></param>
        /// <param name="destGuildId"></param>
        void AllianceLeaderTransfer(uint srcGuildId, uint destGuildId);
    }
}
