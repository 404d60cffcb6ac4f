/*
 * Shows a small popup of actions for another player: viewing details, whispering, mailing,
 * inviting to a team, changing diplomacy, expelling from the guild and editing a guild job. The
 * static ShowCharacterSimpleInfoPanel packs the player and layout options into an intent.
 * UpdateDataCache unpacks that intent into fields, CollectAllDynamicResForLoad asks for the avatar
 * icon, InitAllUIControllers hooks the controller's button events, and UpdateView fills, positions
 * and animates the panel. Most button handlers raise the matching public event if anyone
 * subscribed, otherwise run a built-in default, then raise EventOnPanelClose and pause. Pausing
 * drops all outside subscribers and the button states, so callers must subscribe again after each
 * show.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// UI task that owns one layer and one CharacterSimpleInfoUIController, and turns the
    /// controller's button events into actions on the player held in m_playerInfo.
    /// </summary>
    public class CharacterSimpleInfoUITask : UITaskBase
    {
        /// <summary>
        /// Per-button state passed to the controller through SetButtonState; how each value is
        /// drawn is decided by the controller.
        /// </summary>
        public enum ButtonState
        {
            Hide,
            Normal,
            Forbid,
        }

        /// <summary>
        /// Keys of the button-state dictionary. The default dictionary built in
        /// ShowCharacterSimpleInfoPanel sets six of these to Normal and leaves ExperlGuild and
        /// EditJob out.
        /// </summary>
        public enum ButtonType
        {
            WatchDetail,
            SendMsg,
            SendMail,
            FormTeam,
            AddFriend,
            Relation,
            ExperlGuild,
            EditJob
        }

        /// <summary>
        /// Compares ButtonType values by their integer value, so a dictionary given this comparer
        /// hashes FormTeam to 3 and SendMail to 2.
        /// </summary>
        public struct ButtonTypeTypeComparer : IEqualityComparer<ButtonType>
        {
            public bool Equals(ButtonType x, ButtonType y)
            {
                return x == y;
            }

            public int GetHashCode(ButtonType obj)
            {
                return (int)obj;
            }
        }

        /// <summary>
        /// Placement mode read by SetPanelPostion. UseInput keeps the given position, Left and
        /// Right shift the panel by half its width to that side, and Original keeps the position
        /// and sets the spacing to zero.
        /// </summary>
        public enum PostionType
        {
            UseInput,
            Left,
            Right,
            Original,
        }

        /// <summary>
        /// Side for the diplomacy part of the panel, handed to the controller both when filling
        /// info and through SetDiplomacyPosition.
        /// </summary>
        public enum DiplomacyPostionType
        {
            Left,
            Right,
        }

        /// <summary>
        /// Sets the same defaults as the field initializers and describes one layer built from one
        /// prefab, with one controller attached at the prefab root.
        /// </summary>
        public CharacterSimpleInfoUITask(string name)
            : base(name)
        {
            m_spaceSize = 5f;
            m_attachRectSize = Vector2.zero;
            m_panelPos = Vector3.zero;
            m_showPanelType = PostionType.Right;
            m_needPassEvent = true;
            m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc()
            {
                m_layerName = "CharacterSimpleInfoUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/CaptainOperationUIPrefab.prefab",
                m_isUILayer = true,
            },
        };
            // The controller type is named by string, so that string must match the full name of
            // the controller class for the lookup to find it.
            m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc()
            {
                m_attachLayerName = "CharacterSimpleInfoUILayer",
                m_attachPath = "CaptainOperationUIPrefab",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CharacterSimpleInfoUIController"),
                m_ctrlName = "CharacterSimpleInfoUIController",
            },
        };
            // Created here because InitlizeBeforeManagerStartIt fills it, and that runs before any
            // view update.
            m_functionOpenStateDisplayInfos = new List<FunctionOpenStateUtil.FunctionOpenStateDisplayInfo>();
        }

        public const string TaskName = "CharacterSimpleInfoUITask";


        /// <summary>
        /// Start modes registered in InitlizeBeforeManagerStartIt. Callers pass one of them as the
        /// mode of ShowCharacterSimpleInfoPanel.
        /// </summary>
        public const string ChatPanelStartMode = "StartByChatPanel";
        public const string PlayerListStartMode = "StartByPlayerList";

        /// <summary>
        /// Intent parameter keys. ShowCharacterSimpleInfoPanel writes each of them and
        /// UpdateDataCache reads them back.
        /// </summary>
        public const string ParamsPanelPos = "PlayerSimpleInfoPanelPostion";

        public const string ParamsPanelType = "PlayerSimpleInfoPanelType";

        public const string ParamsDiplomacyPanelType = "PlayerSimpleInfoDiplomacyPanelType";

        public const string ParamsReturnToIntent = "PlayerSimpleInfoReturnToIntent";

        public const string ParamsPlayerInfo = "PlayerSimpleInfo";

        public const string ParamsRectSize = "RectSize";

        public const string ParamsSpaceSize = "SpaceSize";

        public const string ParamsButtonState = "ButtonState";

        public const string ParamsNeedPassEvent = "NeedPassEvent";

        /// <summary>
        /// Entry point for callers. It returns null without starting anything when playerInfo is
        /// null. returnIntent becomes the previous intent of a returnable intent, and the detail
        /// and mail defaults later use it as the place to return to. rectSize is the size of the
        /// element the panel attaches to, used for vertical alignment in SetPanelPostion.
        /// </summary>
        public static CharacterSimpleInfoUITask ShowCharacterSimpleInfoPanel(string mode, ProPlayerSimplestInfo playerInfo, Vector3 pos, Vector2 rectSize, float spaceSize = 5f, PostionType postionType = PostionType.Original,
        DiplomacyPostionType diplomacyPostionType = DiplomacyPostionType.Left, UIIntent returnIntent = null, Dictionary<ButtonType, ButtonState> buttonStateDic = null, bool needPassEvent = true)
        {
            if (playerInfo == null)
            {
                Debug.LogError("ShowPlayerSimpleInfoPanel::PlayerInfo is Null !");
                return null;
            }
            // With no dictionary given, only the six common actions are marked Normal. ExperlGuild
            // and EditJob have no entry, so the controller decides what a missing key means.
            if (buttonStateDic == null)
            {
                buttonStateDic = new Dictionary<ButtonType, ButtonState>();
                buttonStateDic.Add(ButtonType.AddFriend, ButtonState.Normal);
                buttonStateDic.Add(ButtonType.FormTeam, ButtonState.Normal);
                buttonStateDic.Add(ButtonType.SendMsg, ButtonState.Normal);
                buttonStateDic.Add(ButtonType.SendMail, ButtonState.Normal);
                buttonStateDic.Add(ButtonType.Relation, ButtonState.Normal);
                buttonStateDic.Add(ButtonType.WatchDetail, ButtonState.Normal);
            }
            UIIntentReturnable characterSimpleUiIntent = new UIIntentReturnable(returnIntent, TaskName, mode);
            characterSimpleUiIntent.SetParam(ParamsPanelPos, pos);
            characterSimpleUiIntent.SetParam(ParamsPanelType, postionType);
            characterSimpleUiIntent.SetParam(ParamsDiplomacyPanelType, diplomacyPostionType);
            characterSimpleUiIntent.SetParam(ParamsPlayerInfo, playerInfo);
            characterSimpleUiIntent.SetParam(ParamsRectSize, rectSize);
            characterSimpleUiIntent.SetParam(ParamsSpaceSize, spaceSize);
            characterSimpleUiIntent.SetParam(ParamsButtonState, buttonStateDic);
            characterSimpleUiIntent.SetParam(ParamsNeedPassEvent, needPassEvent);
            // The "as" cast yields null if the manager returns no task or a task of another type.
            return UIManager.Instance.StartUITask(characterSimpleUiIntent) as CharacterSimpleInfoUITask;
        }

        /// <summary>
        /// Puts the main layer back onto the scene stack when it exists but is not in the stack,
        /// before the base resume pipeline runs.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            if (MainLayer != null && MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Drops every outside subscriber and the button states, so the next show starts with no
        /// external handlers. It also starts without states unless the intent passes
        /// ParamsButtonState again.
        /// </summary>
        protected override void OnPause()
        {
            UnRegisterOutSideBindUIEvent();
            m_buttonsStates = null;
            base.OnPause();
        }

        /// <summary>
        /// Unhooks the controller events added in RegisterUIEvent. Outside subscribers are cleared
        /// only by OnPause or by calling UnRegisterOutSideBindUIEvent.
        /// </summary>
        protected override void OnStop()
        {
            UnRegisterUIEvent();
            m_buttonsStates = null;
            base.OnStop();
        }

        /// <summary>
        /// Registers both start modes and fills the function-unlock list. If this ran twice, the
        /// list would hold the mail and team entries twice.
        /// </summary>
        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            RegisterModesDefine(PlayerListStartMode, ChatPanelStartMode);
            InitFunctionOpenStateDisplayInfos();
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        /// <summary>
        /// Reads the layout and player options from the current intent. It does nothing unless that
        /// intent is a UIIntentCustom. Each parameter is optional, and a missing one leaves the
        /// field at its earlier value. The casts unbox, so the stored type must match exactly: a
        /// spaceSize stored as a double instead of a float throws an InvalidCastException.
        /// </summary>
        protected override void UpdateDataCache()
        {
            UIIntentCustom custIntent = m_currIntent as UIIntentCustom;
            if (custIntent == null)
            {
                return;
            }
            object playerInfo;
            if (custIntent.TryGetParam(ParamsPlayerInfo, out playerInfo))
            {
                m_playerInfo = playerInfo as ProPlayerSimplestInfo;
            }
            object panelPos;
            if (custIntent.TryGetParam(ParamsPanelPos, out panelPos))
            {
                m_panelPos = (Vector3)panelPos;
            }
            object showPanelType;
            if (custIntent.TryGetParam(ParamsPanelType, out showPanelType))
            {
                m_showPanelType = (PostionType)showPanelType;
            }
            object rectSize;
            if (custIntent.TryGetParam(ParamsRectSize, out rectSize))
            {
                m_attachRectSize = (Vector2)rectSize;
            }
            object spaceSize;
            if (custIntent.TryGetParam(ParamsSpaceSize, out spaceSize))
            {
                m_spaceSize = (float)spaceSize;
            }
            object btnStates;
            if (custIntent.TryGetParam(ParamsButtonState, out btnStates))
            {
                m_buttonsStates = (Dictionary<ButtonType, ButtonState>)btnStates;
            }
            object needPassEvent;
            if(custIntent.TryGetParam(ParamsNeedPassEvent,out needPassEvent))
            {
                m_needPassEvent = (bool)needPassEvent;
            }
            // Unlike the other parameters, this one is assigned whether or not the intent carries
            // it.
            m_diplomacyPanelPostionType = custIntent.GetStructParam<DiplomacyPostionType>(ParamsDiplomacyPanelType);
        }

        /// <summary>
        /// Requests one square avatar icon for the shown player, or an empty list when no player is
        /// set. UpdateView hands the loaded cache to the controller.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> dynamicResToLoad = new List<string>();
            if (m_playerInfo != null)
            {
                string squareRes = CharacterUIHelper.GetSquareIconFromAvatarId(m_playerInfo.AvatarId);
                dynamicResToLoad.Add(squareRes);
            }
            return dynamicResToLoad;
        }

        /// <summary>
        /// m_mainCtrl is assigned and the controller events are hooked only when every described
        /// controller was created. Here that means exactly one.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (m_uiCtrlArray != null && m_uiCtrlArray.Length == m_uiCtrlDescArray.Length)
            {
                m_mainCtrl = m_uiCtrlArray[0] as CharacterSimpleInfoUIController;
                RegisterUIEvent();
            }
        }

        /// <summary>
        /// Fills and places the panel only when a player is set. The show animation, diplomacy
        /// side, unlock states and button refresh run every time, with RefreshButtonState last so
        /// it follows the mail and team enable calls.
        /// </summary>
        protected override void UpdateView()
        {
            if (m_playerInfo != null)
            {
                m_mainCtrl.UpdateCharacterSimpleInfo(m_playerInfo, m_diplomacyPanelPostionType, m_dynamicResCacheDict);
                // Reads the controller's PanelSize and ViewSize, so it runs after the controller
                // has been filled with this player's info.
                SetPanelPostion();
                m_mainCtrl.SetButtonState(m_buttonsStates);
            }
            PlayUIProcess(m_mainCtrl.CreateMainWindowProcess(true, false, true), true);
            m_mainCtrl.SetDiplomacyPosition(m_diplomacyPanelPostionType);
            UpdateFunctionOpenStateInview();
            m_mainCtrl.RefreshButtonState();
        }

        /// <summary>
        /// Plays any pending unlock effects for the mail and team entries once the view has been
        /// built.
        /// </summary>
        protected override void PostUpdateViewBeforeClearContext()
        {
            base.PostUpdateViewBeforeClearContext();
            FunctionOpenStateUtil.PlayFunctionOpenEffect(this, m_functionOpenStateDisplayInfos);

        }

        #region CharacterSimpleInfoPanelEventListener

        /// <summary>
        /// Ignored while UI input is disabled. An outside subscriber replaces the default detail
        /// behaviour. The panel pauses even when no player is set, but EventOnPanelClose is raised
        /// only when one is.
        /// </summary>
        private void OnCharacterDetailButtonClick()
        {
            Debug.Log("CharacterSimpleInfoUITask::OnCharacterDetailButtonClick");
            if (!IsUIInputEnable)
            {
                return;
            }
            if (m_playerInfo != null)
            {
                if (EventOnCharacterDetailButtonClick != null)
                {
                    EventOnCharacterDetailButtonClick(m_playerInfo);
                }
                else
                {
                    OnCharacterDetailButtonClick(m_playerInfo);
                }
                if (EventOnPanelClose != null)
                {
                    EventOnPanelClose();
                }

            }
            Pause();
        }

        private void OnSendChatMsgButtonClick()
        {
            Debug.Log("CharacterSimpleInfoUITask::OnSendChatMsgButtonClick");
            if (!IsUIInputEnable)
            {
                return;
            }
            if (m_playerInfo != null)
            {
                // The local player is recognised by comparing names. Acting on yourself shows an
                // error-code tip and leaves the panel open.
                if (m_playerCtx.m_playerName == m_playerInfo.Name)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(-1405, true);
                    return;
                }

                if (EventOnSendChatMsgButtonClick != null)
                {
                    EventOnSendChatMsgButtonClick(m_playerInfo);

                }
                else
                {
                    OnSendChatMsgButtonClick(m_playerInfo);
                }
                if (EventOnPanelClose != null)
                {
                    EventOnPanelClose();
                }
            }
            Pause();
        }

        private void OnTeamInviteButtonClick()
        {
            Debug.Log("CharacterSimpleInfoUITask::OnTeamInviteButtonClick");

            if (!IsUIInputEnable)
            {
                return;
            }
            // A locked team function shows the not-open tip and returns before the self check, and
            // the panel stays open.
            if (ShowGameFunctionNotOpenTip(SystemFuncType.SystemFuncType_Team))
            {
                return;
            }
            if (m_playerInfo != null)
            {
                if (m_playerCtx.m_playerName == m_playerInfo.Name)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(-1262, true);
                    return;
                }

                if (EventOnTeamInviteButtonClick != null)
                {
                    EventOnTeamInviteButtonClick(m_playerInfo);
                }
                else
                {
                    OnTeamInviteButtonClick(m_playerInfo);
                }
                if (EventOnPanelClose != null)
                {
                    EventOnPanelClose();
                }

            }
            Pause();
        }

        private void OnSendMailButtonClick()
        {
            Debug.Log("CharacterSimpleInfoUITask::OnSendMailButtonClick");
            if (!IsUIInputEnable)
            {
                return;
            }
            // Same ordering as the team invite: the not-open check comes first, then the self
            // check, and both leave the panel open.
            if (ShowGameFunctionNotOpenTip(SystemFuncType.SystemFuncType_Mail))
            {
                return;
            }
            if (m_playerInfo != null)
            {
                if (m_playerCtx.m_playerName == m_playerInfo.Name)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(-1209, true);
                    return;
                }

                if (EventOnSendMailButtonClick != null)
                {
                    EventOnSendMailButtonClick(m_playerInfo);

                }
                else
                {
                    OnSendMailButtonClick(m_playerInfo);
                }
                if (EventOnPanelClose != null)
                {
                    EventOnPanelClose();
                }
            }
            Pause();
        }

        /// <summary>
        /// Unlike the other handlers, this neither closes nor pauses the panel, and it does nothing
        /// for the local player or when no player is set.
        /// </summary>
        private void OnDiplomacyUpdateButtonClick()
        {
            Debug.Log("CharacterSimpleInfoUITask::OnDiplomacyUpdateButtonClick");
            if (!IsUIInputEnable)
            {
                return;
            }
            if (m_playerInfo != null && m_playerCtx.m_playerName != m_playerInfo.Name)
            {
                if (EventOnDiplomacyUpdateButtonClick != null)
                {
                    EventOnDiplomacyUpdateButtonClick(m_playerInfo);
                }
                else
                {
                    OnDiplomacyButtonClick();
                }
            }
        }

        /// <summary>
        /// Opens the diplomacy window at a position supplied by the controller and listens for its
        /// changes. The task reference is kept so HideCharSimpleInfoPanel can hide that window too.
        /// </summary>
        private void OnDiplomacyButtonClick()
        {
            m_diplomacySetWndUITask = CommonDiplomacySetWndUITask.StartCommonDiplomacySetWndUITask(m_playerInfo.PlayerGameUserId, m_playerInfo.GuildId, m_playerInfo.AllianceId, m_mainCtrl.GetDiplomacySetPanelPosition());
            if (m_diplomacySetWndUITask != null)
            {
                m_diplomacySetWndUITask.RegistDiplomacyUpdateEvent(OnDiplomacyUpdate);
            }
        }

        /// <summary>
        /// Forwards a diplomacy change with the shown player's user id as the first argument.
        /// </summary>
        private void OnDiplomacyUpdate(bool isPersonal, DiplomacyState changeDiplomacyState)
        {
            if (EventOnDiplomacyUpdate != null)
            {
                EventOnDiplomacyUpdate(m_playerInfo.PlayerGameUserId, isPersonal, changeDiplomacyState);
            }
        }

        /// <summary>
        /// Expelling yourself shows a tip and returns with the panel still open. With no player
        /// set, the panel still raises EventOnPanelClose and pauses.
        /// </summary>
        private void OnExpelGuildButtonClick()
        {
            Debug.Log("CharacterSimpleInfoUITask::OnExpelGuildButtonClick");
            if (!IsUIInputEnable)
            {
                return;
            }
            if (m_playerInfo != null)
            {
                if (m_playerCtx.m_playerName != m_playerInfo.Name)
                {
                    if (EventOnExpelGuildButtonClick != null)
                    {
                        EventOnExpelGuildButtonClick(m_playerInfo);
                    }
                    else
                    {
                        OnExpelGuildButtonClick(m_playerInfo);
                    }
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_UseLeaveGuildFuncWhenYouWantKickoutYourself);
                    return;
                }
            }
            if (EventOnPanelClose != null)
            {
                EventOnPanelClose();
            }
            Pause();
        }

        /// <summary>
        /// Has no built-in default. With no subscriber, the button only closes the panel.
        /// </summary>
        private void OnEidtJobButtonClick()
        {
            Debug.Log("CharacterSimpleInfoUITask::OnEidtJobButtonClick");
            if (!IsUIInputEnable)
            {
                return;
            }
            if (m_playerInfo != null)
            {
                if (EventOnEidtJobButtonClick != null)
                {
                    EventOnEidtJobButtonClick(m_playerInfo);

                }
            }
            if (EventOnPanelClose != null)
            {
                EventOnPanelClose();
            }
            Pause();
        }

        /// <summary>
        /// Plays the hide animation first. Only after it ends is the original pointer event passed
        /// on to passAction, if forwarding is enabled.
        /// </summary>
        private void OnPassBkgClick(PointerEventData eventData, Action<PointerEventData> passAction)
        {
            Debug.Log("CharacterSimpleInfoUITask::OnBGImageButtonClick");
            if (!IsUIInputEnable)
            {
                return;
            }
            // m_needPassEvent is read when the hide process finishes, not at click time.
            HideCharSimpleInfoPanel(() =>
            {
                if (passAction != null && m_needPassEvent)
                {
                    passAction(eventData);
                }
            });
        }

        /// <summary>
        /// Default detail action. The new task returns to the intent before this popup: the
        /// previous intent of a returnable intent, or otherwise the current intent itself. The
        /// local player opens their own character page directly. Anyone else needs an observe
        /// request first, and the page opens in another-player mode with the reply.
        /// </summary>
        public void OnCharacterDetailButtonClick(ProPlayerSimplestInfo playerInfo)
        {
            UIIntentReturnable currIntentRet = m_currIntent as UIIntentReturnable;
            UIIntent prevIntent = currIntentRet == null ? m_currIntent : currIntentRet.PrevTaskIntent;

            if (m_playerCtx.m_playerName == playerInfo.Name)
            {
                UIIntentReturnable settingIntent =
                    new UIIntentReturnable(prevIntent, "CharacterInfoUITask", "CharacterUITaskMode_Self");
                UIManager.Instance.StartUITask(settingIntent, true);
            }
            else
            {
                // A network error ends silently. A nonzero ack result shows its error tip and logs
                // it, and only 0 opens the page.
                var task = new CharactorObserveReqNetTas(playerInfo.PlayerGameUserId);
                task.EventOnStop += (Task returnTask) =>
                   {
                       CharactorObserveReqNetTas charctorTask = returnTask as CharactorObserveReqNetTas;
                       if (charctorTask == null)
                       {
                           return;
                       }
                       if (charctorTask.IsNetworkError)
                       {
                           return;
                       }
                       int ackResult = charctorTask.m_ackResult;
                       if (ackResult == 0)
                       {
                           CharactorObserverAck playerInfoNetTask = charctorTask.m_charactorObserverAckInfo;

                           UIIntentReturnable uiIntent = new UIIntentReturnable(prevIntent, "CharacterInfoUITask", "CharacterUITaskMode_AnotherPlayer");
                           uiIntent.SetParam(CharacterInfoUITask.AnotherPlayerInfoParamName, playerInfoNetTask);
                           UIManager.Instance.StartUITask(uiIntent, true);
                       }
                       else
                       {
                           TipWindowUITask.ShowTipWindowWithErrorCode(ackResult, true);
                           Debug.LogError("SpaceStation::CharSimpleTask_CharacterDetailButtonClick CharactorObserveReqNetTas Fail: result " + ackResult);
                       }
                   };
                // Started after the stop handler is attached, so that handler sees the result.
                task.Start();
            }     
        }

        /// <summary>
        /// Opens chat on the whisper channel, addressed by a reply object that carries only the
        /// target's user id and name.
        /// </summary>
        public void OnSendChatMsgButtonClick(ProPlayerSimplestInfo playerInfo)
        {
            UIIntentReturnable currIntentRet = m_currIntent as UIIntentReturnable;
            UIIntent prevIntent = currIntentRet == null ? m_currIntent : currIntentRet.PrevTaskIntent;

            var info = new CharactorObserverAck();
            info.DestGameUserId = playerInfo.PlayerGameUserId;
            info.CharacterName = playerInfo.Name;
            ChatUITask.StartChatUITaskAndResetToNormalState(ChatChannel.Wisper, info);
        }

        /// <summary>
        /// Opens the team invite window, passing the target's name and user id under string keys.
        /// </summary>
        public void OnTeamInviteButtonClick(ProPlayerSimplestInfo playerInfo)
        {
            UIIntentCustom settingIntent = new UIIntentCustom("TeamInviteWindowUITask", "TeamInviteWindowUITaskMode_Normal");
            settingIntent.SetParam("PlayerName", playerInfo.Name);
            settingIntent.SetParam("PlayerGameUserId", playerInfo.PlayerGameUserId);
            UIManager.Instance.StartUITask(settingIntent);
        }

        /// <summary>
        /// Opens mail in private-send mode for this player, returning to the intent before this
        /// popup.
        /// </summary>
        public void OnSendMailButtonClick(ProPlayerSimplestInfo playerInfo)
        {
            UIIntentReturnable currIntentRet = m_currIntent as UIIntentReturnable;
            UIIntent prevIntent = currIntentRet == null ? m_currIntent : currIntentRet.PrevTaskIntent;

            MailUITask.StartTask(prevIntent, MailUITask.Mode.SendPrivate, playerInfo);
        }

        public void OnAddFriendButtonClick(ProPlayerSimpleInfo playerInfo)
        {

        }

        /// <summary>
        /// Acts only when the local player has a guild logic block. It asks for confirmation with
        /// the player's name inserted into the expel text, then sends a member-remove request. A
        /// nonzero result shows the matching error tip.
        /// </summary>
        public void OnExpelGuildButtonClick(ProPlayerSimplestInfo playerInfo)
        {
            LogicBlockGuildClient guild = m_playerCtx.GetLBGuild();
            if (guild != null)
            {
                string msgTextFmt = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ExpelGuild);
                string msgText = string.Format(msgTextFmt, playerInfo.Name);
                MsgBoxUITask.ShowMsgBox(msgText, true, () =>
                {
                    GuildMemberRemoveReqNetTask task = new GuildMemberRemoveReqNetTask(playerInfo.PlayerGameUserId);
                    task.EventOnStop += (Task t) =>
                    {
                        GuildMemberRemoveReqNetTask removeTask = t as GuildMemberRemoveReqNetTask;
                        if (removeTask.IsNetworkError)
                        {
                            return;
                        }

                        if (removeTask == null)
                        {
                            return;
                        }
                        if (removeTask.Result != 0)
                        {
                            TipWindowUITask.ShowTipWindowWithErrorCode(removeTask.Result, true);
                        }
                    };
                    task.Start();
                });
            }
        }

        /// <summary>
        /// Hides the diplomacy window right away, while EventOnPanelClose and Pause wait until the
        /// hide animation ends. onProcessEnd is passed through to PlayUIProcess.
        /// </summary>
        public void HideCharSimpleInfoPanel(Action onProcessEnd = null)
        {
            PlayUIProcess(m_mainCtrl.CreateMainWindowProcess(false, false, true), true, (p, r) =>
            {
                if (EventOnPanelClose != null)
                {
                    EventOnPanelClose();
                }
                Pause();
            });
            if(m_diplomacySetWndUITask != null)
            {
                m_diplomacySetWndUITask.HideDiplomacySetWnd();
            }
        }
        #endregion

        /// <summary>
        /// Returns null when no player is set.
        /// </summary>
        public string GetCurrPlayerUserId()
        {
            if (m_playerInfo != null)
            {
                return m_playerInfo.PlayerGameUserId;
            }
            return null;
        }

        /// <summary>
        /// Called from InitAllUIControllers once the controller exists. Each handler added here is
        /// removed in UnRegisterUIEvent.
        /// </summary>
        private void RegisterUIEvent()
        {
            m_mainCtrl.EventOnCharacterDetailButtonClick += OnCharacterDetailButtonClick;
            m_mainCtrl.EventOnSendChatMsgButtonClick += OnSendChatMsgButtonClick;
            m_mainCtrl.EventOnTeamInviteButtonClick += OnTeamInviteButtonClick;
            m_mainCtrl.EventOnSendMailButtonClick += OnSendMailButtonClick;
            m_mainCtrl.EventOnDiplomacyUpdateButtonClick += OnDiplomacyUpdateButtonClick;
            m_mainCtrl.EventOnExpelGuildButtonClick += OnExpelGuildButtonClick;
            m_mainCtrl.EventOnEditJobButtonClick += OnEidtJobButtonClick;
            m_mainCtrl.EventOnPassBkgClick += OnPassBkgClick;
        }

        private void UnRegisterUIEvent()
        {
            m_mainCtrl.EventOnCharacterDetailButtonClick -= OnCharacterDetailButtonClick;
            m_mainCtrl.EventOnSendChatMsgButtonClick -= OnSendChatMsgButtonClick;
            m_mainCtrl.EventOnTeamInviteButtonClick -= OnTeamInviteButtonClick;
            m_mainCtrl.EventOnSendMailButtonClick -= OnSendMailButtonClick;
            m_mainCtrl.EventOnDiplomacyUpdateButtonClick -= OnDiplomacyUpdateButtonClick;
            m_mainCtrl.EventOnExpelGuildButtonClick -= OnExpelGuildButtonClick;
            m_mainCtrl.EventOnEditJobButtonClick -= OnEidtJobButtonClick;
            m_mainCtrl.EventOnPassBkgClick -= OnPassBkgClick;
        }

        /// <summary>
        /// Public so owners can drop their handlers early. OnPause also calls it.
        /// </summary>
        public void UnRegisterOutSideBindUIEvent()
        {
            EventOnCharacterDetailButtonClick = null;
            EventOnSendChatMsgButtonClick = null;
            EventOnTeamInviteButtonClick = null;
            EventOnSendMailButtonClick = null;
            EventOnDiplomacyUpdateButtonClick = null;
            EventOnPanelClose = null;
            EventOnEidtJobButtonClick = null;
            EventOnExpelGuildButtonClick = null;
            EventOnDiplomacyUpdate = null;
        }

        /// <summary>
        /// Works out the panel position and spacing from m_showPanelType and sends both to the
        /// controller. For Left and Right, a point one full panel height plus 0.3 below the input
        /// position is tested against the view. With pos (100,50), panel size (40,120) and attach
        /// height 20, when (100,-70.3) lies inside the view, Left gives (80,0) and Right gives
        /// (120,0). When it lies outside, y becomes 50+60-10 = 100, placing the panel above
        /// instead.
        /// </summary>
        private void SetPanelPostion()
        {
            if (m_mainCtrl != null)
            {
                Vector3 newPos = m_panelPos;
                Vector2 panelSize = m_mainCtrl.PanelSize;
                Rect viewSize = m_mainCtrl.ViewSize;
                switch (m_showPanelType)
                {
                    case PostionType.UseInput:
                        newPos = m_panelPos;
                        break;
                    case PostionType.Left:
                        // w is declared in the Left section and reassigned in Right, since all
                        // switch sections share one scope.
                        Vector2 w = new Vector2(m_panelPos.x, m_panelPos.y - panelSize.y - 0.3f);
                        if (viewSize.Contains(w))
                        {
                            newPos = new Vector3(m_panelPos.x - panelSize.x / 2, m_panelPos.y - panelSize.y / 2 + m_attachRectSize.y / 2, m_panelPos.z);
                        }
                        else
                        {
                            newPos = new Vector3(m_panelPos.x - panelSize.x / 2, m_panelPos.y + panelSize.y / 2 - m_attachRectSize.y / 2, m_panelPos.z);
                        }
                        // The sign flip is written into m_spaceSize itself, so a spacing of 5
                        // becomes -5. UpdateDataCache resets it from the intent when
                        // ParamsSpaceSize is present.
                        m_spaceSize = -m_spaceSize;
                        break;
                    case PostionType.Right:
                        w = new Vector2(m_panelPos.x, m_panelPos.y - panelSize.y - 0.3f);
                        if (viewSize.Contains(w))
                        {
                            newPos = new Vector3(m_panelPos.x + panelSize.x / 2, m_panelPos.y - panelSize.y / 2 + m_attachRectSize.y / 2, m_panelPos.z);
                        }
                        else
                        {
                            newPos = new Vector3(m_panelPos.x + panelSize.x / 2, m_panelPos.y + panelSize.y / 2 - m_attachRectSize.y / 2, m_panelPos.z);
                        }
                        break;
                    case PostionType.Original:
                        m_spaceSize = 0;
                        break;
                    default:
                        break;
                }
                m_mainCtrl.SetPanelPosition(newPos, m_spaceSize);
            }
        }

        /// <summary>
        /// Returns true after showing the not-open tip when the function is locked, so callers can
        /// stop at once.
        /// </summary>
        private bool ShowGameFunctionNotOpenTip(SystemFuncType funcType)
        {
            if (!FunctionOpenStateUtil.IsFunctionOpen(funcType))
            {
                TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(funcType);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Fetched from the game manager on every access.
        /// </summary>
        private ProjectXPlayerContext m_playerCtx => GameManager.Instance.PlayerContext as ProjectXPlayerContext;

        private CharacterSimpleInfoUIController m_mainCtrl = null;
        private ProPlayerSimplestInfo m_playerInfo = null;
        private CommonDiplomacySetWndUITask m_diplomacySetWndUITask = null;
        private float m_spaceSize = 5f;
        private Vector2 m_attachRectSize = Vector2.zero;
        private Vector3 m_panelPos = Vector3.zero;
        private PostionType m_showPanelType = PostionType.Right;
        /// <summary>
        /// Whether a background click is passed on after the panel hides. It is set from the intent
        /// and is true unless told otherwise.
        /// </summary>
        public bool m_needPassEvent = true;
        private DiplomacyPostionType m_diplomacyPanelPostionType;
        /// <summary>
        /// The dictionary passed in by the caller, not a copy made here. It is set to null on pause
        /// and stop.
        /// </summary>
        private Dictionary<ButtonType, ButtonState> m_buttonsStates;
        /// <summary>
        /// Each event, when subscribed, replaces the default action for its button. All of them are
        /// cleared on pause.
        /// </summary>
        public event Action<ProPlayerSimplestInfo> EventOnCharacterDetailButtonClick;
        public event Action<ProPlayerSimplestInfo> EventOnSendChatMsgButtonClick;
        public event Action<ProPlayerSimplestInfo> EventOnTeamInviteButtonClick;
        public event Action<ProPlayerSimplestInfo> EventOnSendMailButtonClick;
        public event Action<ProPlayerSimplestInfo> EventOnDiplomacyUpdateButtonClick;
        public event Action<ProPlayerSimplestInfo> EventOnExpelGuildButtonClick;
        public event Action<ProPlayerSimplestInfo> EventOnEidtJobButtonClick;

        /// <summary>
        /// Raised with the target user id, whether the change was personal, and the new diplomacy
        /// state.
        /// </summary>
        public event Action<string, bool, DiplomacyState> EventOnDiplomacyUpdate;

        /// <summary>
        /// Raised on each path that closes the panel, just before it pauses.
        /// </summary>
        public event Action EventOnPanelClose;

        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }

        private UIControllerDesc[] m_uiCtrlDescArray = null;
        private LayerDesc[] m_layerDescArray = null;
        protected List<FunctionOpenStateUtil.FunctionOpenStateDisplayInfo> m_functionOpenStateDisplayInfos;

        /// <summary>
        /// 刷新功能解锁的显示内容
        /// </summary>
        private void UpdateFunctionOpenStateInview()
        {
            // Refreshes unlock states only on the first pipeline or a resume, not on other view
            // updates.
            if (m_currPipeLineCtx.m_isTaskResume || m_currPipeLineCtx.m_isInitPipeLine)
            {
                FunctionOpenStateUtil.UpdateFunctionOpenStateInview(m_functionOpenStateDisplayInfos);
            }
        }

        /// <summary>
        /// Registers the mail and team buttons with the unlock system. Each entry has an enable
        /// callback and an unlock animation callback that act on the matching controller button.
        /// </summary>
        protected void InitFunctionOpenStateDisplayInfos()
        {
            m_functionOpenStateDisplayInfos.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo()
            {
                m_funcType = SystemFuncType.SystemFuncType_Mail,
                m_enableAction = EnableMail,
                m_unLockAction = UnLockMailButton,
            });
            m_functionOpenStateDisplayInfos.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo()
            {
                m_funcType = SystemFuncType.SystemFuncType_Team,
                m_enableAction = EnableTeam,
                m_unLockAction = UnLockTeam,
            });
        }

        /// <summary>
        /// Sets the mail button's enabled state through the controller.
        /// </summary>
        protected void EnableMail(bool enable)
        {
            m_mainCtrl.SetMailButtonState(enable);
        }

        /// <summary>
        /// Enables the mail button, then plays the scale unlock effect on it under this panel's
        /// lock layer and the mail key. onEndAction runs when the effect ends.
        /// </summary>
        protected void UnLockMailButton(Action onEndAction)
        {
            m_mainCtrl.SetMailButtonState(true);
            GameFunctionLockAndUnlockUITask.Instance.SetLockStateForGameFunction(
                GameFunctionLockEffectType.Scale, 
                this,
                LockLayerName,
                new List<string> { LockMailName },
                new List<RectTransform> { m_mainCtrl.m_sendMailButton.transform as RectTransform }, 
                new List<RectTransform> { m_mainCtrl.m_sendMailButton.transform as RectTransform },
                false,
                onEndAction);
        }

        /// <summary>
        /// Sets the team invite button's enabled state through the controller.
        /// </summary>
        protected void EnableTeam(bool enable)
        {
            m_mainCtrl.SetTeamButtonState(enable);
        }

        /// <summary>
        /// Same as UnLockMailButton, but for the team invite button under the team key.
        /// </summary>
        protected void UnLockTeam(Action onEndAction)
        {
            m_mainCtrl.SetTeamButtonState(true);
            GameFunctionLockAndUnlockUITask.Instance.SetLockStateForGameFunction(
                GameFunctionLockEffectType.Scale,
                this,
                LockLayerName,
                new List<string> { LockTeamName },
                new List<RectTransform> { m_mainCtrl.m_teamInviteButton.transform as RectTransform },
                new List<RectTransform> { m_mainCtrl.m_teamInviteButton.transform as RectTransform },
                false,
                onEndAction);
        }

        public static string m_lockState = "Lock";
        public static string m_unLockState = "UnLock";

        /// <summary>
        /// Names that identify this panel and its two lockable buttons to the lock and unlock
        /// system.
        /// </summary>
        private const string LockLayerName = "CharacterSimpleInfo";
        private const string LockMailName = "Mail";
        private const string LockTeamName = "Team";
    }
}
