/*
 * Drives the screen that shows one guild fleet's members and lets the player manage fleet jobs,
 * fleet settings and actions on other members. A prepare step checks the fleet id and fetches
 * fleet data over the network. After that, an update pipeline driven by PipeLineStateMaskType
 * flags rebuilds a cached, sorted member list in UpdateDataCache, loads avatar icons, and pushes
 * the results into four UI controllers in UpdateView. Handlers on those controllers send guild
 * fleet requests through Send...Req helpers. Each helper runs a local LbGuild precheck, starts a
 * net task and routes result codes through CheckErrorCodeForNetTask. Most successful changes set
 * pipeline flags and call StartUpdatePipeLine, and m_currSelectMemberInfo carries the member
 * picked in the list into nearly every action handler.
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
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using UnityEngine;
using UnityEngine.EventSystems;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Implements CommonStrikeUtil.IStrikeSrcUITask so that the strike flow started from the member
    /// operation panel can call back into this task. The callbacks are OnStrikeEnd,
    /// BeforeEnterSpaceStationUITask and BeforeChooseShipForStrike, found at the end of the class.
    /// </summary>
    public class GuildFleetDetailsUITask : GuildUITaskBase, CommonStrikeUtil.IStrikeSrcUITask
    {
        /// <summary>
        /// Intent parameter key. StartFleetDetailUITask stores the fleet id under it and
        /// PrepareForStartOrResume reads it back as a ulong, so both sides must use this same key
        /// and the same value type.
        /// </summary>
        private const string ParamKeyFleetId = "FleetId";
        /// <summary>
        /// Row model built in UpdateDataCache, one per fleet member. It holds the fleet membership
        /// entry, the matching dynamic entry, the guild member runtime info that supplies name and
        /// avatar, and whether the member's ship is currently in the player's view. The dynamic
        /// entry is a fresh default instance when the server sent none.
        /// </summary>
        public class GuildFleetMemberDetailInfo
        {
            public string m_gameUserId;
            public GuildFleetMemberInfo BasicInfo { get; set; }
            public GuildFleetMemberDynamicInfo DynamicInfo { get; set; }
            public GuildMemberRuntimeInfo RuntimeInfo { get; set; }
            /// <summary>
            /// True only when the player is in space and this member's player ship is among the
            /// self ship's current interest targets. It feeds the nearby count and the location
            /// sort.
            /// </summary>
            public bool m_isInView;
        }

        /// <summary>
        /// Bit indexes handed to the pipeline context as update masks. UpdateAll rebuilds the
        /// member cache and the fleet header, and SortTypeChanged re-sorts the list and redraws the
        /// sort header. UpdateMemberList redraws the list and closes the job and confirm panels.
        /// The two position-panel flags open the job panel and refill it, and the refill flag also
        /// triggers avatar icon loading.
        /// </summary>
        private enum PipeLineStateMaskType
        {
            UpdateAll = 0,
            SortTypeChanged,
            UpdateMemberList,
            ShowFleetSetInternalPositionsPanel,
            UpdateFleetSetInternalPositionsPanel,
        }

        /// <summary>
        /// Format string for the position-required tip in CheckFleetPosition, filled on first use.
        /// A null or empty value makes it reload from the string table.
        /// </summary>
        private string m_noNeedPositionStr;
        /// <summary>
        /// Set by the operation panel background handler and reset when a new member is selected.
        /// </summary>
        private bool m_isCloseOperationPanelByBg = false;

        /// <summary>
        /// Fleet shown by this task. It is read from the intent during prepare and used by every
        /// request and every cache lookup.
        /// </summary>
        private ulong m_fleetId;
        /// <summary>
        /// Counts recomputed in UpdateDataCache. Nearby counts in-view members, and online counts
        /// members whose dynamic ship location is zero or above.
        /// </summary>
        private int m_nearByMemberCount;
        private int m_onLineMemberCount;
        /// <summary>
        /// Recomputed at the start of every UpdateView from the guild permission to set fleet
        /// commanders. It is passed to the operation panel and the job panel.
        /// </summary>
        private bool m_isFleetManager;
        /// <summary>
        /// The player's own row, or null when the player is not in the member list. Position checks
        /// treat a null row as holding no position.
        /// </summary>
        private GuildFleetMemberDetailInfo m_selfDetailInfo;
        /// <summary>
        /// Member chosen from the list. Operation panel handlers read it and clear it once their
        /// action or transition is under way. UpdateDataCache keeps the selection across a rebuild
        /// by matching the game user id.
        /// </summary>
        private GuildFleetMemberDetailInfo m_currSelectMemberInfo;

        /// <summary>
        /// Cached rows in display order. List items are bound by index into this list, so it is
        /// only rebuilt and sorted inside the pipeline before the list redraw.
        /// </summary>
        private readonly List<GuildFleetMemberDetailInfo> m_fleetMemberDetailInfoList;
        /// <summary>
        /// Active ordering. It starts at FleetPositionUp and is changed only by
        /// OnSortTypeChangeClick.
        /// </summary>
        private GuildFleetDetailsUIController.GuildFleetDetailSortType m_currSortType;

        /// <summary>
        /// This field and the two below hold the commander, navigator and fire controller rows, or
        /// null when that position is vacant. If several rows report the same position, the last
        /// one in member order wins.
        /// </summary>
        private GuildFleetMemberDetailInfo m_commanderMemberInfo;

        private GuildFleetMemberDetailInfo m_navigatorMemberInfo;

        private GuildFleetMemberDetailInfo m_fireControllerMemberInfo;

        /// <summary>
        /// Controllers are resolved from the base controller array in AutomationInitUIControllers.
        /// Each stays null if the element at its index has a different type.
        /// </summary>
        private GuildFleetDetailsUIController m_guildFleetDetailsUIController;
        private GuildFleetMemberOperationUIController m_guildFleetMemberOperationUIController;
        private GuildFleetSettingJobUIController m_guildFleetSettingJobUIController;
        private GuildFleetConfirmPanelUIController m_guildFleetConfirmPanelUIController;

        /// <summary>
        /// Layer and controller descriptions, returned through LayerDescArray and UICtrlDescArray
        /// for the base task to load.
        /// </summary>
        private readonly LayerDesc[] m_layerDescArray;
        private readonly UIControllerDesc[] m_uiCtrlDescArray;

        public const string TaskName = "GuildFleetDetailsUITask";

        /// <summary>
        /// Builds the three UI layer descriptions and the four controller descriptions. Each
        /// controller names its layer through m_attachLayerName, matching a m_layerName above. The
        /// member operation controller sits on the OperationPanel child of the main fleet layer.
        /// AutomationInitUIControllers expects controllers in exactly this order.
        /// </summary>
        public GuildFleetDetailsUITask(string name) : base(name)
        {
            m_fleetMemberDetailInfoList = new List<GuildFleetMemberDetailInfo>();
            // The default ordering lists officers and substitutes first after self and commander;
            // see GuildFleetMemberComparerPosition.
            m_currSortType = GuildFleetDetailsUIController.GuildFleetDetailSortType.FleetPositionUp;

            m_layerDescArray = new LayerDesc[]
            {
                new LayerDesc
                {
                    m_layerName = "ShipTroopsUILayer",
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/ShipTroops/ShipTroopsUIPrefab.prefab",
                    m_isUILayer = true
                },
                new LayerDesc
                {
                    m_layerName = "GuildFleetSettingJobUILayer",
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/ShipTroops/GuildFleetSettingJobUIPrefab.prefab",
                    m_isUILayer = true
                },
                new LayerDesc
                {
                    m_layerName = "GuildFleetConfirmPanelUILayer",
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/ShipTroops/GuildFleetConfirmPanelUIPrefab.prefab",
                    m_isUILayer = true
                }
            };

            m_uiCtrlDescArray = new UIControllerDesc[]
            {
                new UIControllerDesc
                {
                    m_attachLayerName = "ShipTroopsUILayer",
                    m_attachPath = "./",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildFleetDetailsUIController"),
                    m_ctrlName = nameof(GuildFleetDetailsUIController)
                },
                new UIControllerDesc
                {
                    m_attachLayerName = "ShipTroopsUILayer",
                    m_attachPath = "./OperationPanel",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildFleetMemberOperationUIController"),
                    m_ctrlName = nameof(GuildFleetMemberOperationUIController)
                },
                new UIControllerDesc
                {
                    m_attachLayerName = "GuildFleetSettingJobUILayer",
                    m_attachPath = "./",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildFleetSettingJobUIController"),
                    m_ctrlName = nameof(GuildFleetSettingJobUIController)
                },
                new UIControllerDesc
                {
                    m_attachLayerName = "GuildFleetConfirmPanelUILayer",
                    m_attachPath = "./",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildFleetConfirmPanelUIController"),
                    m_ctrlName = nameof(GuildFleetConfirmPanelUIController)
                }
            };
        }

        /// <summary>
        /// Entry point for other screens. It wraps returnIntent in a returnable intent aimed at
        /// this task, so ReturnToPreTask can later go back to it. It starts the task with a prepare
        /// step that reports success or failure through onPrepareEnd.
        /// </summary>
        public static void StartFleetDetailUITask(UIIntent returnIntent, ulong guildFleetId, Action<bool> onPrepareEnd)
        {
            UIIntentReturnable newIntent = new UIIntentReturnable(returnIntent, TaskName);
            newIntent.SetParam(ParamKeyFleetId, guildFleetId);
            UIManager.Instance.StartUITaskWithPrepare(newIntent, onPrepareEnd);
        }

        /// <summary>
        /// Runs before a start or resume. It reads the fleet id, runs the local fleet-detail
        /// precheck, then fetches fleet detail, member list and personal fleet settings in one net
        /// task. The start goes ahead only when all three result codes are zero. The first non-zero
        /// code, checked in that order, is shown as a tip.
        /// </summary>
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            // The cast requires the intent to be a UIIntentCustom that carries the fleet id under
            // ParamKeyFleetId.
            m_fleetId = ((UIIntentCustom)intent).GetStructParam<ulong>(ParamKeyFleetId);
            if (!LbGuild.CheckForFleetDetailInfoReq(PlayerCtx.m_gameUserId, m_fleetId, out int errorCode))
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);
                // When the precheck fails, the error tip is shown and the start is reported as
                // failed.
                onPrepareEnd?.Invoke(false);
                return;
            }
            OpenGuildFleetDetailInfoPanelNetTask netTask = new OpenGuildFleetDetailInfoPanelNetTask(m_fleetId);
            netTask.EventOnStop += (Task task) =>
            {
                OpenGuildFleetDetailInfoPanelNetTask taks = (OpenGuildFleetDetailInfoPanelNetTask)task;
                // A network error fails the prepare without showing a tip.
                if (taks.IsNetworkError)
                {
                    onPrepareEnd?.Invoke(false);
                    return;
                }
                if (taks.FleetDetailResult != 0)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(taks.FleetDetailResult);
                }
                else if (taks.MemberListResult != 0)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(taks.MemberListResult);
                }
                else if (taks.PlayerGuildFleetSettingResult != 0)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(taks.PlayerGuildFleetSettingResult);
                }
                else
                {
                    // The pipeline context and masks are set only on full success, so the first
                    // UpdateView rebuilds, sorts and draws everything. On any failure the context
                    // is left untouched and the start is refused.
                    m_currPipeLineCtx = GetPipeLineCtx();
                    EnablePipelineStateMask(PipeLineStateMaskType.UpdateAll);
                    EnablePipelineStateMask(PipeLineStateMaskType.SortTypeChanged);
                    EnablePipelineStateMask(PipeLineStateMaskType.UpdateMemberList);
                }
                // Example: detail 0, member list 0 and setting result non-zero. Only the setting
                // tip is shown and false is reported, so the screen does not open.
                onPrepareEnd?.Invoke(taks.FleetDetailResult == 0 && taks.MemberListResult == 0 && taks.PlayerGuildFleetSettingResult == 0);
            };
            netTask.Start();
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The 3D layer blur is turned on whenever this screen becomes active (start, resume or
            // new intent) and turned off on pause and stop. This keeps the scene behind blurred
            // only while the screen is up.
            SceneManager.Instance.Enable3DLayerBlur(true);
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            // Listeners are detached before the base stop runs, while the controllers still exist.
            UnregistEvent();
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnStop();
        }

        protected override void OnPause()
        {
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnPause();
        }

        /// <summary>
        /// A resume can find layers taken off the stack. The main layer and the layers at indexes 1
        /// and 2 of m_layerArray are pushed again if they are not in the stack, before the base
        /// resume runs the pipeline.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            SceneManager.Instance.Enable3DLayerBlur(true);
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            if (m_layerArray[1].State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[1]);
            }
            if (m_layerArray[2].State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[2]);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        public override bool OnNewIntent(UIIntent intent, Action<bool> onPipelineEnd)
        {
            SceneManager.Instance.Enable3DLayerBlur(true);
            return base.OnNewIntent(intent, onPipelineEnd);
        }

        /// <summary>
        /// Same push logic as OnResume, run once all layer resources have loaded. The InStack
        /// checks keep a layer from being pushed twice.
        /// </summary>
        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            if (m_layerArray[1].State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[1]);
            }
            if (m_layerArray[2].State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[2]);
            }
        }

        /// <summary>
        /// Always true, so UpdateDataCache runs on every pipeline pass and decides by mask what to
        /// rebuild.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        /// <summary>
        /// Works in two mask-driven stages. With UpdateAll, every row is rebuilt from LbGuild, the
        /// nearby and online counts are redone, and the self row, the selected row and the three
        /// officer rows are found again. Then UpdateAll or SortTypeChanged re-sorts with
        /// GuildFleetMemberComparer, which reads the fresh DynamicInfo, RuntimeInfo and m_isInView
        /// values.
        /// </summary>
        protected override void UpdateDataCache()
        {
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.UpdateAll))
            {
                // The selected member's id is saved before the fields are cleared, so the same
                // member can be reselected in the rebuilt list. Without this, the selection would
                // point at a discarded row.
                var memeberId = m_currSelectMemberInfo == null ? null : m_currSelectMemberInfo.m_gameUserId;
                m_currSelectMemberInfo = null;
                m_selfDetailInfo = null;

                m_nearByMemberCount = 0;
                m_onLineMemberCount = 0;
                m_fleetMemberDetailInfoList.Clear();

                m_commanderMemberInfo = null;
                m_fireControllerMemberInfo = null;
                m_navigatorMemberInfo = null;
                // Interest targets exist only in space. When docked, the list stays empty and
                // every row's m_isInView is false.
                List<string> inviewPlayerIdList = new List<string>();
                if (PlayerCtx.GetLBCharacter().IsInSpace())
                {
                    foreach (ILBSpaceTarget spaceTarget in PlayerCtx.SelfShip.GetLBAOI().GetCurrInterestTargetList())
                    {
                        // Only player ships contribute ids; other targets are skipped.
                        if (spaceTarget.IsPlayerShip())
                        {
                            inviewPlayerIdList.Add(((ILBInSpacePlayerShip)spaceTarget).GetLBPlayerInfo().GetPlayerGameUserId());
                        }
                    }
                }
                // Fetched once and searched per member. GetGuildFleetMemberDynamicInfo returns a
                // default instance on a miss, so DynamicInfo is never null below.
                var allMemberDynamicInfos = LbGuild.GetGuildFleetMemberDynamicInfoList(m_fleetId);
                // Members come from the fleet's member list. Each member's guild runtime info is
                // read without a null check, so every fleet member must also be present in the
                // guild member data.
                foreach (var item in LbGuild.GetGuildFleetInfo(m_fleetId).m_fleetMemberList)
                {
                    var info = new GuildFleetMemberDetailInfo
                    {
                        m_gameUserId = item.m_memberGameUserId,
                        BasicInfo = item,
                        DynamicInfo = GetGuildFleetMemberDynamicInfo(item.m_memberGameUserId, allMemberDynamicInfos),
                        RuntimeInfo = LbGuild.GetMemberInfo(item.m_memberGameUserId).m_runtimeInfo
                    };
                    m_fleetMemberDetailInfoList.Add(info);
                    // The null checks keep the first matching row if a game user id repeats.
                    if (m_selfDetailInfo == null && PlayerCtx.m_gameUserId == info.m_gameUserId)
                    {
                        m_selfDetailInfo = info;
                    }
                    // Matching the saved id restores the selection. If the member is no longer in
                    // the fleet, m_currSelectMemberInfo stays null.
                    if (m_currSelectMemberInfo == null && memeberId == info.m_gameUserId)
                    {
                        m_currSelectMemberInfo = info;
                    }
                    info.m_isInView = inviewPlayerIdList.Contains(item.m_memberGameUserId);
                    if (info.m_isInView)
                    {
                        m_nearByMemberCount =m_nearByMemberCount + 1;
                    }
                    // A location of zero or more counts as online. The location comparer also
                    // sorts negative locations last.
                    if (info.DynamicInfo.m_currShipLocation >= 0)
                    {
                        m_onLineMemberCount++;
                    }
                    // check commander\navigator\feController
                    if (item.CheckFleetPosition(FleetPosition.FleetPosition_FireController))
                    {
                        m_fireControllerMemberInfo = info;
                    }
                    // The three checks are independent, so a member holding several positions is
                    // recorded in each matching field.
                    if (item.CheckFleetPosition(FleetPosition.FleetPosition_Navigator))
                    {
                        m_navigatorMemberInfo = info;
                    }
                    if (item.CheckFleetPosition(FleetPosition.FleetPosition_Commander))
                    {
                        m_commanderMemberInfo = info;
                    }
                }
            }
            // Sorting also runs after a plain rebuild, because the rebuilt list arrives in the
            // fleet's member-list order.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.SortTypeChanged) ||
                IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.UpdateAll))
            {
                m_fleetMemberDetailInfoList.Sort(GuildFleetMemberComparer);
            }
        }

        /// <summary>
        /// Resources load on the first pipeline pass, and again whenever the job panel is refilled,
        /// because that panel shows officer and self avatars.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            return m_currPipeLineCtx.m_isInitPipeLine || IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.UpdateFleetSetInternalPositionsPanel);
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPathList = new List<string>();
            // Common item icons and profession icons are collected only on the initial pass.
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resPathList);
                NpcUIHelper.CollectProfessionTypeIconResPath(resPathList);
            }
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.UpdateFleetSetInternalPositionsPanel))
            {
                // These officer and self fields come from UpdateDataCache. An avatar id of zero or
                // less adds no path, so that row gets no icon loaded.
                if (m_commanderMemberInfo != null && m_commanderMemberInfo.RuntimeInfo.m_avatarId > 0)
                {
                    resPathList.Add(CharacterUIHelper.GetCircularIconFromAvatarId(m_commanderMemberInfo.RuntimeInfo.m_avatarId));
                }
                if (m_navigatorMemberInfo != null && m_navigatorMemberInfo.RuntimeInfo.m_avatarId > 0)
                {
                    resPathList.Add(CharacterUIHelper.GetCircularIconFromAvatarId(m_navigatorMemberInfo.RuntimeInfo.m_avatarId));
                }
                if (m_fireControllerMemberInfo != null && m_fireControllerMemberInfo.RuntimeInfo.m_avatarId > 0)
                {
                    resPathList.Add(CharacterUIHelper.GetCircularIconFromAvatarId(m_fireControllerMemberInfo.RuntimeInfo.m_avatarId));
                }
                if (m_selfDetailInfo != null && m_selfDetailInfo.RuntimeInfo.m_avatarId > 0)
                {
                    resPathList.Add(CharacterUIHelper.GetCircularIconFromAvatarId(m_selfDetailInfo.RuntimeInfo.m_avatarId));
                }
            }
            return resPathList;
        }

        protected override void InitAllUIControllers()
        {
            // Wires events after the base creates the controllers. AutomationInitUIControllers
            // must run before the lines below, because they dereference the controller fields it
            // sets.
            base.InitAllUIControllers();
            AutomationInitUIControllers();
            m_guildFleetDetailsUIController.EventOnMemberItemClick += OnMemberItemClick;
            m_guildFleetDetailsUIController.EventOnMemberItemFilled += OnMemberItemFilled;
            m_guildFleetDetailsUIController.EventOnSortTypeChanged += OnSortTypeChangeClick;
            m_guildFleetDetailsUIController.SetToggleValueChangedListener(
                "AllowToJoinFleetManualToggle", OnAllowToJoinFleetManualValueChange);
            m_guildFleetDetailsUIController.FormationGroupDropdown.onValueChanged.AddListener(OnFleetFormationValueChange);
            m_guildFleetDetailsUIController.SetButtonClickListener("RejectJumpButton", OnRejectJumpButtonClick);
            m_guildFleetDetailsUIController.SetButtonClickListener("RejectFormationButton", OnRejectFormationButtonClick);

            // The job panel's background button closes the panel through the same handler as
            // CloseSetPositionPanelButton.
            m_guildFleetSettingJobUIController.SetButtonClickListener("SetPositionPanelBackGoundButton",
                OnCloseSetPositionPanelButtonClick);
            m_guildFleetSettingJobUIController.EventOnSetInternalJob += OnSetToPosition;

            // The operation panel's pass-through background reports clicks outside the panel,
            // which close it.
            m_guildFleetMemberOperationUIController.OperationPanelBGButtonPassAllEventUIController.EventOnPointClick += OnOperationPanelBackGroundButtonClick;
        }

        private void AutomationInitUIControllers()
        {
            // Fields are cast from fixed indexes 0 to 3, matching the order of m_uiCtrlDescArray.
            // The as cast yields null for a wrong type, and the null guards below skip that
            // controller.
            if (m_uiCtrlArray.Length >= 4)
            {
                m_guildFleetDetailsUIController = m_uiCtrlArray[0] as GuildFleetDetailsUIController;
                m_guildFleetMemberOperationUIController = m_uiCtrlArray[1] as GuildFleetMemberOperationUIController;
                m_guildFleetSettingJobUIController = m_uiCtrlArray[2] as GuildFleetSettingJobUIController;
                m_guildFleetConfirmPanelUIController = m_uiCtrlArray[3] as GuildFleetConfirmPanelUIController;
            }
            if (m_guildFleetDetailsUIController != null)
            {
                m_guildFleetDetailsUIController.SetButtonClickListener("PromptPanelBackGroundButton", OnPromptPanelBackGroundButtonClick);
                m_guildFleetDetailsUIController.SetButtonClickListener("FormationDescButton", OnFormationDescButtonClick);
                m_guildFleetDetailsUIController.SetButtonClickListener("ReturnButton", OnReturnButtonClick);
                m_guildFleetDetailsUIController.SetButtonClickListener("CloseButton", OnCloseButtonClick);
            }
            if (m_guildFleetMemberOperationUIController != null)
            {
                m_guildFleetMemberOperationUIController.SetButtonClickListener("LeaveForButton", OnLeaveForButtonClick);
                m_guildFleetMemberOperationUIController.SetButtonClickListener("PassOnButton", OnPassOnButtonClick);
                m_guildFleetMemberOperationUIController.SetButtonClickListener("SetJobButton", OnSetJobButtonClick);
                m_guildFleetMemberOperationUIController.SetButtonClickListener("OutButton", OnLeaveButtonClick);
                m_guildFleetMemberOperationUIController.SetButtonClickListener("KickOutButton", OnKickOutButtonClick);
                m_guildFleetMemberOperationUIController.SetButtonClickListener("MailButton", OnMailButtonClick);
                m_guildFleetMemberOperationUIController.SetButtonClickListener("TeamButton", OnTeamButtonClick);
                m_guildFleetMemberOperationUIController.SetButtonClickListener("SendMsgButton", OnSendMsgButtonClick);
                m_guildFleetMemberOperationUIController.SetButtonClickListener("PlayerDetailButton", OnPlayerDetailButtonClick);
            }
            if (m_guildFleetSettingJobUIController != null)
            {
                m_guildFleetSettingJobUIController.SetButtonClickListener("ParticularButton", OnParticularButtonClick);
                m_guildFleetSettingJobUIController.SetButtonClickListener("GuildFleetPozitionDescBackGroundButton",
                    OnGuildFleetPozitionDescBackGroundButtonClick);
                m_guildFleetSettingJobUIController.SetButtonClickListener("CloseSetPositionPanelButton",
                    OnCloseSetPositionPanelButtonClick);
            }
            if (m_guildFleetConfirmPanelUIController != null)
            {
                m_guildFleetConfirmPanelUIController.SetButtonClickListener("TransferPositionCancelButton",
                    OnTransferPositionCancelButtonClick);
                m_guildFleetConfirmPanelUIController.SetButtonClickListener("TransferPositionConfirmButton",
                    OnTransferPositionConfirmButtonClick);
            }
        }

        /// <summary>
        /// Builds one parallel process from the active masks and plays it. On the first pass or a
        /// resume, the main window opens and the fleet name is set. The job panel opens or is
        /// refilled when its flags are set. UpdateAll refreshes header counts, join toggle,
        /// formation and officer state, and UpdateMemberList redraws the list and closes the job
        /// and confirm panels.
        /// </summary>
        protected override void UpdateView()
        {
            // Recomputed on every pass, so a permission change takes effect on the next refresh.
            m_isFleetManager = LbGuild.CheckGuildPermission(GuildPermission.GuildPermission_FleetSetCommander);

            var viewProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel);

            if (m_currPipeLineCtx.m_isTaskResume || m_currPipeLineCtx.m_isInitPipeLine)
            {
                viewProcess.AddChild(m_guildFleetDetailsUIController.CreateMainWindowProcess(true, false, true));
                var guildfleetInfo = LbGuild.GetGuildFleetInfo(m_fleetId);
                m_guildFleetDetailsUIController.UpdateFleetName(GuildUIHelper.GetGuildFleetName(guildfleetInfo.m_fleetCustomName, guildfleetInfo.m_fleetSeqId));
            }
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.ShowFleetSetInternalPositionsPanel))
            {
                viewProcess.AddChild(m_guildFleetSettingJobUIController.CreateFleetSettingJobUIProcess(true, false, false));
            }
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.UpdateFleetSetInternalPositionsPanel))
            {
                // m_dynamicResCacheDict holds the avatar icons collected in
                // CollectAllDynamicResForLoad for this same mask.
                m_guildFleetSettingJobUIController.UpdateSettingJobInfo(
                    m_commanderMemberInfo, m_navigatorMemberInfo, m_fireControllerMemberInfo,
                    m_isFleetManager, m_selfDetailInfo, m_currSelectMemberInfo, m_dynamicResCacheDict);
            }
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.UpdateAll))
            {
                m_guildFleetDetailsUIController.UpdateFleetBasic(
                    m_fleetMemberDetailInfoList.Count, m_onLineMemberCount, m_nearByMemberCount,
                    LbGuild.IsGuildFleetAllowToJoinFleetManual(m_fleetId), LbGuild.GetGuildFleetFormationType(m_fleetId));
                // The booleans say whether each officer position is filled and whether the player
                // is in the fleet. The player's personal fleet setting is passed in as well.
                m_guildFleetDetailsUIController.UpdateFleetState(
                    m_navigatorMemberInfo != null, m_commanderMemberInfo != null, m_fireControllerMemberInfo != null,
                    m_selfDetailInfo != null, LbGuild.GetGuildFleetSetting());
            }
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.SortTypeChanged))
            {
                m_guildFleetDetailsUIController.UpdateSortState(m_currSortType);
            }
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.UpdateMemberList))
            {
                // Redraws the list for the current row count starting at index 0. Closing the job
                // and confirm panels here means every list refresh also dismisses them.
                m_guildFleetDetailsUIController.UpdateFleetMemberList(m_fleetMemberDetailInfoList.Count, 0);
                viewProcess.AddChild(m_guildFleetSettingJobUIController.CreateFleetSettingJobUIProcess(false, false, false));
                viewProcess.AddChild(m_guildFleetConfirmPanelUIController.CreateConfirmPanelUIProcess(false, false, false));
            }
            
            PlayUIProcess(viewProcess, true);
        }

        /// <summary>
        /// Fires the user-guide trigger for entering this screen only on the first pass or a
        /// resume, not on partial refreshes.
        /// </summary>
        protected override void PostUpdateViewBeforeClearContext()
        {
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_EnterGuildFleetDetailUI);
            }
        }

        /// <summary>
        /// This wrapper and the next cast the enum to the int bit index that the pipeline context
        /// uses. EnablePipelineStateMask only marks work; StartUpdatePipeLine must follow to run
        /// it.
        /// </summary>
        private bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        private void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }

        /// <summary>
        /// Refetches fleet detail for a resync. A failed local check goes through
        /// CheckErrorCodeForNetTask, and a network error ends silently. A non-zero result leaves
        /// the screen via ReturnToPreTask, so onEnd runs only on a zero result.
        /// </summary>
        private void SendGuildFleetDetailInfoReq(ulong fleetId, Action onEnd)
        {
            if (!LbGuild.CheckForFleetDetailInfoReq(PlayerCtx.m_gameUserId, fleetId, out int errorCode))
            {
                CheckErrorCodeForNetTask(errorCode);
                return;
            }
            var netTask = new GuildFleetDetailInfoReqNetTask(fleetId);
            netTask.EventOnStop += task =>
            {
                GuildFleetDetailInfoReqNetTask getFleetInfoNetTask = (GuildFleetDetailInfoReqNetTask)task;
                if (getFleetInfoNetTask.IsNetworkError)
                {
                    return;
                }
                if (getFleetInfoNetTask.Result != 0)
                {
                    ReturnToPreTask();
                    return;
                }
                onEnd?.Invoke();
            };
            netTask.Start();
        }

        /// <summary>
        /// All request helpers share one pattern. A local LbGuild precheck runs first, and a
        /// failing code goes to CheckErrorCodeForNetTask, with onEnd(false) only if that check lets
        /// the caller continue. When the net task stops, a network error or a result the check
        /// stops on skips onEnd; otherwise onEnd gets whether the result is zero. This helper
        /// checks without checkToUpdate, so an out-of-sync code shows a tip but does not refetch.
        /// </summary>
        private void SendGuildFleetMemberRetireReq(ulong fleetId, string gameUserId, List<uint> fleetPosition, Action<bool> onEnd)
        {
            if (!LbGuild.CheckForGuildFleetMemberRetire(fleetId, gameUserId, fleetPosition, out int errorCode))
            {
                if (CheckErrorCodeForNetTask(errorCode))
                {
                    onEnd?.Invoke(false);
                }
                return;
            }
            var netTask = new GuildFleetMemberRetireReqNetTask(fleetId, gameUserId, fleetPosition);
            netTask.EventOnStop += task =>
            {
                var heartBeatTask = (GuildFleetMemberRetireReqNetTask)task;
                if (heartBeatTask.IsNetworkError)
                {
                    return;
                }
                if (!CheckErrorCodeForNetTask(heartBeatTask.Result))
                {
                    return;
                }
                onEnd?.Invoke(heartBeatTask.Result == 0);
            };
            netTask.Start();
        }

        private void SendGuildFleetSetCommanderReq(ulong fleetId, string gameUserId, Action<bool> onEnd)
        {
            if (!LbGuild.CheckForGuildFleetSetCommanderReq(fleetId, gameUserId, out int errorCode))
            {
                if (CheckErrorCodeForNetTask(errorCode))
                {
                    onEnd?.Invoke(false);
                }
                return;
            }
            var netTask = new GuildFleetSetCommanderReqNetTask(fleetId, gameUserId);
            netTask.EventOnStop += task =>
            {
                var setCommanderNetTasl = (GuildFleetSetCommanderReqNetTask)task;
                if (setCommanderNetTasl.IsNetworkError)
                {
                    return;
                }
                // checkToUpdate is true here and in the later helpers. A code flagged as out of
                // sync therefore refetches fleet data and redraws instead of calling onEnd.
                if (!CheckErrorCodeForNetTask(setCommanderNetTasl.Result, true))
                {
                    return;
                }
                onEnd?.Invoke(setCommanderNetTasl.Result == 0);
            };
            netTask.Start();
        }

        private void SendGuildFleetSetInternalPositionsReq(ulong fleetId, GuildFleetMemberInfo changedMember, Action<bool> onEnd)
        {
            // Skips the local precheck, because SetPosition runs
            // CheckForGuildFleetSetInternalPositions before calling this helper.
            var netTask = new GuildFleetSetInternalPositionsReqNetTask(fleetId, changedMember);
            netTask.EventOnStop += task =>
            {
                var setInternalPositionsNetTask = (GuildFleetSetInternalPositionsReqNetTask)task;
                if (setInternalPositionsNetTask.IsNetworkError)
                {
                    return;
                }
                if (!CheckErrorCodeForNetTask(setInternalPositionsNetTask.Result, true))
                {
                    return;
                }
                onEnd?.Invoke(setInternalPositionsNetTask.Result == 0);
            };
            netTask.Start();
        }

        private void SendGuildFleetTransferPositionReq(ulong fleetId, string gameUserId, FleetPosition fleetPosition, Action<bool> onEnd)
        {
            if (!LbGuild.CheckForGuildFleetTransferPosition(fleetId, gameUserId, fleetPosition, out int errorCode))
            {
                if (CheckErrorCodeForNetTask(errorCode))
                {
                    onEnd?.Invoke(false);
                }
                return;
            }
            var netTask = new GuildFleetTransferPositionReqNetTask(fleetId, gameUserId, fleetPosition);
            netTask.EventOnStop += task =>
            {
                var transferPositionNetTask = (GuildFleetTransferPositionReqNetTask)task;
                if (transferPositionNetTask.IsNetworkError)
                {
                    return;
                }
                if (!CheckErrorCodeForNetTask(transferPositionNetTask.Result, true))
                {
                    return;
                }
                onEnd?.Invoke(transferPositionNetTask.Result == 0);
            };
            netTask.Start();
        }

        private void SendGuildFleetSetFormationTypeReq(ulong fleetId, int formationType, Action<bool> onEnd)
        {
            if (!LbGuild.CheckForFleetSetFormationType(fleetId, formationType, out int errorCode))
            {
                if (CheckErrorCodeForNetTask(errorCode))
                {
                    onEnd?.Invoke(false);
                }
                return;
            }
            // Input is locked for the round trip. The stop handler unlocks it before any early
            // return, so the network-error and error-code paths also unlock it.
            EnableUIInput(false);
            var netTask = new GuildFleetSetFormationTypeReqNetTask(fleetId, formationType, false);
            netTask.EventOnStop += task =>
            {
                EnableUIInput(true);
                var setFormationTypeNetTask = (GuildFleetSetFormationTypeReqNetTask)task;
                if (setFormationTypeNetTask.IsNetworkError)
                {
                    return;
                }
                if (!CheckErrorCodeForNetTask(setFormationTypeNetTask.Result, true))
                {
                    return;
                }
                onEnd?.Invoke(setFormationTypeNetTask.Result == 0);
            };
            netTask.Start();
        }

        private void SendGuildFleetMemberLeaveReq(ulong fleetId, Action<bool> onEnd)
        {
            if (!LbGuild.CheckForFleetMemberLeave(fleetId, out int errorCode))
            {
                if (CheckErrorCodeForNetTask(errorCode))
                {
                    onEnd?.Invoke(false);
                }
                return;
            }
            var netTask = new GuildFleetMemberLeaveReqNetTask(fleetId);
            netTask.EventOnStop += task =>
            {
                var gFMemberLeaveNetTask = (GuildFleetMemberLeaveReqNetTask)task;
                if (gFMemberLeaveNetTask.IsNetworkError)
                {
                    return;
                }
                if (!CheckErrorCodeForNetTask(gFMemberLeaveNetTask.Result, true))
                {
                    return;
                }
                onEnd?.Invoke(gFMemberLeaveNetTask.Result == 0);
            };
            netTask.Start();
        }

        private void SendGuildFleetKickOuteReq(ulong fleetId, string gameUserId, Action<bool> onEnd)
        {
            if (!LbGuild.CheckForFleetKickOut(fleetId, gameUserId, out int errorCode))
            {
                if (CheckErrorCodeForNetTask(errorCode))
                {
                    onEnd?.Invoke(false);
                }
                return;
            }
            var netTask = new GuildFleetKickOutReqNetTask(fleetId, gameUserId);
            netTask.EventOnStop += task =>
            {
                var kickOutNetTask = (GuildFleetKickOutReqNetTask)task;
                if (kickOutNetTask.IsNetworkError)
                {
                    return;
                }
                if (!CheckErrorCodeForNetTask(kickOutNetTask.Result, true))
                {
                    return;
                }
                onEnd?.Invoke(kickOutNetTask.Result == 0);
            };
            netTask.Start();
        }

        private void SendGuildFleetSetAllowToJoinFleetManualReq(ulong fleetId, bool allowToJoinFleetManual, Action<bool> onEnd)
        {
            if (!LbGuild.CheckForFleetSetAllowToJoinFleetManual(fleetId, allowToJoinFleetManual, out int errorCode))
            {
                if (CheckErrorCodeForNetTask(errorCode))
                {
                    onEnd?.Invoke(false);
                }
                return;
            }
            // Same input lock as the formation request. Here the lock is taken after the net task
            // is created but still before Start.
            var netTask = new GuildFleetSetAllowToJoinFleetManualReqNetTask(fleetId, allowToJoinFleetManual, false);
            EnableUIInput(false);
            netTask.EventOnStop += task =>
             {
                 EnableUIInput(true);
                 var setAllowToJoinFleetManualReqNetTask = (GuildFleetSetAllowToJoinFleetManualReqNetTask)task;
                 if (setAllowToJoinFleetManualReqNetTask.IsNetworkError)
                 {
                     return;
                 }
                 if (!CheckErrorCodeForNetTask(setAllowToJoinFleetManualReqNetTask.Result, true))
                 {
                     return;
                 }
                 onEnd?.Invoke(setAllowToJoinFleetManualReqNetTask.Result == 0);
             };
            netTask.Start();
        }

        /// <summary>
        /// Has no precheck and no error routing. A non-zero result just reports false, with no tip
        /// and no resync.
        /// </summary>
        private void SendPlayerGuildFleetSettingUpdateReq(GuildFleetPersonalSetting setting, Action<bool> onEnd)
        {
            var netTask = new PlayerGuildFleetSettingUpdateReqNetTask(setting);
            netTask.EventOnStop += task =>
            {
                var settingNetTask = (PlayerGuildFleetSettingUpdateReqNetTask)task;
                if (settingNetTask.IsNetworkError)
                {
                    return;
                }
                onEnd?.Invoke(settingNetTask.Result == 0);
            };
            netTask.Start();
        }

        /// <summary>
        /// Linear search by game user id. A null list or a missing entry yields a new default
        /// instance, so callers never receive null.
        /// </summary>
        private GuildFleetMemberDynamicInfo GetGuildFleetMemberDynamicInfo(string gameUserId, List<GuildFleetMemberDynamicInfo> infoList)
        {
            GuildFleetMemberDynamicInfo memberInfo = null;
            if (infoList != null)
            {
                foreach (var item in infoList)
                {
                    if (item.m_gameUserId == gameUserId)
                    {
                        memberInfo = item;
                        break;
                    }
                }
            }
            if (memberInfo == null)
            {
                memberInfo = new GuildFleetMemberDynamicInfo();
            }
            return memberInfo;
        }

        /// <summary>
        /// Comparison used by List.Sort. The player's own row comes first and the commander second,
        /// whatever the sort type. The remaining rows follow m_currSortType, where each Down case
        /// swaps the arguments of its Up case, so a pair that puts A first under Up puts B first
        /// under Down.
        /// </summary>
        private int GuildFleetMemberComparer(GuildFleetMemberDetailInfo memberA, GuildFleetMemberDetailInfo memberB)
        {
            // Equal ids compare as 0 before the pinned checks run, so a row compared with itself
            // is never ranked before itself.
            if (memberA.m_gameUserId == memberB.m_gameUserId)
            {
                return 0;
            }
            // 玩家自己永远放在最前方
            if (memberA.m_gameUserId == PlayerCtx.m_gameUserId)
            {
                return -1;
            }
            if (memberB.m_gameUserId == PlayerCtx.m_gameUserId)
            {
                return 1;
            }
            // 指挥官永远放在第二
            if (memberA.BasicInfo.CheckFleetPosition(FleetPosition.FleetPosition_Commander))
            {
                return -1;
            }
            if (memberB.BasicInfo.CheckFleetPosition(FleetPosition.FleetPosition_Commander))
            {
                return 1;
            }
            // Only reached when neither row is the player's own row or the commander's row.
            switch (m_currSortType)
            {
                case GuildFleetDetailsUIController.GuildFleetDetailSortType.NameUp:
                    return GuildFleetMemberComparerName(memberA.RuntimeInfo.m_name, memberB.RuntimeInfo.m_name);
                case GuildFleetDetailsUIController.GuildFleetDetailSortType.NameDown:
                    return GuildFleetMemberComparerName(memberB.RuntimeInfo.m_name, memberA.RuntimeInfo.m_name);
                case GuildFleetDetailsUIController.GuildFleetDetailSortType.ShipNameUp:
                    return GuildFleetMemberComparerShipName(memberA.DynamicInfo.m_currShipConfigId, memberA.DynamicInfo.m_isInSpace, memberB.DynamicInfo.m_currShipConfigId, memberB.DynamicInfo.m_isInSpace);
                case GuildFleetDetailsUIController.GuildFleetDetailSortType.ShipNameDown:
                    return GuildFleetMemberComparerShipName(memberB.DynamicInfo.m_currShipConfigId, memberB.DynamicInfo.m_isInSpace, memberA.DynamicInfo.m_currShipConfigId, memberA.DynamicInfo.m_isInSpace);
                case GuildFleetDetailsUIController.GuildFleetDetailSortType.LocationUp:
                    return GuildFleetMemberComparerLocation(memberA.DynamicInfo.m_currShipLocation, memberA.m_isInView, memberB.DynamicInfo.m_currShipLocation, memberB.m_isInView);
                case GuildFleetDetailsUIController.GuildFleetDetailSortType.LocationDown:
                    return GuildFleetMemberComparerLocation(memberB.DynamicInfo.m_currShipLocation, memberB.m_isInView, memberA.DynamicInfo.m_currShipLocation, memberA.m_isInView);
                case GuildFleetDetailsUIController.GuildFleetDetailSortType.FleetPositionUp:
                    return GuildFleetMemberComparerPosition(memberA.BasicInfo, memberB.BasicInfo);
                case GuildFleetDetailsUIController.GuildFleetDetailSortType.FleetPositionDown:
                    return GuildFleetMemberComparerPosition(memberB.BasicInfo, memberA.BasicInfo);
                default:
                    break;
            }
            // Sort types not listed give 0, which leaves the order of those pairs to List.Sort;
            // that sort is not stable.
            return 0;
        }

        private int GuildFleetMemberComparerName(string nameA, string nameB)
        {
            return CommonUIUtil.CompareForString(nameA, nameB);
        }

        /// <summary>
        /// A row whose ship id has no config data goes after, then a row not in space goes after,
        /// and otherwise the localized ship names are compared. Example: both ships known, A in
        /// space and B docked, so B's not-in-space check returns -1 and A comes first.
        /// </summary>
        private int GuildFleetMemberComparerShipName(int shipA, bool aInSpace, int shipB, bool bInSpace)
        {
            var configShipA = ConfigDataLoader.GetConfigDataSpaceShipInfo(shipA);
            if (configShipA == null)
            {
                return 1;
            }
            var configShipB = ConfigDataLoader.GetConfigDataSpaceShipInfo(shipB);
            if (configShipB == null)
            {
                return -1;
            }
            if (!aInSpace)
            {
                return 1;
            }
            if (!bInSpace)
            {
                return -1;
            }
            return GuildFleetMemberComparerName(
                StringTableProvider.GetStringInDefaultStringTable(configShipA.NameStrKey),
                StringTableProvider.GetStringInDefaultStringTable(configShipB.NameStrKey));
        }

        /// <summary>
        /// Orders rows nearest first. Negative (unknown) locations go last and location 0 goes
        /// after known systems. Then come members in the player's system who are in view, then
        /// others in that system, then the rest by jump distance from the player's system, with
        /// negative distances last. Example: A is 3 jumps away and B is 5, so 3 - 5 = -2 puts A
        /// first.
        /// </summary>
        private int GuildFleetMemberComparerLocation(int locationA, bool isANearby, int locationB, bool isBNearby)
        {
            if (locationA < 0)
            {
                return 1;
            }
            if (locationB < 0)
            {
                return -1;
            }
            if (locationA == 0)
            {
                return 1;
            }
            if (locationB == 0)
            {
                return -1;
            }
            if (locationA == PlayerCtx.CurrSolarSystemId && isANearby)
            {
                return -1;
            }
            if (locationB == PlayerCtx.CurrSolarSystemId && isBNearby)
            {
                return 1;
            }
            if (locationA == PlayerCtx.CurrSolarSystemId)
            {
                return -1;
            }
            if (locationB == PlayerCtx.CurrSolarSystemId)
            {
                return 1;
            }
            // 如果玩家自己在囚牛里，双方我都未知
            if (PlayerCtx.CurrSolarSystemInfo.SolarsystemType == 2)
            {
                // When the player's system has type 2, no jump distance is computed and every pair
                // that reaches this point returns -1.
                return -1;
            }
            // Both distances are measured to the player's current system.
            int jumpCountA = PlayerCtx.GDBHelper.CalcSolarSystemJumpDistance(locationA, PlayerCtx.CurrSolarSystemId);
            int jumpCountB = PlayerCtx.GDBHelper.CalcSolarSystemJumpDistance(locationB, PlayerCtx.CurrSolarSystemId);
            if (jumpCountA < 0)
            {
                return 1;
            }
            if (jumpCountB < 0)
            {
                return -1;
            }
            return jumpCountA - jumpCountB;
        }

        /// <summary>
        /// Navigator first, fire controller next. After that, if either row has a navigator
        /// substitute sequence of 0 or more, the larger sequence sorts first; otherwise the larger
        /// fire controller substitute sequence does. Example: A seq 2 and B seq 0 gives 0 - 2 = -2,
        /// so A comes first. A seq -1 and B seq 1 gives 2, so B comes first.
        /// </summary>
        private int GuildFleetMemberComparerPosition(GuildFleetMemberInfo memberA, GuildFleetMemberInfo memberB)
        {
            if (memberA.CheckFleetPosition(FleetPosition.FleetPosition_Navigator))
            {
                return -1;
            }
            if (memberB.CheckFleetPosition(FleetPosition.FleetPosition_Navigator))
            {
                return 1;
            }
            if (memberA.CheckFleetPosition(FleetPosition.FleetPosition_FireController))
            {
                return -1;
            }
            if (memberB.CheckFleetPosition(FleetPosition.FleetPosition_FireController))
            {
                return 1;
            }
            if (memberA.m_navigatorSubstituteSeq >= 0 || memberB.m_navigatorSubstituteSeq >= 0)
            {
                return memberB.m_navigatorSubstituteSeq - memberA.m_navigatorSubstituteSeq;
            }
            return memberB.m_fireControllerSubstituteSeq - memberA.m_fireControllerSubstituteSeq;
        }

        /// <summary>
        /// Closes the operation panel and then the main window, in series, then pauses this task.
        /// It calls onEnd before clearing the selection, so onEnd can still read
        /// m_currSelectMemberInfo to start the next task.
        /// </summary>
        private void EnterAnotherTaskFromMemberOpreationPanel(Action<bool> onEnd)
        {
            var viewProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial);
            viewProcess.AddChild(m_guildFleetMemberOperationUIController.GetGuildFleetMemberOperationPanelUIProcess(false, true, false));
            viewProcess.AddChild(m_guildFleetDetailsUIController.CreateMainWindowProcess(false, true, false));
            PlayUIProcess(viewProcess, true, (p, r) =>
            {
                Pause();
                onEnd(r);
                m_currSelectMemberInfo = null;
            });
        }

        /// <summary>
        /// Central error routing; it returns true when the caller may go on. That covers 0, a known
        /// code whose tip was shown, and a code with no config entry, which shows nothing. Two
        /// fixed codes leave the screen through ReturnToPreTask and return false. With
        /// checkToUpdate set, a configured code flagged IsDSUnSync shows its tip, refetches fleet
        /// detail, reruns the rebuild and list pipeline, and returns false.
        /// </summary>
        private bool CheckErrorCodeForNetTask(int errorCode, bool checkToUpdate = false)
        {
            if (errorCode == 0)
            {
                return true;
            }
            if (errorCode == -2105
                || errorCode == -1800)
            {
                ReturnToPreTask();
                return false;
            }
            var configErrorCode = ConfigDataLoader.GetConfigDataErrorCodeTip(errorCode);
            if (configErrorCode != null)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);
                if (checkToUpdate && configErrorCode.IsDSUnSync)
                {
                    SendGuildFleetDetailInfoReq(m_fleetId, () =>
                    {
                        EnablePipelineStateMask(PipeLineStateMaskType.UpdateAll);
                        EnablePipelineStateMask(PipeLineStateMaskType.UpdateMemberList);
                        StartUpdatePipeLine();
                    });
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true when the player's own row holds position, which defaults to commander. A
        /// null self row counts as not holding it. When showNoTip is true, a failing check also
        /// shows a tip naming the required position.
        /// </summary>
        private bool CheckFleetPosition(FleetPosition position = FleetPosition.FleetPosition_Commander, bool showNoTip = true)
        {
            if (m_selfDetailInfo != null && m_selfDetailInfo.BasicInfo.CheckFleetPosition(position))
            {
                return true;
            }
            if (showNoTip)
            {
                if (string.IsNullOrEmpty(m_noNeedPositionStr))
                {
                    m_noNeedPositionStr = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildFleet_NoNeededPosition);
                }
                TipWindowUITask.ShowTipWindow(string.Format(m_noNeedPositionStr, GuildUIHelper.GetGuildFleetPositionName(position)));
            }

            return false;
        }

        /// <summary>
        /// Called from OnStop. It clears button and toggle listeners by name with null and removes
        /// the delegates added in InitAllUIControllers. The null checks cover a stop that happens
        /// before the controllers are resolved.
        /// </summary>
        private void UnregistEvent()
        {
            if (m_guildFleetDetailsUIController != null)
            {
                m_guildFleetDetailsUIController.SetButtonClickListener("StartUsingButton", null);
                m_guildFleetDetailsUIController.SetButtonClickListener("DissolveUsingButton", null);
                m_guildFleetDetailsUIController.SetButtonClickListener("ReturnButton", null);
                m_guildFleetDetailsUIController.SetButtonClickListener("CloseButton", null);
                m_guildFleetDetailsUIController.SetToggleValueChangedListener("AllowToJoinFleetManualToggle", null);
                m_guildFleetDetailsUIController.FormationGroupDropdown.onValueChanged.RemoveListener(OnFleetFormationValueChange);
                m_guildFleetDetailsUIController.EventOnMemberItemClick -= OnMemberItemClick;
                m_guildFleetDetailsUIController.EventOnMemberItemFilled -= OnMemberItemFilled;
                m_guildFleetDetailsUIController.EventOnSortTypeChanged -= OnSortTypeChangeClick;
            }
            if (m_guildFleetMemberOperationUIController != null)
            {
                m_guildFleetMemberOperationUIController.SetButtonClickListener("PassOnButton", null);
                m_guildFleetMemberOperationUIController.SetButtonClickListener("SetJobButton", null);
                m_guildFleetMemberOperationUIController.SetButtonClickListener("DischargeButton", null);
                m_guildFleetMemberOperationUIController.SetButtonClickListener("OutButton", null);
                m_guildFleetMemberOperationUIController.SetButtonClickListener("LeaveForButton", null);
                m_guildFleetMemberOperationUIController.SetButtonClickListener("MailButton", null);
                m_guildFleetMemberOperationUIController.SetButtonClickListener("TeamButton", null);
                m_guildFleetMemberOperationUIController.SetButtonClickListener("SendMsgButton", null);
                m_guildFleetMemberOperationUIController.SetButtonClickListener("PlayerDetailButton", null);
                m_guildFleetMemberOperationUIController.OperationPanelBGButtonPassAllEventUIController.EventOnPointClick -= OnOperationPanelBackGroundButtonClick;
            }
            if (m_guildFleetSettingJobUIController != null)
            {
                m_guildFleetSettingJobUIController.SetButtonClickListener("CloseSetPositionPanelButton", null);
                m_guildFleetSettingJobUIController.SetButtonClickListener("SetCommanderButton", null);
                m_guildFleetSettingJobUIController.EventOnSetInternalJob -= OnSetToPosition;
            }
            if (m_guildFleetConfirmPanelUIController != null)
            {
                m_guildFleetConfirmPanelUIController.SetButtonClickListener("RetirePositionCancelButton", null);
                m_guildFleetConfirmPanelUIController.SetButtonClickListener("RetirePositionConfirmButton", null);
                m_guildFleetConfirmPanelUIController.SetButtonClickListener("TransferPositionCancelButton", null);
                m_guildFleetConfirmPanelUIController.SetButtonClickListener("TransferPositionConfirmButton", null);
            }
        }

        /// <summary>
        /// Appoints the selected member to position. Commander goes through the set-commander
        /// request; any other position is sent as a GuildFleetMemberInfo carrying only the member
        /// id and that one position. Each branch prechecks locally and routes a failing code
        /// through CheckErrorCodeForNetTask. On success, players who appointed themselves get a
        /// tip, and OnInternalPositionChanged refreshes; m_currSelectMemberInfo must not be null
        /// here.
        /// </summary>
        private void SetPosition(FleetPosition position)
        {
            if (position == FleetPosition.FleetPosition_Commander)
            {
                if (LbGuild.CheckForGuildFleetSetCommanderReq(m_fleetId, m_currSelectMemberInfo.m_gameUserId, out int errorCode))
                {
                    SendGuildFleetSetCommanderReq(m_fleetId, m_currSelectMemberInfo.m_gameUserId, (res) =>
                    {
                        if (res)
                        {
                            if (m_currSelectMemberInfo.m_gameUserId == PlayerCtx.m_gameUserId)
                            {
                                TipWindowUITask.ShowTipWindow(string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildFleet_BeAppointed),
                                    GuildUIHelper.GetGuildFleetPositionName(FleetPosition.FleetPosition_Commander)));
                            }
                            OnInternalPositionChanged();
                        }
                    });
                }
                else
                {
                    CheckErrorCodeForNetTask(errorCode);
                    return;
                }
            }
            else
            {
                GuildFleetMemberInfo memberInfo = new GuildFleetMemberInfo
                {
                    m_memberGameUserId = m_currSelectMemberInfo.m_gameUserId
                };
                memberInfo.SetFleetPosition(position);
                if (LbGuild.CheckForGuildFleetSetInternalPositions(m_fleetId, memberInfo, out int errorCode))
                {
                    SendGuildFleetSetInternalPositionsReq(m_fleetId, memberInfo, (res) =>
                    {
                        if (res)
                        {
                            // Positions are read back from the request object, which holds only
                            // the position set above.
                            var list = memberInfo.GetAllFleetPositions();
                            if (list.Count > 0 && memberInfo.m_memberGameUserId == PlayerCtx.m_gameUserId)
                            {
                                TipWindowUITask.ShowTipWindow(string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildFleet_BeAppointed),
                                    GuildUIHelper.GetFleetMemberPositionStr(list, " ")));
                            }
                            OnInternalPositionChanged();
                        }
                    });
                }
                else
                {
                    CheckErrorCodeForNetTask(errorCode);
                    return;
                }
            }
        }

        /// <summary>
        /// Rebuilds the cache and refills the job panel. The refill flag also reloads the officer
        /// avatars.
        /// </summary>
        private void OnInternalPositionChanged()
        {
            EnablePipelineStateMask(PipeLineStateMaskType.UpdateAll);
            EnablePipelineStateMask(PipeLineStateMaskType.UpdateFleetSetInternalPositionsPanel);
            StartUpdatePipeLine();
        }

        /// <summary>
        /// Takes the holder of position from the cached officer fields, so the matching field must
        /// not be null. Positions other than the three listed leave the id empty. The retire
        /// request carries just that position, and on success players get a tip if the position was
        /// their own.
        /// </summary>
        private void RetirePositon(FleetPosition position)
        {
            List<uint> positions = new List<uint>() { (uint)position };
            string gameUserId = string.Empty;
            switch (position)
            {
                case FleetPosition.FleetPosition_Commander:
                    gameUserId = m_commanderMemberInfo.m_gameUserId;
                    break;
                case FleetPosition.FleetPosition_Navigator:
                    gameUserId = m_navigatorMemberInfo.m_gameUserId;
                    break;
                case FleetPosition.FleetPosition_FireController:
                    gameUserId = m_fireControllerMemberInfo.m_gameUserId;
                    break;
            }
            SendGuildFleetMemberRetireReq(m_fleetId, gameUserId, positions, (res) =>
            {
                if (res)
                {
                    if (gameUserId == PlayerCtx.m_gameUserId)
                    {
                        TipWindowUITask.ShowTipWindow(string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildFleet_BeRetired),
                            GuildUIHelper.GetFleetMemberPositionStr(positions, " ")));

                    }
                    OnInternalPositionChanged();
                }
            });
        }

        /// <summary>
        /// Toggles flags in the personal fleet setting. If any of changeSetting's bits are set, all
        /// of them are cleared; otherwise all are set. Example: with RefuseJumping set and
        /// RefuseUseStargate clear, the jump button clears both, and pressing it again sets both.
        /// </summary>
        private void OnGuildFleetPersonalSettingChanged(GuildFleetPersonalSetting changeSetting)
        {
            GuildFleetPersonalSetting currSetting = LbGuild.GetGuildFleetSetting();
            if ((currSetting & changeSetting) > 0)
            {
                currSetting = currSetting & ~changeSetting;
            }
            else
            {
                currSetting |= changeSetting;
            }
            SendPlayerGuildFleetSettingUpdateReq(currSetting, (res) =>
            {
                if (res)
                {
                    // On success the controller is refreshed from LbGuild, not from the locally
                    // computed value.
                    m_guildFleetDetailsUIController.SetGuildFleetPersonalSetting(true, LbGuild.GetGuildFleetSetting());
                }
            });
        }

        /// <summary>
        /// Opens the transfer confirm panel while hiding the operation panel. It then fills the
        /// panel from the player's own membership, whether the target's location is negative, and
        /// the target's name. Both m_selfDetailInfo and m_currSelectMemberInfo must be set.
        /// </summary>
        private void OnPassOnButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            var viewPorcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel);

            viewPorcess.AddChild(m_guildFleetConfirmPanelUIController.CreateConfirmPanelUIProcess(true, false, false));
            viewPorcess.AddChild(m_guildFleetMemberOperationUIController.GetGuildFleetMemberOperationPanelUIProcess(false, true, false));

            PlayUIProcess(viewPorcess, true);
            m_guildFleetConfirmPanelUIController.UpdateTransferPositionPanel(m_selfDetailInfo.BasicInfo, m_currSelectMemberInfo.DynamicInfo.m_currShipLocation < 0, m_currSelectMemberInfo.RuntimeInfo.m_name);
        }

        private void OnSetJobButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            // Keeps the selection, because the job panel refill passes m_currSelectMemberInfo. The
            // job panel is opened through pipeline flags once the operation panel has hidden.
            PlayUIProcess(m_guildFleetMemberOperationUIController.GetGuildFleetMemberOperationPanelUIProcess(false, true, false), true, (p, r) =>
            {
                EnablePipelineStateMask(PipeLineStateMaskType.ShowFleetSetInternalPositionsPanel);
                EnablePipelineStateMask(PipeLineStateMaskType.UpdateFleetSetInternalPositionsPanel);
                StartUpdatePipeLine();
            });
        }

        /// <summary>
        /// The confirmation text names the selected member and, when that member holds positions,
        /// lists them first. After confirming, the operation panel hides and the leave request is
        /// sent for the player; on success a tip is shown and the cache and list are rebuilt.
        /// </summary>
        private void OnLeaveButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            var title = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_LeaveFromGuildFleetTitle);
            var name = m_currSelectMemberInfo.RuntimeInfo.m_name;
            var content = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_LeaveFromGuildFleetDesc), name);
            if (m_currSelectMemberInfo.BasicInfo.GetAllFleetPositions().Count > 0)
            {
                var position = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildFleetMemberPositionDescOnlyForSelf),
                    GuildUIHelper.GetFleetMemberPositionStr(m_currSelectMemberInfo.BasicInfo, " ", false));
                content = $"{position}\n{content}";
            }

            MsgBoxUITask.ShowMsgBox(content, null, title, () =>
            {
                PlayUIProcess(m_guildFleetMemberOperationUIController.GetGuildFleetMemberOperationPanelUIProcess(false, true, false), true, (p, r) =>
                {
                    SendGuildFleetMemberLeaveReq(m_fleetId, (res) =>
                    {
                        if (res)
                        {
                            TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_GuildFleet_Leave);
                            EnablePipelineStateMask(PipeLineStateMaskType.UpdateAll);
                            EnablePipelineStateMask(PipeLineStateMaskType.UpdateMemberList);
                            StartUpdatePipeLine();
                        }
                    });
                    // Cleared right after the request is sent, without waiting for its answer.
                    m_currSelectMemberInfo = null;
                });
            });
        }

        private void OnKickOutButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            var title = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_RemoveMemberFromGuildFleetTitle);
            var name = m_currSelectMemberInfo.RuntimeInfo.m_name;
            var content = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_RemoveMemberFromGuildFleetDesc), name);
            if (m_currSelectMemberInfo.BasicInfo.GetAllFleetPositions().Count > 0)
            {
                var position = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildFleetMemberPositionDesc),
                    name, GuildUIHelper.GetFleetMemberPositionStr(m_currSelectMemberInfo.BasicInfo, " ", false));
                content = $"{position}\n{content}";
            }

            MsgBoxUITask.ShowMsgBox(content, null, title, () =>
            {
                PlayUIProcess(m_guildFleetMemberOperationUIController.GetGuildFleetMemberOperationPanelUIProcess(false, true, false), true, (p, r) =>
                {
                    // The target id is read when the request is built, before the selection is
                    // cleared below.
                    SendGuildFleetKickOuteReq(m_fleetId, m_currSelectMemberInfo.m_gameUserId, (res) =>
                    {
                        if (res)
                        {
                            EnablePipelineStateMask(PipeLineStateMaskType.UpdateAll);
                            EnablePipelineStateMask(PipeLineStateMaskType.UpdateMemberList);
                            StartUpdatePipeLine();
                        }
                    });
                    m_currSelectMemberInfo = null;
                });
            });
        }

        /// <summary>
        /// Once the operation panel has hidden, starts the strike flow toward the selected member.
        /// The flow reports back through the IStrikeSrcUITask methods at the end of this class.
        /// </summary>
        private void OnLeaveForButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            PlayUIProcess(m_guildFleetMemberOperationUIController.GetGuildFleetMemberOperationPanelUIProcess(false, true, false), true, (r, s) =>
            {
                CommonStrikeUtil.StrikeForGuildMember(this, m_currSelectMemberInfo.m_gameUserId);
                m_currSelectMemberInfo = null;
            });
        }

        private void OnMailButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            // The mail recipient is built from the selection inside onEnd, where
            // EnterAnotherTaskFromMemberOpreationPanel has not yet cleared it.
            EnterAnotherTaskFromMemberOpreationPanel((result) =>
            {
                ProPlayerSimplestInfo playerSimpleInfo = new ProPlayerSimplestInfo
                {
                    AvatarId = m_currSelectMemberInfo.RuntimeInfo.m_avatarId,
                    PlayerGameUserId = m_currSelectMemberInfo.m_gameUserId,
                    Profession = (int)m_currSelectMemberInfo.RuntimeInfo.m_profession,
                    Name = m_currSelectMemberInfo.RuntimeInfo.m_name,
                };
                MailUITask.StartTask(m_currIntent, MailUITask.Mode.SendPrivate, playerSimpleInfo);
            });
        }

        private void OnTeamButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            // Uses its own panel-hide arguments and does not pause this task. The team invite
            // window starts with CurrentIntent as its return intent, and the selection is cleared
            // afterwards.
            PlayUIProcess(m_guildFleetMemberOperationUIController.GetGuildFleetMemberOperationPanelUIProcess(false, false, false), true, (p, r) =>
            {
                UIIntentReturnable newIntent = new UIIntentReturnable(CurrentIntent, "TeamInviteWindowUITask", "TeamInviteWindowUITaskMode_Normal");
                newIntent.SetParam("PlayerName", m_currSelectMemberInfo.RuntimeInfo.m_name);
                newIntent.SetParam("PlayerGameUserId", m_currSelectMemberInfo.m_gameUserId);
                UIManager.Instance.StartUITask(newIntent, false);
                m_currSelectMemberInfo = null;
            });
        }

        private void OnSendMsgButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            // Opens a whisper chat to the selected member, reading its id and name inside onEnd
            // for the same reason as the mail button.
            EnterAnotherTaskFromMemberOpreationPanel((result) =>
            {
                CharactorObserverAck observer = new CharactorObserverAck
                {
                    DestGameUserId = m_currSelectMemberInfo.m_gameUserId,
                    CharacterName = m_currSelectMemberInfo.RuntimeInfo.m_name,
                };
                ChatUITask.StartChatUITaskAndResetToNormalState(ProjectX.Common.ChatChannel.Wisper, observer);
            });
        }

        /// <summary>
        /// The player's own row opens the self character view directly. Any other member first
        /// needs a character observe request. Only a zero result moves on, passing the ack data to
        /// the character view; a non-zero result shows a tip and logs an error.
        /// </summary>
        private void OnPlayerDetailButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            // 点击自己
            if (m_currSelectMemberInfo.m_gameUserId == PlayerCtx.m_gameUserId)
            {
                EnterAnotherTaskFromMemberOpreationPanel((result) =>
                {
                    UIIntentReturnable newIntent = new UIIntentReturnable(CurrentIntent, "CharacterInfoUITask", "CharacterUITaskMode_Self");
                    UIManager.Instance.StartUITask(newIntent, true);
                });
            }
            else
            {
                var task = new CharactorObserveReqNetTas(m_currSelectMemberInfo.m_gameUserId);
                task.EventOnStop += (Task returnTask) =>
                {
                    var currentTask = returnTask as CharactorObserveReqNetTas;
                    if (currentTask == null)
                    {
                        return;
                    }
                    if (currentTask.IsNetworkError)
                    {
                        return;
                    }
                    int result = currentTask.m_ackResult;
                    if (result == 0)
                    {
                        EnterAnotherTaskFromMemberOpreationPanel((res) =>
                        {
                            CharactorObserverAck charactorObserverAckInfo = currentTask.m_charactorObserverAckInfo;
                            UIIntentReturnable newIntent = new UIIntentReturnable(CurrentIntent, "CharacterInfoUITask", "CharacterUITaskMode_AnotherPlayer");
                            newIntent.SetParam(CharacterInfoUITask.AnotherPlayerInfoParamName, charactorObserverAckInfo);
                            UIManager.Instance.StartUITask(newIntent, true);
                        });
                    }
                    else
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(result);
                        Debug.LogError("GuildFleetDetailsUITask :: CharacterDetailButtonClick CharactorObserveReqNetTas Fail: result " + result);
                    }
                };
                task.Start();
            }
        }
        private void OnReturnButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            ReturnToPreTask();
        }

        private void ReturnToPreTask()
        {
            // Only a returnable intent can go back; with any other intent nothing happens.
            UIIntentReturnable intent = m_currIntent as UIIntentReturnable;
            if (intent != null)
            {
                // Going back to the fleet management screen prepares that screen first. This
                // screen closes and pauses only if the prepare succeeds. For any other previous
                // screen, the close animation plays first and then the return.
                if (intent.PrevTaskIntent.TargetTaskName == "GuildFleetManagementUITask")
                {
                    UIManager.Instance.ReturnUITaskWithPrepare(intent.PrevTaskIntent, (res) =>
                    {
                        if (res)
                        {
                            PlayUIProcess(m_guildFleetDetailsUIController.CreateMainWindowProcess(true, true, false), true, (r, p) =>
                            {
                                Pause();
                            });
                        }
                    });
                }
                else
                {
                    PlayUIProcess(m_guildFleetDetailsUIController.CreateMainWindowProcess(false, false, true), true, (process, success) =>
                    {
                        Pause();
                        UIManager.Instance.ReturnUITask(intent.PrevTaskIntent);
                    });
                }
            }
        }

        /// <summary>
        /// Leaves for the basic UI task instead of returning to the previous task.
        /// </summary>
        private void OnCloseButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            PlayUIProcess(m_guildFleetDetailsUIController.CreateMainWindowProcess(false, false, true), true, (p, r) =>
            {
                CommonUITaskHelper.ReturnToBasicUITask();
            });
        }

        /// <summary>
        /// Clears the selection, hides the job panel and redraws the list. Through
        /// UpdateMemberList, the redraw also closes the job and confirm panels.
        /// </summary>
        private void OnCloseSetPositionPanelButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            m_currSelectMemberInfo = null;
            PlayUIProcess(m_guildFleetSettingJobUIController.CreateFleetSettingJobUIProcess(false, false, false), true, (p, r) =>
            {
                EnablePipelineStateMask(PipeLineStateMaskType.UpdateMemberList);
                StartUpdatePipeLine();
            });
        }

        /// <summary>
        /// Drops the selection and hides the confirm panel without sending anything.
        /// </summary>
        private void OnTransferPositionCancelButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            m_currSelectMemberInfo = null;
            PlayUIProcess(m_guildFleetConfirmPanelUIController.CreateConfirmPanelUIProcess(false, false, false));
        }

        /// <summary>
        /// After the confirm panel hides, sends the transfer of the position chosen in that panel
        /// to the selected member. The selection is cleared when a result arrives. On success a tip
        /// names the handed-over position, and the cache and list are rebuilt.
        /// </summary>
        private void OnTransferPositionConfirmButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            PlayUIProcess(m_guildFleetConfirmPanelUIController.CreateConfirmPanelUIProcess(false, false, false), true, (p, r) =>
            {
                var position = m_guildFleetConfirmPanelUIController.GetTransferPosition();
                SendGuildFleetTransferPositionReq(m_fleetId, m_currSelectMemberInfo.m_gameUserId, position, (res) =>
                {
                    m_currSelectMemberInfo = null;
                    if (res)
                    {
                        TipWindowUITask.ShowTipWindow(string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildFleet_BeRetired), GuildUIHelper.GetGuildFleetPositionName(position)));
                        EnablePipelineStateMask(PipeLineStateMaskType.UpdateAll);
                        EnablePipelineStateMask(PipeLineStateMaskType.UpdateMemberList);
                        StartUpdatePipeLine();
                    }
                });
            });
        }

        /// <summary>
        /// Opens the job description overlay inside the job panel; the background handler below
        /// closes it.
        /// </summary>
        private void OnParticularButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            PlayUIProcess(m_guildFleetSettingJobUIController.CreateFleetJobDescUIProcess(true, false, true));
        }

        private void OnGuildFleetPozitionDescBackGroundButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            PlayUIProcess(m_guildFleetSettingJobUIController.CreateFleetJobDescUIProcess(false, false, true));
        }

        /// <summary>
        /// Closes the main controller's prompt window; the formation description handler below
        /// opens it.
        /// </summary>
        private void OnPromptPanelBackGroundButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            PlayUIProcess(m_guildFleetDetailsUIController.CreatePromptWindowProcess(false, false, true));
        }

        private void OnFormationDescButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            PlayUIProcess(m_guildFleetDetailsUIController.CreatePromptWindowProcess(true, false, true));
        }

        /// <summary>
        /// A click on the row already selected does nothing. Otherwise the row at the item's index
        /// becomes the selection, and the operation panel opens. The panel is filled with the
        /// manager flag, the player's own membership (null when not in the fleet) and the selected
        /// membership.
        /// </summary>
        private void OnMemberItemClick(GuildFleetMemberInfoUIController ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            if (m_currSelectMemberInfo == null || m_currSelectMemberInfo.m_gameUserId != ctrl.m_playerUserId)
            {
                m_isCloseOperationPanelByBg = false;

                m_currSelectMemberInfo = m_fleetMemberDetailInfoList[ctrl.GetItemIndex()];
                PlayUIProcess(m_guildFleetMemberOperationUIController.GetGuildFleetMemberOperationPanelUIProcess(true, false, false), true, null);
                m_guildFleetMemberOperationUIController.UpdateGuildFleetMemberOperationPanel(m_isFleetManager, m_selfDetailInfo?.BasicInfo, m_currSelectMemberInfo.BasicInfo);
                // Placement waits two ticks so the row's layout has settled. Unity's
                // GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so the
                // panel receives the row's top-left and bottom-left corners.
                ExecAfterTicks(() =>
                {
                    var v = new Vector3[4];
                    ctrl.GetMemberInfoRectTansform().GetWorldCorners(v);
                    m_guildFleetMemberOperationUIController.SetPanelPos(v[1], v[0]);
                }, 2);
            }
        }

        private void OnMemberItemFilled(GuildFleetMemberInfoUIController ctrl)
        {
            // Binds a list item to the cached row at its index, so the list must already be the
            // sorted one on screen.
            ctrl.UpdateGuildFleetMemberInfo(m_fleetMemberDetailInfoList[ctrl.GetItemIndex()], PlayerCtx.m_gameUserId);
        }

        /// <summary>
        /// Only stores the new type and sets flags. The actual sort runs in UpdateDataCache on the
        /// next pipeline pass.
        /// </summary>
        private void OnSortTypeChangeClick(GuildFleetDetailsUIController.GuildFleetDetailSortType type)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            m_currSortType = type;
            EnablePipelineStateMask(PipeLineStateMaskType.SortTypeChanged);
            EnablePipelineStateMask(PipeLineStateMaskType.UpdateMemberList);
            StartUpdatePipeLine();
        }

        /// <summary>
        /// Event from the job panel. A set value of true appoints the selected member; false
        /// retires the current holder of that position.
        /// </summary>
        private void OnSetToPosition(FleetPosition position, bool set)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            if (set)
            {
                SetPosition(position);
            }
            else
            {
                RetirePositon(position);
            }
        }

        /// <summary>
        /// Ignores a change that matches the current server value, which includes the toggle being
        /// reset below. A player who is not commander gets a tip and the toggle snaps back. When a
        /// request ends with a result, the toggle is set from LbGuild whether or not the change
        /// succeeded.
        /// </summary>
        private void OnAllowToJoinFleetManualValueChange(UIControllerBase ctrl, bool isOn)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            bool oldIsOn = LbGuild.IsGuildFleetAllowToJoinFleetManual(m_fleetId);
            if (oldIsOn == isOn)
            {
                return;
            }
            if (!CheckFleetPosition())
            {
                m_guildFleetDetailsUIController.AllowToJoinFleetManualToggle.isOn = oldIsOn;
                return;
            }
            SendGuildFleetSetAllowToJoinFleetManualReq(m_fleetId, isOn, (res) =>
            {
                m_guildFleetDetailsUIController.AllowToJoinFleetManualToggle.isOn = LbGuild.IsGuildFleetAllowToJoinFleetManual(m_fleetId);
            });
        }

        /// <summary>
        /// Same pattern for the formation dropdown, but gated on the navigator position. The
        /// dropdown reverts on a failed check and is set from LbGuild after a result.
        /// </summary>
        private void OnFleetFormationValueChange(int formation)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            int oldValue = LbGuild.GetGuildFleetFormationType(m_fleetId);
            if (oldValue == formation)
            {
                return;
            }
            if (!CheckFleetPosition(FleetPosition.FleetPosition_Navigator))
            {
                m_guildFleetDetailsUIController.FormationGroupDropdown.value = oldValue;
                return;
            }
            SendGuildFleetSetFormationTypeReq(m_fleetId, formation, (res) =>
            {
                m_guildFleetDetailsUIController.FormationGroupDropdown.value = LbGuild.GetGuildFleetFormationType(m_fleetId);
            });
        }

        /// <summary>
        /// Closes the operation panel and drops the selection when the player clicks outside the
        /// panel.
        /// </summary>
        private void OnOperationPanelBackGroundButtonClick(PointerEventData pointData, Action<PointerEventData> passAction)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            m_isCloseOperationPanelByBg = true;
            if (m_isCloseOperationPanelByBg)
            {
                m_currSelectMemberInfo = null;
                PlayUIProcess(m_guildFleetMemberOperationUIController.GetGuildFleetMemberOperationPanelUIProcess(false, false, false));
            }
        }

        /// <summary>
        /// Toggles the single formation-refusal flag through OnGuildFleetPersonalSettingChanged.
        /// </summary>
        private void OnRejectFormationButtonClick(UIControllerBase ctrl)
        {
            OnGuildFleetPersonalSettingChanged(GuildFleetPersonalSetting.RefuseFormation);
        }

        /// <summary>
        /// Both flags toggle together: either one being set clears both, and neither being set sets
        /// both.
        /// </summary>
        private void OnRejectJumpButtonClick(UIControllerBase ctrl)
        {
            OnGuildFleetPersonalSettingChanged((GuildFleetPersonalSetting.RefuseJumping | GuildFleetPersonalSetting.RefuseUseStargate));
        }

        /// <summary>
        /// Resolved from the game manager on each access, so it tracks the current player context.
        /// LbGuild below is taken from it in the same way.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        private LogicBlockGuildClient LbGuild
        {
            get
            {
                return PlayerCtx.GetLBGuild();
            }
        }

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

        /// <summary>
        /// Called when the strike flow ends. On success, a paused task only returns to the solar
        /// system screen if the player is in space. An active task first closes its main window and
        /// pauses, then does the same check. A failed strike leaves the screen as it is.
        /// </summary>
        public void OnStrikeEnd(bool success)
        {
            ProjectXPlayerContext ctx = (GameManager.Instance.PlayerContext as ProjectXPlayerContext);
            if (success)
            {
                if (State == Task.TaskState.Paused)
                {
                    if (ctx.GetLBCharacter().IsInSpace())
                    {
                        CommonStrikeUtil.ReturnToSolarSystemUITask();
                    }
                }
                else
                {
                    PlayUIProcess(m_guildFleetDetailsUIController.CreateMainWindowProcess(false, false, true), true, (p, r) =>
                    {
                        Pause();
                        if (ctx.GetLBCharacter().IsInSpace())
                        {
                            CommonStrikeUtil.ReturnToSolarSystemUITask();
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Pauses this task before the space station screen is entered.
        /// </summary>
        public void BeforeEnterSpaceStationUITask(Action onEnd)
        {
            Pause();
        }

        /// <summary>
        /// Pauses and hands back this task's intent with true, so the ship choice can return here.
        /// </summary>
        public void BeforeChooseShipForStrike(Action<UIIntent, bool> onEnd)
        {
            Pause();
            onEnd?.Invoke(this.CurrentIntent, true);
        }
    }
}
