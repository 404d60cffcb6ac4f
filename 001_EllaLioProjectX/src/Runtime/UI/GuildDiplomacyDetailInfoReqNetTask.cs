/*
 * Asks the server for guild diplomacy detail information for one of two lists selected by a flag,
 * together with a version number. The task subscribes to the acknowledgement event on the player
 * context, stores the integer result it carries and stops. Result then exposes that code, which
 * keeps its default of 0 until an acknowledgement arrives.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 公会外交详细信息获取Task
    /// </summary>
    public class GuildDiplomacyDetailInfoReqNetTask : NetWorkTransactionTask
    {
        private bool m_friend;
        private uint m_version;
        private int m_result;

        public GuildDiplomacyDetailInfoReqNetTask(bool isFriendList, uint version)
            : base(10f, true, false, false)
        {
            m_friend = isFriendList;
            m_version = version;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerCtx =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (null != playerCtx)
            {
                playerCtx.EventOnGuildDiplomacyDetailInfoAck += GuildDiplomacyDetailInfoAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerCtx =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (null != playerCtx)
            {
                // Removes the same method group added in RegisterNetworkEvent, so the handler is
                // detached rather than left on the context.
                playerCtx.EventOnGuildDiplomacyDetailInfoAck -= GuildDiplomacyDetailInfoAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerCtx =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            return playerCtx != null &&
                   playerCtx.SendGuildDiplomacyDetailInfoReq(m_friend, !m_friend, m_version);
        }

        private void GuildDiplomacyDetailInfoAck(int result)
        {
            m_result = result;
            Stop();
        }

        public int Result
        {
            get { return m_result; }
        }
    }
}
