/*
 * Runs chat voice work in the background with no UI layers or controllers of its own. Team, guild
 * and alliance chat notifications from other players go into a queue of unread voice messages when
 * that channel's auto-play flag is on. Each tick, when no player voice is playing, the oldest
 * queued message is played, with its audio fetched from the server first if needed. The tick also
 * unmutes audio once the estimated playback end has passed, clears the chat cache at intervals
 * while the chat UI task is not running, sends compressed voice packets produced by the voice
 * thread, and ticks the voice recorder. Several of these steps rely on the chat UI task reference
 * passed in through InitChatUITaskRef.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.TaskNs;
using AudioType = EllaLio.ZendaNex.Runtime.AudioType;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ChatBGUITask : UITaskBase
    {
        /// <summary>
        /// Mode name registered in InitlizeBeforeManagerStartIt. It is a public static field, not a
        /// constant, so other code can reassign it.
        /// </summary>
        public static string m_chatModeAutoPlay = "AutoPlayVoice";

        public const string TaskName = "ChatBGUITask";

        /// <summary>
        /// Empty layer and controller arrays, returned by the overrides below, so the task creates
        /// no views.
        /// </summary>
        private readonly LayerDesc[] m_layerDescArray = new LayerDesc[0];
        private readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[0];

        /// <summary>
        /// Estimated end of the current player voice. DateTime.MaxValue means nothing is pending,
        /// so TickForPlayerVoice will not fire.
        /// </summary>
        private DateTime m_playerVoiceStopTime = DateTime.MaxValue;
        //同一时间只播放一个频道的语音，避免频繁切换频道
        private ChatChannel m_playChannel;

        private ChatUITask m_chatUITask;

        /// <summary>
        /// Starts at MinValue, so the first tick after a chat UI reference is set tries to clear
        /// the cache at once.
        /// </summary>
        private DateTime m_nextClearChatCacheTime = DateTime.MinValue;

        /// <summary>
        /// At most one of these three flags is true, because each setter that turns one flag on
        /// turns the other two off.
        /// </summary>
        private bool m_isAllianceAutoPlay;
        private bool m_isGuildAutoPlay;
        private bool m_isTeamAutoPlay;
        //未读语音消息
        private readonly LinkedList<ChatInfo> m_unReadVoiceMsgCache = new LinkedList<ChatInfo>();

        private const int VoiceChannels = 1;

        /// <summary>
        /// Seconds added to a clip's length to get its stop time.
        /// </summary>
        private const int ClearAddTime = 1;
        /// <summary>
        /// Minutes to wait before retrying a cache clear that was put off because the chat UI was
        /// running.
        /// </summary>
        private const int ClearAddTimeLastClearFail = 5;

        public ChatBGUITask(string name) : 
            base(name)
        {
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Handlers are attached and the voice thread is started before the base start, and
            // OnStop undoes both.
            RegisterEvent();
            PlayerVoiceHandleThread.Instance.Start();
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            UnregisterEvent();
            PlayerVoiceHandleThread.Instance.Stop();
            base.OnStop();
        }

        protected override void OnTick()
        {
            // Playback starts here, and the stop check for it comes last in the same tick.
            UpdateAutoVoicePlay();
            ClearChatCache();
            VoiceRecordHelper.Instance.Tick();
            TickForSendChatMsg();
            TickForPlayerVoice();
        }

        protected override void UpdateView()
        {

        }

        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            RegisterModesDefine(m_chatModeAutoPlay, new string[0]);
        }

        protected override void CheckLayerDescArray(List<LayerDesc> layerDescArray)
        {
        }

        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return this.m_layerDescArray;
            }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return this.m_uiCtrlDescArray;
            }
        }

        protected void TickForPlayerVoice()
        {
            // Example: a 4-second clip started at time T gets a stop time of T+5s, and the first
            // tick after that ends it.
            if (this.m_playerVoiceStopTime < Timer.m_currTime)
            {
                OnPlayerVoiceEnd();
                // Resetting to MaxValue makes OnPlayerVoiceEnd run only once for each playback.
                this.m_playerVoiceStopTime = DateTime.MaxValue;
            }
        }

        protected void RegisterEvent()
        {
            // PlayerCtx is null when the game's context is not a ProjectXPlayerContext, and then
            // no handlers are attached.
            if (this.PlayerCtx != null)
            {
                // 聊天消息
                this.PlayerCtx.EventOnTeamChatNtf += OnTeamChatNtf;
                this.PlayerCtx.EventOnGuildChatNtf += OnGuildChatNtf;
                this.PlayerCtx.EventOnAllianceChatNtf += OnAllianceChatNtf;
            }
        }

        protected void UnregisterEvent()
        {
            if (this.PlayerCtx != null)
            {
                // 聊天消息
                this.PlayerCtx.EventOnTeamChatNtf -= OnTeamChatNtf;
                this.PlayerCtx.EventOnGuildChatNtf -= OnGuildChatNtf;
                this.PlayerCtx.EventOnAllianceChatNtf -= OnAllianceChatNtf;
            }
        }

        private void GetVoiceContentAndPlayVoice(ChatContentVoice chatInfo, Action onStartPlayVoice = null)
        {
            // If audio bytes are already present, the clip plays at once. Otherwise the bytes are
            // requested by instance id. With neither, nothing happens.
            if(chatInfo.m_voice != null)
            {
                PlayPlayerVoice(chatInfo, onStartPlayVoice);
            }
            else if(chatInfo.m_instanceId != 0ul)
            {
                // The request is tagged with the current m_playChannel, which is the channel of
                // the latest queued notification.
                var getVoiceContentReqNetTask = new GetVoiceContentReqNetTask(m_playChannel,new List<ulong>(){chatInfo.m_instanceId});
                getVoiceContentReqNetTask.EventOnStop += (Task task) =>
                {
                    var getVoiceContentReqTask = task as GetVoiceContentReqNetTask;
                    // On a network error the message is dropped silently, since it was already
                    // taken out of the queue.
                    if(getVoiceContentReqTask != null && !getVoiceContentReqTask.IsNetworkError)
                    {
                        foreach(var voice in getVoiceContentReqTask.VoiceContentList)
                        {
                            if(voice.m_instanceId == chatInfo.m_instanceId)
                            {
                                chatInfo.m_voice = voice.m_voice;
                                chatInfo.m_audioFrequency = voice.m_audioFrequency;
                                chatInfo.m_sampleLength = voice.m_sampleLength;
                                break;
                            }
                        }
                        // If no returned entry matches the instance id, m_voice is still null, and
                        // PlayPlayerVoice does nothing.
                        PlayPlayerVoice(chatInfo, onStartPlayVoice);
                    }
                };
                getVoiceContentReqNetTask.Start();
            }
        }
        private void PlayPlayerVoice(ChatContentVoice chatInfo, Action onStartPlayVoice = null)
        {
            // A null or empty payload returns early, so no stop time is set, the message stays
            // unread and the callback does not run.
            if(chatInfo.m_voice != null && chatInfo.m_voice.Length != 0)
            {
                // Decompresses the payload to m_sampleLength float samples, then builds a mono
                // clip at the message's frequency from them.
                float[] voiceDate = AudioCompressorHelper.Decompress(chatInfo.m_voice , chatInfo.m_sampleLength);
                VoiceChatUtils.NormalizeVolume(voiceDate);
                AudioClip voiceContent = AudioClip.Create("TempClip" , chatInfo.m_sampleLength , 1 , chatInfo.m_audioFrequency, false);
                voiceContent.SetData(voiceDate , 0);
        
                Debug.Log("ChatBGUITask::PlayPlayerVoice::SetVolumeToZero == true");
                // Other audio is muted while the voice plays, and OnPlayerVoiceEnd reverses this.
                GameManager.Instance.AudioManager.SetVolumeToZero(true, true, false, true);
                GameManager.Instance.AudioManager.PlayPlayerVoice(voiceContent, 1f);

                // Setting the stop time arms TickForPlayerVoice.
                PlayerVoiceStopTime = Timer.m_currTime.AddSeconds(chatInfo.m_voiceLenth + ClearAddTime);
                //声音语音置为已读
                if (!chatInfo.m_isRead)
                {
                    chatInfo.m_isRead = true;
                }
                if (onStartPlayVoice != null)
                {
                    onStartPlayVoice();
                }
            }
        }

        private void OnPlayerVoiceEnd()
        {
            // While the user holds the record button, unmuting is handed to the recorder, which
            // resumes background music later.
            if(m_chatUITask != null && m_chatUITask.IsSoundRecordButtonDown)
            {
                VoiceRecordHelper.Instance.SetNeedResumeBGM();
            }
            else
            {
                Debug.Log("ChatUITask::OnPlayerVoiceEnd::OnPlayerVoiceEnd == false");
                GameManager.Instance.AudioManager.SetVolumeToZero(false, false, false, false);
            }
        }
        // 聊天消息
        protected void OnAllianceChatNtf(ChatInfo chatInfo, ChatExtraOutputLocationType extraOutputType)
        {
            // Messages are matched to the local player by name, so a player's own voice messages
            // are never queued.
            if (chatInfo.m_playerInfo.m_name == this.PlayerCtx.m_playerName)
            {
                return;
            }

            // Only voice messages are queued, and only when this channel's auto-play is on. The
            // extra output type is ignored.
            if (m_isAllianceAutoPlay && chatInfo.m_contentType == ChatContentType.Voice)
            {
                m_playChannel = ChatChannel.Alliance;
                m_unReadVoiceMsgCache.AddLast(chatInfo);
            }
        }

        protected void OnGuildChatNtf(ChatInfo chatInfo, ChatExtraOutputLocationType extraOutputType)
        {
            if (chatInfo.m_playerInfo.m_name == this.PlayerCtx.m_playerName)
            {
                return;
            }

            if (m_isGuildAutoPlay && chatInfo.m_contentType == ChatContentType.Voice)
            {
                m_playChannel = ChatChannel.Guild;
                m_unReadVoiceMsgCache.AddLast(chatInfo);
            }
        }

        private void OnTeamChatNtf(ChatInfo chatInfo)
        {
            if (chatInfo.m_playerInfo.m_name == this.PlayerCtx.m_playerName)
            {
                return;
            }

            if (m_isTeamAutoPlay && chatInfo.m_contentType == ChatContentType.Voice)
            {
                m_playChannel = ChatChannel.Team;
                m_unReadVoiceMsgCache.AddLast(chatInfo);
            }
        }

        public void SetBGPlayChannel(ChatChannel channel)
        {
            m_playChannel = channel;
        }

        public void ClearChatUITaskRef()
        {
            this.m_chatUITask = null;
        }

        public void InitChatUITaskRef(ChatUITask chatUITask)
        {
            this.m_chatUITask = chatUITask;
        }

        public void ClearUnReadVoiceCache()
        {
            m_unReadVoiceMsgCache.Clear();
        }

        /// <summary>
        /// Sets the play channel even when the list is null or empty. Entries are appended after
        /// any messages already queued.
        /// </summary>
        public void AddMsgToUnReadVoiceCache(ChatChannel channel, List<ChatContentVoice> voiceList)
        {
            m_playChannel = channel;
            if (voiceList != null && voiceList.Count != 0)
            {
                foreach (var voice in voiceList)
                {
                    m_unReadVoiceMsgCache.AddLast(voice);
                }
            }
        }

        /// <summary>
        /// Turning this flag on turns off team and guild auto-play. Turning it off leaves the other
        /// flags unchanged.
        /// </summary>
        public void SetAllianceAutoPlayState(bool isAutoPlay)
        {
            this.m_isAllianceAutoPlay = isAutoPlay;
            if (this.m_isAllianceAutoPlay)
            {
                this.m_isTeamAutoPlay = false;
                this.m_isGuildAutoPlay = false;
            }
        }

        public void SetGuildAutoPlayState(bool isAutoPlay)
        {
            this.m_isGuildAutoPlay = isAutoPlay;
            if (this.m_isGuildAutoPlay)
            {
                this.m_isTeamAutoPlay = false;
                this.m_isAllianceAutoPlay = false;
            }
        }

        public void SetTeamAutoPlayState(bool isAutoPlay)
        {
            this.m_isTeamAutoPlay = isAutoPlay;
            if(this.m_isTeamAutoPlay)
            {
                this.m_isAllianceAutoPlay = false;
                this.m_isGuildAutoPlay = false;
            }
        }

        public bool GetGuildAutoPlayState()
        {
            return m_isGuildAutoPlay;
        }

        public bool GetAllianceAutoPlayState()
        {
            return m_isAllianceAutoPlay;
        }

        public bool GetTeamAutoPlayState()
        {
            return m_isTeamAutoPlay;
        }

        private void UpdateAutoVoicePlay()
        {
            // Only one voice plays at a time. The queue is read only while no player-voice audio
            // is playing.
            if (GameManager.Instance.AudioManager.IsAudioPlaying(AudioType.PlayerVoice))
            {
                return;
            }

            if (m_unReadVoiceMsgCache != null && m_unReadVoiceMsgCache.Count != 0)
            {
                ChatInfo voiceChatInfo = m_unReadVoiceMsgCache.First.Value;
                // The message is removed before playback starts, so a failed fetch or an empty
                // payload loses it.
                m_unReadVoiceMsgCache.RemoveFirst();
                GetVoiceContentAndPlayVoice(voiceChatInfo as ChatContentVoice,
                    () =>
                    {
                        // Runs only once playback starts. It marks the message as current in the
                        // scroll view, and restarts the animation only if the chat UI is running.
                        if (m_chatUITask != null)
                        {
                            m_chatUITask.m_scrollViewCtrl.SetCurrPlayChatInfo(voiceChatInfo);
                            if (m_chatUITask.State == Task.TaskState.Running)
                            {
                                m_chatUITask.StopCurrPlayVoiceAnimation();
                                m_chatUITask.PlayChatVoiceAnimation(voiceChatInfo);
                            }
                        }
                    }
                );
            }
        }

        private void ClearChatCache()
        {
            // No clearing happens until InitChatUITaskRef has set a chat UI reference.
            if (m_chatUITask != null && m_nextClearChatCacheTime < Timer.m_currTime)
            {
                // The cache is cleared only while the chat UI is not running. After that the next
                // try is one hour later, and if the UI was running it is five minutes later.
                if (m_chatUITask.State != Task.TaskState.Running)
                {
                    Debug.Log("ChatBGUITask::ClearChatCache Ok !");
                    ((LogicBlockChatClient)PlayerCtx.GetLBChat()).ClearChatCacheList();
                    m_nextClearChatCacheTime = Timer.m_currTime.AddHours(1);
                }
                else
                {
                    Debug.Log("ChatBGUITask::ClearChatCache Fail !");
                    m_nextClearChatCacheTime = Timer.m_currTime.AddMinutes(ClearAddTimeLastClearFail);
                }
            }
        }

        private void TickForSendChatMsg()
        {
            // At most one packet is taken from the voice thread per tick.
            var voicePacket = PlayerVoiceHandleThread.Instance.GetOutputBufferData();
            if (voicePacket != null)
            {
                if(voicePacket.m_isCompressed)
                {
                    ChatSendHelper.Instance.SendChatMsgReqByChannel(
                    voicePacket.m_chatChannel,
                    voicePacket.m_chatInfo
                    );
                }
                else
                {
                    // A packet that is not compressed is logged and dropped, not sent.
                    Debug.LogWarning("ChatBGUITask::TickForSendChatMsg::Get VoicePacket Success, But State Is Not Compressed !");
                }
            }
        }

        public DateTime PlayerVoiceStopTime
        {
            get
            {
                return this.m_playerVoiceStopTime;
            }
            set
            {
                this.m_playerVoiceStopTime = value;
            }
        }

        /// <summary>
        /// Read fresh from GameManager on each access. The result is null if the context is of
        /// another type.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }
    }
}
