/*
 * Runs the guild fleet list screen. Before each start or resume it asks the server for the fleet
 * summary list, collects one commander icon per fleet to load, and hands the list to a single
 * controller to draw. Clicking a fleet stores it in m_curData and opens a popup whose mode
 * (Administration, Join or Leave) depends on the fleet-dismiss permission and on whether the
 * player is in that fleet. The popup buttons lead to a confirm box or to the create/rename name
 * window, and then to a server request that is first checked locally through the guild logic
 * block. On success the task either reruns its update pipeline or hands the fleet to the detail
 * listener. m_curData and m_isCreateMode are shared by the click handlers and the later request
 * callbacks, so a fleet must be selected before any popup button handler runs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Guild UI task with one layer and one controller. The screen that owns it subscribes to its
    /// public events to show fleet details, to switch tasks or to close itself.
    /// </summary>
    public class GuildFleetManagementUITask : GuildUITaskBase
    {
        /// <summary>
        /// Set in InitAllUIControllers from the first created controller. Almost every handler
        /// below uses it without a null check, so they depend on that assignment having succeeded.
        /// </summary>
        private GuildFleetManagementUIController m_mainCtrl;
        /// <summary>
        /// Intent parameter key. The instance StartGuildFleetManagementUITask writes it and
        /// InitDataFromIntent reads it back during OnResume.
        /// </summary>
        private const string ParamKeyPlayPanelOpenAnim = "PlayPanelOpenAnim";

        /// <summary>
        /// Fleet from the most recent item detail click. The popup button handlers, the confirm-box
        /// callbacks and the rename request all read it, so they depend on a detail click having
        /// happened first.
        /// </summary>
        private GuildFleetSimpleInfo m_curData;
        /// <summary>
        /// True when the name window was opened to create a fleet and false when it was opened to
        /// rename one. EventOnCreateGuildFleetConfirm uses it to choose which request to send.
        /// </summary>
        private bool m_isCreateMode;
        /// <summary>
        /// Copied from the intent on resume. UpdateView passes its negation as the "immediate"
        /// flag, so false shows the panel without its opening animation.
        /// </summary>
        private bool m_needPlayOpenAnim;

        /// <summary>
        /// Single UI layer. Its m_layerName must equal the m_attachLayerName below, or the
        /// controller has no layer to attach to.
        /// </summary>
        readonly UITaskBase.LayerDesc[] m_layerDescArray =
        {
            new UITaskBase.LayerDesc()
            {
                m_layerName = "GuildFleetManagementUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/ShipTroops/ShipTroopsItemGroupUIPrefab.prefab",
                m_isUILayer = true,
            },
        };

        /// <summary>
        /// One controller on the layer root ("./"). InitAllUIControllers expects it at index 0 of
        /// m_uiCtrlArray.
        /// </summary>
        readonly UITaskBase.UIControllerDesc[] m_uiCtrlDescArray =
        {
            new UITaskBase.UIControllerDesc()
            {
                m_attachLayerName = "GuildFleetManagementUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildFleetManagementUIController"),
                m_ctrlName = "GuildFleetManagementUIController",
            },
        };

        /// <summary>
        /// Plain delegate field, not an event. The create, rename, leave, join and dismiss
        /// callbacks invoke it when the server result is -1800, before the error tip is shown.
        /// </summary>
        public System.Action EventCloseParentUITask;
        public event Action<System.Action, bool> EventOnRequestGuideInfoUIPause;
        public event Action<Action<UIIntent>> EventOnRequestSwitchTask;
        /// <summary>
        /// Raised with m_curData by the particulars buttons and after a successful join.
        /// </summary>
        public event System.Action<GuildFleetSimpleInfo> EventOnGuildFleetDetailButtonClick;
        public const string TaskName = "GuildFleetManagementUITask";

        public GuildFleetManagementUITask(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Starts a new task by name through UIManager and returns it. If the start fails, it logs
        /// and returns null, because the "as" cast of a null task gives null.
        /// </summary>
        public static GuildFleetManagementUITask StartGuildFleetManagementUITask(Action onResLoadEnd = null)
        {
            var intent = new UIIntentCustom(TaskName);
            var uiTask = UIManager.Instance.StartUITask(intent, false, false, onResLoadEnd);
            if (uiTask == null)
            {
                Debug.Log("GuildFleetManagementUITask::OnActivityButtonClick Start ActivityInfoUITask Fail !");
            }
            return uiTask as GuildFleetManagementUITask;
        }

        /// <summary>
        /// Restarts an existing task with its current intent. The animation flag is stored in the
        /// intent, and StartUITaskWithPrepare is used so that PrepareForStartOrResume (and its list
        /// request) runs first. If the intent is not a UIIntentCustom, only a log line is written
        /// and onPipeLineEnd is never called.
        /// </summary>
        public void StartGuildFleetManagementUITask(bool isPlayPanelOpenAnim = true, Action<bool> onPipeLineEnd = null)
        {
            var intent = CurrentIntent as UIIntentCustom;
            if (intent != null)
            {
                intent.SetParam(ParamKeyPlayPanelOpenAnim, isPlayPanelOpenAnim);
                UIManager.Instance.StartUITaskWithPrepare(intent, onPipeLineEnd);
            }
            else
            {
                Debug.Log("GuildFleetManagementUITask::StartGuildFleetManagementUITask() Fail !");
            }
        }

        /// <summary>
        /// If the task is not running, onEnd gets true at once and nothing plays. Otherwise the
        /// controller's hide process plays, and the task is paused only inside its completion
        /// callback, so the panel finishes animating before the pause.
        /// </summary>
        public void HideGuildFleetManagementUITask(bool isImmediate, Action<bool> onEnd = null)
        {
            if (State != Task.TaskState.Running)
            {
                if (onEnd != null)
                {
                    onEnd(true);
                }

                return;
            }

            // false picks the hide direction of the same process that UpdateView plays with true.
            // isImmediate is passed through to skip the animation.
            var uiProcess = m_mainCtrl.GetGuildInfoPanelUIProcess(false, isImmediate);
            PlayUIProcess(uiProcess, true, (process, result) =>
            {
                Pause();
                if (onEnd != null)
                {
                    onEnd(result);
                }
            });
        }

        /// <summary>
        /// onPrepareEnd goes both to the base preparation and to the fleet list request. The
        /// request reports true only when the reply has no network error and result 0.
        /// </summary>
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            base.PrepareForStartOrResume(intent, onPrepareEnd);
            SendGuildFleetListSimpleInfoReq(onPrepareEnd);
        }

        /// <summary>
        /// The main layer is pushed only if it is not already in the stack, so repeated resumes do
        /// not push it twice. The intent is read before base.OnResume so that m_needPlayOpenAnim is
        /// set before UpdateView uses it.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }

            InitDataFromIntent(intent as UIIntentCustom);
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        /// <summary>
        /// Builds one circular icon path per fleet from its commander avatar id and skips empty
        /// paths; for example, three fleets with one empty icon give two entries. It reads the list
        /// that the prepare step fetched, and UpdateView passes m_dynamicResCacheDict to the
        /// controller together with that list.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            var resList = new List<string>();
            for (int i = 0; i < lbGuild.GetGuildFleetSimpleInfoList.Count; i++)
            {
                string unitIcon = CharacterUIHelper.GetCircularIconFromAvatarId(lbGuild.GetGuildFleetSimpleInfoList[i].m_fleetCommanderAvatarId);
                if (!string.IsNullOrEmpty(unitIcon))
                {
                    resList.Add(unitIcon);
                }
            }

            return resList;
        }

        /// <summary>
        /// Links the controller's item and name-window callbacks and the popup buttons. The button
        /// names form three groups whose suffixes (Join, Leave, Administration) equal the mode
        /// strings from GetPopupWindowState, and the same particulars, join and leave handlers
        /// serve more than one group.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as GuildFleetManagementUIController;
            }

            if (m_mainCtrl != null)
            {
                m_mainCtrl.EventOnItemDetailClick = EventOnGuildFleetItemDetailClick;
                m_mainCtrl.EventOnItemCreateFleetClick = EventOnGuildCreateFleetItemClick;
                m_mainCtrl.EventOnCreateGuildFleetConfirm = EventOnCreateGuildFleetConfirm;
                m_mainCtrl.EventOnCreateGuildFleetCancel = EventOnCreateGuildFleetCancel;

                m_mainCtrl.SetButtonClickListener("m_ParticularsButton_Join", OnParticularsButtonClick);
                m_mainCtrl.SetButtonClickListener("m_JoinButton_Join", OnJoinButtonClick);

                m_mainCtrl.SetButtonClickListener("m_ParticularsButton_Leave", OnParticularsButtonClick);
                m_mainCtrl.SetButtonClickListener("m_LeaveButton_Leave", OnLeaveButtonClick);

                m_mainCtrl.SetButtonClickListener("m_ParticularsButton_Administration", OnParticularsButtonClick);
                m_mainCtrl.SetButtonClickListener("m_JoinButton_Administration", OnJoinButtonClick);
                m_mainCtrl.SetButtonClickListener("m_LeaveButton_Administration", OnLeaveButtonClick);
                m_mainCtrl.SetButtonClickListener("m_DissolveButton_Administration", OnDissolveButtonClick);
                m_mainCtrl.SetButtonClickListener("m_RenameButton_Administration", OnRenameButtonClick);
            }
            else
            {
                Debug.Log("GuildFleetManagementUITask m_mainCtrl == null");
            }
        }

        /// <summary>
        /// The open process plays only on resume, not when StartUpdatePipeLine refreshes the view
        /// after a request. The list is rebuilt from lbGuild on every update.
        /// </summary>
        protected override void UpdateView()
        {
            if (m_currPipeLineCtx.m_isTaskResume)
            {
                // The second argument is "immediate", so a false m_needPlayOpenAnim shows the
                // panel at once with no animation.
                PlayUIProcess(m_mainCtrl.GetGuildInfoPanelUIProcess(true, !m_needPlayOpenAnim));
            }

            Debug.Log("刷新舰队task，舰队列表数量=" + lbGuild.GetGuildFleetSimpleInfoList.Count);
            m_mainCtrl.InitPanelInfo(lbGuild.GetGuildFleetSimpleInfoList, m_dynamicResCacheDict);
        }

        /// <summary>
        /// The user-guide trigger fires only on resume, so refreshes after create, rename, leave or
        /// dismiss do not trigger it again.
        /// </summary>
        protected override void PostUpdateViewBeforeClearContext()
        {
            if (m_currPipeLineCtx.m_isTaskResume)
            {
                UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_EnterGuildFleetManagerUI);
            }
        }

        /// <summary>
        /// Uses only the reply's status. A failed cast or a network error reports false; a non-zero
        /// result shows an error tip and reports false; 0 reports true. The fleet list itself is
        /// later read from lbGuild.GetGuildFleetSimpleInfoList, not from the task.
        /// </summary>
        private void SendGuildFleetListSimpleInfoReq(Action<bool> onEnd)
        {
            var reqTask = new GuildFleetListSimpleInfoReqNetTask();
            reqTask.EventOnStop += (task) =>
            {
                var protocolTask = task as GuildFleetListSimpleInfoReqNetTask;
                if (protocolTask == null || protocolTask.IsNetworkError)
                {
                    if (onEnd != null)
                    {
                        onEnd(false);
                    }

                    return;
                }

                if (protocolTask.Result != 0)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(protocolTask.Result);
                    if (onEnd != null)
                    {
                        onEnd(false);
                    }
                }
                else
                {
                    if (onEnd != null)
                    {
                        onEnd(true);
                    }
                }
            };
            reqTask.Start();
        }

        /// <summary>
        /// A null intent leaves m_needPlayOpenAnim at its previous value.
        /// </summary>
        private void InitDataFromIntent(UIIntentCustom intent)
        {
            if (intent == null)
            {
                return;
            }

            m_needPlayOpenAnim = intent.GetStructParam<bool>(ParamKeyPlayPanelOpenAnim);
        }

        /// <summary>
        /// Stores the clicked fleet before opening the popup, because the popup buttons act on
        /// m_curData. The index is passed so the controller can place the popup at the clicked
        /// item.
        /// </summary>
        private void EventOnGuildFleetItemDetailClick(int index, GuildFleetSimpleInfo data)
        {
            m_curData = data;
            Debug.Log("打开的舰队详情信息是 " + m_curData);
            m_mainCtrl.OpenPopupWindow(GetPopupWindowState(m_curData), index);
        }

        /// <summary>
        /// A player with the fleet-dismiss permission always gets "Administration", and the
        /// controller is told whether that player belongs to this fleet. Other players get "Join"
        /// when their fleet id differs from the clicked one and "Leave" when it matches. For
        /// example, a player without the permission in fleet 7 who clicks fleet 9 gets "Join".
        /// </summary>
        private string GetPopupWindowState(GuildFleetSimpleInfo data)
        {
            string curState;
            if (PlayerCtx.GetLBGuild().CheckGuildPermission(GuildPermission.GuildPermission_FleetDismiss))
            {
                m_mainCtrl.SetAdministrationModeIsInFleet(lbGuild.GetGuildFleetId() == data.m_fleetInstanceId);
                curState = "Administration";
            }
            else
            {
                if (lbGuild.GetGuildFleetId() != data.m_fleetInstanceId)
                {
                    curState = "Join";
                }
                else
                {
                    curState = "Leave";
                }
            }

            return curState;
        }

        private void OpenGuildFleetInfoPanel(GuildFleetSimpleInfo data)
        {
            if (EventOnGuildFleetDetailButtonClick != null)
            {
                EventOnGuildFleetDetailButtonClick(data);
            }
        }

        /// <summary>
        /// Public so the controller callback can be bound to it. It opens the name window in create
        /// mode with an empty name and the next sequence id. "CreatMode" is passed to the
        /// controller as it stands.
        /// </summary>
        public void EventOnGuildCreateFleetItemClick()
        {
            Debug.Log("打开创建舰队界面");
            m_isCreateMode = true;
            m_mainCtrl.InitCreateFleetPopupWindow(GetCurCreateFleetSeqId(), string.Empty);

            var uiProcess = m_mainCtrl.GetCreateOrRenameFleetUIProcess("CreatMode");
            PlayUIProcess(uiProcess);
        }

        /// <summary>
        /// Returns one more than the highest m_fleetSeqId, not the list count, so gaps in the ids
        /// are kept. For example, ids 0, 1 and 4 give 5. It returns 0 when lbGuild is null or the
        /// list is empty.
        /// </summary>
        private int GetCurCreateFleetSeqId()
        {
            if (lbGuild != null && lbGuild.GetGuildFleetSimpleInfoList.Count > 0)
            {
                var result = -1;
                foreach (var item in lbGuild.GetGuildFleetSimpleInfoList)
                {
                    if (item.m_fleetSeqId > result)
                    {
                        result = item.m_fleetSeqId;
                    }
                }

                return result + 1;
            }

            return 0;
        }

        /// <summary>
        /// An invalid name returns without sending anything and leaves the name window open. Any
        /// feedback for the bad name comes from CommonUIUtil.CheckGuildFleetNameValid.
        /// </summary>
        private void EventOnCreateGuildFleetConfirm(string guildFleetName)
        {
            if (!CommonUIUtil.CheckGuildFleetNameValid(guildFleetName))
            {
                return;
            }

            if (m_isCreateMode)
            {
                SendCreateFleetReq(guildFleetName);
            }
            else
            {
                SendRenameFleetReq(guildFleetName);
            }
        }

        /// <summary>
        /// CheckForFleetCreating is checked locally first; if it fails, its errorCode is shown and
        /// no request is sent. A network error or failed cast closes the name window with no tip. A
        /// server error first raises EventCloseParentUITask when the result is -1800, then shows
        /// the tip and closes the window. Success closes the window and reruns the update pipeline
        /// so UpdateView redraws the list.
        /// </summary>
        private void SendCreateFleetReq(string guildFleetName)
        {
            int errorCode;
            if (lbGuild.CheckForFleetCreating(out errorCode))
            {
                var reqTask = new GuildFleetCreateReqNetTask(guildFleetName);
                Debug.Log(string.Format("<color=yellow>创建舰队 = {0}</color>", guildFleetName));
                reqTask.EventOnStop += (task) =>
                {
                    var protocolTask = task as GuildFleetCreateReqNetTask;
                    if (protocolTask == null || protocolTask.IsNetworkError)
                    {
                        var uiProcess = m_mainCtrl.GetCreateOrRenameFleetUIProcess("Close");
                        PlayUIProcess(uiProcess);
                        return;
                    }

                    if (protocolTask.Result != 0)
                    {
                        if (protocolTask.Result == -1800)
                        {
                            if (EventCloseParentUITask != null)
                            {
                                EventCloseParentUITask();
                            }
                        }

                        TipWindowUITask.ShowTipWindowWithErrorCode(protocolTask.Result);
                        var uiProcess1 = m_mainCtrl.GetCreateOrRenameFleetUIProcess("Close");
                        PlayUIProcess(uiProcess1);
                    }
                    else
                    {
                        var uiProcess2 = m_mainCtrl.GetCreateOrRenameFleetUIProcess("Close");
                        PlayUIProcess(uiProcess2);
                        Debug.Log("创建舰队成功 刷新task");
                        StartUpdatePipeLine();
                    }
                };
                reqTask.Start();
            }
            else
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);
            }
        }

        /// <summary>
        /// Renames the fleet in m_curData after the local CheckForFleetRename check. Unlike create,
        /// the name window is closed only on success. A server error shows a tip and leaves the
        /// window open, and a network error or failed cast shows nothing.
        /// </summary>
        private void SendRenameFleetReq(string guildFleetName)
        {
            Debug.Log(string.Format("舰队改名 {0} {1}", m_curData.m_fleetInstanceId, guildFleetName));
            int errorCode;
            if (lbGuild.CheckForFleetRename(m_curData.m_fleetInstanceId, guildFleetName, out errorCode))
            {
                var reqTask = new GuildFleetRenameReqNetTask(m_curData.m_fleetInstanceId, guildFleetName);
                reqTask.EventOnStop += (task) =>
                {
                    var protocolTask = task as GuildFleetRenameReqNetTask;
                    if (protocolTask == null || protocolTask.IsNetworkError || protocolTask.Result != 0)
                    {
                        if (protocolTask != null)
                        {
                            if (protocolTask.Result == -1800)
                            {
                                if (EventCloseParentUITask != null)
                                {
                                    EventCloseParentUITask();
                                }
                            }

                            TipWindowUITask.ShowTipWindowWithErrorCode(protocolTask.Result);
                        }
                    }
                    else
                    {
                        Debug.Log("舰队改名成功 刷新task");
                        var uiProcess = m_mainCtrl.GetCreateOrRenameFleetUIProcess("Close");
                        PlayUIProcess(uiProcess);
                        StartUpdatePipeLine();
                    }
                };
                reqTask.Start();
            }
            else
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);
            }
        }

        /// <summary>
        /// Only closes the name window. m_isCreateMode keeps its value until the window is opened
        /// again.
        /// </summary>
        private void EventOnCreateGuildFleetCancel()
        {
            var uiProcess = m_mainCtrl.GetCreateOrRenameFleetUIProcess("Close");
            PlayUIProcess(uiProcess);
        }

        /// <summary>
        /// Passes the callback to whoever subscribed to EventOnRequestSwitchTask. With no
        /// subscriber, nothing happens and the callback is never called.
        /// </summary>
        protected void RequestSwitchTask(Action<UIIntent> onRequestEndAction)
        {
            if (EventOnRequestSwitchTask != null)
            {
                EventOnRequestSwitchTask(onRequestEndAction);
            }
        }

        /// <summary>
        /// Shared by the particulars buttons of all three popup modes. It closes the popup, then
        /// raises the detail event for m_curData.
        /// </summary>
        private void OnParticularsButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("舰队详情 " + m_curData);
            m_mainCtrl.ClosePopupWindow();
            OpenGuildFleetInfoPanel(m_curData);
        }

        /// <summary>
        /// Uses the plain leave text when the player holds no fleet position. Otherwise it uses the
        /// leader text, with the position list as the first format argument and the fleet name as
        /// the second. Confirming calls SendGuildFleetMemberLeaveReq, and cancelling does nothing.
        /// </summary>
        private void OnLeaveButtonClick(UIControllerBase ctrl)
        {
            m_mainCtrl.ClosePopupWindow();
            var str = GetFleetMemberPositionStr();
            var contentStr = string.IsNullOrEmpty(str)
                ? string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildFleetLeaveContent_Normal), m_curData.m_fleetCustomName)
                : string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildFleetLeaveContent_TeamLeader), str, m_curData.m_fleetCustomName);

            MsgBoxUITask.ShowMsgBox(contentStr, string.Empty,
                StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildFleetLeaveTitle),
                SendGuildFleetMemberLeaveReq, null);
        }

        /// <summary>
        /// Lists the positions the local player holds in m_curData, in the order commander, fire
        /// controller, navigator, joined by the separator (the string-table pause sign by default).
        /// For example, a commander who is also navigator gets commander name + separator +
        /// navigator name, and a player with no position gets an empty string.
        /// </summary>
        private string GetFleetMemberPositionStr(string separator = null)
        {
            separator = string.IsNullOrEmpty(separator)
                ? StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SlightPauseSign)
                : separator;

            var stringBuilder = new System.Text.StringBuilder();
            var isNeedFirstAppendSeparator = false;

            // Each branch writes the separator only if an earlier branch already added a name, so
            // the separator appears only between names.
            if (PlayerCtx.m_gameUserId == m_curData.m_fleetCommanderGameUserId)
            {
                if (isNeedFirstAppendSeparator)
                    stringBuilder.Append(separator);

                stringBuilder.Append(GuildUIHelper.GetGuildFleetPositionName(FleetPosition.FleetPosition_Commander));
                isNeedFirstAppendSeparator = true;
            }

            if (PlayerCtx.m_gameUserId == m_curData.m_fleetFireControllerGameUserId)
            {
                if (isNeedFirstAppendSeparator)
                    stringBuilder.Append(separator);

                stringBuilder.Append(GuildUIHelper.GetGuildFleetPositionName(FleetPosition.FleetPosition_FireController));
                isNeedFirstAppendSeparator = true;
            }

            if (PlayerCtx.m_gameUserId == m_curData.m_fleetNavigatorGameUserId)
            {
                if (isNeedFirstAppendSeparator)
                    stringBuilder.Append(separator);

                stringBuilder.Append(GuildUIHelper.GetGuildFleetPositionName(FleetPosition.FleetPosition_Navigator));
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// After the local CheckForFleetMemberLeave check, success shows the leave tip and reruns
        /// the update pipeline. A server error may raise EventCloseParentUITask (-1800) and then
        /// shows a tip, and a network error or failed cast shows nothing.
        /// </summary>
        private void SendGuildFleetMemberLeaveReq()
        {
            Debug.Log("离开舰队 " + m_curData.m_fleetInstanceId);
            int errorCode;
            if (lbGuild.CheckForFleetMemberLeave(m_curData.m_fleetInstanceId, out errorCode))
            {
                var reqTask = new GuildFleetMemberLeaveReqNetTask(m_curData.m_fleetInstanceId);
                reqTask.EventOnStop += (task) =>
                {
                    var protocolTask = task as GuildFleetMemberLeaveReqNetTask;
                    if (protocolTask == null || protocolTask.IsNetworkError || protocolTask.Result != 0)
                    {
                        if (protocolTask != null)
                        {
                            if (protocolTask.Result == -1800)
                            {
                                if (EventCloseParentUITask != null)
                                {
                                    EventCloseParentUITask();
                                }
                            }

                            TipWindowUITask.ShowTipWindowWithErrorCode(protocolTask.Result);
                        }
                    }
                    else
                    {
                        TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_GuildFleet_Leave);
                        Debug.Log("离开舰队成功 刷新task");
                        StartUpdatePipeLine();
                    }
                };
                reqTask.Start();
            }
            else
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);
            }
        }

        /// <summary>
        /// Closes the popup and asks for confirmation with the fleet name filled in. Only the
        /// confirm path sends the join request.
        /// </summary>
        private void OnJoinButtonClick(UIControllerBase ctrl)
        {
            m_mainCtrl.ClosePopupWindow();
            var contentStr = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildFleetMemberJoinContent);
            MsgBoxUITask.ShowMsgBox(string.Format(contentStr, m_curData.m_fleetCustomName), string.Empty,
                StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildFleetMemberJoinTitle),
                SendGuildFleetMemberJoinReq, null);
        }

        /// <summary>
        /// On success it shows a join tip naming the fleet through GuildUIHelper.GetGuildFleetName
        /// (custom name plus sequence id) and then opens the fleet's details through the detail
        /// event instead of refreshing the list. Errors are handled as in the leave request.
        /// </summary>
        private void SendGuildFleetMemberJoinReq()
        {
            Debug.Log("加入舰队 " + m_curData.m_fleetInstanceId);
            int errorCode;
            if (lbGuild.CheckForFleetMemberJoin(m_curData.m_fleetInstanceId, out errorCode))
            {
                var reqTask = new GuildFleetMemberJoinReqNetTask(m_curData.m_fleetInstanceId);
                reqTask.EventOnStop += (task) =>
                {
                    var protocolTask = task as GuildFleetMemberJoinReqNetTask;
                    if (protocolTask == null || protocolTask.IsNetworkError || protocolTask.Result != 0)
                    {
                        if (protocolTask != null)
                        {
                            if (protocolTask.Result == -1800)
                            {
                                if (EventCloseParentUITask != null)
                                {
                                    EventCloseParentUITask();
                                }
                            }

                            TipWindowUITask.ShowTipWindowWithErrorCode(protocolTask.Result);
                        }
                    }
                    else
                    {
                        TipWindowUITask.ShowTipWindow(string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildFleet_Join),
                            GuildUIHelper.GetGuildFleetName(m_curData.m_fleetCustomName, m_curData.m_fleetSeqId)));
                        OpenGuildFleetInfoPanel(m_curData);
                    }
                };
                reqTask.Start();
            }
            else
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);
            }
        }

        /// <summary>
        /// Closes the popup and asks for confirmation with the fleet name before any dismiss
        /// request is sent.
        /// </summary>
        private void OnDissolveButtonClick(UIControllerBase ctrl)
        {
            m_mainCtrl.ClosePopupWindow();
            var contentStr = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildFleetDissolveContent);
            MsgBoxUITask.ShowMsgBox(string.Format(contentStr, m_curData.m_fleetCustomName), string.Empty,
                StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildFleetDissolveTitle),
                SendGuildFleetDismissReq, null);
        }

        /// <summary>
        /// After the local CheckForFleetDismiss check, success only reruns the update pipeline,
        /// with no tip. Errors follow the same -1800 and error-tip path as the other requests.
        /// </summary>
        private void SendGuildFleetDismissReq()
        {
            Debug.Log("解散舰队 " + m_curData.m_fleetInstanceId);
            int errorCode;
            if (lbGuild.CheckForFleetDismiss(m_curData.m_fleetInstanceId, out errorCode))
            {
                var reqTask = new GuildFleetDismissReqNetTask(m_curData.m_fleetInstanceId);
                reqTask.EventOnStop += (task) =>
                {
                    var protocolTask = task as GuildFleetDismissReqNetTask;
                    if (protocolTask == null || protocolTask.IsNetworkError || protocolTask.Result != 0)
                    {
                        if (protocolTask != null)
                        {
                            if (protocolTask.Result == -1800)
                            {
                                if (EventCloseParentUITask != null)
                                {
                                    EventCloseParentUITask();
                                }
                            }

                            Debug.Log("解散舰队 errorCode=" + protocolTask.Result);
                            TipWindowUITask.ShowTipWindowWithErrorCode(protocolTask.Result);
                        }
                    }
                    else
                    {
                        Debug.Log("解散舰队 刷新task");
                        StartUpdatePipeLine();
                    }
                };
                reqTask.Start();
            }
            else
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);
            }
        }

        /// <summary>
        /// Opens the name window in rename mode, filled with the current name and -1 in place of a
        /// sequence id. "RenameMod" is passed to the controller as it stands.
        /// </summary>
        private void OnRenameButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("打开舰队改名界面");
            m_mainCtrl.ClosePopupWindow();
            m_isCreateMode = false;
            var oldFleetName = m_curData.m_fleetCustomName;
            m_mainCtrl.InitCreateFleetPopupWindow(-1, oldFleetName);

            var uiProcess = m_mainCtrl.GetCreateOrRenameFleetUIProcess("RenameMod");
            PlayUIProcess(uiProcess);
        }

        /// <summary>
        /// Fetched again from the current player context on each access and not cached, so it
        /// follows any change of context.
        /// </summary>
        private LogicBlockGuildClient lbGuild
        {
            get
            {
                return PlayerCtx.GetLBGuild();
            }
        }

        /// <summary>
        /// Casts the game's player context. Members reached through it assume the cast succeeds.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        /// <summary>
        /// The base task reads this to load and push the layer.
        /// </summary>
        protected override UITaskBase.LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        /// <summary>
        /// The base task reads this to create the controllers that fill m_uiCtrlArray.
        /// </summary>
        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }
    }
}
