using System;
using EllaLio.ProjectX.Protocol;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// Guild actions: the list, creating, deleting and updating one, and the notice that an
    /// action's quest was completed or failed.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        public void OnGuildActionInfoAck(GuildActionInfoAck ack)
        {
            Debug.Log(string.Format("OnGuildActionInfoAck result {0} count {1}", ack.Result, ack.GuildActionList.Count));
            m_lbGuild.OnGuildActionInfoAck(ack);
            EventGuildActionInfoAck?.Invoke(ack);
        }

        public void OnGuildActionCreateAck(GuildActionCreateAck ack)
        {
            Debug.Log(string.Format("OnGuildActionCreateAck result {0}", ack.Result));
            m_lbGuild.OnGuildActionCreateAck(ack);
            EventGuildActionCreateAck?.Invoke(ack);
        }

        public void OnGuildActionDeleteAck(GuildActionDeleteAck ack)
        {
            Debug.Log(string.Format("OnGuildActionDeleteAck result {0} instanceId {1}", ack.Result, ack.InstanceId));
            m_lbGuild.OnGuildActionDeleteAck(ack);
            EventGuildActionDeleteAck?.Invoke(ack);
        }

        /// <summary>
        /// A reply without action info means the action no longer exists; the logic block drops it.
        /// </summary>
        public void OnGuildActionInfoUpdateAck(GuildActionInfoUpdateAck ack)
        {
            Debug.Log(string.Format("OnGuildActionInfoUpdateAck result {0} instanceId {1}", ack.Result, ack.InstanceId));
            if (ack.Result == 0)
            {
                m_lbGuild.OnGuildActionInfoUpdateAck(ack);
            }
            EventGuildActionInfoUpdateAck?.Invoke(ack);
        }

        /// <summary>
        /// The solar system notice screen shows the success or failure tip.
        /// </summary>
        public void GuildActionCompletedOrFailedNtf(GuildActionCompletedOrFailedNtf ntf)
        {
            Debug.Log(string.Format("GuildActionCompletedOrFailedNtf isFailed {0}", ntf.IsFailed));
            EventGuildActionQuestResultNtf?.Invoke(ntf);
        }
    }
}
