/*
 * Runs the chat panel, which shows one chat channel's messages at a time. From it the player
 * switches channels, sends text, records and plays voice messages, translates text, converts voice
 * to text, and opens linked content such as items, players, ships or reports in other UI tasks.
 * Static starters put the appointed channel, the whisper target and a background manager into the
 * intent. UpdateDataCache reads them on the init or resume pipeline, and UpdateView then shows the
 * chosen channel. Each OnTick polls the chat logic block for cache changes and starts small
 * refresh pipelines, marked with MaskType values. Chat state lives in LbChat, the whisper target
 * and message lists, and in ChatBGUITask, the auto-play flags and the unread-voice cache.
 * Controller and network events are wired in InitAllUIControllers and removed in OnStop. Translate
 * events are added on start and resume and removed on pause and stop.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using AudioType = EllaLio.ZendaNex.Runtime.AudioType;



namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// UI task for the chat panel. It owns one layer and three controllers, and coordinates them
    /// with the chat logic block, the background chat task and the voice and translate helpers.
    /// </summary>
    public class ChatUITask : UITaskBase
    {
        /// <summary>
        /// HandleTextString cuts outgoing text to this many characters: a 450-character input is
        /// sent as its first 300.
        /// </summary>
        const int MaxSendTextLength = 300;

        const int MaxMsgLength = 100;

        /// <summary>
        /// Update-mask identifiers, cast to uint for AddUpdateMask and IsNeedUpdate on the pipeline
        /// context. Init, Resume and ChatChannelChange also decide whether UpdateView lets the list
        /// scroll.
        /// </summary>
        public enum MaskType
        {
            ScrollViewReflesh = 1,
            Init,
            Resume,
            ChatChannelChange,
            TranslateString,
        }
       

        /// <summary>
        /// Intent key under which StartChatUITaskToEnterAppointChatChannel stores a
        /// CharactorObserverAck, only for the Wisper channel. UpdateDataCache copies its user id
        /// and name into the whisper target on LbChat.
        /// </summary>
        public const string ParamsKeyGameUserId = "WisperPlayerGameUserIdKey";


        /// <summary>
        /// Makes the Team channel count as changed on the next IsCacheChange call, which clears it
        /// again. It is set by team join and leave notices, and when a not-joined notice is added
        /// to the Team list.
        /// </summary>
        bool m_isTeamCacheChange = false;

        /// <summary>
        /// Channel whose messages are shown. It also decides input enabling, the auto-play toggle
        /// and which unread tips are skipped.
        /// </summary>
        ChatChannel m_currChannel = ChatChannel.Local;

        /// <summary>
        /// While true, entering Team without a team posts a not-joined notice. AddNotJoinedNotice
        /// clears it, and OnPause and a successful team leave set it again.
        /// </summary>
        bool m_isNeedTeamNoJoinTip = true;

        /// <summary>
        /// Same rule as the team flag, for entering Guild with a guild id of 0. Only OnPause sets
        /// it back to true.
        /// </summary>
        bool m_isNeedGuildNoJoinTip = true;

        /// <summary>
        /// Same rule for entering Alliance while not in any alliance. Only OnPause sets it back to
        /// true.
        /// </summary>
        bool m_isNeedAllianceNoJoinTip = true;

        /// <summary>
        /// Cleared while UpdateView switches the channel tab in code, so OnChatTabTypeChange
        /// ignores the toggle event that switch raises. It is set again inside the same delayed
        /// action.
        /// </summary>
        bool m_isTriggerChatChannelToggleEvent = true;

        /// <summary>
        /// When false, the next auto-play toggle change skips clearing the background unread-voice
        /// cache and resets this flag to true. OnSoundChatItemClick clears the flag because it has
        /// just cleared that cache itself.
        /// </summary>
        bool m_isToggleTriggerNeedClearBGChatCache = true;

        /// <summary>
        /// Request to redraw the list from current data on the next tick, without reloading. It is
        /// set by translate completions and by hiding a translation, and cleared at the end of
        /// every OnTick.
        /// </summary>
        bool m_chatListNeedRefreshNextTick = false;

        /// <summary>
        /// Set when a channel is entered in code rather than by a tab click: from the intent or
        /// from the simple-info chat button. UpdateView consumes it to move the tab toggle to
        /// m_currChannel.
        /// </summary>
        bool m_isEnterAppointChannel = false;

        /// <summary>
        /// Channel read from the intent in UpdateDataCache. It is copied into m_currChannel right
        /// away.
        /// </summary>
        ChatChannel m_appointChatChannel = ChatChannel.Local;

        /// <summary>
        /// Intent key for a bool telling UpdateDataCache that the intent carries a channel and
        /// maybe a whisper target. The starter stores false for Local and true for every other
        /// channel.
        /// </summary>
        public static string m_paramsKeyIsDataInIntent = "IsDataInIntent";

        /// <summary>
        /// Intent key for the ChatChannel to open. UpdateDataCache overwrites it with Local after
        /// reading, so a later resume does not re-enter it.
        /// </summary>
        public static string m_paramsKeyAppointChannel = "AppointChannel";
        
        /// <summary>
        /// Simple character panel opened from a player head click. Its four button events are
        /// routed back into this task.
        /// </summary>
        CharacterSimpleInfoUITask m_charSimpleInfoUITask;

        /// <summary>
        /// Item info popup opened from an item link. Only its enter-another-task event is kept.
        /// </summary>
        ItemSimpleInfoUITask m_itemSimpleInfoUITask;
       

        #region UI Controller

        /// <summary>
        /// The three controllers below are filled by index from m_uiCtrlArray, in the same order as
        /// m_uiCtrlDescArray: main panel, channel tabs, message list.
        /// </summary>
        public ChatUIController m_mainCtrl;

        /// <summary>
        /// Tab strip that raises channel changes and shows unread counts per channel.
        /// </summary>
        public ChatChannelToggleUIController m_chatChannelToggleCtrl;

        /// <summary>
        /// Scrolling message list. It also tracks which voice message is currently playing.
        /// </summary>
        public ChatScrollViewWindowUIController m_scrollViewCtrl;

        /// <summary>
        /// Background chat task, found by name in OnStart. It keeps auto-play states per channel,
        /// the unread-voice cache and the voice stop time, and gets a back-reference to this task
        /// on init.
        /// </summary>
        public ChatBGUITask m_chatBGUITask;

        /// <summary>
        /// Background manager taken from the intent. It is passed on to the character info, item
        /// info and ship template tasks opened from here.
        /// </summary>
        private IUIBackgroundManager m_backgroundManager = null;
        public const string ParamKey_BackgroundManager = "BackgroundManager";
        #endregion
        /// <summary>
        /// Chat prefab. It is loaded as the UI layer and reported for preloading by
        /// CollectResPathForReserve.
        /// </summary>
        protected  static string m_chatUIPrefabAssetPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/Chat/ChatUIPrefab.prefab";


        /// <summary>
        /// The one UI layer, named ChatUILayer, that holds the chat prefab. The controller
        /// descriptors below attach to it by that name.
        /// </summary>
        readonly LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc()
            {
                 m_layerName= "ChatUILayer",
                 m_layerResPath = m_chatUIPrefabAssetPath,
                 m_isUILayer=true,
            },
        };

        /// <summary>
        /// Controllers bound to paths inside the prefab. Reordering these entries breaks
        /// InitAllUIControllers, which casts elements 0, 1 and 2 to fixed types.
        /// </summary>
        readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc()
            {
                m_attachLayerName="ChatUILayer",
                m_attachPath="ChatUIPrefab",
                m_ctrlTypeDNName= new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ChatUIController"),
                m_ctrlName="ChatUIController",

            },

            new UIControllerDesc()
            {
                m_attachLayerName="ChatUILayer",
                m_attachPath="ChatUIPrefab/TabScrollView",
                m_ctrlTypeDNName= new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ChatChannelToggleUIController"),
                m_ctrlName="ChatChannelToggleUIController",
            },

            new UIControllerDesc()
            {
                m_attachLayerName="ChatUILayer",
                m_attachPath="ChatUIPrefab/ChatListPanel",
                m_ctrlTypeDNName= new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ChatScrollViewWindowUIController"),
                m_ctrlName="ChatScrollViewWindowUIController",
            },
        };

        /// <summary>
        /// Set when the finger moves up out of the record button. The next OnSoundButtonUp clears
        /// it and cancels the recording instead of sending it.
        /// </summary>
        private bool m_isCancelRecord = false;

        

        /// <summary>
        /// Task name that the starters and UIIntentReturnable use to start this task.
        /// </summary>
        public const string TaskName = "ChatUITask";
        public ChatUITask(string name)
            : base(name)
        {


        }
        /// <summary>
        /// Starts or brings back the chat task with no appointed channel, so it opens on
        /// m_currChannel. BringToTop runs only when the started task really is a ChatUITask and the
        /// caller asked for it.
        /// </summary>
        public static ChatUITask StartChatUITaskNormal(UIIntent returnToIntent, bool isBringToTop = false, IUIBackgroundManager backgroundManager=null)
        {


            UIIntentReturnable uiTaskIntent = new UIIntentReturnable(returnToIntent, TaskName);
            uiTaskIntent.SetParam(ParamKey_BackgroundManager, backgroundManager);
            ChatUITask chatSystemTask =
            UIManager.Instance.StartUITask(uiTaskIntent, true) as ChatUITask;
            if (chatSystemTask != null && isBringToTop)
            {
                chatSystemTask.BringToTop();
            }
            return chatSystemTask;
        }
        /// <summary>
        /// Starts the chat task on a given channel. Any channel other than Local marks the intent
        /// as carrying data, so UpdateDataCache switches to it. The player info is stored only for
        /// Wisper, so gameUserInfo is ignored for other channels.
        /// </summary>
        public static ChatUITask StartChatUITaskToEnterAppointChatChannel(ChatChannel channel, UIIntent returnToIntent, CharactorObserverAck gameUserInfo = null, bool isBringToTop = false,IUIBackgroundManager backgroundManager=null)
        {
            UIIntentReturnable uiTaskIntent = new UIIntentReturnable(returnToIntent, TaskName);
            uiTaskIntent.SetParam(m_paramsKeyIsDataInIntent, (channel == ChatChannel.Local) ? false : true);
            uiTaskIntent.SetParam(m_paramsKeyAppointChannel, channel);
            uiTaskIntent.SetParam(ParamKey_BackgroundManager, backgroundManager);
            if (channel == ChatChannel.Wisper)
            {
                uiTaskIntent.SetParam(ParamsKeyGameUserId, gameUserInfo);
            }


            ChatUITask chatSystemTask =
            UIManager.Instance.StartUITask(uiTaskIntent, true) as ChatUITask;
            if (chatSystemTask != null && isBringToTop)
            {
                chatSystemTask.BringToTop();
            }
            return chatSystemTask;
        }
        /// <summary>
        /// Opens chat from wherever the player is. In space it resets the solar-system UI;
        /// otherwise it resets the space-station UI. It then asks that task to open chat on the
        /// channel. If the player context is not a ProjectXPlayerContext, a reset fails, or the
        /// task is not found, nothing opens.
        /// </summary>
        public static void StartChatUITaskAndResetToNormalState(ChatChannel channel,CharactorObserverAck gameUserInfo=null)
        {
            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if(playerContext == null)
            {
                return;
            }
            bool isInSpace = playerContext.GetLBCharacter().IsInSpace();
            if (isInSpace)
            {
                SolarSystemUITask.ResetSolarSystemUITaskToNormalState(res => {
                    if (res)
                    {
                        SolarSystemUITask solarSystemUITask = UIManager.Instance.FindUITaskWithName("SolarSystemUITask", true) as SolarSystemUITask;
                        if (solarSystemUITask != null)
                        {
                            solarSystemUITask.StartChatUITask(channel,gameUserInfo);
                        }
                    }    
                });
            }
            else
            {
                SpaceStationUITask.ResetSpaceStationUIToNormalState(res =>
                {
                    if (!res)
                    {
                        return;
                    }


                    SpaceStationUITask spaceStationUITask = UIManager.Instance.FindUITaskWithName("SpaceStationUITask", true) as SpaceStationUITask;
                    if (spaceStationUITask != null)
                    {
                        spaceStationUITask.OpenChatUITask(channel,gameUserInfo);
                    }

                });
            }

            
        }


        /// <summary>
        /// Adds the chat prefab path to a preload list. It adds nothing else, so dynamic icons are
        /// still loaded per pipeline.
        /// </summary>
        public static void CollectResPathForReserve(List<string> resList)
        {
            resList.Add(m_chatUIPrefabAssetPath);
           

        }
        #region UITask methods

        

        /// <summary>
        /// First start. It marks Init and ScrollViewReflesh, so controllers are linked to the
        /// background task, dynamic icons load and UpdateView plays the opening process. A missing
        /// ChatBGUITask is only logged here, but InitAllUIControllers calls it on Init.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            SpaceStationBGTask.ResumeStationBgTask();

            m_chatBGUITask = UIManager.Instance.FindUITaskWithName("ChatBGUITask", true) as ChatBGUITask;
            if (m_chatBGUITask == null)
            {
                Debug.LogError("ChatUITask::OnStart::Get ChatBGUITask Fail");
            }

            // The context must be fetched before masks are added, because the masks are stored on
            // it and StartUpdatePipeLine runs with it.
            m_currPipeLineCtx = GetPipeLineCtx();
            m_currPipeLineCtx.AddUpdateMask((uint)MaskType.Init);
            m_currPipeLineCtx.AddUpdateMask((uint)MaskType.ScrollViewReflesh);
            // Blur is turned on here and on resume, and off in OnPause and OnStop, so it matches
            // the panel being visible.
            SceneManager.Instance.Enable3DLayerBlur(true);
            // Translate completions only raise the refresh flag while the panel is running. This
            // is undone in OnPause and OnStop.
            RegisteTranslateEvent();
            return StartUpdatePipeLine(intent, false,false,true,onPipelineEnd);
        }

        /// <summary>
        /// Resume after another task paused chat. It marks Resume instead of Init, so the
        /// background task link and event registration are not repeated, and UpdateView treats the
        /// refresh as a non-scrolling redraw.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            SpaceStationBGTask.ResumeStationBgTask();

            // The layer is pushed again only if it has left the scene stack while paused.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            
            m_currPipeLineCtx = GetPipeLineCtx();

            m_currPipeLineCtx.AddUpdateMask((uint)MaskType.ScrollViewReflesh);
            m_currPipeLineCtx.AddUpdateMask((uint)MaskType.Resume);
            SceneManager.Instance.Enable3DLayerBlur(true);
            RegisteTranslateEvent();
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Pausing resets all three not-joined notice flags, so each notice can be posted again
        /// next time. It also clears the logic block's chat cache list and updates the sequence
        /// values of every channel.
        /// </summary>
        protected override void OnPause()
        {
            m_isNeedTeamNoJoinTip = true;
            m_isNeedGuildNoJoinTip = true;
            m_isNeedAllianceNoJoinTip = true;
            LbChat.ClearChatCacheList();
            SetAllChatSeqValue();
            SceneManager.Instance.Enable3DLayerBlur(false);
            UnRegisteTranslateEvent();
            base.OnPause();
        }

        /// <summary>
        /// Final teardown. It drops the background task's back-reference to this task and removes
        /// every event added in InitAllUIControllers and on start.
        /// </summary>
        protected override void OnStop()
        {
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnStop();

            if (m_chatBGUITask != null)
            {
                m_chatBGUITask.ClearChatUITaskRef();
                m_chatBGUITask = null;
            }
         
            UnRegisterUIEvent();
            UnRegisterNetWorkEvent();
            UnRegisteTranslateEvent();
        }

        /// <summary>
        /// Per-frame poll. A cache change for the current channel takes priority over a pending
        /// plain refresh, and the pending flag is cleared at the end of every tick either way.
        /// </summary>
        protected override void OnTick()
        {
            base.OnTick();

            // For Team this call also uses up m_isTeamCacheChange, so it must run only once per
            // tick.
            if (IsCacheChange(m_currChannel))
            {
                UpdateChatListView();
            }
            else if (m_chatListNeedRefreshNextTick)
            {
                RefreshChatListViewWithCurrData();
            }

            

            // Recording reaches its length limit: it is ended as if the button were released,
            // which sends it unless cancel was armed.
            if (VoiceRecordHelper.Instance.IsRecording())
            {
                if (VoiceRecordHelper.Instance.IsArrivalMaxLength())
                {
                    OnSoundButtonUp();
                }
            }

            // Unread tips and voice animation are updated every tick, whatever the list state.
            UpdateUnReadToggleTip();
            UpdateVoiceItemAnimation();

            

            //循环结尾执行
            m_chatListNeedRefreshNextTick = false;





        }

        #endregion

        #region UI methods



        /// <summary>
        /// After the base creates controllers, this requires exactly three of them; any other count
        /// is only logged, and no events are registered. The background task link is made only
        /// under the Init mask, so a resume does not redo it.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            if (m_uiCtrlArray != null && m_uiCtrlArray.Length == m_uiCtrlDescArray.Length)
            {
                m_mainCtrl = m_uiCtrlArray[0] as ChatUIController;
                m_chatChannelToggleCtrl = m_uiCtrlArray[1] as ChatChannelToggleUIController;
                m_scrollViewCtrl = m_uiCtrlArray[2] as ChatScrollViewWindowUIController;


                // On Init the background task gets a reference to this task; OnStop clears it.
                if (m_currPipeLineCtx.IsNeedUpdate((uint)MaskType.Init))
                {
                    m_chatBGUITask.InitChatUITaskRef(this);
                }


                // UI and network events are registered only here, and removed in OnStop.
                RegisterUIEvent();
                RegisterNetWorkEvent();


            }
            else
            {
                Debug.Log("ChatUITask InitAllUIControllers Fail !");
            }

            


        }

        /// <summary>
        /// Draws the current channel. It handles a pending appointed-channel switch, updates the
        /// list one tick later, sets input availability and the auto-play toggle, and plays the
        /// opening process on Init or Resume.
        /// </summary>
        protected override void UpdateView()
        {
            // The flag is consumed at once. The tab switch waits one tick, and the toggle event is
            // muted meanwhile so OnChatTabTypeChange does not treat the code switch as a click.
            if (m_isEnterAppointChannel)
            {
                m_isEnterAppointChannel = false;
                m_isTriggerChatChannelToggleEvent = false;
                ExecAfterTicks(() =>
                {
                    m_chatChannelToggleCtrl.SwitchToAppointChannel(m_currChannel);
                    m_isTriggerChatChannelToggleEvent = true;
                },1);

                // Wisper needs the target's name in the input hint as soon as it is entered this
                // way.
                if (m_currChannel == ChatChannel.Wisper)
                {
                    SetInputTipText();
                }
            }

            // Scrolling is off after a channel change, init or resume, and on only for a plain
            // ScrollViewReflesh. New messages at the bottom or a tip click scroll; opening Guild
            // from a tab does not.
            bool isScroll = m_currPipeLineCtx.IsNeedUpdate((uint)MaskType.ChatChannelChange)
                || m_currPipeLineCtx.IsNeedUpdate((uint)MaskType.Init)
                || m_currPipeLineCtx.IsNeedUpdate((uint)MaskType.Resume)
                ? false : true;

            // The list reference is taken now, but the scroll view update runs one tick later
            // through ExecAfterTicks.
            var chatInfoList = LbChat.GetChatInfoList(m_currChannel);

            ExecAfterTicks(() =>
            {
                m_scrollViewCtrl.UpdateChatListUIInfo(chatInfoList, m_dynamicResCacheDict, isScroll);
            }, 1);




            // Input is on only when the channel allows sending. Sys never allows it; Team needs a
            // team, Guild a guild id other than 0, Alliance membership in an alliance; all other
            // channels always do. For example, Guild with guild id 0 gives false, and Local gives
            // true.
            m_mainCtrl.EnableChatInput((m_currChannel != ChatChannel.Sys && (m_currChannel != ChatChannel.Team
                    || m_currChannel == ChatChannel.Team && this.PlayerContext.GetLBTeamClient().HasTeam())
                && (m_currChannel != ChatChannel.Guild || (m_currChannel == ChatChannel.Guild && this.PlayerContext.GetLBGuild().GetGuildId() != 0))
                && (m_currChannel != ChatChannel.Alliance || (m_currChannel == ChatChannel.Alliance && !AllianceHelper.NotInAnyAlliance()))
                ) ? true : false);



            // In Sys the input is hidden outright, not just disabled.
            m_mainCtrl.ShowOrHideChatInput(m_currChannel != ChatChannel.Sys);

            // The current channel's sequence value is updated on every redraw, so messages now
            // shown stop counting as unread for it.
            SetChatSeqValue(m_currChannel);
            SetAutoPlayToggleAndTextState(m_currChannel);

            // The opening process plays only on first show or resume, not on channel switches or
            // list refreshes.
            if (m_currPipeLineCtx.IsNeedUpdate((uint)MaskType.Init) || m_currPipeLineCtx.IsNeedUpdate((uint)MaskType.Resume) || m_isEnterAppointChannel)
            {
                PlayUIProcess(m_mainCtrl.GetMainUIProcess(true), true);
            }


        }

       

        /// <summary>
        /// Icons are reloaded for list refreshes and first start. OnResume always adds
        /// ScrollViewReflesh too, so resumes reload as well.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            return m_currPipeLineCtx.IsNeedUpdate((uint)MaskType.ScrollViewReflesh) || m_currPipeLineCtx.IsNeedUpdate((uint)MaskType.Init);
        }


        /// <summary>
        /// Gathers icons for the current channel: one square avatar icon per message that has
        /// player info, every profession-type icon, and a fallback item error icon.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> dynamicResLst = new List<string>();

            var chatList = LbChat.GetChatInfoList(m_currChannel);
            foreach(var chat in chatList)
            {
                if(chat.m_playerInfo != null)
                {
                    var iconPath = CharacterUIHelper.GetSquareIconFromAvatarId(chat.m_playerInfo.m_avatarId);
                    dynamicResLst.Add(iconPath);
                }
                
            }

            NpcUIHelper.CollectProfessionTypeIconResPath(dynamicResLst);
            dynamicResLst.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_Item_Error.png@Icon_Item_Error");
            return dynamicResLst;
        }



        /// <summary>
        /// Always true, so UpdateDataCache runs on every pipeline; it only acts on init and resume
        /// pipelines.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        /// <summary>
        /// Reads intent data on init or resume. Nothing is read unless the intent is a
        /// UIIntentCustom holding the IsDataInIntent key. The key is set to false straight away, so
        /// a later resume with the same intent does not apply the channel again.
        /// </summary>
        protected override void UpdateDataCache()
        {
            if(m_currPipeLineCtx.m_isInitPipeLine|| m_currPipeLineCtx.m_isTaskResume)
            {

                var uiIntent = m_currIntent as UIIntentCustom;
                if (uiIntent == null)
                    return;

                object required;
                if (!uiIntent.TryGetParam(m_paramsKeyIsDataInIntent, out required))
                    return;

                uiIntent.SetParam(m_paramsKeyIsDataInIntent, false);

                // The starter always stores a bool here, so the unboxing cast holds for intents it
                // built.
                var isDataInIntent = (bool)required;
                if (isDataInIntent)
                {
                    object param;
                    if (uiIntent.TryGetParam(ParamsKeyGameUserId, out param))
                    {
                        CharactorObserverAck gameUserInfo = param as CharactorObserverAck;
                        if (gameUserInfo != null)
                        {
                            // The whisper target is set from the observer ack: its DestGameUserId
                            // and CharacterName.
                            LbChat.m_wisperPlayerGameUserId = gameUserInfo.DestGameUserId;
                            LbChat.m_wisperPlayerName = gameUserInfo.CharacterName;
                        }

                    }

                    object channel;
                    if (uiIntent.TryGetParam(m_paramsKeyAppointChannel, out channel))
                    {
                        // For example, Guild sets m_isEnterAppointChannel and makes Guild current.
                        // Local only makes Local current, with no tab switch.
                        m_appointChatChannel = (ChatChannel)channel;

                        // Reset so the same intent cannot appoint the channel twice.
                        uiIntent.SetParam(m_paramsKeyAppointChannel, ChatChannel.Local);

                        if (m_appointChatChannel != ChatChannel.Local)
                        {
                            m_isEnterAppointChannel = true;
                        }

                        m_currChannel = m_appointChatChannel;
                    }
                }
                // Reached only when the intent holds the IsDataInIntent key, whether its value was
                // true or false.
                m_backgroundManager = uiIntent.GetClassParam<IUIBackgroundManager>(ParamKey_BackgroundManager);




            }
            

                
        }

        #endregion

        #region Event
        /// <summary>
        /// Subscribes the handlers on the main panel and the tab strip; each is guarded against a
        /// missing controller. UnRegisterUIEvent must remove the same set. List item clicks are
        /// handed over once through SetItemClickEvent rather than subscribed with +=.
        /// </summary>
        protected void RegisterUIEvent()
        {

            if (m_mainCtrl != null)
            {
                m_mainCtrl.EventOnSendButtonClick += OnSendButtonClick;

                m_mainCtrl.EventOnAutoPlayToggleChange += OnAutoPlayToggleChange;

                m_mainCtrl.EventOnMoveOutButtonClick += OnMoveOutButtonClick;

                m_mainCtrl.EventOnSoundButtonDown += OnSoundButtonDown;

                m_mainCtrl.EventOnSoundButtonUp += OnSoundButtonUp;

                m_mainCtrl.EventOnSoundButtonMoveUp += OnSoundButtonMoveUp;

                m_mainCtrl.EventOnBGButtonClick += OnBGButtonClick;

                m_mainCtrl.EventOnNewMsgTipPanelClick += OnNewMsgTipPanelClick;

                m_mainCtrl.EventOnInputEndEdit += OnInputEndEidt;
            }

            if (m_chatChannelToggleCtrl != null)
            {
                m_chatChannelToggleCtrl.EventOnChatTabTypeChange += OnChatTabTypeChange;
            }

            if (m_scrollViewCtrl != null)
            {
                m_scrollViewCtrl.SetItemClickEvent(OnLinkChatItemClick, OnSoundChatItemClick, OnPlayerHeadButtonClick,OnTranslateButtonClick,OnAudio2StringButtonClick,OnAudioItemTranslateButtonClick);
            }


        }

        /// <summary>
        /// Mirror of RegisterUIEvent for the main panel and tab strip events, called from OnStop.
        /// </summary>
        protected void UnRegisterUIEvent()
        {

            if (m_mainCtrl != null)
            {
                m_mainCtrl.EventOnSendButtonClick -= OnSendButtonClick;

                m_mainCtrl.EventOnAutoPlayToggleChange -= OnAutoPlayToggleChange;

                m_mainCtrl.EventOnMoveOutButtonClick -= OnMoveOutButtonClick;

                m_mainCtrl.EventOnSoundButtonDown -= OnSoundButtonDown;

                m_mainCtrl.EventOnSoundButtonUp -= OnSoundButtonUp;

                m_mainCtrl.EventOnSoundButtonMoveUp -= OnSoundButtonMoveUp;

                m_mainCtrl.EventOnBGButtonClick -= OnBGButtonClick;

                m_mainCtrl.EventOnNewMsgTipPanelClick -= OnNewMsgTipPanelClick;

                m_mainCtrl.EventOnInputEndEdit -= OnInputEndEidt;
            }

            if (m_chatChannelToggleCtrl != null)
            {
                m_chatChannelToggleCtrl.EventOnChatTabTypeChange -= OnChatTabTypeChange;
            }
        }

        /// <summary>
        /// Moves this task's layer to the top of the scene. It does nothing if no layer is loaded
        /// yet.
        /// </summary>
        public void BringToTop()
        {
            if (MainLayer != null)
            {
                SceneManager.Instance.BringLayerToTop(MainLayer as UISceneLayer);
            }
        }

        /// <summary>
        /// Starts the play animation on the first visible voice row whose chat info equals the
        /// given one and is not already playing, and hides that row's unread mark. The controller
        /// is taken from each row's first child.
        /// </summary>
        public void PlayChatVoiceAnimation(ChatInfo chatInfo)
        {
            var progetList = m_scrollViewCtrl.m_loopScrollView.GetActiveGameObjectListInContext();
            foreach (var rowObj in progetList)
            {
                var voiceCtrl = rowObj.transform.GetChild(0).GetComponent<ChatVoiceItemUIController>();
                if (voiceCtrl != null)
                {
                    if (voiceCtrl.m_chatInfo != null && voiceCtrl.m_chatInfo.Equals(chatInfo))
                    {
                        var iVoiceCtrl = voiceCtrl;
                        if (!iVoiceCtrl.IsPlaying)
                        {
                            iVoiceCtrl.SetSoundPlayAnimationState(true);
                            iVoiceCtrl.SetUnReadTip(false);
                            break;
                        }
                    }
                }

            }
        }

       

        /// <summary>
        /// Static helper that builds a system text message for any channel and adds it through the
        /// chat logic block. Sys messages are tagged System; all others are tagged SystemWarn.
        /// </summary>
        public static void AddSysMessageToAppointChannel(ChatChannel channel,string sysStr,bool isNeedTip)
        {
            var sysMsg2Sender = new ChatContentText()
            {
                m_contentType = ChatContentType.Text,
                m_text = sysStr,
                m_srcType = (channel == ChatChannel.Sys) ? ChatSrcType.System : ChatSrcType.SystemWarn
            };

            var lbc = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBChat() as LogicBlockChatClient;
            if (lbc != null)
            {
                lbc.AddSysMsgToPointChannel(channel, sysMsg2Sender, isNeedTip);
            }


        }

        /// <summary>
        /// Reacts to a changed cache. At the bottom of the list it hides the new-message tip and
        /// starts a refresh pipeline. When scrolled up it only updates the cached data, so the view
        /// keeps its place, and shows the tip if the channel has unread messages.
        /// </summary>
        private void UpdateChatListView()
        {
            if (m_scrollViewCtrl != null)
            {
                bool isScrollViewInEnd = m_scrollViewCtrl.IsScrollViewInEnd();
                if (isScrollViewInEnd)
                {
                    if (m_mainCtrl.GetNewMsgTipActiveState())
                    {
                        m_mainCtrl.SetNewMsgTip(false);
                    }

                    // A refresh already queued covers this change. Returning avoids stacking
                    // pipelines.
                    if (m_currPipeLineCtx.IsNeedUpdate((uint)MaskType.ScrollViewReflesh))
                    {
                        return;
                    }

                    m_currPipeLineCtx.AddUpdateMask((uint)MaskType.ScrollViewReflesh);

                    if (m_mainCtrl != null)
                    {
                        // While the input field is selected or the record button is held, global
                        // UI input is left unblocked during the refresh. Otherwise the refresh
                        // blocks it.
                        if (m_mainCtrl.GetInputFieldSelectState() || m_isSoundRecordButtonDown)
                        {
                            m_currPipeLineCtx.m_blockGlobalUIInput = false;
                        }
                        else
                        {
                            m_currPipeLineCtx.m_blockGlobalUIInput = true;
                        }
                    }
                    else
                    {
                        m_currPipeLineCtx.m_blockGlobalUIInput = true;
                    }



                    StartUpdatePipeLine();
                }
                else
                {
                    // Scrolled away from the end: the data under the scroll view is updated
                    // without a redraw that would move it.
                    m_scrollViewCtrl.UpdateChatCacheInfo(LbChat.GetChatInfoList(m_currChannel));

                    // With no unread messages there is no tip to show, but a pending plain refresh
                    // still runs.
                    int badge = this.PlayerContext.GetUnReadChatMsgCnt(m_currChannel);
                    if (badge <= 0)
                    {
                        if (m_chatListNeedRefreshNextTick)
                        {
                            RefreshChatListViewWithCurrData();
                        }
                        return;
                    }

                    if (!m_mainCtrl.GetNewMsgTipActiveState())
                    {
                        m_mainCtrl.SetNewMsgTip(true);
                    }

                    if (m_chatListNeedRefreshNextTick)
                    {
                        RefreshChatListViewWithCurrData();
                    }




                }
            }

        }

        /// <summary>
        /// Redraws the list from data the scroll view already holds, without a pipeline.
        /// </summary>
        private void RefreshChatListViewWithCurrData()
        {
            m_scrollViewCtrl.RefreshChatListViewWithCurrData();
        }

        /// <summary>
        /// Handles a tap on a linked message by content type. Most branches pause chat before
        /// starting the target task so chat can resume on return. Item opens a popup without
        /// pausing; Guild pauses only after preparation succeeds; TeamInvite and unknown types do
        /// nothing. Kill record, player lookup and war report failures resume chat.
        /// </summary>
        private void OnLinkChatItemClick(UIControllerBase obj, ChatInfo chatInfo)
        {
            
            Debug.Log("ChatUITask::OnLinkChatItemClick");

            if (!IsUIInputEnable)
            {
                return;
            }

            switch (chatInfo.m_contentType)
            {
                case ChatContentType.Item:
                    {
                        var chatContentItem = chatInfo as ChatContentItem;
                        if (chatContentItem != null)
                        {
                            // Builds a placeholder store item from the link's item type and config
                            // id for the detail popup.
                            FakeLBStoreItem data = new FakeLBStoreItem(chatContentItem.m_type, chatContentItem.m_configId,false,false,1);
                            m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(data, CurrentIntent, true,
                            m_mainCtrl.ItemsimpleInfoDummy.position, "OnlyDetail",
                            ItemSimpleInfoUITask.PositionType.UseInput,false,null,m_backgroundManager,false,true,true);
                            if (m_itemSimpleInfoUITask != null)
                            {
                                // UnregisterAllEvent runs before subscribing, so only this task's
                                // handler reacts when the popup opens another task.
                                m_itemSimpleInfoUITask.UnregisterAllEvent();
                                m_itemSimpleInfoUITask.EventOnEnterAnotherTask += OnItemSimpleInfoUITaskEnterAnotherUITask;
                            }

                        }
                        
                       
                    }
                    break;
                case ChatContentType.Location:
                    Pause();
                    SpaceStationBGTask.PauseStationBgTask();
                    ChatContentLocation locationChatItem = chatInfo as ChatContentLocation;
                    if (locationChatItem != null)
                    {
                        StarMapManagerUITask.StartStarMapForStarfieldUITask(m_currIntent, locationChatItem.m_solarSystemId, PlayerContext.CurrSolarSystemId, locationChatItem.m_solarSystemId);
                    }
                    break;
                case ChatContentType.Player:
                    {
                        Pause();
                        var chatContentPlayer = chatInfo as ChatContentPlayer;
                        // Here the player's own link is found by player name; the head-click path
                        // compares game user ids instead.
                        if (chatContentPlayer != null && this.PlayerContext.m_playerName == chatContentPlayer.m_playerName)
                        {
                            UIIntentReturnable selfIntent = new UIIntentReturnable(this.m_currIntent, "CharacterInfoUITask", "CharacterUITaskMode_Self");
                            selfIntent.SetParam(ParamKey_BackgroundManager, m_backgroundManager);
                            var uiTask = UIManager.Instance.StartUITask(selfIntent);
                            if (uiTask == null)
                            {
                                Debug.LogError("ChatUITask::StartUITask CharacterInfoUITask Fail !");
                            }




                        }
                        else if (chatContentPlayer != null)
                        {
                            // Other players need a server lookup first. Chat is already paused,
                            // and the completion either opens their info or resumes chat.
                            var charactorObserveReqNetTas = new CharactorObserveReqNetTas(chatContentPlayer.m_playerGameUserId);
                            charactorObserveReqNetTas.EventOnStop += (Task returnTask) =>
                            {
                                CharactorObserveReqNetTas task = returnTask as CharactorObserveReqNetTas;
                                // On a network error this task resumes and nothing opens.
                                if (task == null || task.IsNetworkError)
                                {
                                    Resume();
                                    return;
                                }
                                int result = task.m_ackResult;
                                if (result == 0)
                                {
                                    // Pause is called again here even though the branch paused
                                    // before the request.
                                    Pause();
                                    CharactorObserverAck charactorObserveAckInfo = task.m_charactorObserverAckInfo;
                                    UIIntentReturnable fromIntent = new UIIntentReturnable(this.m_currIntent, "CharacterInfoUITask", "CharacterUITaskMode_AnotherPlayer");
                                    fromIntent.SetParam<CharactorObserverAck>(CharacterInfoUITask.AnotherPlayerInfoParamName, charactorObserveAckInfo);
                                    UIManager.Instance.StartUITask(fromIntent);



                                }
                                else
                                {
                                     // A non-zero ack result shows the error-code tip and resumes
                                     // chat.
                                     TipWindowUITask.ShowTipWindowWithErrorCode(result);
                                    Resume();
                                    Debug.LogError("ChatUITask::OnLinkChatItemClick CharactorObserveReqNetTas Fail: result " + result);
                                    return;
                                }

                            };

                            charactorObserveReqNetTas.Start();
                        }

                    }

                    break;
                case ChatContentType.Ship:
                    {
                        // The feature gate is checked before Pause, so a closed ship-config
                        // feature leaves chat running and shows a tip.
                        if (!PlayerContext.GetLBFunctionOpenState().IsFunctionOpen(SystemFuncType.SystemFuncType_ShipHangarShipConfig))
                        {
                            TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_ShipHangarShipConfig);
                            return;
                        }
                        Pause();
                        // Converts the shared ship into a template the template task can show.
                        var shipCustom = GenerateShipCustomTemplateInfoFromChatItem(chatInfo);
                        var result = ShipCustomTemplateUITask.StartShipCustomTemplateUITaskFromChat(shipCustom, m_currIntent,m_backgroundManager);
                        if(result == null)
                        {
                            Debug.LogError("Start ShipCustomTemplateUITask error");
                        }
                        break;
                        
                    }
                case ChatContentType.TeamInvite:
                    {
                        break;
                    }
                case ChatContentType.KillRecord:
                    {
                        var chatContentKillRecord = chatInfo as ChatContentKillRecord;
                        // A kill-record type whose data is not a ChatContentKillRecord is ignored
                        // without pausing.
                        if (chatContentKillRecord == null)
                            return;

                        Pause();

                        var task = CharacterKillRecordDetailInfoUITask.StartCharacterKillRecordDetailInfoUITask(m_currIntent, chatContentKillRecord.m_killRecordInfo);
                        if (task == null)
                        {
                            // If the detail task fails to start, chat resumes and the failure is
                            // logged.
                            Resume();
                            Debug.LogError("ChatUITask::OnLinkChatItemClick::Start CharacterKillRecordDetailInfoUITask Fail !");
                        }
                    }
                    break;
                case ChatContentType.DelegateMission:
                    {
                        var delegateMissionLinkChatInfo = chatInfo as ChatContentDelegateMission;
                        if (delegateMissionLinkChatInfo == null)
                            return;

                        Pause();

                        DelegateMissionFleetDetailUITask.StartDelegateMissionFleetDetailUITask(delegateMissionLinkChatInfo.m_delegateMissionInfo, m_currIntent);
                    }
                    break;
                case ChatContentType.Guild:
                    {
                     
                        ChatContentGuild chatContentGuild = chatInfo as ChatContentGuild;
                        if (chatContentGuild == null)
                        {
                            return;
                        }
                        // No Pause up front: chat pauses only when guild preparation reports
                        // success, so a failed prepare leaves chat as it was.
                        GuildManagerUITask.StartGuildManagerUITaskWithPrepare(chatContentGuild.m_guildId, m_currIntent, "ModeInfo",
                            result => {
                            if (result)
                            {
                                Pause();
                            }
                        }, null, true);

                        break;
                    }
                    
                    
                case ChatContentType.SailReport:
                    // Chat pauses before the sail report task starts; the cast result goes in as
                    // is, even when null.
                    Pause();
                    SailReportUITask.StartSailReportTask(CurrentIntent,chatInfo as ChatContentSailReport);
                    break;

                case ChatContentType.GuildBattleReport:
                   
                    // Pause happens before the type check, so a report link without
                    // ChatContentGuildBattleReport data leaves chat paused.
                    Pause();
                    var chatContentGuildBattleReport = chatInfo as ChatContentGuildBattleReport;
                    if(chatContentGuildBattleReport != null)
                    {
                        WarReportManagerUITask.StartWarReportManagerUITaskWithPrepare(chatContentGuildBattleReport.m_reportId, m_currIntent, result => 
                        {
                            if (!result)
                            {
                                // Only a failed war report preparation resumes chat.
                                Resume();
                                Debug.LogError("ChatUITask::Start WarReportManagerUITask Fail !");
                            }
                        });
                    }
                    
                    break;
                default:
                    break;
            }


        }

        /// <summary>
        /// Handles a tap on a message's avatar. The player's own avatar, matched by game user id,
        /// opens the self character page with chat paused. Any other avatar opens the simple info
        /// panel next to the button, without pausing, and routes its buttons back here.
        /// </summary>
        private void OnPlayerHeadButtonClick(UIControllerBase uCtrl, ChatInfo chatInfo)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
           

            // The head click expects every list item it receives to carry m_playerInfo.
            if (chatInfo.m_playerInfo.m_gameUserId == this.PlayerContext.m_gameUserId)
            {
                Pause();
                UIIntentReturnable selfIntent = new UIIntentReturnable(this.m_currIntent, "CharacterInfoUITask", "CharacterUITaskMode_Self");
                selfIntent.SetParam(ParamKey_BackgroundManager, m_backgroundManager);
                var uiTask = UIManager.Instance.StartUITask(selfIntent);
                if (uiTask == null)
                {
                    Debug.LogError("ChatUITask::OnPlayerHeadButtonClick::StartUITask CharacterInfoUITask Fail !");
                }
            }
            else
            {
                // Corner 0 of GetWorldCorners is bottom-left and corner 2 is top-right, so their
                // differences give the button's world size. Corners at x 100 and 180 and y 50 and
                // 130 give a size of 80 by 80.
                var playerInfo = CommonLogicUtil.Convert2ProPlayerSimplestInfo(chatInfo.m_playerInfo);

                Vector3[] rectCorners = new Vector3[4];
                ((RectTransform)uCtrl.transform).GetWorldCorners(rectCorners);
                Vector2 btnSize = new Vector2(Mathf.Abs(rectCorners[2].x - rectCorners[0].x),
                                        Mathf.Abs(rectCorners[2].y - rectCorners[0].y));

                // The panel's anchor is moved right of the transform position by half the button
                // width: 40 in the example above.
                Vector3 btnPos = new Vector3(uCtrl.transform.position.x + (btnSize.x / 2),
                                      uCtrl.transform.position.y,
                                      uCtrl.transform.position.z);


                m_charSimpleInfoUITask = CharacterSimpleInfoUITask.ShowCharacterSimpleInfoPanel(
                            "StartByChatPanel", playerInfo, btnPos,
                            btnSize, 444,
                            CharacterSimpleInfoUITask.PostionType.Right,
                            CharacterSimpleInfoUITask.DiplomacyPostionType.Right,
                            m_currIntent,null,true);
                // Only a panel that opened gets the detail, chat, mail and team-invite handlers.
                if (m_charSimpleInfoUITask != null)
                {
                    RegisterCharacterSimpleInfoEvent(m_charSimpleInfoUITask);
                }
                else
                {
                    Debug.LogError("SpaceStation::OnPlayerListItemClick Start CharacterSimpleInfoTask Fail !");
                }

            }

           
        }

        /// <summary>
        /// Toggles the translation shown under a text message. Turning it on sends the text to
        /// TranslateManager, and OnStringTranslateComplete later marks the list for refresh.
        /// Turning it off only marks the refresh, so the next tick redraws without the translation.
        /// Messages that are not ChatContentText are ignored.
        /// </summary>
        private void OnTranslateButtonClick(ChatInfo chatInfo)
        {
            var chat2String = chatInfo as ChatContentText;
            if (chat2String == null)
                return;

            chat2String.m_showTranslate = !chat2String.m_showTranslate;
            if (chat2String.m_showTranslate)
            {
                //点击翻译
                Debug.Log("OnTranslateButtonClick:" + chat2String.m_text);

                TranslateManager.Instance.TranslateString(chat2String.m_text);
            }
            else
            {
                m_chatListNeedRefreshNextTick = true;
            }
            
            
        }


        /// <summary>
        /// Converts a voice message to text. The voice bytes are loaded first, from cache or the
        /// server. If the message was not converted yet, it is marked converted, hashed with MD5,
        /// and sent for conversion keyed by that hash. If it was, a tip shows when conversion is
        /// still running or has failed. A failed load only logs.
        /// </summary>
        private void OnAudio2StringButtonClick(ChatInfo chatInfo)
        {

            var audioChat = chatInfo as ChatContentVoice;
            if (audioChat == null)
                return;

            GetVoiceContent(audioChat, res => {
                if (!res)
                {
                    Debug.LogError("OnAudio2StringButtonClick GetVoiceContent failed");
                    return;
                }

                if (!audioChat.m_isAudio2String)
                {
                    //语音转文字
                    if (audioChat.m_voice != null)
                    {
                        // The converted flag is set before the hash is computed, so a second tap
                        // takes the status branch even if hashing gave an empty string.
                        audioChat.m_isAudio2String = true;
                        audioChat.m_audioMd5 = Util.CreateMd5FromBytes(audioChat.m_voice);

                        if (!string.IsNullOrEmpty(audioChat.m_audioMd5))
                        {
                            TranslateManager.Instance.TranslateAudio2String(audioChat.m_audioMd5, audioChat.m_voice,
                                audioChat.m_sampleLength, audioChat.m_languageType);
                        }


                    }
                }
                else
                {
                    if (audioChat.m_voice != null)
                    {
                        //在语音转换中
                        if (TranslateManager.Instance.IsInAudio2String(audioChat.m_audioMd5))
                        {
                            TipWindowUITask.ShowTipWindowWithStringTableId(EllaLio.ConfigData.StringTableId.StringTableId_Audio2StringProcessing);
                            return;
                        }

                        //语音转换错误
                        if (TranslateManager.Instance.IsAudio2StringFailed(audioChat.m_audioMd5))
                        {
                            TipWindowUITask.ShowTipWindowWithStringTableId(EllaLio.ConfigData.StringTableId.StringTableId_Audio2StringFailed);
                            return;
                        }
                    }

                }

            });

           


        }

        /// <summary>
        /// Toggles the translation of a voice message's converted text. Only voices already sent
        /// for conversion respond. Turning it on translates the stored conversion result when one
        /// exists; turning it off marks the list for a redraw on the next tick.
        /// </summary>
        private void OnAudioItemTranslateButtonClick(ChatInfo chatInfo)
        {
            var audioChat = chatInfo as ChatContentVoice;
            if (audioChat == null)
                return;

            if (!audioChat.m_isAudio2String)
                return;


            audioChat.m_showTranslate = !audioChat.m_showTranslate;
            if (audioChat.m_showTranslate)
            {
                //点击翻译
                string audio2StringResult = TranslateManager.Instance.GetAudio2StringResult(audioChat.m_audioMd5);
                Debug.Log("OnAudioItemTranslateButtonClick:" + audio2StringResult);
                if (!string.IsNullOrEmpty(audio2StringResult))
                {
                    TranslateManager.Instance.TranslateString(audio2StringResult);
                }
                
            }
            else
            {
                m_chatListNeedRefreshNextTick = true;
            }

        }



        /// <summary>
        /// Closes the panel. It plays the main UI process with false and, when it finishes, pauses
        /// and returns to the basic UI task. The State check skips this if the task stopped running
        /// during the animation.
        /// </summary>
        private void OnMoveOutButtonClick()
        {
            Debug.Log("ChatUITask::OnMoveOutButtonClick");

            if (!IsUIInputEnable)
            {
                return;
            }

            PlayUIProcess(m_mainCtrl.GetMainUIProcess(false), true, (process, result) =>
            {

                if (State == Task.TaskState.Running)
                {
                    Pause();
                    CommonUITaskHelper.ReturnToBasicUITask();
                }

            }, false);


        }

        /// <summary>
        /// A tap on the background closes the panel the same way as the move-out button.
        /// </summary>
        private void OnBGButtonClick()
        {


            OnMoveOutButtonClick();

        }

        /// <summary>
        /// Jumps to the newest messages when the new-message tip is tapped. It hides the tip and
        /// queues a refresh that only has ScrollViewReflesh set, so UpdateView lets the list
        /// scroll. It is ignored while a refresh is already queued.
        /// </summary>
        private void OnNewMsgTipPanelClick()
        {

            if (!IsUIInputEnable)
            {
                return;
            }


            if (m_currPipeLineCtx.IsNeedUpdate((uint)MaskType.ScrollViewReflesh))
            {
                return;
            }

            m_mainCtrl.SetNewMsgTip(false);

            m_currPipeLineCtx.AddUpdateMask((uint)MaskType.ScrollViewReflesh);
            StartUpdatePipeLine();
        }

        /// <summary>
        /// Sends the typed text only when ChatSendHelper allows this channel. A non-zero code shows
        /// a tip instead: code -1410 uses the text from ChatUIHelper.GetBannedStr, where an empty
        /// string shows nothing, and every other code uses the error-code tip.
        /// </summary>
        private void OnSendButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }


            var res = ChatSendHelper.Instance.CheckChatMsgIsCanSend(m_currChannel);
            if (res != 0)
            {
                if (res == -1410)//禁言
                {
                    var str=ChatUIHelper.GetBannedStr();
                    if (!string.IsNullOrEmpty(str))
                    {
                        TipWindowUITask.ShowTipWindow(str);
                    }
                    
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(res);
                }
                
                return;
            }

            SendTextChatReq();


        }

        /// <summary>
        /// Auto-play toggle handler. Only Alliance, Team and Guild pass their state and channel to
        /// the background task; other channels still reach the cache and audio steps. If any of the
        /// three channels has auto-play on, player voice that is playing now is stopped.
        /// </summary>
        private void OnAutoPlayToggleChange(bool isAutoPlay)
        {
            
            Debug.Log("ChatUITask::OnAutoPlayToggleChange");

            if (!IsUIInputEnable)
            {
                return;
            }


            if (m_currChannel == ChatChannel.Alliance)
            {
                m_chatBGUITask.SetBGPlayChannel(ChatChannel.Alliance);
                m_chatBGUITask.SetAllianceAutoPlayState(isAutoPlay);
            }
            else if (m_currChannel == ChatChannel.Team)
            {
                m_chatBGUITask.SetBGPlayChannel(ChatChannel.Team);
                m_chatBGUITask.SetTeamAutoPlayState(isAutoPlay);
            }
            else if (m_currChannel == ChatChannel.Guild)
            {
                m_chatBGUITask.SetBGPlayChannel(ChatChannel.Guild);
                m_chatBGUITask.SetGuildAutoPlayState(isAutoPlay);
            }

            // Normally the background unread-voice cache is cleared. The skip flag lets a toggle
            // change made by OnSoundChatItemClick leave it alone, once.
            if (m_isToggleTriggerNeedClearBGChatCache)
            {
                m_chatBGUITask.ClearUnReadVoiceCache();
            }
            else
            {
                m_isToggleTriggerNeedClearBGChatCache = true;
            }

            bool isAnyPlay = m_chatBGUITask.GetAllianceAutoPlayState()
                            || m_chatBGUITask.GetTeamAutoPlayState()
                            || m_chatBGUITask.GetGuildAutoPlayState();

            if(isAnyPlay && GameManager.Instance.AudioManager.IsAudioPlaying(AudioType.PlayerVoice))
            {
                GameManager.Instance.AudioManager.StopAudio(AudioType.PlayerVoice);
            }
           
        }

        /// <summary>
        /// Tab click handler. It ignores muted toggles, switches to the same channel, and disabled
        /// input. It then clears the new channel's unread tip, posts a not-joined notice when one
        /// is due, updates the input hint, and queues a non-scrolling refresh. m_currChannel
        /// changes even when a queued refresh makes it return early.
        /// </summary>
        private void OnChatTabTypeChange(ChatChannel chatChannel)
        {

            Debug.Log("ChatUITask::OnChatTabTypeChange");

            if (!IsUIInputEnable)
            {
                return;
            }


            if (!m_isTriggerChatChannelToggleEvent)
            {
                return;
            }


            // Always passes, since IsSwitchToTargetChannel returns true for every channel.
            if (!IsSwitchToTargetChannel(chatChannel))
            {
                return;
            }


            if (m_currChannel == chatChannel)
            {
                return;
            }


            m_currChannel = chatChannel;

            m_chatChannelToggleCtrl.SetOrCancelUnReadChatMsgTip(false, m_currChannel, 0);

            // A false return means the Team notice was just added, so the team cache flag makes
            // the next tick redraw Team. Guild and Alliance do not set this flag.
            if (m_currChannel == ChatChannel.Team && !this.PlayerContext.GetLBTeamClient().HasTeam())

            {

                if (m_isNeedTeamNoJoinTip)
                {
                    if (!AddNotJoinedNotice(ChatChannel.Team, StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NoJoinTeamTip), ref m_isNeedTeamNoJoinTip))
                    {
                        m_isTeamCacheChange = true;
                    }
                }  
                
            }


            if (m_currChannel == ChatChannel.Guild && this.PlayerContext.GetLBGuild().GetGuildId() == 0)
            {
                if (m_isNeedGuildNoJoinTip)
                {
                    AddNotJoinedNotice(ChatChannel.Guild, StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ChatNotJoinGuild), ref m_isNeedGuildNoJoinTip);
                }
            }


            if (m_currChannel == ChatChannel.Alliance && AllianceHelper.NotInAnyAlliance())
            {
                if (m_isNeedAllianceNoJoinTip)
                {
                    AddNotJoinedNotice(ChatChannel.Alliance, StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ChatNotJoinAlliance), ref m_isNeedAllianceNoJoinTip);
                }
            }


            // The input hint changes with the channel: Wisper shows the target name, other
            // channels the normal hint.
            SetInputTipText();

            if (m_currPipeLineCtx.IsNeedUpdate((uint)MaskType.ScrollViewReflesh))
            {
                return;
            }

            m_currPipeLineCtx.AddUpdateMask((uint)MaskType.ScrollViewReflesh);
            // ChatChannelChange keeps UpdateView from scrolling, and it also skips the opening
            // process.
            m_currPipeLineCtx.AddUpdateMask((uint)MaskType.ChatChannelChange);
            StartUpdatePipeLine();
        }

        /// <summary>
        /// When input editing ends, sensitive words in the field are replaced with '*' characters
        /// and the cleaned text is written back.
        /// </summary>
        private void OnInputEndEidt(string inputContent)
        {
            var replaceInputContentString = EllaLio.SensitiveWords.SensitiveWords.ReplaceSensitiveWord(inputContent, '*');
            m_mainCtrl.SetInputFiledText(replaceInputContentString);
        }

        /// <summary>
        /// 添加“未加入XX”提示
        /// </summary>
        /// <param name="channel">频道</param>
        /// <param name="text">显示文本</param>
        /// <param name="needDisplayMask">现有提示是否遮罩之后的提示</param>
        bool AddNotJoinedNotice(ChatChannel channel, string text, ref bool needDisplayMask)
        {
            // Looks for a text message in the channel whose text equals the notice exactly. If
            // none is there, the notice is added without an unread tip and the caller's flag is
            // cleared. The first Guild visit without a guild adds it; while it stays in the list
            // the search keeps finding it, and the flag stays true.
            var chatList = LbChat.GetChatInfoList(channel);
            bool isFind = false;
            if (chatList != null)
            {
                foreach (var chatInfo in chatList)
                {
                    var item = chatInfo as ChatContentText;
                    if (item != null && item.m_text == text)
                    {
                        isFind = true;
                        break;
                    }
                }
            }
            if (!isFind) // not find in the channel list
            {
                needDisplayMask = false;
                AddSysMsgToPointChannel(channel, text, false);
            }

            return isFind;
        }



        /// <summary>
        /// A successful team invite confirmation enables input right away when Team is open.
        /// </summary>
        void OnTeamInviteConfirmAck(int result)
        {
            if (result == 0 && m_currChannel == ChatChannel.Team)
            {
                m_mainCtrl.EnableChatInput(true);
            }
        }
        /// <summary>
        /// Creating a team successfully enables input right away when Team is open.
        /// </summary>
        void OnTeamCreateAck(int result)
        {
            if (result == 0 && m_currChannel == ChatChannel.Team)
            {
                m_mainCtrl.EnableChatInput(true);
            }

        }
        /// <summary>
        /// After leaving a team, the Team notice can be posted again, and input is disabled if Team
        /// is open.
        /// </summary>
        void OnTeamLeaveAck(int result)
        {
            if (result == 0)
            {
                m_isNeedTeamNoJoinTip = true;
                if (m_currChannel == ChatChannel.Team)
                {
                    m_mainCtrl.EnableChatInput(false);
                }
                
            }
        }
        /// <summary>
        /// Posts a joined-team line with the player's name into Team with an unread tip, and marks
        /// the Team cache changed so an open Team list redraws.
        /// </summary>
        void OnTeamMemberAddNtf(string gameUserId, string playerName)
        {
            string msg = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Chat_TeamChannelJoinTeamTip), playerName);
            m_isTeamCacheChange = true;
            AddSysMsgToPointChannel(ChatChannel.Team, msg, true);

        }

        /// <summary>
        /// Same as the join notice, using the leave text.
        /// </summary>
        void OnTeamMemberLeaveNtf(string gameUserId, string playerName)
        {
            string msg = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Chat_TeamChannelleaveTeamTip), playerName);
            m_isTeamCacheChange = true;
            AddSysMsgToPointChannel(ChatChannel.Team, msg, true);

        }

        /// <summary>
        /// A whisper from someone else makes that sender the current Wisper target; the player's
        /// own messages, matched by name, are skipped. The hint is updated only when Wisper is
        /// open.
        /// </summary>
        private void OnWisperChatNtf(ChatInfo chatInfo)
        {
            
            if (chatInfo.m_playerInfo.m_name == this.PlayerContext.m_playerName)
            {
                return;
            }
            LbChat.m_wisperPlayerGameUserId = chatInfo.m_playerInfo.m_gameUserId;
            LbChat.m_wisperPlayerName = chatInfo.m_playerInfo.m_name;

            if (m_currChannel == ChatChannel.Wisper)
            {
                SetInputTipText();
            }
        }

        /// <summary>
        /// Translated text is ready: the next tick redraws the list with current data.
        /// </summary>
        private void OnStringTranslateComplete()
        {
            Debug.Log("OnStringTranslateComplete:");
            m_chatListNeedRefreshNextTick = true;
        }

        /// <summary>
        /// Converted voice text is ready: the next tick redraws the list. It logs the same text as
        /// the string-translate handler.
        /// </summary>
        private void OnAudio2StringTranslateComplete()
        {
            Debug.Log("OnStringTranslateComplete:");
            m_chatListNeedRefreshNextTick = true;
        }

        #endregion

        #region NetworkRequest

        /// <summary>
        /// Builds an outgoing text message from the player context and the input text, cut to
        /// MaxSendTextLength. The nested initializer has no new, so it assigns into the
        /// m_playerInfo object that ChatContentText already holds. The input is cleared before the
        /// request is sent for the current channel.
        /// </summary>
        private void SendTextChatReq()
        {
            ChatContentText chatInfo = new ChatContentText()
            {
                m_playerInfo =
                {
                    m_name=this.PlayerContext.m_playerName,
                    m_gameUserId=this.PlayerContext.m_gameUserId,
                    m_level=this.PlayerContext.GetLBCharacter().GetLevel(),
                    m_guildCodeName=this.PlayerContext.GetLBGuild().GetGuildCodeName(),
                    m_guildId=this.PlayerContext.GetLBGuild().GetGuildId(),
                    m_avatarId=this.PlayerContext.m_avatarId,
                    m_profession=this.PlayerContext.m_profession,
                },              
                m_contentType=ChatContentType.Text,
                m_srcType=ChatSrcType.Player,
                m_isRead=false,
                m_text=HandleTextString(m_mainCtrl.GetTextString())
            };
            m_mainCtrl.ClearTextString();

            ChatSendHelper.Instance.SendChatMsgReqByChannel(m_currChannel,chatInfo, this);
        }

        #endregion

        #region CharacterSimpleInfo相关

        /// <summary>
        /// Routes the simple info panel's detail, chat, mail and team-invite buttons to the
        /// handlers below.
        /// </summary>
        void RegisterCharacterSimpleInfoEvent(CharacterSimpleInfoUITask task)
        {
            if (task != null)
            {
                task.EventOnCharacterDetailButtonClick += CharSimpleTask_CharacterDetailButtonClick;
                task.EventOnSendChatMsgButtonClick += CharSimpleTask_ChatButtonClick;
                task.EventOnSendMailButtonClick += CharSimpleTask_SendMailButtonClick;
                task.EventOnTeamInviteButtonClick += CharSimpleTask_TeamInviteButtonClick;
            }
        }
        /// <summary>
        /// The detail button on the simple panel. The player's own entry, matched by name, opens
        /// the self page without pausing chat. Others need a server lookup: success pauses chat and
        /// opens their page, an error code shows a tip, and a network error does nothing.
        /// </summary>
        void CharSimpleTask_CharacterDetailButtonClick(ProPlayerSimplestInfo playerInfo)
        {
            if (!IsUIInputEnable)
            {
                return;
            }


            if (this.PlayerContext.m_playerName == playerInfo.Name)
            {
                UIIntentReturnable driveLicenseInfoIntent = new UIIntentReturnable(
                                                                m_currIntent,
                                                            "CharacterInfoUITask",
                                                            "CharacterUITaskMode_Self");
                UIManager.Instance.StartUITask(driveLicenseInfoIntent);
            }
            else
            {
                var charactorObserveReqNetTas = new CharactorObserveReqNetTas(playerInfo.PlayerGameUserId);
                charactorObserveReqNetTas.EventOnStop += (Task returnTask) =>
                {
                    CharactorObserveReqNetTas task = returnTask as CharactorObserveReqNetTas;
                    if (task == null || task.IsNetworkError)
                    {
                        return;
                    }
                    int result = task.m_ackResult;
                    if (result == 0)
                    {
                        Pause();
                        CharactorObserverAck charactorObserveAckInfo = task.m_charactorObserverAckInfo;
                        UIIntentReturnable fromIntent = new UIIntentReturnable(this.m_currIntent,
                            "CharacterInfoUITask",
                                "CharacterUITaskMode_AnotherPlayer");
                        fromIntent.SetParam<CharactorObserverAck>(CharacterInfoUITask.AnotherPlayerInfoParamName, charactorObserveAckInfo);
                        UIManager.Instance.StartUITask(fromIntent);
                    }
                    else
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(result);
                        Debug.LogError("SpaceStation::CharSimpleTask_CharacterDetailButtonClick CharactorObserveReqNetTas Fail: result " + result);
                    }

                };

                charactorObserveReqNetTas.Start();
            }

        }
        /// <summary>
        /// The chat button on the simple panel switches to Wisper with that player as target.
        /// m_isEnterAppointChannel makes UpdateView move the tab toggle one tick later, and
        /// ChatChannelChange keeps the list from scrolling.
        /// </summary>
        void CharSimpleTask_ChatButtonClick(ProPlayerSimplestInfo playerInfo)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            LbChat.m_wisperPlayerGameUserId = playerInfo.PlayerGameUserId;
            LbChat.m_wisperPlayerName = playerInfo.Name;
            m_isEnterAppointChannel = true;
            m_currChannel = ChatChannel.Wisper;


            m_currPipeLineCtx.AddUpdateMask((uint)MaskType.ScrollViewReflesh);
            m_currPipeLineCtx.AddUpdateMask((uint)MaskType.ChatChannelChange);

            StartUpdatePipeLine();


        }
        /// <summary>
        /// The mail button pauses chat and opens the mail task in private-send mode for that
        /// player.
        /// </summary>
        void CharSimpleTask_SendMailButtonClick(ProPlayerSimplestInfo playerInfo)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            Pause();
            MailUITask.StartTask(m_currIntent, MailUITask.Mode.SendPrivate, playerInfo);
        }

        /// <summary>
        /// The team-invite button opens the invite window with the player's name and id, without
        /// pausing chat.
        /// </summary>
        void CharSimpleTask_TeamInviteButtonClick(ProPlayerSimplestInfo playerInfo)
        {
            if (!IsUIInputEnable)
            {
                return;
            }


            UIIntentCustom rewardWindowIntent = new UIIntentCustom("TeamInviteWindowUITask", "TeamInviteWindowUITaskMode_Normal");
            rewardWindowIntent.SetParam<string>("PlayerName", playerInfo.Name);
            rewardWindowIntent.SetParam<string>("PlayerGameUserId", playerInfo.PlayerGameUserId);

            UIManager.Instance.StartUITask(rewardWindowIntent, false);
        }

        #endregion

        #region SimpleItemInfo相关
        /// <summary>
        /// The item popup is opening another task, so chat pauses. Blur is turned on again after
        /// Pause because OnPause turns it off, and the popup reference is dropped.
        /// </summary>
        protected void OnItemSimpleInfoUITaskEnterAnotherUITask(string taskName)
        {
            Pause();
            SceneManager.Instance.Enable3DLayerBlur(true);
            m_itemSimpleInfoUITask = null;
        }

        #endregion



        #region 设置UI
        /// <summary>
        /// Whenever UI input is enabled or disabled, the channel tabs follow, so no channel can be
        /// switched while recording.
        /// </summary>
        public override void EnableUIInput(bool isEnable)
        {
            base.EnableUIInput(isEnable);

            if (m_chatChannelToggleCtrl != null)
            {
                m_chatChannelToggleCtrl.EnableToggle(isEnable);
            }


        }

        /// <summary>
        /// Same as the one-argument overload: the tabs follow isEnable, whatever the global
        /// setting.
        /// </summary>
        public override void EnableUIInput(bool isEnable, bool isGlobalEnable)
        {
            base.EnableUIInput(isEnable,isGlobalEnable);

            if (m_chatChannelToggleCtrl != null)
            {
                m_chatChannelToggleCtrl.EnableToggle(isEnable);
            }
        }

        #endregion


        #region 自动向对应频道添加系统信息方法
        /// <summary>
        /// Instance version of AddSysMessageToAppointChannel that uses LbChat: System source for
        /// Sys, SystemWarn for any other channel.
        /// </summary>
        private void AddSysMsgToPointChannel(ChatChannel channel, string sysStr, bool isNeedTip)
        {
            var msg = new ChatContentText()
            {
                m_contentType = ChatContentType.Text,
                m_srcType = (channel == ChatChannel.Sys) ? ChatSrcType.System : ChatSrcType.SystemWarn,
                m_text = sysStr,
            };

            LbChat.AddSysMsgToPointChannel(channel, msg, isNeedTip);
        }

        #endregion

        /// <summary>
        /// The six team and whisper handlers on the player context. They are added once from
        /// InitAllUIControllers and must match UnRegisterNetWorkEvent.
        /// </summary>
        void RegisterNetWorkEvent()
        {
            this.PlayerContext.EventOnTeamLeaveAck += OnTeamLeaveAck;
            this.PlayerContext.EventOnTeamInviteConfirmAck += OnTeamInviteConfirmAck;
            this.PlayerContext.EventOnTeamCreateAck += OnTeamCreateAck;
            this.PlayerContext.EventOnWisperChatNtf += OnWisperChatNtf;
            this.PlayerContext.EventOnTeamMemberAddNtf += OnTeamMemberAddNtf;
            this.PlayerContext.EventOnTeamMemberLeaveNtf += OnTeamMemberLeaveNtf;
        }

        /// <summary>
        /// Removes the same six handlers; it skips the removal if there is no player context left.
        /// </summary>
        void UnRegisterNetWorkEvent()
        {
            if (this.PlayerContext != null)
            {
                this.PlayerContext.EventOnTeamInviteConfirmAck -= OnTeamInviteConfirmAck;
                this.PlayerContext.EventOnTeamLeaveAck -= OnTeamLeaveAck;
                this.PlayerContext.EventOnTeamCreateAck -= OnTeamCreateAck;
                this.PlayerContext.EventOnWisperChatNtf -= OnWisperChatNtf;
                this.PlayerContext.EventOnTeamMemberAddNtf -= OnTeamMemberAddNtf;
                this.PlayerContext.EventOnTeamMemberLeaveNtf -= OnTeamMemberLeaveNtf;

            }

        }

        /// <summary>
        /// Translate handlers; registered on start and resume and removed on pause and stop, so
        /// they never stack.
        /// </summary>
        void RegisteTranslateEvent()
        {
            TranslateManager.Instance.EventOnStringTranslateComplete += this.OnStringTranslateComplete;
            TranslateManager.Instance.EventOnAudio2StringTranslateComplete += this.OnAudio2StringTranslateComplete;
        }

        /// <summary>
        /// Safe to call when nothing is registered, since removing an absent delegate from a C#
        /// event does nothing.
        /// </summary>
        void UnRegisteTranslateEvent()
        {
            TranslateManager.Instance.EventOnStringTranslateComplete -= this.OnStringTranslateComplete;
            TranslateManager.Instance.EventOnAudio2StringTranslateComplete -= this.OnAudio2StringTranslateComplete;
        }

        /// <summary>
        /// Wisper shows the target name in the hint when one is set; with no name, and in every
        /// other channel, it shows the normal hint.
        /// </summary>
        void SetInputTipText()
        {
            if (m_currChannel == ChatChannel.Wisper)
            {
              
                m_mainCtrl.SetInputTipText(string.IsNullOrEmpty(LbChat.m_wisperPlayerName) ?
                                                StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Chat_TextInputTip_Normal)
                                                : string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Chat_TextInputTip_Wisper), LbChat.m_wisperPlayerName));
                
            }
            else
            {
                m_mainCtrl.SetInputTipText(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Chat_TextInputTip_Normal));
            }
        }

        /// <summary>
        /// Inputs shorter than the limit come back unchanged. A 299-character input is sent whole,
        /// and a 300-character input gives the same 300 characters back from Substring.
        /// </summary>
        string HandleTextString(string str)
        {
            if(str.Length < MaxSendTextLength)
            {
                return str;
            }

            return str.Substring(0, MaxSendTextLength);
        }

        /// <summary>
        /// The auto-play toggle is visible only for Team, Alliance and Guild, showing the
        /// background task's state for that channel; every other channel hides it.
        /// </summary>
        void SetAutoPlayToggleAndTextState(ChatChannel chatChannel)
        {

            switch (chatChannel)
            {
                case ChatChannel.Team:
                    m_mainCtrl.EnableAutoPlayToggleAndText(true);
                    m_mainCtrl.SetAutoPlayToggleState(m_chatBGUITask.GetTeamAutoPlayState());

                    break;
                case ChatChannel.Wisper:
                    m_mainCtrl.EnableAutoPlayToggleAndText(false);
                    break;
                case ChatChannel.Local:
                    m_mainCtrl.EnableAutoPlayToggleAndText(false);
                    break;
                case ChatChannel.SolarSystem:
                    m_mainCtrl.EnableAutoPlayToggleAndText(false);
                    break;
                case ChatChannel.StarField:
                    m_mainCtrl.EnableAutoPlayToggleAndText(false);
                    break;
                case ChatChannel.Alliance:
                    m_mainCtrl.EnableAutoPlayToggleAndText(true);
                    m_mainCtrl.SetAutoPlayToggleState(m_chatBGUITask.GetAllianceAutoPlayState());
                    break;
                case ChatChannel.Guild:
                    m_mainCtrl.EnableAutoPlayToggleAndText(true);
                    m_mainCtrl.SetAutoPlayToggleState(m_chatBGUITask.GetGuildAutoPlayState());
                    break;
                case ChatChannel.Sys:
                    m_mainCtrl.EnableAutoPlayToggleAndText(false);
                    break;
                default:
                    m_mainCtrl.EnableAutoPlayToggleAndText(false);
                    break;
            }
        }

        /// <summary>
        /// Counts how many of the last unReadMsgCntWithMe messages were not sent by the player,
        /// matched by name. With 10 messages and a count of 3 it checks items 7, 8 and 9. The count
        /// must not be larger than the list, and every checked item needs player info.
        /// </summary>
        int GetUnReadChatMsgCnt(List<ChatInfo> chatList, int unReadMsgCntWithMe)
        {
            int unReadMsgCnt = 0;
            for (; unReadMsgCntWithMe > 0; unReadMsgCntWithMe--)
            {
                var chatItem = chatList[chatList.Count - unReadMsgCntWithMe];
                if (chatItem.m_playerInfo.m_name == this.PlayerContext.m_playerName)
                {
                    continue;
                }

                ++unReadMsgCnt;
            }
            return unReadMsgCnt;
        }

        /// <summary>
        /// Returns true for every channel, so the check in OnChatTabTypeChange never blocks a
        /// switch.
        /// </summary>
        bool IsSwitchToTargetChannel(ChatChannel targetChannel)
        {
           
            return true;
        }

        /// <summary>
        /// Asks the logic block whether the channel's cache changed. For Team the local team flag
        /// also counts, and it is cleared whenever the result is true, even when the logic block
        /// alone caused it.
        /// </summary>
        bool IsCacheChange(ChatChannel chatChannel)
        {
            bool res = false;
            switch (chatChannel)
            {
                case ChatChannel.Team:
                    {
                        if (LbChat.IsCacheChange(chatChannel) || m_isTeamCacheChange)
                        {
                            
                            m_isTeamCacheChange = false;
                            res = true;
                        }
                    }
                    break;
                default:
                    {
                        res = LbChat.IsCacheChange(chatChannel);
                    }
                    break;
            }
            return res;
        }

        /// <summary>
        /// The sequence value is updated through the player context for one channel; OnPause does
        /// all channels at once.
        /// </summary>
        void SetChatSeqValue(ChatChannel chatChannel)
        {
            this.PlayerContext.UpdateChatSeqValue(chatChannel);
        }


        /// <summary>
        /// Player voice has stopped but the list still marks a message as playing: its row
        /// animation stops and the mark is cleared.
        /// </summary>
        void UpdateVoiceItemAnimation()
        {
            if (!GameManager.Instance.AudioManager.IsAudioPlaying(AudioType.PlayerVoice))
            {
                if (m_scrollViewCtrl != null && m_scrollViewCtrl.GetCurrPlayChatInfo() != null)
                {
                    StopCurrPlayVoiceAnimation();
                    m_scrollViewCtrl.SetCurrPlayChatInfo(null);
                }
            }
                
        }
        /// <summary>
        /// Updates every channel's sequence value; OnPause calls it when chat leaves the screen.
        /// </summary>
        void SetAllChatSeqValue()
        {
            this.PlayerContext.UpdateAllChatSeqValue();
        }

        /// <summary>
        /// Adds unread count tips to every tab except the open one, for the eight channels listed,
        /// and only when the count is positive. It never clears a tip; the tab is cleared when
        /// OnChatTabTypeChange enters it.
        /// </summary>
        void UpdateUnReadToggleTip()
        {
            if(m_chatChannelToggleCtrl == null)
            {
                return;
            }

            if(m_currChannel != ChatChannel.Alliance)
            {
                int unReadCount = this.PlayerContext.GetUnReadChatMsgCnt(ChatChannel.Alliance);
                if(unReadCount > 0)
                {
                    m_chatChannelToggleCtrl.SetOrCancelUnReadChatMsgTip(true, ChatChannel.Alliance, unReadCount);
                }
            }
            if (m_currChannel != ChatChannel.Guild)
            {
                int unReadCount = this.PlayerContext.GetUnReadChatMsgCnt(ChatChannel.Guild);
                if (unReadCount > 0)
                {
                    m_chatChannelToggleCtrl.SetOrCancelUnReadChatMsgTip(true, ChatChannel.Guild, unReadCount);
                }
            }
            if (m_currChannel != ChatChannel.SolarSystem)
            {
                int unReadCount = this.PlayerContext.GetUnReadChatMsgCnt(ChatChannel.SolarSystem);
                if (unReadCount > 0)
                {
                    m_chatChannelToggleCtrl.SetOrCancelUnReadChatMsgTip(true, ChatChannel.SolarSystem, unReadCount);
                }
            }
            if (m_currChannel != ChatChannel.StarField)
            {
                int unReadCount = this.PlayerContext.GetUnReadChatMsgCnt(ChatChannel.StarField);
                if (unReadCount > 0)
                {
                    m_chatChannelToggleCtrl.SetOrCancelUnReadChatMsgTip(true, ChatChannel.StarField, unReadCount);
                }
            }
            if (m_currChannel != ChatChannel.Local)
            {
                int unReadCount = this.PlayerContext.GetUnReadChatMsgCnt(ChatChannel.Local);
                if (unReadCount > 0)
                {
                    m_chatChannelToggleCtrl.SetOrCancelUnReadChatMsgTip(true, ChatChannel.Local, unReadCount);
                }
            }
            if (m_currChannel != ChatChannel.Team)
            {
                int unReadCount = this.PlayerContext.GetUnReadChatMsgCnt(ChatChannel.Team);
                if (unReadCount > 0)
                {
                    m_chatChannelToggleCtrl.SetOrCancelUnReadChatMsgTip(true, ChatChannel.Team, unReadCount);
                }
            }
            if (m_currChannel != ChatChannel.Wisper)
            {
                int unReadCount = this.PlayerContext.GetUnReadChatMsgCnt(ChatChannel.Wisper);
                if (unReadCount > 0)
                {
                    m_chatChannelToggleCtrl.SetOrCancelUnReadChatMsgTip(true, ChatChannel.Wisper, unReadCount);
                }
            }
            if (m_currChannel != ChatChannel.Sys)
            {
                int unReadCount = this.PlayerContext.GetUnReadChatMsgCnt(ChatChannel.Sys);
                if (unReadCount > 0)
                {
                    m_chatChannelToggleCtrl.SetOrCancelUnReadChatMsgTip(true, ChatChannel.Sys, unReadCount);
                }
            }
        }

        /// <summary>
        /// Turns a shared-ship message into a template: config id, name, not deletable, index -1,
        /// and slot items. High slots pair each item with the ammo entry at the same index. Middle
        /// and low slots keep only config ids. Any other message type gives an empty template.
        /// </summary>
        protected ShipCustomTemplateInfo GenerateShipCustomTemplateInfoFromChatItem(ChatInfo chatInfo)
        {
            ChatContentShip chatContentShip = chatInfo as ChatContentShip;
            ShipCustomTemplateInfo shipCustomTemplateInfo = new ShipCustomTemplateInfo();

            if (chatContentShip != null)
            {

                #region ship 图形id
                shipCustomTemplateInfo.m_shipConfId = chatContentShip.m_shipConfId;
                #endregion

                #region ship名称
                shipCustomTemplateInfo.m_name = chatContentShip.m_shipName;
                #endregion

                #region
                shipCustomTemplateInfo.m_canBeDelete = false;
                #endregion

                #region index值
                shipCustomTemplateInfo.m_index = -1;
                #endregion

                #region 挂载各物品

                // The ammo list is read with each high-slot index, so it must hold at least as
                // many entries as the high-slot list.
                for (int i = 0; i < chatContentShip.m_highSlotList.Length; i++)
                {
                    shipCustomTemplateInfo.m_highSlot.Add
                        (new ConfHighSlotInfo()
                        {
                            ItemType = chatContentShip.m_highSlotList[i].m_itemType,
                            ItemId = chatContentShip.m_highSlotList[i].m_configId,
                            AmmoItemType = chatContentShip.m_highSlotAmmoList[i].m_ammoType,
                            AmmoItemId = chatContentShip.m_highSlotAmmoList[i].m_ammoConfigId,
                            AmmoCount = chatContentShip.m_highSlotAmmoList[i].m_ammoCount

                        });
                }

                foreach (ShipSlotGroupInfo itemInfo in chatContentShip.m_middleSlotList)
                {
                    shipCustomTemplateInfo.m_middleSlot.Add(itemInfo.m_configId);
                }

                foreach (ShipSlotGroupInfo itemInfo in chatContentShip.m_lowSlotList)
                {
                    shipCustomTemplateInfo.m_lowSlot.Add(itemInfo.m_configId);
                }


                #endregion  

            }




            return shipCustomTemplateInfo;
        }


        /// <summary>
        /// Resolved again on every access. It uses an explicit cast where PlayerContext uses as, so
        /// a context of another type throws here instead of returning null.
        /// </summary>
        LogicBlockChatClient LbChat
        {
            get
            {
                return ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBChat() as LogicBlockChatClient;
            }
        }

        /// <summary>
        /// Player context for the current game; null when the game context is not a
        /// ProjectXPlayerContext.
        /// </summary>
        ProjectXPlayerContext PlayerContext
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        /// <summary>
        /// The single layer defined in m_layerDescArray.
        /// </summary>
        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        /// <summary>
        /// The three controller descriptors; their order fixes the indexes used in
        /// InitAllUIControllers.
        /// </summary>
        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }

        /// <summary>
        /// Stops the animation on the first visible voice row that is playing; only one row is
        /// expected to play at a time. Each row's controller is taken from its first child, as in
        /// PlayChatVoiceAnimation.
        /// </summary>
        public void StopCurrPlayVoiceAnimation()
        {
            var progetList= m_scrollViewCtrl.m_loopScrollView.GetActiveGameObjectListInContext();
            foreach (var rowObj in progetList)
            {
                var voiceCtrl = rowObj.transform.GetChild(0).GetComponent<ChatVoiceItemUIController>();
                if (voiceCtrl != null)
                {
                    if (voiceCtrl.m_chatInfo != null && voiceCtrl.m_chatInfo.m_contentType == ChatContentType.Voice)
                    {
                        var iVoiceCtrl = voiceCtrl;
                        if (iVoiceCtrl.IsPlaying)
                        {
                            iVoiceCtrl.SetSoundPlayAnimationState(false);
                            break;
                        }
                    }
                }

            }
            
        }

        /// <summary>
        /// 获取指定语音之后的所有未读语音
        /// </summary>
        public List<ChatContentVoice> GetUnReadVoiceListUnder4AppointChatMsg(ChatInfo chatInfo)
        {
            // Only voice entries are compared. After the given message is matched with Equals,
            // every later unread voice is collected; the given message itself is not. With voices
            // A (read), B (given), C (unread), D (read) and E (unread), the result is C and E. If
            // the given message is not found, the list is empty.
            List<ChatInfo> chatList = LbChat.GetChatInfoList(m_currChannel);
            List<ChatContentVoice> resList = new List<ChatContentVoice>();
            if (chatList != null && chatList.Count != 0)
            {
                bool isAppointUnderStart = false;
                foreach (var chat in chatList)
                {
                    if(chat.m_contentType != ChatContentType.Voice)
                    {
                        continue;
                    }

                    if (!isAppointUnderStart)
                    {
                        if (chat.Equals(chatInfo))
                        {
                            isAppointUnderStart = true;
                        }
                    }
                    else
                    {
                        if (!chat.m_isRead)
                        {
                            resList.Add(chat as ChatContentVoice);
                        }
                    }
                }

            }

            return resList;
        }

        /// <summary>
        /// A voice row tap is manual play. It turns off auto-play for all three channels and clears
        /// the unread-voice cache. Tapping the voice now playing stops it; tapping any other voice
        /// stops current audio and starts that one.
        /// </summary>
        private void OnSoundChatItemClick(UIControllerBase obj, ChatInfo chatInfo)
        {
            Debug.Log("ChatUITask::OnSoundChatItemClick");

            if (!IsUIInputEnable)
            {
                return;
            }
            
            var voiceCtrl = obj as ChatVoiceItemUIController;
            
            // The read state is taken before playback marks the message read. OnPlayerVoiceStart
            // needs it to queue later unread voices only after an unread one.
            var lastReaded = chatInfo.m_isRead;

            
            m_chatBGUITask.SetAllianceAutoPlayState(false);
            m_chatBGUITask.SetGuildAutoPlayState(false);
            m_chatBGUITask.SetTeamAutoPlayState(false);
            m_chatBGUITask.ClearUnReadVoiceCache();
            if (m_mainCtrl.GetAutoPlayToggleState())
            {
                // The flag is cleared before the toggle changes. If that raises
                // OnAutoPlayToggleChange, the handler skips its own cache clear and resets the
                // flag.
                m_isToggleTriggerNeedClearBGChatCache = false;
                m_mainCtrl.SetAutoPlayToggleState(false);
            }
            


            if (GameManager.Instance.AudioManager.IsAudioPlaying(AudioType.PlayerVoice))
            {
                GameManager.Instance.AudioManager.StopAudio(AudioType.PlayerVoice);
                // Tapping the message already playing stops it and turns the animation off.
                if (chatInfo.Equals(m_scrollViewCtrl.GetCurrPlayChatInfo()))
                {
                    StopCurrPlayerVoice(chatInfo as ChatContentVoice, voiceCtrl);
                }
                else
                {
                    
                    StartNextPlayerVoice(chatInfo as ChatContentVoice, voiceCtrl, lastReaded);
                }
                
                
            }
            else
            {
                
                StartNextPlayerVoice(chatInfo as  ChatContentVoice, voiceCtrl,lastReaded);
            }

        }


        /// <summary>
        /// Starts voice recording. It needs a microphone and permission to send on the channel, and
        /// each failure shows its own tip. On success it locks text input and the whole UI, shows
        /// the cancel area, stops any voice being played, and starts the recording animation.
        /// </summary>
        void OnSoundButtonDown()
        {
            Debug.Log("ChatUITask::OnSoundButtonDown");

            if (!IsUIInputEnable)
            {
                return;
            }

            //判断有没有可用的话筒
            if(!VoiceRecordHelper.Instance.HasMicAvailable())
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Chat_NotFindMicrophone));
                return;
            }


            var res = ChatSendHelper.Instance.CheckChatMsgIsCanSend(m_currChannel);
            if (res != 0)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(res);
                return;
            }


            if (VoiceRecordHelper.Instance.StartRecord())
            {
                // The held flag lets OnSoundButtonUp and OnSoundButtonMoveUp act only on a
                // recording that really started. It also keeps global input unblocked during list
                // refreshes.
                m_isSoundRecordButtonDown = true;

                m_mainCtrl.EnableChatInput(false);

                EnableUIInput(false);

                m_mainCtrl.SetCancelAreaState(true);
                if (m_scrollViewCtrl.GetCurrPlayChatInfo() != null)
                {
                    GameManager.Instance.AudioManager.StopAudio(AudioType.PlayerVoice);
                    StopCurrPlayVoiceAnimation();
                    
                    m_scrollViewCtrl.SetCurrPlayChatInfo(null);
                }



                m_mainCtrl.PlaySoundRecordAnimation();

            }
        }

        /// <summary>
        /// Ends recording, from a release or from OnTick at the length limit. It restores input and
        /// the UI, then cancels if the finger had moved up, or stops and sends on the current
        /// channel. It does nothing if no recording started.
        /// </summary>
        void OnSoundButtonUp()
        {
            Debug.Log("ChatUITask::OnSoundButtonUp");

            if (!m_isSoundRecordButtonDown)
            {
                return;
            }

            m_isSoundRecordButtonDown = false;

            m_mainCtrl.EnableChatInput(true);

            EnableUIInput(true);
            
            m_mainCtrl.SetCancelAreaState(false);

            m_mainCtrl.StopSoundRecordAnimation();

            if (m_isCancelRecord)
            {
                m_isCancelRecord = false;
                VoiceRecordHelper.Instance.CancelRecord();
            }
            else
            {
                VoiceRecordHelper.Instance.StopRecord(m_currChannel);
            }

        }



        /// <summary>
        /// Moving up during recording only arms the cancel flag and shows the cancel tip. The
        /// recording ends on release.
        /// </summary>
        void OnSoundButtonMoveUp()
        {
            Debug.Log("ChatUITask::OnSoundButtonMoveUp");

            if (!m_isSoundRecordButtonDown)
            {
                return;
            }

            m_mainCtrl.SetCancelAreaState(false);//先恢复，再提供说话提示
            m_mainCtrl.ShowCancelSoundRecordTip();
            m_isCancelRecord = true;
        }

        /// <summary>
        /// True from a successful StartRecord until OnSoundButtonUp.
        /// </summary>
        bool m_isSoundRecordButtonDown = false;

        /// <summary>
        /// Lets other code see whether the record button is held.
        /// </summary>
        public bool IsSoundRecordButtonDown
        {
            get
            {
                return m_isSoundRecordButtonDown;
            }
        }

        //获取语音内容并且播放
        void GetVoiceContentAndPlayVoice(ChatContentVoice chatInfo, Action onStartPlayVoice=null)
        {
            // An expired voice only shows a tip. Cached bytes play at once. Otherwise a message
            // with a server instance id fetches its bytes and plays them; when the server list
            // lacks that id the message is marked expired. A network error, or an id of 0 with no
            // bytes, does nothing.
            if (chatInfo.m_isOverdued)
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Chat_VoiceOverdued));
                return;
            }

            if (chatInfo.m_voice != null)
            {
                PlayPlayerVoice(chatInfo, onStartPlayVoice);
            }
            else if (chatInfo.m_instanceId != 0)
            {
                var getVoiceNetTask = new GetVoiceContentReqNetTask(m_currChannel, new List<ulong>() { chatInfo.m_instanceId });

                getVoiceNetTask.EventOnStop += (Task task) =>
                {
                    GetVoiceContentReqNetTask getVoiceTask = task as GetVoiceContentReqNetTask;
                    if (getVoiceTask == null || getVoiceTask.IsNetworkError)
                    {
                        return;
                    }


                    bool hasFind = false;
                    foreach (var voiceInfo in getVoiceTask.VoiceContentList)
                    {
                        if (voiceInfo.m_instanceId == chatInfo.m_instanceId)
                        {
                            chatInfo.m_voice = voiceInfo.m_voice;
                            chatInfo.m_audioFrequency = voiceInfo.m_audioFrequency;
                            chatInfo.m_sampleLength = voiceInfo.m_sampleLength;
                            hasFind = true;
                            break;
                        }
                    }

                    
                    if (hasFind)
                    {
                        PlayPlayerVoice(chatInfo, onStartPlayVoice);
                    }
                    else
                    {
                        chatInfo.m_isOverdued = true;
                        
                    }




                };
                getVoiceNetTask.Start(null);
            }


        }
        /// <summary>
        /// Makes sure the voice bytes are present and reports the result. The callback gets true
        /// for cached or fetched bytes, and false for a network error, an id missing from the
        /// response, or an instance id of 0. Only a missing id marks the message expired.
        /// </summary>
        void GetVoiceContent(ChatContentVoice chatInfo,System.Action<bool> onEnd)
        {
            if (chatInfo.m_voice != null)
            {
                if (onEnd != null)
                    onEnd.Invoke(true);

                return ;
            }
            else if (chatInfo.m_instanceId != 0)
            {
                var getVoiceNetTask = new GetVoiceContentReqNetTask(m_currChannel, new List<ulong>() { chatInfo.m_instanceId });

                getVoiceNetTask.EventOnStop += (Task task) =>
                {
                    GetVoiceContentReqNetTask getVoiceTask = task as GetVoiceContentReqNetTask;
                    if (getVoiceTask == null || getVoiceTask.IsNetworkError)
                    {
                        if (onEnd != null)
                            onEnd.Invoke(false);

                        return;
                    }


                    bool hasFind = false;
                    foreach (var voiceInfo in getVoiceTask.VoiceContentList)
                    {
                        if (voiceInfo.m_instanceId == chatInfo.m_instanceId)
                        {
                            chatInfo.m_voice = voiceInfo.m_voice;
                            chatInfo.m_audioFrequency = voiceInfo.m_audioFrequency;
                            chatInfo.m_sampleLength = voiceInfo.m_sampleLength;
                            hasFind = true;
                            break;
                        }
                    }


                    if (!hasFind)
                    {
                        chatInfo.m_isOverdued = true;
                    }

                    if (onEnd != null)
                        onEnd.Invoke(hasFind);


                };
                getVoiceNetTask.Start(null);
            }
            else
            {
                if (onEnd != null)
                    onEnd.Invoke(false);
            }


        }

        /// <summary>
        /// Plays a voice message whose bytes are present. The bytes are decompressed, normalized
        /// and played as a one-channel clip of m_sampleLength samples at m_audioFrequency. The
        /// background task's stop time is set to now plus m_voiceLenth plus one: a 5 s voice gives
        /// 6 s. The message is then marked read and the start callback runs. Empty or null bytes do
        /// nothing, and the callback does not run.
        /// </summary>
        void PlayPlayerVoice(ChatContentVoice chatInfo, Action onStartPlayVoice=null)
        {
            if (chatInfo.m_voice != null && chatInfo.m_voice.Length != 0)
            {

                float[] soundSamples = AudioCompressorHelper.Decompress(chatInfo.m_voice, chatInfo.m_sampleLength);

                VoiceChatUtils.NormalizeVolume(soundSamples);

                AudioClip newClip = AudioClip.Create("TempClip", chatInfo.m_sampleLength, 1, chatInfo.m_audioFrequency, false);
                newClip.SetData(soundSamples, 0);

                // Called with one pattern of flags before playback; StopCurrPlayerVoice calls it
                // with all false.
                GameManager.Instance.AudioManager.SetVolumeToZero(true, true, false, true);
                GameManager.Instance.AudioManager.PlayPlayerVoice(newClip);

                m_chatBGUITask.PlayerVoiceStopTime = Timer.m_currTime.AddSeconds(chatInfo.m_voiceLenth + 1);//多加一秒
                if (!chatInfo.m_isRead)
                {
                    chatInfo.m_isRead = true;
                }

                if (onStartPlayVoice != null)
                    onStartPlayVoice.Invoke();



            }
        }

        /// <summary>
        /// Runs once playback really starts. It records the playing message on the list, starts its
        /// row animation and hides its unread mark. If the message was unread before, the later
        /// unread voices in the channel go to the background task's unread-voice cache.
        /// </summary>
        void OnPlayerVoiceStart(ChatContentVoice chatInfo, ChatVoiceItemUIController voiceCtrl,bool isReaded)
        {
            m_scrollViewCtrl.SetCurrPlayChatInfo(chatInfo);
            voiceCtrl.SetSoundPlayAnimationState(true);
            voiceCtrl.SetUnReadTip(false);

            if (!isReaded && m_chatBGUITask != null)
            {
                m_chatBGUITask.AddMsgToUnReadVoiceCache(m_currChannel, GetUnReadVoiceListUnder4AppointChatMsg(chatInfo));
            }
        }

        /// <summary>
        /// Manual stop of the message now playing. It turns the row animation off, stores the
        /// message as the list's current play info, and calls SetVolumeToZero with all flags false.
        /// </summary>
        void StopCurrPlayerVoice(ChatContentVoice chatInfo, ChatVoiceItemUIController voiceCtrl)
        {
            voiceCtrl.SetSoundPlayAnimationState(false);
            m_scrollViewCtrl.SetCurrPlayChatInfo(chatInfo);
            GameManager.Instance.AudioManager.SetVolumeToZero(false, false, false, false);
        }


        /// <summary>
        /// Stops any running row animation first. Row state and queueing happen only after playback
        /// starts, so an expired or failed fetch leaves no row marked as playing.
        /// </summary>
        void StartNextPlayerVoice(ChatContentVoice chatInfo, ChatVoiceItemUIController voiceCtrl, bool isReaded)
        {
            StopCurrPlayVoiceAnimation();
            GetVoiceContentAndPlayVoice(chatInfo, () =>
            {
                OnPlayerVoiceStart(chatInfo, voiceCtrl, isReaded);
            });
        }


    }
}
