/*
 * Shows a guild's message board, lets the player post, delete and page through messages, and opens
 * profile, guild, mail and invite screens from a message. Before the task starts, the prepare step
 * fetches the board from the server. The update pipeline then copies the guild logic block's
 * message cache into a local list, gathers the icon resources it needs and hands both to the
 * single controller. User actions send write, get, delete or observe requests. A successful get
 * sets the UpdateDataCache mask and restarts the pipeline. The intent carries the guild id and a
 * one-shot NeedUpdateUI flag, which InitDataFromIntet turns into that same mask.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Runs one UI layer and one controller, and rebuilds its data only when the UpdateDataCache
    /// bit is set in the current pipeline context.
    /// </summary>
    public class GuildMessageBoardUITask : GuildUITaskBase
    {
        /// <summary>
        /// Mirrors the cached message list for the current guild. Item handlers index it with the
        /// index the item controller reports, so its order must match what UpdateAllMessage was
        /// given.
        /// </summary>
        private readonly List<GuildMessageInfo> m_guildMessageList = new List<GuildMessageInfo>();
        private CharacterSimpleInfoUITask m_characterSimpleInfoUITask;
        /// <summary>
        /// Holds the last successful observe reply, so the character detail button can pass the
        /// full ack on to the character info task.
        /// </summary>
        private CharactorObserverAck m_characterObserverAck;
        public const string ParamKeyGuildId = "GuildId";
        public const string ParamKeyNeedUpdateUI = "NeedUpdateUI";
        /// <summary>
        /// Passed to UpdateAllMessage as the first shown position. It is reset to 0 on start, on
        /// resume and after posting, and is taken from the controller after a load-more.
        /// </summary>
        private int m_startIndex = 0;
        private uint m_guildId;
        /// <summary>
        /// True when the cache reports no further pages; passed to the controller along with each
        /// message.
        /// </summary>
        private bool m_showAll;
        /// <summary>
        /// Granted only when the board belongs to the player's own guild and the player holds the
        /// message admin permission.
        /// </summary>
        private bool m_hasDeletePermission;
        private GuildMessageBoardUIController m_mainCtrl;

        /// <summary>
        /// The layer name here must equal m_attachLayerName in the controller description below, or
        /// the controller has no layer to attach to.
        /// </summary>
        private readonly UITaskBase.LayerDesc[] m_layerDescArray = new UITaskBase.LayerDesc[]
        {
            new UITaskBase.LayerDesc
            {
                m_layerName = "GuildMessageUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/Message/GuildMessageBoardUIPrefab.prefab",
                m_isUILayer = true
            }
        };

        /// <summary>
        /// InitAllUIControllers casts the first created controller to
        /// GuildMessageBoardUIController, so this single entry must stay first.
        /// </summary>
        private readonly UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[]
        {
            new UITaskBase.UIControllerDesc
            {
                m_attachLayerName = "GuildMessageUILayer",
                m_attachPath = "GuildMessageBoardUIPrefab",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildMessageBoardUIController"),
                m_ctrlName = "GuildMessageBoardUIController"
            }
        };

        public const string TaskName = "GuildMessageBoardUITask";

        public GuildMessageBoardUITask(string name) : base(name)
        {
        }

        /// <summary>
        /// Sets NeedUpdateUI to true so that the first pipeline rebuilds the cache. The prepare
        /// step runs before the task is shown, and onPrepareEnd receives its success flag.
        /// </summary>
        public static void StartGuildMessageUITaskWithPrepare(uint guildId, UIIntent returnIntent, Action<bool> onPrepareEnd = null)
        {
            UIIntentReturnable intent = new UIIntentReturnable(returnIntent, TaskName, null);
            intent.SetParam(ParamKeyGuildId, guildId);
            intent.SetParam(ParamKeyNeedUpdateUI, true);
            UIManager.Instance.StartUITaskWithPrepare(intent, onPrepareEnd, true, null, null);
        }

        /// <summary>
        /// The intent must be a UIIntentCustom. The fetch is forced, and onPrepareEnd gets false on
        /// a network error or a nonzero result code, true otherwise.
        /// </summary>
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            uint guildId = ((UIIntentCustom)intent).GetStructParam<uint>(ParamKeyGuildId);
            SendGuildMessageGetReq(guildId, onPrepareEnd, true);
        }

        /// <summary>
        /// The pipeline context is created before InitDataFromIntet, because that method writes the
        /// update mask into m_currPipeLineCtx.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            m_currPipeLineCtx = CreatePipeLineCtx();
            InitDataFromIntet(intent as UIIntentCustom);
            if (!PlayerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(true);
            }
            return base.OnStart(intent, onPipelineEnd);
        }

        /// <summary>
        /// The 3D blur is turned off only when a player context exists and the character is not in
        /// space. UI events are unregistered before the base stop.
        /// </summary>
        protected override void OnStop()
        {
            if (PlayerCtx != null && !PlayerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(false);
            }
            UnRegistUIEvent();
            base.OnStop();
        }

        /// <summary>
        /// Removes the blur while paused and clears any unsent text in the input field.
        /// </summary>
        protected override void OnPause()
        {
            if (!PlayerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(false);
            }
            m_mainCtrl.ClearSendText();
            base.OnPause();
        }

        /// <summary>
        /// A resume re-reads the intent and pushes the main layer back if it left the layer stack,
        /// then restores the blur outside space.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            InitDataFromIntet(intent as UIIntentCustom);
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            if (!PlayerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(true);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Both this check and IsNeedLoadDynamicRes use the same mask bit, so data and icons are
        /// always refreshed together.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.UpdateDataCache);
        }

        /// <summary>
        /// If the guild has no cache entry, the list stays empty and gets no trailing entry.
        /// m_showAll and m_hasDeletePermission then keep their previous values.
        /// </summary>
        protected override void UpdateDataCache()
        {
            m_guildMessageList.Clear();
            LogicBlockGuildClient lbGuild = PlayerCtx.GetLBGuild();
            LogicBlockGuildClient.GuildMessageCacheInfo cacheInfo = lbGuild.GetGuildMessageInfo(m_guildId);
            if (cacheInfo != null)
            {
                m_guildMessageList.AddRange(cacheInfo.listInfo.m_messageList);
                m_showAll = !cacheInfo.HasMore();
                m_hasDeletePermission = m_guildId == lbGuild.GetGuildId() && lbGuild.CheckGuildPermission(GuildPermission.GuildPermission_GuildMessageAdmin);
                // A trailing empty entry stands for the "load more" item.
                m_guildMessageList.Add(null);
            }
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.UpdateDataCache);
        }

        /// <summary>
        /// Common item and profession icons are gathered only on the init pipeline. After that,
        /// each message adds its own icons, and null or deleted entries add nothing. Paths already
        /// in the list are not added twice.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resList = new List<string>();
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resList);
                NpcUIHelper.CollectProfessionTypeIconResPath(resList);
            }
            foreach (GuildMessageInfo messageInfo in m_guildMessageList)
            {
                if (messageInfo == null || messageInfo.m_delete)
                {
                    continue;
                }
                if (messageInfo.m_playerGuildInfo != null)
                {
                    // The logo LayerId packs two config ids: the background id in the high 16 bits
                    // and the painting id in the low 16 bits. For example, 0x00030005 gives
                    // background 3 and painting 5.
                    ConfigDataGuildIconBGList bgConfig = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildIconBGList(messageInfo.m_playerGuildInfo.m_logoInfo.LayerId >> 16);
                    if (bgConfig != null)
                    {
                        string bgPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/ArmyGroup/Group_ABS/", bgConfig.AssetPath);
                        if (!string.IsNullOrEmpty(bgPath) && !resList.Contains(bgPath))
                        {
                            resList.Add(bgPath);
                        }
                    }
                    ConfigDataGuildIconPaintingList paintingConfig = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildIconPaintingList(messageInfo.m_playerGuildInfo.m_logoInfo.LayerId & 0xFFFF);
                    if (paintingConfig != null)
                    {
                        string paintingPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/ArmyGroup/Group_ABS/", paintingConfig.AssetPath);
                        if (!string.IsNullOrEmpty(paintingPath) && !resList.Contains(paintingPath))
                        {
                            resList.Add(paintingPath);
                        }
                    }
                }
                else
                {
                    string avatarPath = CharacterUIHelper.GetSquareIconFromAvatarId(messageInfo.m_playerSimpleInfo.m_avatarId);
                    if (!string.IsNullOrEmpty(avatarPath) && !resList.Contains(avatarPath))
                    {
                        resList.Add(avatarPath);
                    }
                }
            }
            return resList;
        }

        /// <summary>
        /// Events can be registered only after the base has created the controllers. If none exist,
        /// m_mainCtrl stays null and registration is skipped.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (m_uiCtrlArray.Length != 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as GuildMessageBoardUIController;
            }
            RegistUIEvent();
        }

        /// <summary>
        /// The enter animation plays only on the init pipeline or on resume. The message list is
        /// redrawn only when the data cache was rebuilt in this pipeline.
        /// </summary>
        protected override void UpdateView()
        {
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                PlayUIProcess(m_mainCtrl.GetMainUIProcess(true, false, false), true, null, false);
            }
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.UpdateDataCache))
            {
                m_mainCtrl.UpdateAllMessage(m_guildMessageList, m_showAll, m_hasDeletePermission, m_dynamicResCacheDict, m_startIndex);
            }
        }

        /// <summary>
        /// NeedUpdateUI is cleared on the intent once consumed, so a later resume with the same
        /// intent does not rebuild unless the flag is set again. The guild id is read only from a
        /// non-null intent, but the start index is reset on every call.
        /// </summary>
        private void InitDataFromIntet(UIIntentCustom intent)
        {
            if (intent != null)
            {
                if (intent.GetStructParam<bool>(ParamKeyNeedUpdateUI))
                {
                    EnablePipelineStateMask(PipeLineStateMaskType.UpdateDataCache);
                    intent.SetParam(ParamKeyNeedUpdateUI, false);
                }
                m_guildId = intent.GetStructParam<uint>(ParamKeyGuildId);
            }
            m_startIndex = 0;
        }

        /// <summary>
        /// The callback reports false on a network error without a tip, shows an error tip and
        /// reports false on a nonzero result, and reports true on zero. Prepare and the post-send
        /// refresh pass forceUpdate true; load-more passes false.
        /// </summary>
        private void SendGuildMessageGetReq(uint guildId, Action<bool> onEnd, bool forceUpdate = false)
        {
            GuildMessageGetReqNetTask netTask = new GuildMessageGetReqNetTask(guildId, forceUpdate);
            netTask.EventOnStop += task =>
            {
                GuildMessageGetReqNetTask getTask = (GuildMessageGetReqNetTask)task;
                if (getTask.IsNetworkError)
                {
                    onEnd(false);
                    return;
                }
                int result = getTask.Result;
                if (result != 0)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
                    onEnd(false);
                }
                else
                {
                    onEnd(true);
                }
            };
            netTask.Start(null, null);
        }

        /// <summary>
        /// On a network error onEnd is never called, so the caller's continuation does not run. On
        /// a nonzero result a tip is shown before onEnd(false).
        /// </summary>
        private void SendGuildMessageWriteReq(uint guildId, string content, Action<bool> onEnd)
        {
            GuildMessageWriteReqNetTask netTask = new GuildMessageWriteReqNetTask(guildId, content);
            netTask.EventOnStop += task =>
            {
                GuildMessageWriteReqNetTask writeTask = (GuildMessageWriteReqNetTask)task;
                if (writeTask.IsNetworkError)
                {
                    return;
                }
                int result = writeTask.Result;
                if (result != 0)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
                    onEnd(false);
                }
                else
                {
                    onEnd(true);
                }
            };
            netTask.Start(null, null);
        }

        /// <summary>
        /// Same pattern as the write request: nothing runs on a network error, a tip plus false on
        /// an error code, true on success.
        /// </summary>
        private void SendMessageDeleteReq(ulong instanceId, Action<bool> onEnd)
        {
            GuildMessageDeleteReqNetTask netTask = new GuildMessageDeleteReqNetTask(instanceId);
            netTask.EventOnStop += task =>
            {
                GuildMessageDeleteReqNetTask deleteTask = (GuildMessageDeleteReqNetTask)task;
                if (deleteTask.IsNetworkError)
                {
                    return;
                }
                int result = deleteTask.Result;
                if (result != 0)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
                    onEnd(false);
                }
                else
                {
                    onEnd(true);
                }
            };
            netTask.Start(null, null);
        }

        /// <summary>
        /// Tapping the player's own entry sends no request. On success, the ack is stored for the
        /// detail button, its fields are copied into a ProPlayerSimplestInfo, and the simple info
        /// panel opens at the item's position.
        /// </summary>
        private void SendCharactorObserveReq(string playerGameUserId, Vector3 pos)
        {
            if (playerGameUserId == PlayerCtx.m_gameUserId)
            {
                return;
            }
            CharactorObserveReqNetTas netTask = new CharactorObserveReqNetTas(playerGameUserId);
            netTask.EventOnStop += returnTask =>
            {
                CharactorObserveReqNetTas observeTask = returnTask as CharactorObserveReqNetTas;
                if (observeTask == null || observeTask.IsNetworkError)
                {
                    return;
                }
                int result = observeTask.m_ackResult;
                if (result == 0)
                {
                    ProPlayerSimplestInfo playerInfo = new ProPlayerSimplestInfo();
                    m_characterObserverAck = observeTask.m_charactorObserverAckInfo;
                    playerInfo.PlayerGameUserId = m_characterObserverAck.DestGameUserId;
                    playerInfo.Name = m_characterObserverAck.CharacterName;
                    playerInfo.AvatarId = m_characterObserverAck.AvatarId;
                    playerInfo.Level = m_characterObserverAck.CharacterLevel;
                    playerInfo.GuildId = m_characterObserverAck.GuildId;
                    m_characterSimpleInfoUITask = CharacterSimpleInfoUITask.ShowCharacterSimpleInfoPanel("StartByPlayerList", playerInfo, pos, Vector2.zero, 0f, CharacterSimpleInfoUITask.PostionType.Right, CharacterSimpleInfoUITask.DiplomacyPostionType.Left, m_currIntent, null, false);
                    // The panel's button events are routed back to this task.
                    // OnCharacterPanelClose drops the panel reference when it closes.
                    if (m_characterSimpleInfoUITask != null)
                    {
                        m_characterSimpleInfoUITask.EventOnCharacterDetailButtonClick += OnCharacterDetailButtonClick;
                        m_characterSimpleInfoUITask.EventOnExpelGuildButtonClick += OnExpelGuildButtonClick;
                        m_characterSimpleInfoUITask.EventOnEidtJobButtonClick += OnEidtJobButtonClick;
                        m_characterSimpleInfoUITask.EventOnPanelClose += OnCharacterPanelClose;
                        m_characterSimpleInfoUITask.EventOnSendMailButtonClick += OnSendMailButtonClick;
                        m_characterSimpleInfoUITask.EventOnTeamInviteButtonClick += OnTeamInviteButtonClick;
                    }
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
                }
            };
            netTask.Start(null, null);
        }

        /// <summary>
        /// Buttons are bound by their field names on the controller, and passing null in
        /// UnRegistUIEvent removes them. Item events come through controller events.
        /// </summary>
        protected void RegistUIEvent()
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetButtonClickListener("m_closeButton", OnCloseButtonClick);
                m_mainCtrl.SetButtonClickListener("m_backButton", OnBackButtonClick);
                m_mainCtrl.SetButtonClickListener("m_messageSendButton", OnSendButtonClick);
                m_mainCtrl.EventOnMessageIconClick += OnMessageIconClick;
                m_mainCtrl.EventOnDeleteButtonClick += OnDeleteButtonClick;
                m_mainCtrl.EventOnDeleteTextButtonClick += OnDeleteTextClick;
                m_mainCtrl.EventOnLoadMoreButtonClick += OnLoadMoreButtonClick;
                m_mainCtrl.EventOnPlayerNameClick += OnPlayerNameClick;
            }
        }

        /// <summary>
        /// Must mirror RegistUIEvent so that no handler stays attached to the controller after the
        /// task stops.
        /// </summary>
        protected void UnRegistUIEvent()
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetButtonClickListener("m_closeButton", null);
                m_mainCtrl.SetButtonClickListener("m_backButton", null);
                m_mainCtrl.SetButtonClickListener("m_messageSendButton", null);
                m_mainCtrl.EventOnMessageIconClick -= OnMessageIconClick;
                m_mainCtrl.EventOnDeleteButtonClick -= OnDeleteButtonClick;
                m_mainCtrl.EventOnDeleteTextButtonClick -= OnDeleteTextClick;
                m_mainCtrl.EventOnLoadMoreButtonClick -= OnLoadMoreButtonClick;
                m_mainCtrl.EventOnPlayerNameClick -= OnPlayerNameClick;
            }
        }

        /// <summary>
        /// Each enum value is used directly as the int passed to the pipeline context's mask calls.
        /// </summary>
        protected bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        protected void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }

        /// <summary>
        /// Plays the exit animation, then returns to the intent this task was started from.
        /// CurrentIntent must therefore be a UIIntentReturnable. If that return succeeds, this task
        /// pauses. If it fails while this task is still running, the player goes to the basic UI
        /// task instead.
        /// </summary>
        private void CloseMessageUITask()
        {
            CommonUIStateEffectProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[0]);
            process.AddChild(m_mainCtrl.GetMainUIProcess(false, false, true));
            PlayUIProcess(process, true, (p, r) =>
            {
                UIManager.Instance.ReturnUITaskWithPrepare(((UIIntentReturnable)CurrentIntent).PrevTaskIntent, res =>
                {
                    if (res)
                    {
                        Pause();
                    }
                    else if (State == Task.TaskState.Running)
                    {
                        CommonUITaskHelper.ReturnToBasicUITask(null);
                    }
                });
            }, false);
        }

        private void OnBackButtonClick(UIControllerBase ctrl)
        {
            CloseMessageUITask();
        }

        /// <summary>
        /// Unlike the back button, close skips the previous task and goes straight to the basic UI
        /// task after the exit animation.
        /// </summary>
        private void OnCloseButtonClick(UIControllerBase ctrl)
        {
            PlayUIProcess(m_mainCtrl.GetMainUIProcess(false, false, true), true, (p, r) =>
            {
                CommonUITaskHelper.ReturnToBasicUITask(null);
            }, false);
        }

        /// <summary>
        /// The checks run in order: empty text, sensitive words, chat ban, then the guild's
        /// send-rate limit. Each failure shows a tip and returns without sending. The raw input
        /// text is sent, not checkedContent.
        /// </summary>
        private void OnSendButtonClick(UIControllerBase ctrl)
        {
            string content = m_mainCtrl.m_messageInputField.text;
            InputStringCheckFlag checkFlag = InputStringCheckFlag.CheckSensitiveWord;
            string checkedContent;
            switch (InputStringValidCheckHelper.CheckInputStringValid(content, 0, checkFlag, out checkedContent, InputType.InputType_Invalid, null, null))
            {
                case InputStringCheckResult.Empty:
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_GuildMessageCannotBeEmpty, new object[0]);
                    return;
                case InputStringCheckResult.SensitiveWord:
                    TipWindowUITask.ShowTipWindowWithErrorCode(-1843, true);
                    return;
                default:
                    if (PlayerCtx.GetLBChat().IsBanned())
                    {
                        string bannedStr = ChatUIHelper.GetBannedStr();
                        if (!string.IsNullOrEmpty(bannedStr))
                        {
                            TipWindowUITask.ShowTipWindow(bannedStr);
                        }
                        return;
                    }
                    if (!PlayerCtx.GetLBGuild().CanSendGuildMessage())
                    {
                        TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_MessageSendTooOften, new object[0]);
                        return;
                    }
                    // After a successful post, the input is cleared and the board is fetched again
                    // with force. The view then jumps back to the first position and rebuilds.
                    SendGuildMessageWriteReq(m_guildId, content, res =>
                    {
                        if (res)
                        {
                            m_mainCtrl.ClearSendText();
                            SendGuildMessageGetReq(m_guildId, result =>
                            {
                                if (result)
                                {
                                    m_startIndex = 0;
                                    EnablePipelineStateMask(PipeLineStateMaskType.UpdateDataCache);
                                    StartUpdatePipeLine(null, false, false, true, null);
                                }
                            }, true);
                        }
                    });
                    return;
            }
        }

        /// <summary>
        /// A message carrying guild info opens the guild manager for the posting guild, and this
        /// task pauses only if that start succeeds. Any other message opens the author's simple
        /// info panel.
        /// </summary>
        private void OnMessageIconClick(GuildMessageItemUIController ctrl)
        {
            int index = ctrl.GetItemIndex();
            if (index < 0 || index >= m_guildMessageList.Count)
            {
                return;
            }
            GuildMessageInfo messageInfo = m_guildMessageList[index];
            if (messageInfo.m_playerGuildInfo != null)
            {
                GuildManagerUITask.StartGuildManagerUITaskWithPrepare(messageInfo.m_playerGuildId, m_currIntent, "ModeInfo", res =>
                {
                    if (res)
                    {
                        Pause();
                    }
                }, null, true, null);
            }
            else
            {
                SendCharactorObserveReq(messageInfo.m_playerUserId, ctrl.GetSimplePlayerPos());
            }
        }

        /// <summary>
        /// Name clicks always observe the author, whether or not the message was posted with guild
        /// info.
        /// </summary>
        private void OnPlayerNameClick(GuildMessageItemUIController ctrl)
        {
            int index = ctrl.GetItemIndex();
            if (index < 0 || index >= m_guildMessageList.Count)
            {
                return;
            }
            GuildMessageInfo messageInfo = m_guildMessageList[index];
            SendCharactorObserveReq(messageInfo.m_playerUserId, ctrl.GetSimplePlayerPos());
        }

        /// <summary>
        /// The text tag picks whose profile to open: "Player" opens the author, "Admin" opens the
        /// admin who deleted the message. Any other tag is ignored.
        /// </summary>
        private void OnDeleteTextClick(GuildMessageItemUIController ctrl, string str)
        {
            int index = ctrl.GetItemIndex();
            if (index < 0 || index >= m_guildMessageList.Count)
            {
                return;
            }
            GuildMessageInfo messageInfo = m_guildMessageList[index];
            switch (str)
            {
                case "Player":
                    SendCharactorObserveReq(messageInfo.m_playerUserId, ctrl.GetSimplePlayerPos());
                    break;
                case "Admin":
                    SendCharactorObserveReq(messageInfo.m_deleteAdminGameUserId, ctrl.GetSimplePlayerPos());
                    break;
            }
        }

        private void OnDeleteButtonClick(GuildMessageItemUIController ctrl)
        {
            int index = ctrl.GetItemIndex();
            if (index < 0 || index >= m_guildMessageList.Count)
            {
                return;
            }
            // The id is captured now, since the list may be rebuilt before the reply arrives;
            // the callback finds the entry again by that id.
            ulong messageInstanceId = m_guildMessageList[index].m_instanceId;
            SendMessageDeleteReq(messageInstanceId, res =>
            {
                if (res)
                {
                    // The null check skips the trailing load-more entry. If the message is no
                    // longer in the list, nothing is refreshed.
                    int currIndex = m_guildMessageList.FindIndex(info => info != null && info.m_instanceId == messageInstanceId);
                    if (currIndex < 0)
                    {
                        return;
                    }
                    GuildMessageInfo shownInfo = m_guildMessageList[currIndex];
                    LogicBlockGuildClient lbGuild = PlayerCtx.GetLBGuild();
                    // The shown entry takes its delete flag and deleting admin from the cached
                    // entry with the same id, which is the cache this list was copied from.
                    foreach (GuildMessageInfo cachedInfo in lbGuild.GetGuildMessageInfo(m_guildId).listInfo.m_messageList)
                    {
                        if (cachedInfo.m_instanceId == messageInstanceId)
                        {
                            shownInfo.m_delete = cachedInfo.m_delete;
                            shownInfo.m_deleteAdminGameUserId = cachedInfo.m_deleteAdminGameUserId;
                            shownInfo.m_deleteAdminName = cachedInfo.m_deleteAdminName;
                        }
                    }
                    // Item controllers can be reused for other rows. The row is redrawn only if
                    // this controller still shows the same index.
                    if (ctrl.GetItemIndex() == currIndex)
                    {
                        ctrl.UpdateMessageInfo(shownInfo, m_showAll, m_hasDeletePermission, m_dynamicResCacheDict);
                    }
                }
            });
        }

        /// <summary>
        /// Not forced. The start index comes from the controller, so after the rebuild the view
        /// keeps the position the controller reports.
        /// </summary>
        private void OnLoadMoreButtonClick()
        {
            SendGuildMessageGetReq(m_guildId, res =>
            {
                if (res)
                {
                    m_startIndex = m_mainCtrl.GetStartIndex();
                    EnablePipelineStateMask(PipeLineStateMaskType.UpdateDataCache);
                    StartUpdatePipeLine(null, false, false, true, null);
                }
            }, false);
        }

        /// <summary>
        /// Uses the stored observe ack rather than playerInfo, because the character info task
        /// needs the full reply. This task pauses before the new task starts.
        /// </summary>
        public void OnCharacterDetailButtonClick(ProPlayerSimplestInfo playerInfo)
        {
            PlayUIProcess(m_mainCtrl.GetMainUIProcess(false, false, true), true, (p, r) =>
            {
                Pause();
                UIIntentReturnable intent = new UIIntentReturnable(m_currIntent, "CharacterInfoUITask", "CharacterUITaskMode_AnotherPlayer");
                intent.SetParam(CharacterInfoUITask.AnotherPlayerInfoParamName, m_characterObserverAck);
                UIManager.Instance.StartUITask(intent, true, false, null, null);
            }, false);
        }

        /// <summary>
        /// The invite window starts without pausing this task. Its pause event restores the blur
        /// here.
        /// </summary>
        public void OnTeamInviteButtonClick(ProPlayerSimplestInfo playerInfo)
        {
            UIIntentCustom intent = new UIIntentCustom("TeamInviteWindowUITask", "TeamInviteWindowUITaskMode_Normal");
            intent.SetParam("PlayerName", playerInfo.Name);
            intent.SetParam("PlayerGameUserId", playerInfo.PlayerGameUserId);
            UITaskBase task = UIManager.Instance.StartUITask(intent, false, false, null, null);
            if (task != null)
            {
                task.EventOnPause += OnInviteWindowUITaskPause;
            }
        }

        /// <summary>
        /// Unsubscribes itself on the first pause, so the blur is restored once per invite window.
        /// </summary>
        private void OnInviteWindowUITaskPause(Task task)
        {
            task.EventOnPause -= OnInviteWindowUITaskPause;
            if (!PlayerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(true);
            }
        }

        /// <summary>
        /// After the exit animation, this task pauses and the mail task opens in private-send mode
        /// for the selected player, returning to this task's intent.
        /// </summary>
        public void OnSendMailButtonClick(ProPlayerSimplestInfo playerInfo)
        {
            PlayUIProcess(m_mainCtrl.GetMainUIProcess(false, false, true), true, (p, r) =>
            {
                Pause();
                MailUITask.StartTask(m_currIntent, MailUITask.Mode.SendPrivate, playerInfo, null);
            }, false);
        }

        public void OnEidtJobButtonClick(ProPlayerSimplestInfo playerInfo)
        {
        }

        public void OnExpelGuildButtonClick(ProPlayerSimplestInfo playerInfo)
        {
        }

        /// <summary>
        /// Drops the panel reference so that a closed panel is not kept.
        /// </summary>
        public void OnCharacterPanelClose()
        {
            m_characterSimpleInfoUITask = null;
        }

        protected override bool IsSelfGuildInvalid()
        {
            return false;
        }

        /// <summary>
        /// Resolves the context on every access. The result is null if the game's player context is
        /// of another type.
        /// </summary>
        public EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext;
            }
        }

        protected override UITaskBase.LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }

        /// <summary>
        /// Holds the bits passed to the pipeline context's update mask. UpdateDataCache is the only
        /// bit, and it drives data rebuild, resource loading and list redraw.
        /// </summary>
        protected enum PipeLineStateMaskType
        {
            UpdateDataCache = 0,
        }
    }
}
