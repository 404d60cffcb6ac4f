/*
 * Sends the player's personal guild fleet setting to the server and waits for an ack carrying a
 * result code. The setting is kept from construction until StartNetWorking passes it to the send
 * call. The ack handler is hooked and unhooked on the ProjectXPlayerContext, stores the code and
 * stops the task.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Common;
using EllaLio.Utils;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class PlayerGuildFleetSettingUpdateReqNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Stored as given, with no null check here, and passed unchanged to the send call.
        /// </summary>
        private GuildFleetPersonalSetting m_guildFleetPersonalSetting;
        private int m_result;

        public PlayerGuildFleetSettingUpdateReqNetTask(GuildFleetPersonalSetting fleetSetting) : base(10f)
        {
            // Result reads -1 until an ack arrives.
            m_result = -1;
            m_guildFleetPersonalSetting = fleetSetting;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var projectContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (projectContext != null)
            {
                projectContext.EventOnPlayerGuildFleetSettingUpdateAck += OnPlayerGuildFleetSettingUpdateAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var projectContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (projectContext != null)
            {
                projectContext.EventOnPlayerGuildFleetSettingUpdateAck -= OnPlayerGuildFleetSettingUpdateAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var projectContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // When the cast fails the request is not sent and false is returned.
            return projectContext!=null&& projectContext.SendPlayerGuildFleetSettingUpdateReq(m_guildFleetPersonalSetting);
        }

        private void OnPlayerGuildFleetSettingUpdateAck(int result)
        {
            // Storing before Stop leaves the code readable once the task has ended.
            m_result = result;
            Stop();
        }

        public int Result { get { return m_result; } }
    }
}
