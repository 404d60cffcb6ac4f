/*
 * Fetches voice chat content for a list of message instance ids on one chat channel.
 * StartNetWorking picks the send call that matches the channel. The ack handler stores the
 * returned ChatContentVoice list and calls Stop, and VoiceContentList exposes that list
 * afterwards. The handler is attached to and removed from the player context's
 * EventOnGetVoiceContentAck in the register and unregister overrides.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 获取聊天语音数据的任务
    /// </summary>
    public class GetVoiceContentReqNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// This field holds the caller's list by reference, not a copy, so any change the caller
        /// makes before the request is sent goes into the request.
        /// </summary>
        private readonly List<ulong> m_instanceIdList;

        private readonly ChatChannel m_channel;

        /// <summary>
        /// The list starts empty, so VoiceContentList returns an empty list rather than null if no
        /// ack has been received.
        /// </summary>
        private List<ChatContentVoice> m_voiceContentList = new List<ChatContentVoice>();

        public GetVoiceContentReqNetTask(ChatChannel channel, List<ulong> instanceIdList) : base(10f, true, false, false)
        {
            m_channel = channel;
            m_instanceIdList = instanceIdList;
        }

        /// <summary>
        /// 注册网络事件
        /// </summary>
        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnGetVoiceContentAck += OnGetVoiceContentAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnGetVoiceContentAck -= OnGetVoiceContentAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            bool ret = false;
            // StarField, SolarSystem, Local and Guild each have their own send call. Any other
            // ChatChannel value reaches default, so ret stays false and nothing is sent. A missing
            // ProjectXPlayerContext also leaves ret false.
            switch (m_channel)
            {
                case ChatChannel.StarField:
                    if (playerCtx != null)
                        ret = playerCtx.SendStarFieldGetVoiceContentReq(m_instanceIdList);
                    break;
                case ChatChannel.SolarSystem:
                    if (playerCtx != null)
                        ret = playerCtx.SendSolarSystemGetVoiceContentReq(m_instanceIdList);
                    break;
                case ChatChannel.Local:
                    if (playerCtx != null)
                        ret = playerCtx.SendLocalGetVoiceContentReq(m_instanceIdList);
                    break;
                case ChatChannel.Guild:
                    if (playerCtx != null)
                        ret = playerCtx.SendGuildGetVoiceContentReq(m_instanceIdList);
                    break;
                default:
                    break;
            }
            return ret;
        }

        private void OnGetVoiceContentAck(List<ChatContentVoice> voiceList)
        {
            // The ack replaces the initial empty list with the received list rather than adding to
            // it.
            m_voiceContentList = voiceList;
            Stop();
        }

        /// <summary>
        /// 任务完成后，获得的语音聊天内容
        /// </summary>
        public List<ChatContentVoice> VoiceContentList
        {
            get { return m_voiceContentList; }
        }
    }
}
