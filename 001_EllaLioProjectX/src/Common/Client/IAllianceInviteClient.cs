/*
 * Extends the shared alliance invite interface with one client callback that receives an alliance
 * invite.
 */
namespace EllaLio.ProjectX.Common.Client
{
    public interface IAllianceInviteClient : IAllianceInviteBase
    {
        /// <summary>
        /// 邀请加入联盟，可能是我被邀请，也可能是我的部门被邀请
        /// </summary>
        /// <param name="invite"></param>
        void AllianceInvite(AllianceInviteInfo invite);
    }
}
