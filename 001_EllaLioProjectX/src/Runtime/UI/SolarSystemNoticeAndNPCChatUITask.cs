/*
 * Shows the in-space overlay through one controller per prefab layer: quest goals, scene text
 * notices, progress bars, ship movement state, the navigation route, announcements and NPC chat
 * lines. Chat and text-notice events go into a FIFO of handlers that run one at a time. Each
 * handler fills the pipeline context and sets a mask bit before starting a pass, UpdateView draws
 * the flagged parts, and PostUpdateView releases the next handler. Quest and guild-action
 * completion run as items on the UI manager's action queue. A single top-notice slot,
 * m_currTopNoticeType, decides which banner must hide when another appears.
 */
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.ConfigData;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.SimSolarSystemNs;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MoveCmd = EllaLio.ProjectX.SimSolarSystemNs.SimSpaceShip.MoveCmd;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SolarSystemNoticeAndNPCChatUITask : UITaskBase
    {
        #region 常量
        /// <summary>
        /// Both prefab paths feed the layer descriptors built in the constructor and the reserve
        /// list filled by CollectResPathForReserve, so editing one path changes what is loaded and
        /// what is reserved together.
        /// </summary>
        protected static string SolarSystemPlayerNoticUIPrefabAssetPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InSpace_ABS/SolarSystemPlayerNoticUIPrefab.prefab";
        protected static string NPCChatPanelUIPrefabAssetPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/Npc/NPCChatPanelUIPrefab.prefab";
        /// <summary>
        /// Same string as typeof(SolarSystemNoticeAndNPCChatUITask).Name, which the constructor
        /// passes to the base, so name lookups with TaskName match this task's registered name.
        /// </summary>
        public const string TaskName = "SolarSystemNoticeAndNPCChatUITask";
        #endregion

        /// <summary>
        /// Set true in SetAnnouncementTextInfo only when the fetched content is non-empty, and
        /// cleared when an announcement ends or is stopped. OnAnnouncementAdd fetches a new
        /// announcement only while this is false, so an incoming one does not replace the one on
        /// screen.
        /// </summary>
        private bool m_isInAnnouncement;
        /// <summary>
        /// Looked up by name in OnStart. It is used to subscribe in InitAllUIControllers, to
        /// unsubscribe in OnStop, and to fetch or clear announcement text.
        /// </summary>
        private SystemAnnouncementUITask m_announcementUITask;
        /// <summary>
        /// Both canvas groups are read from the controllers' GameObjects in InitAllUIControllers.
        /// SetVisible hides a panel by setting alpha to 0 and turning off raycast blocking, so the
        /// objects stay active while hidden.
        /// </summary>
        private CanvasGroup m_noticeCanvasGroup;
        private CanvasGroup m_npcChatCanvasGroup;
        /// <summary>
        /// Starts true. While false, the init and resume passes skip navigation and announcement
        /// setup, and SetAnnouncementTextInfo shows nothing.
        /// </summary>
        private bool m_isPanelShow = true;
        /// <summary>
        /// One slot shared by quest info, normal notices, navigation, the finish message box and
        /// the wormhole warning. CheckTopNoticeCanShow hides whatever the slot held before storing
        /// the new type. It starts as None, the enum's first member.
        /// </summary>
        private TopNoticeType m_currTopNoticeType;
        /// <summary>
        /// m_mainCtrl is element 0 and m_npcChatUICtrl is element 1 of m_uiCtrlArray, matching the
        /// order of m_uiCtrlDescArray.
        /// </summary>
        private SolarSystemNoticeUIController m_mainCtrl;
        private NPCChatUIController m_npcChatUICtrl;
        /// <summary>
        /// Last target and command shown by ShowShipMoveState4Target, also exposed through
        /// properties. A new command with the same type and the same target sets hideTween, so the
        /// state line does not replay its tween.
        /// </summary>
        private ClientSpaceObject m_currentTargetObj;
        private MoveCmd m_currentMoveCmd;
        /// <summary>
        /// Fallback durations in seconds. NPC chat uses the first when the dialog's DuringTime is
        /// not positive, and every non-clear text notice uses the second.
        /// </summary>
        private float NPCTalkerChatDurationTime;
        private float SceneNoticeDurationTime;
        /// <summary>
        /// False from the start of a quest-complete or guild-action effect until its queue item
        /// ends. While it is false, OnSceneBindQuest does not show the new quest and
        /// CheckAcceptDialogCharacterState refuses. Leaving a scene and ClearDataCache set it back
        /// to true.
        /// </summary>
        private bool m_isLastQuestCompleteAnimationFinished;
        /// <summary>
        /// Chosen when a science-explore quest's completion effect ends. OnNextButtonClick hands it
        /// to EventOnGoToNextQeustButtonClick and then clears it.
        /// </summary>
        private LBProcessingQuestBase m_nextScienceExploreQuest;
        /// <summary>
        /// While true, ShowReturnStationTipWindow returns without showing the box. ClearDataCache
        /// and ShowReturnStationTipWindowImp set it true, and a successful guild action sets it
        /// false. OnQuestCompleteWait replaces it with the quest's DisableReturnStationNotice flag
        /// only when it is currently true.
        /// </summary>
        private bool m_isDisableReturnNotice;
        /// <summary>
        /// Holds one progress-bar notice whose NPC ship the client solar system does not know yet.
        /// OnTick retries it on each running tick, and a later notice of the same kind replaces it.
        /// </summary>
        private InSpaceSceneProcessBarNtf m_cachedSceneProcessBarNtf;
        /// <summary>
        /// Dialog ids reported to the user guide and returned by the getters: the last NPC chat
        /// started and the last text notice handled.
        /// </summary>
        private int m_lastNpcChatDialogId;
        private int m_currTextNoticeDialogId;
        /// <summary>
        /// Pending NPC chat batches in arrival order, each pairing the replacement NPC with the
        /// dialog ids still to play. PlayFirstChatInCache takes ids from the front one at a time,
        /// and leaving a scene clears the whole list.
        /// </summary>
        private List<KeyValuePair<NpcDNId, List<int>>> m_cacheNPCChatInfoList = new List<KeyValuePair<NpcDNId, List<int>>>();
        /// <summary>
        /// FIFO of deferred chat and text-notice handlers. m_isWatingHandlerExecuting is set when a
        /// handler starts a pipeline pass and cleared in PostUpdateView, so at most one pass
        /// started from this queue is in flight.
        /// </summary>
        private LinkedList<Action> m_waitingHandlerQueue = new LinkedList<Action>();
        private bool m_isWatingHandlerExecuting;
        /// <summary>
        /// One deferred normal notice, run once the quest info animation stops. OnTick runs it and
        /// clears it, and a newer deferred notice overwrites an older one.
        /// </summary>
        private Action m_actionAfterQuestAnimation;
        /// <summary>
        /// Records whether the last move-state update was in fleet-formation mode, so the start and
        /// loss tips appear only when that mode changes.
        /// </summary>
        private bool m_isFollowingGuildFleetFormation;
        /// <summary>
        /// Returned by LayerDescArray and UICtrlDescArray. The code reads m_uiCtrlArray[0] and [1]
        /// as the notice and chat controllers, which matches the order of these descriptors.
        /// </summary>
        private UITaskBase.LayerDesc[] m_layerDescArray;
        private UITaskBase.UIControllerDesc[] m_uiCtrlDescArray;
        /// <summary>
        /// Set when a navigation start, stop or destination change arrives while the task is not
        /// Running. TickForNavigationEvent shows the pending tip once the task runs again.
        /// </summary>
        private bool m_isNavigationStartNoticeWaitingForDisplay;
        private bool m_isNavigationStopNoticeWaitingForDisplay;
        private bool m_isNavigationDestChangedNoticeWaitingForDisplay;
        private string UIActionNameForReturnStationTipWindowUI;
        /// <summary>
        /// Built once in the constructor and used as the m_cbOnEnd callback of the deferred
        /// return-to-station and next-quest queue items.
        /// </summary>
        private Action m_showReturnStationTipAction;
        private Action m_showGoToNextScienceExploreQuestTipAction;

        /// <summary>
        /// Registers with the class name, the same string as TaskName. Builds the descriptor arrays
        /// with the notice layer first and the NPC chat layer second, each with one controller
        /// attached at the layer's root.
        /// </summary>
        public SolarSystemNoticeAndNPCChatUITask(string name)
            : base(typeof(SolarSystemNoticeAndNPCChatUITask).Name)
        {
            this.m_layerDescArray = new UITaskBase.LayerDesc[] {
                new UITaskBase.LayerDesc { m_layerName = "SolarSystemNoticeUILayer", m_layerResPath = SolarSystemPlayerNoticUIPrefabAssetPath, m_isUILayer = true },
                new UITaskBase.LayerDesc { m_layerName = "NPCChatUILayer", m_layerResPath = NPCChatPanelUIPrefabAssetPath, m_isUILayer = true } };
            this.m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[] {
                new UITaskBase.UIControllerDesc { m_attachLayerName = "SolarSystemNoticeUILayer", m_attachPath = "./", m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SolarSystemNoticeUIController"), m_ctrlName = "SolarSystemNoticeUIController" },
                new UITaskBase.UIControllerDesc { m_attachLayerName = "NPCChatUILayer", m_attachPath = "./", m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.NPCChatUIController"), m_ctrlName = "NPCChatUIController" } };
            this.m_showReturnStationTipAction = this.ShowReturnStationTipWindowImp;
            this.m_showGoToNextScienceExploreQuestTipAction = this.ShowGoToNextScienceExploreQuestTipWindowImp;
        }

        public void EnableQuestNotice(bool isEnable)
        {
            this.m_mainCtrl.EnableNormalNoticePanel(isEnable);
        }

        public void ShowQuestNoticeUnlockEffect()
        {
            this.m_mainCtrl.ShowNormalNoticeText();
        }


        /// <summary>
        /// Shows the scene's relative quest name and its completion condition text. It stops when
        /// there is no relative quest, when the quest is flagged to hide its target, or when the
        /// top-notice slot refuses, which happens only during the wormhole warning.
        /// </summary>
        public void ShowRelativeQuestMsg()
        {
            LBProcessingQuestBase relativeQuest = this.PlayerCtx.GetLBSpaceScene().GetRelativeQuest();
            if (relativeQuest == null)
            {
                return;
            }
            if (LBProcessingQuestBase.CheckQuestFlag(relativeQuest.GetConfInfo(), QuestFlag.QuestFlag_NotShowQuestTargetOnUI))
            {
                return;
            }

            // This check has side effects: it hides the previous top notice and claims the slot
            // for QuestInfo, so it must run before the quest message is drawn.
            if (!this.CheckTopNoticeCanShow(
                        SolarSystemNoticeAndNPCChatUITask.TopNoticeType.QuestInfo))
            {
                return;
            }

            CommonUIStateEffectProcess effectProcess = this.m_mainCtrl.ShowQuestMsg(
                        ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(
                            relativeQuest.GetConfInfo().NameStrKey),
                        QuestUIHelper.GetProcessingQuestCompCondString(relativeQuest),
                        true);
            base.PlayUIProcess(effectProcess, true);
        }

        /// <summary>
        /// Does nothing unless the task is Running. immediateHide is forwarded to the controller
        /// and defaults to true.
        /// </summary>
        public void HideQuestFinishMsgBox(bool immediateHide = true)
        {
            if (State == Task.TaskState.Running)
            {
                CommonUIStateEffectProcess effectProcess = this.m_mainCtrl.HideQuestFinishMsgBox(immediateHide);
                base.PlayUIProcess(effectProcess, true);
            }
        }

        /// <summary>
        /// Static, so callers can add both layer prefabs to a reserve list before the task exists.
        /// </summary>
        public static void CollectResPathForReserve(List<string> resList)
        {
            resList.Add(SolarSystemNoticeAndNPCChatUITask.SolarSystemPlayerNoticUIPrefabAssetPath);
            resList.Add(SolarSystemNoticeAndNPCChatUITask.NPCChatPanelUIPrefabAssetPath);
        }
            
        /// <summary>
        /// After resources load, makes sure the second layer is on the scene layer stack. The
        /// InStack check keeps it from being pushed twice, and OnResume repeats the same check.
        /// </summary>
        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            base.InitLayerStateOnLoadAllResCompleted();
            //UIBackgroundLayer 替换为 NoticeAndNPCChatLayer
            if (this.m_layerArray[1].State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(this.m_layerArray[1]);
            }
        }

        /// <summary>
        /// Returns at once if the base start fails; otherwise caches the announcement task found by
        /// name.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            bool ret = base.OnStart(intent, onPipelineEnd);
            if (!ret)
            {
                Debug.LogError("SolarSystemUITask base.OnStart fail");
                return ret;
            }

            this.m_announcementUITask = UIManager.Instance.FindUITaskWithName(SystemAnnouncementUITask.TaskName, true) as SystemAnnouncementUITask;

            return ret;
        }


        /// <summary>
        /// Stops the announcement, drops every subscriber of the click events, resets cached flags
        /// and clears the chat panel. Scene, quest and navigation events stay registered until
        /// OnStop, so while paused, chat batches are cached and navigation tips are flagged for
        /// later. Click-event subscribers must add themselves again after resume.
        /// </summary>
        protected override void OnPause()
        {
            this.StopAnnouncementTextInfo();
            this.EventOnBackToSpaceStationButtonClick = null;
            this.EventOnGoToNextQeustButtonClick = null;
            this.EventOnAnnouncementButtonClick = null;
            this.EventOnClickNavigationUIStarMapButton = null;
            this.ClearDataCache();
            this.m_npcChatUICtrl.HideAndClear();
            base.OnPause();
        }

        /// <summary>
        /// Re-enables input and pushes both layers back if they left the stack. It then queues the
        /// first cached NPC chat line before calling the base resume.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            base.EnableUIInput(true);
            if (this.MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(this.MainLayer);
            }
            //UIBackgroundLayer 替换为 NoticeAndNPCChatLayer
            if (this.m_layerArray[1].State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(this.m_layerArray[1]);
            }
            PlayFirstChatInCache();
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Undoes what InitAllUIControllers registered: the announcement subscription and the
        /// notice and navigation handlers. It also clears the click events and the cached flags.
        /// </summary>
        protected override void OnStop()
        {
            this.StopAnnouncementTextInfo();
            this.m_announcementUITask.EventOnAnnouncementAdd -= this.OnAnnouncementAdd;
            this.m_npcChatUICtrl.HideAndClear();
            UnregisterNoticeEvent();
            UnRegisterNavigationEvent();
            this.EventOnBackToSpaceStationButtonClick = null;
            this.EventOnGoToNextQeustButtonClick = null;
            this.EventOnAnnouncementButtonClick = null;
            this.EventOnClickNavigationUIStarMapButton = null;
            this.ClearDataCache();
            base.OnStop();
        }

        /// <summary>
        /// When the task is not Running, only the base tick runs, so the cached progress bar, the
        /// deferred notice and the navigation tips wait until it runs again.
        /// </summary>
        protected override void OnTick()
        {
            if (this.State != Task.TaskState.Running)
            {
                base.OnTick();
                return;
            }
            //更新NPC回话框tick事件

            if (this.m_cachedSceneProcessBarNtf != null)
            {
                // Shows the cached progress bar as soon as its NPC ship appears in the client
                // solar system, then drops the cache. Until then it is retried on each tick.
                ClientNpcSpaceShip npc =
                        this.PlayerCtx.CurrClientSolarSystem.GetObjectByObjId<ClientNpcSpaceShip>(
                            this.m_cachedSceneProcessBarNtf.NpcObjId);
                if (npc != null)
                {
                    this.m_mainCtrl.ShowSceneProcess(this.m_cachedSceneProcessBarNtf);
                    this.m_cachedSceneProcessBarNtf = null;
                }
            }

            if (this.m_npcChatUICtrl != null)
            {
                this.m_npcChatUICtrl.Tick();
            }
            // Runs the deferred normal notice once the quest info animation has stopped, then
            // clears it so it runs only once.
            if (null != this.m_mainCtrl && null != this.m_mainCtrl.m_questInfoUICtrl)
            {
                if (!this.m_mainCtrl.m_questInfoUICtrl.IsAnimationPlaying() && this.m_actionAfterQuestAnimation != null)
                {
                    this.m_actionAfterQuestAnimation();
                    this.m_actionAfterQuestAnimation = null;
                }
            }
            this.TickForNavigationEvent();
            base.OnTick();
        }

        /// <summary>
        /// Supplies the derived context, so CurrentPipeLineCtx can cast m_currPipeLineCtx to
        /// SolarSystemNoticePipeLineCtx.
        /// </summary>
        protected override UITaskPipeLineCtx CreatePipeLineCtx()
        {
            return new SolarSystemNoticePipeLineCtx();
        }

        /// <summary>
        /// Binds both controllers and wires the button, announcement and chat-end callbacks. It
        /// then registers the player-context, scene, quest and navigation events that OnStop
        /// removes.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            if (this.m_uiCtrlArray.Length != 0)
            {
                this.m_mainCtrl =
                    this.m_uiCtrlArray[0] as SolarSystemNoticeUIController;
                this.m_noticeCanvasGroup = this.m_mainCtrl.transform.gameObject.GetComponent<CanvasGroup>();
            }
            // The finish-box buttons route through OnBackToSpaceStationButtonClick and
            // OnNextButtonClick, which check IsUIInputEnable before raising the public events.
            this.m_mainCtrl.m_questFinishMsgBoxUICtrl.EventOnBackToStationButtonClick += this.OnBackToSpaceStationButtonClick;
            this.m_mainCtrl.m_questFinishMsgBoxUICtrl.EventOnNextButtonClick += this.OnNextButtonClick;
            this.m_mainCtrl.EventOnAnnoucementPlayEnd += (this.OnAnnouncementEnd);
            this.m_mainCtrl.SetButtonClickListener("AnnouncementButton", this.OnAnnouncementButtonClick);
            // Dereferences the announcement task found in OnStart, so m_announcementUITask must
            // already be set when controllers are initialized.
            this.m_announcementUITask.EventOnAnnouncementAdd += this.OnAnnouncementAdd;
            this.InitNavigationUIEvent();

            this.m_npcChatUICtrl = this.m_uiCtrlArray[1] as NPCChatUIController;
            this.m_npcChatCanvasGroup = this.m_npcChatUICtrl.transform.gameObject.GetComponent<CanvasGroup>();
            // When a chat line finishes, OnNPCChatEnd plays the next cached line.
            this.m_npcChatUICtrl.EventOnNPChatEnd += this.OnNPCChatEnd;

            RegisterNoticeEvent();
            RegisterNavigationEvent();
        }

        /// <summary>
        /// This task has no data-cache update step; only dynamic resources are loaded per pass.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return false;
        }

        /// <summary>
        /// Requests a resource load only on passes that show a chat line, the quest-complete effect
        /// or new-system info, and on the init pass. Scene-notice and guild-action-effect passes
        /// request no load.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            return this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.ShowNPCChat) ||
                this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.ShowQuestCompleteEffect) ||
                this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.ShowNewArriveSolarSystemInfo)||
                this.m_currPipeLineCtx.m_isInitPipeLine;
        }

        /// <summary>
        /// On chat passes, collects the NPC head icon and, when the dialog has one, its audio clip.
        /// The occupying-faction icon paths for the current solar system are added on every load
        /// pass.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPathList = new List<string>();
            if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.ShowNPCChat))
            {
                resPathList.Add(this.CurrentPipeLineCtx.m_npcIconPath);
                if (!string.IsNullOrEmpty(this.CurrentPipeLineCtx.m_dialogAudioPath))
                {
                    resPathList.Add(this.CurrentPipeLineCtx.m_dialogAudioPath);
                }
            }

            GDBSolarSystemInfo gdbSSInfo = PlayerCtx.GetLBCharacter().GetCurrGDBSolarSystemInfo();
            GuildUIHelper.CollectSSystemOccupyFactionIconResPath(gdbSSInfo.Id, resPathList);

            return resPathList;
        }

        protected override void OnLoadDynamicResCompleted()
        {
            base.OnLoadDynamicResCompleted();
        }

        /// <summary>
        /// Several mask bits can be set before one pass, and each set bit is drawn in the order
        /// below.
        /// </summary>
        protected override void UpdateView()
        {
            // On the init pass, hides every panel and the chat, and enables the quest notice only
            // if that function is open for the character. It also offers the return-to-station box
            // if the player has just left a wormhole.
            if (this.CurrentPipeLineCtx.m_isInitPipeLine)
            {
                CommonUIStateEffectProcess noticeEffectProcess = this.m_mainCtrl.HideAll();
                this.m_mainCtrl.HideAnnouncement();
                if (noticeEffectProcess != null)
                {
                    base.PlayUIProcess(noticeEffectProcess, true);
                }
                this.m_npcChatUICtrl.HideAndClear();

                var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                LogicBlockFunctionOpenStateBase logicBlockCharFunctionOpenState = ctx.GetLBFunctionOpenState();
                bool isNoticeOpen = logicBlockCharFunctionOpenState.IsFunctionOpen(SystemFuncType.SystemFuncType_SolarSystemUIQuestNotice);
                this.EnableQuestNotice(isNoticeOpen);
                this.ShowReturnStationBoxForLeaveWornhole();
            }

            // Navigation and announcement state are rebuilt on init and on resume. Navigation
            // events that arrived while the task was not Running only flagged a tip and left the
            // navigation UI untouched.
            if (this.m_currPipeLineCtx.m_isInitPipeLine || this.m_currPipeLineCtx.m_isTaskResume)
            {
                if (this.m_isPanelShow)
                {
                    this.InitNavigationUIState();
                    this.SetAnnouncementTextInfo();
                }
            }

            if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.ShowNPCChat))
            {
                this.UpdateView_NPCChat();
            }
            if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.ShowSceneNotice))
            {
                this.UpdateView_SceneNotice();
            }
            if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.ShowQuestCompleteEffect))
            {
                this.m_mainCtrl.ShowQuestCompleteEffect(false, this.m_dynamicResCacheDict);
            }
            if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.ShowGuildActionCompleteEffect))
            {
                this.m_mainCtrl.ShowQuestCompleteEffect(true, this.m_dynamicResCacheDict);
            }

            if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.ShowNewArriveSolarSystemInfo))
            {
                this.ShowNewArriveSolarSystemInfoImpl();
            }
        }


        /// <summary>
        /// Draws a text notice from context fields filled by OnInSpaceSceneTextNoticeNtf. A clear
        /// request only hides the matching normal or urgent text.
        /// </summary>
        private void UpdateView_SceneNotice()
        {
            if (this.CurrentPipeLineCtx.m_noticeIsClear)
            {
                this.ClearNotice(this.CurrentPipeLineCtx.m_noticeType);
                return;
            }

            float textNoticeDurationTime = this.CurrentPipeLineCtx.m_textNoticeDurationTime;
            string textNoticeStr = this.CurrentPipeLineCtx.m_textNoticeStr;
            string[] dialogStrParams = this.CurrentPipeLineCtx.m_dialogStrParams;

            // Auto-out types pass the context duration, and keep-on-screen normal text gets the
            // default duration of -1. TipsWindowEx also receives the stored string parameters, and
            // other values draw nothing.
            switch (this.CurrentPipeLineCtx.m_noticeType)
            {
                case SceneTextNoticeType.AutoOut_Normal:
                    this.ShowNormalNoticeText(textNoticeStr, textNoticeDurationTime);
                    break;
                case SceneTextNoticeType.AutoOut_Urgent:
                    this.m_mainCtrl.ShowUrgentNoticeText(textNoticeStr, textNoticeDurationTime);
                    break;
                case SceneTextNoticeType.KeepOnScreen_Normal:
                    this.ShowNormalNoticeText(textNoticeStr);
                    break;
                case SceneTextNoticeType.KeepOnScreen_Urgent:
                    this.m_mainCtrl.ShowUrgentNoticeText(textNoticeStr);
                    break;
                case SceneTextNoticeType.TipsWindowEx:
                    this.m_mainCtrl.ShowTipWindowExInfo(textNoticeStr, dialogStrParams);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Claims the slot for NormalNotice first. If the quest message is still animating, the
        /// text is deferred to OnTick and the slot is checked again then, because a wormhole
        /// warning may have taken it in between.
        /// </summary>
        private void ShowNormalNoticeText(string msg, float durationTime = -1)
        {
            if (!this.CheckTopNoticeCanShow(
                        SolarSystemNoticeAndNPCChatUITask.TopNoticeType.NormalNotice))
            {
                return;
            }

            if (this.m_mainCtrl.IsQuestMsgShowing() && this.m_mainCtrl.m_questInfoUICtrl.IsAnimationPlaying())
            {
                this.m_actionAfterQuestAnimation = delegate()
                {
                    if (!this.CheckTopNoticeCanShow(
                                SolarSystemNoticeAndNPCChatUITask.TopNoticeType.NormalNotice))
                    {
                        return;
                    }
                    // 防止动画还没播的时候给传信
                    this.m_mainCtrl.ShowNormalNoticeText(msg, durationTime);
                };
            }
            else
            {
                this.m_mainCtrl.ShowNormalNoticeText(msg, durationTime);
            }
        }


        /// <summary>
        /// Every handler added here is removed in UnregisterNoticeEvent, called from OnStop. A
        /// handler added here without a matching removal there stays on the player context after
        /// the task stops.
        /// </summary>
        private void RegisterNoticeEvent()
        {
            PlayerCtx.EventOnInSpaceNpcTalkerChatNtf += OnInSpaceNpcTalkerChatNtf;
            PlayerCtx.EventOnInSpaceSceneTextNoticeNtf += this.OnInSpaceSceneTextNoticeNtf;
            PlayerCtx.EventOnInSpaceSceneProcessBarNtf += this.OnInSpaceSceneProcessBarNtf;
            PlayerCtx.EventOnInSpaceSceneProcessBarUpdateNtf += this.OnInSpaceSceneProcessBarUpdateNtf;
            PlayerCtx.EventOnQuestCompleteConfirmAck += this.OnQuestCompletConfirmAck;
            PlayerCtx.EventQuestFailNtf += this.OnQuestFailNtf;
            PlayerCtx.EventGuildActionQuestResultNtf += this.OnGuildActionCompletedOrFailedNtf;


            PlayerCtx.GetLBSpaceScene().EventOnEnterScene += this.OnEnterScene;
            PlayerCtx.GetLBSpaceScene().EventOnLeaveScene += this.OnLeaveScene;
            PlayerCtx.GetLBSpaceScene().EventOnSceneBindQuest += this.OnSceneBindQuest;

            var lbQuest = PlayerCtx.GetLBQuest();
            lbQuest.EventOnQuestCompleteCondParamUpdate += this.OnQuestCompCondParamUpdate;
            lbQuest.EventOnQuestCompleteWait += this.OnQuestCompleteWait;
        }

        /// <summary>
        /// Skips all removals when there is no player context.
        /// </summary>
        private void UnregisterNoticeEvent()
        {
            if (this.PlayerCtx != null)
            {
                PlayerCtx.EventOnInSpaceNpcTalkerChatNtf -= OnInSpaceNpcTalkerChatNtf;
                PlayerCtx.EventOnInSpaceSceneTextNoticeNtf -= this.OnInSpaceSceneTextNoticeNtf;
                PlayerCtx.EventOnInSpaceSceneProcessBarNtf -= this.OnInSpaceSceneProcessBarNtf;
                PlayerCtx.EventOnInSpaceSceneProcessBarUpdateNtf -= this.OnInSpaceSceneProcessBarUpdateNtf;
                PlayerCtx.EventOnQuestCompleteConfirmAck -= this.OnQuestCompletConfirmAck;
                PlayerCtx.EventQuestFailNtf -= this.OnQuestFailNtf;
                PlayerCtx.EventGuildActionQuestResultNtf -= this.OnGuildActionCompletedOrFailedNtf;

                PlayerCtx.GetLBSpaceScene().EventOnEnterScene -= this.OnEnterScene;
                PlayerCtx.GetLBSpaceScene().EventOnLeaveScene -= this.OnLeaveScene;
                PlayerCtx.GetLBSpaceScene().EventOnSceneBindQuest -= this.OnSceneBindQuest;
            
                var lbQuest = PlayerCtx.GetLBQuest();
                lbQuest.EventOnQuestCompleteCondParamUpdate -= this.OnQuestCompCondParamUpdate;
                lbQuest.EventOnQuestCompleteWait -= this.OnQuestCompleteWait;
            }
        }

        /// <summary>
        /// The end of a pass releases the handler queue: the flag set by the handler that started
        /// the pass is cleared, and the next queued handler runs. Example: two chat notifications
        /// arrive together; the first starts a pass at once and the second runs from here.
        /// </summary>
        protected override void PostUpdateView()
        {
            base.PostUpdateView();
            this.m_isWatingHandlerExecuting = false;
            this.TryToStartFirstWaitingHandler();
        }

        #region NPC聊天
        /// <summary>
        /// Imp::收到NPC聊天信息
        /// </summary>
        /// <param name="ntf"></param>
        private void OnInSpaceNpcTalkerChatNtf(InSpaceNpcTalkerChatNtf ntf)
        {
            // Logs the batch size and each dialog id before the work is deferred to the handler
            // queue.
            Debug.LogWarning("OnInSpaceNpcTalkerChatNtf::NPCChat Come ntf.dlgCount = " + ntf.DailogIdList.Count);
            foreach (var i in ntf.DailogIdList)
            {
                Debug.LogWarning(" OnInSpaceNpcTalkerChatNtf dlgId = " + i);
            }
            // Deferred through the queue, so it runs only after any pass started by an earlier
            // handler has finished.
            this.AddWaitingHandlerToQueue(() =>
            {
                NpcDNId replaceNpcId = CommonLogicUtil.Convert2NpcDNId(ntf.ReplaceNpc);
                // A paused task, or a busy chat panel that may not be interrupted, caches the
                // whole batch. Otherwise the first id plays now, possibly cutting off an
                // interruptible line, and the rest are cached. Example: ids [101, 102, 103] play
                // 101 and cache (npc, [102, 103]). The cached list is the notification's own list,
                // shortened in place.
                if (this.State == Task.TaskState.Paused ||
                    (this.m_npcChatUICtrl.IsBusy && !this.m_npcChatUICtrl.CanInterrupt))
                {
                    this.m_cacheNPCChatInfoList.Add(new KeyValuePair<NpcDNId, List<int>>(replaceNpcId, ntf.DailogIdList));
                }
                else
                {
                    //因为你需要在播一个NPC聊天的时候，前端收到其他聊天ntf
                    var dialogId = ntf.DailogIdList[0];
                    this.StartInSpaceNpcTalkerChat(replaceNpcId, dialogId);
                    if (ntf.DailogIdList.Count > 1)
                    {
                        ntf.DailogIdList.RemoveAt(0);
                        this.m_cacheNPCChatInfoList.Add(new KeyValuePair<NpcDNId, List<int>>(replaceNpcId, ntf.DailogIdList));
                    }
                }
            });
        }

        /// <summary>
        /// Fills the pipeline context for one dialog line and starts a ShowNPCChat pass. The talker
        /// comes from the dialog, the replacement NPC, and the completion NPC and environment of
        /// the scene's relative quest; those last two stay null and 0 when there is no relative
        /// quest.
        /// </summary>
        private void StartInSpaceNpcTalkerChat(NpcDNId replaceNpc, int dialogId)
        {
            Debug.LogWarning("StartInSpaceNpcTalkerChat::NPCChat Id-" + dialogId);
            this.m_lastNpcChatDialogId = dialogId;
            this.EnablePipelineStateMask(
                PipeLineStateMaskType.ShowNPCChat);
            ConfigDataDialogInfo dialogInfo =
                    ConfigDataHelper.ConfigDataLoader.GetConfigDataDialogInfo(dialogId);

            NpcEmotionType emotion =
                    NPCChatHelper.GetNpcEmotion4DialogId(dialogId);

            LBProcessingQuestBase curQuest = this.PlayerCtx.GetLBSpaceScene().GetRelativeQuest();
            NpcDNId questNpcDNId = null;
            int questEnvId = 0;
            if (curQuest != null)
            {
                var confQuest = curQuest.GetConfInfo();
                questNpcDNId = QuestUIHelper.GetQuestCompleteNpcDNId(confQuest);
                questEnvId = confQuest.EnvTypeId;
            }

            bool isBasic;
            ConfigDataNpcTalkerInfo talkerInfo =
                    NPCChatHelper.GetNpcTalkerInfoForDialog(dialogId, out isBasic, replaceNpc, questNpcDNId, questEnvId);
            this.CurrentPipeLineCtx.m_npcIconPath = NPCChatHelper.GetNpcHeadIconPathByTalkerInfo(talkerInfo, emotion);
            this.CurrentPipeLineCtx.m_npcName = NPCChatHelper.GetNpcNameByTalkerInfo(talkerInfo, isBasic);

            this.CurrentPipeLineCtx.m_dialogStr = NPCChatHelper.GetDialogContent(dialogId, talkerInfo, this.PlayerCtx.GetLBSpaceScene().GetRelativeQuestId());
            this.CurrentPipeLineCtx.m_dialogAudioPath = NPCChatHelper.GetDialogAudioResPathById(dialogId);
            this.CurrentPipeLineCtx.m_canInterrupt = dialogInfo.CanbeInterrupte;
            this.CurrentPipeLineCtx.m_isRemoteNpc = dialogInfo.IsRemoteNpc;
            // DuringTime is in milliseconds, so 2500 gives 2.5 seconds. Zero or a negative value
            // falls back to NPCTalkerChatDurationTime.
            if (dialogInfo.DuringTime > 0)
            {
                this.CurrentPipeLineCtx.m_npcChatDurationTime = dialogInfo.DuringTime / 1000f;
            }
            else
            {
                this.CurrentPipeLineCtx.m_npcChatDurationTime = this.NPCTalkerChatDurationTime;
            }

            // Marks the handler queue busy until PostUpdateView, and lets this pass run without
            // blocking global UI input.
            this.m_isWatingHandlerExecuting = true;
            this.m_currPipeLineCtx.m_blockGlobalUIInput = false;
            StartUpdatePipeLine(m_currIntent);

        }

        /// <summary>
        /// Queues a text notice. When the handler runs, it records the dialog id, fires the
        /// text-notice user-guide trigger on the solar-system task, and starts a ShowSceneNotice
        /// pass. A clear request only sets the clear flag and the type.
        /// </summary>
        private void OnInSpaceSceneTextNoticeNtf(bool isClear, int dialogID, int noticTypeInt, string[] paramList)
        {
            this.AddWaitingHandlerToQueue(() =>
            {
                this.m_currTextNoticeDialogId = dialogID;
                var solarTask = UIManager.Instance.FindUITaskWithName(SolarSystemUITask.TaskName, true);
                UserGuideUITask.ExecuteUserGuideTriggerPoint(solarTask, UserGuideTriggerPoint.UserGuideTriggerPoint_TextNotice, dialogID);
                this.EnablePipelineStateMask(PipeLineStateMaskType.ShowSceneNotice);
                this.CurrentPipeLineCtx.m_noticeIsClear = isClear;
                this.CurrentPipeLineCtx.m_noticeType = (SceneTextNoticeType)noticTypeInt;

                if (!isClear)
                {
                    bool isBasic;
                    ConfigDataNpcTalkerInfo talkerInfo = NPCChatHelper.GetNpcTalkerInfoForDialog(dialogID, out isBasic);
                    // TipsWindowEx text is the raw story-table string, which the controller
                    // receives along with the stored parameters. Other types go through
                    // GetDialogContent with the talker and the relative quest id.
                    if (noticTypeInt == (int)SceneTextNoticeType.TipsWindowEx)
                    {
                        ConfigDataDialogInfo dialogInfo =
                            ConfigDataHelper.ConfigDataLoader.GetConfigDataDialogInfo(dialogID);
                        string contentStr = this.PlayerCtx.GetStringInStoryStringTable(dialogInfo.ContentStrKey);
                        this.CurrentPipeLineCtx.m_textNoticeStr = contentStr;
                    }
                    else
                    {
                        this.CurrentPipeLineCtx.m_textNoticeStr = NPCChatHelper.GetDialogContent(dialogID, talkerInfo, this.PlayerCtx.GetLBSpaceScene().GetRelativeQuestId());
                    }
                    this.CurrentPipeLineCtx.m_textNoticeDurationTime = this.SceneNoticeDurationTime;
                    // 把参数列表存储下来， 防止提示过程中参数列表被释放
                    this.CurrentPipeLineCtx.m_dialogStrParams = paramList;
                }

                this.m_isWatingHandlerExecuting = true;
                this.m_currPipeLineCtx.m_blockGlobalUIInput = false;
                StartUpdatePipeLine(m_currIntent);
            });
        }


        /// <summary>
        /// Appends the handler and tries to run the queue head, which happens right away when no
        /// handler pass is in flight.
        /// </summary>
        private void AddWaitingHandlerToQueue(Action action)
        {
            this.m_waitingHandlerQueue.AddLast(action);
            this.TryToStartFirstWaitingHandler();
        }

        /// <summary>
        /// Runs at most one handler per call, taken from the front of the queue.
        /// </summary>
        private void TryToStartFirstWaitingHandler()
        {
            if (this.m_isWatingHandlerExecuting)
            {
                return;
            }
            if (this.m_waitingHandlerQueue.Count == 0)
            {
                return;
            }
            Action action = this.m_waitingHandlerQueue.First.Value;
            this.m_waitingHandlerQueue.RemoveFirst();
            action();
        }
        #endregion

        #region 场景事件

        /// <summary>
        /// When a quest binds to the scene, its goal is shown only once the previous completion
        /// animation has finished; otherwise nothing is shown here.
        /// </summary>
        private void OnSceneBindQuest()
        {
            Debug.Log("OnSceneBindQuest");
            LBProcessingQuestBase curQuest = this.PlayerCtx.GetLBSpaceScene().GetRelativeQuest();
            if (curQuest != null && this.IsReadyToShowNextQuestDialog())
            {
                this.ShowRelativeQuestMsg();
            }
        }

        /// <summary>
        /// Hides the text matching the notice's category. TipsWindowEx and unknown types are left
        /// as they are.
        /// </summary>
        private void ClearNotice(SceneTextNoticeType noticeType)
        {
            switch (noticeType)
            {

                case SceneTextNoticeType.AutoOut_Normal:
                case SceneTextNoticeType.KeepOnScreen_Normal:
                    this.m_mainCtrl.HideNoramlNoticeText(false);
                    break;
                case SceneTextNoticeType.AutoOut_Urgent:
                case SceneTextNoticeType.KeepOnScreen_Urgent:
                    this.m_mainCtrl.HideUrgetnNoticeText();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Entering a scene clears the notice texts and the quest message. It then shows the new
        /// scene's relative quest, or hides the quest message when there is none.
        /// </summary>
        private void OnEnterScene(int sceneConfId, uint sceneInstanceId, int signalId)
        {
            this.ClearUI();

            LBProcessingQuestBase curQuest = this.PlayerCtx.GetLBSpaceScene().GetRelativeQuest();
            if (curQuest != null)
            {
                this.ShowRelativeQuestMsg();
            }
            else
            {
                CommonUIStateEffectProcess effectProcess = this.m_mainCtrl.HideQuestMsg();
                if (effectProcess != null)
                {
                    base.PlayUIProcess(effectProcess, true);
                }
            }
        }

        /// <summary>
        /// Leaving a scene reopens the completion-animation gate so the next scene's quest can
        /// show, and drops every cached chat batch. It also hides all panels, the chat and the
        /// progress bar, and pauses the simple NPC dialog task if one exists.
        /// </summary>
        private void OnLeaveScene(int sceneConfId, uint sceneInstanceId)
        {
            this.m_isLastQuestCompleteAnimationFinished = true;

            this.m_cacheNPCChatInfoList.Clear();

            CommonUIStateEffectProcess noticeEffectProcess = this.m_mainCtrl.HideAll();
            if (noticeEffectProcess != null)
            {
                base.PlayUIProcess(noticeEffectProcess, true);
            }
            this.m_npcChatUICtrl.HideAndClear();

            SimpleNpcDialogUITask simpleNpcDialogUITask = UIManager.Instance.FindUITaskWithName(SimpleNpcDialogUITask.TaskName, true) as SimpleNpcDialogUITask;
            if (simpleNpcDialogUITask != null)
            {
                simpleNpcDialogUITask.PauseSimpleNpcDialogUITaskInSpace();
            }
            this.m_mainCtrl.HideSceneProcessUI(true);

            CommonUIStateEffectProcess questNoticeEffectProcess = this.m_mainCtrl.HideQuestMsg();
            if (questNoticeEffectProcess != null)
            {
                base.PlayUIProcess(questNoticeEffectProcess, true);
            }
        }

        /// <summary>
        /// Refreshes the quest message only when the updated quest is the scene's relative quest,
        /// matched by instance id, and that quest does not hide its target.
        /// </summary>
        private void OnQuestCompCondParamUpdate(LBProcessingQuestBase quest, int condIndex, int param)
        {
            LBProcessingQuestBase curRelativeQuest = this.PlayerCtx.GetLBSpaceScene().GetRelativeQuest();
            if (curRelativeQuest != null && curRelativeQuest.GetInstanceId() == quest.GetInstanceId())
            {
                var confQuest = curRelativeQuest.GetConfInfo();
                if (LBProcessingQuestBase.CheckQuestFlag(confQuest, QuestFlag.QuestFlag_NotShowQuestTargetOnUI))
                {
                    return;
                }
                this.ShowRelativeQuestMsg();
            }
        }

        /// <summary>
        /// Queues the quest-complete dialog on the UI manager. isCanStart is computed once, here:
        /// it is true only when the scene has a relative quest (instance id not 0) equal to this
        /// quest. The item's start callback returns that snapshot.
        /// </summary>
        private void OnQuestCompleteWait(LBProcessingQuestBase quest)
        {
            ConfigDataQuestInfo confQuest = quest.GetConfInfo();
            var relativeQuestInstanceId = this.PlayerCtx.GetLBSpaceScene().GetRelativeQuestInstanceId();
            bool isCanStart = (relativeQuestInstanceId != 0) && (relativeQuestInstanceId == quest.GetInstanceId());

            bool disableReturnNotice = LBProcessingQuestBase.CheckQuestFlag(confQuest, QuestFlag.QuestFlag_DisableReturnStationNotice);
            Debug.LogWarning(string.Format("[任务]-{0}: 任务等待完成状态, 是否弹出回站提示: {1}", confQuest.ID, !disableReturnNotice));
            // Only narrows the suppression. While it is true it takes the quest's flag; while it
            // is false, this event leaves it false.
            if (this.m_isDisableReturnNotice)
            {
                this.m_isDisableReturnNotice = disableReturnNotice;
            }

            UIManager.UIActionQueueItem questCompleteDialogItem = new UIManager.UIActionQueueItem();
            questCompleteDialogItem.m_priority = UIActionQueueItemPriority.QuestCompleteDialogPriority;
            // Global UI input is blocked while the item waits in the queue.
            questCompleteDialogItem.m_blockGlobalUIInputForWaiting = true;
            questCompleteDialogItem.m_ignoreBlockGlobalUIInputForWaitingInProcessing = true;
            questCompleteDialogItem.m_name = "QuestCompleteDialogAction";
            questCompleteDialogItem.m_cbCanStart = delegate()
                {
                    return isCanStart;
                };
            questCompleteDialogItem.m_cbOnEnd = delegate()
                {
                    // After the item ends, global UI input stays blocked for 10 more ticks.
                    UIManager.Instance.GlobalUIInputBlockForTicks(10);
                };
            // On start, the solar-system UI is reset first. Its callback ends this item and only
            // then queues the quest-complete effect and fires the wait-for-complete user-guide
            // trigger.
            questCompleteDialogItem.m_cbOnStart = delegate()
                {
                    SolarSystemUITask.ResetSolarSystemUITaskToNormalState((res) =>
                    {
                        questCompleteDialogItem.OnEnd();

                        this.ShowQuestCompleteEffectTipWindow(confQuest);
                        UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_QuestWaitForComplete);
                    });
                };
            UIManager.Instance.RegisterUIAction(questCompleteDialogItem);
        }

        protected void OnQuestCompletConfirmAck(
                    int result, int questConfigId,
                    List<QuestRewardInfo> rewardList,
                    bool disableReturnNotice)
        {
        }

        /// <summary>
        /// Shows the failure text in the finish box. This path does not go through
        /// CheckTopNoticeCanShow, so the top-notice slot keeps its previous value.
        /// </summary>
        protected void OnQuestFailNtf(int questConfigId)
        {
            string msg = StringFormatUtil.GetStringInStringTableWithId(
                        StringTableId.StringTableId_SolarSystem_QuestFailedNotify);
            CommonUIStateEffectProcess effectProcess =
                this.m_mainCtrl.ShowQuestFinishMsgBox(
                            true, msg, false, true);

            if (effectProcess != null)
            {
                base.PlayUIProcess(effectProcess, true);
            }
        }

        /// <summary>
        /// A failure shows a message box at once. A success clears the return-notice suppression
        /// and queues the same kind of complete-dialog item as OnQuestCompleteWait, except that it
        /// may start at any time and leads to the guild-action effect.
        /// </summary>
        protected void OnGuildActionCompletedOrFailedNtf(GuildActionCompletedOrFailedNtf ntf)
        {
            string msg = string.Empty;
            if (ntf.IsFailed)
            {
                msg = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildActionFailedTip);
                CommonUIStateEffectProcess noticeEffectProcess =
                    this.m_mainCtrl.ShowQuestFinishMsgBox(
                                true, msg, false, false);
                if (noticeEffectProcess != null)
                {
                    base.PlayUIProcess(noticeEffectProcess, true);
                }
            }
            else
            {
                if (this.m_isDisableReturnNotice)
                {
                    this.m_isDisableReturnNotice = false;
                }
                UIManager.UIActionQueueItem questCompleteDialogItem = new UIManager.UIActionQueueItem();
                questCompleteDialogItem.m_priority = UIActionQueueItemPriority.QuestCompleteDialogPriority;
                questCompleteDialogItem.m_blockGlobalUIInputForWaiting = true;
                questCompleteDialogItem.m_ignoreBlockGlobalUIInputForWaitingInProcessing = true;
                questCompleteDialogItem.m_name = "QuestCompleteDialogAction";
                questCompleteDialogItem.m_cbCanStart = delegate ()
                {
                    return true;
                };
                questCompleteDialogItem.m_cbOnEnd = delegate ()
                {
                    UIManager.Instance.GlobalUIInputBlockForTicks(10);
                };
                questCompleteDialogItem.m_cbOnStart = delegate ()
                {
                    SolarSystemUITask.ResetSolarSystemUITaskToNormalState((res) =>
                    {
                        questCompleteDialogItem.OnEnd();

                        this.ShowGuildActionCompleteEffectTipWindow();
                        UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_QuestWaitForComplete);
                    });
                };
                UIManager.Instance.RegisterUIAction(questCompleteDialogItem);
            }
        }

        /// <summary>
        /// Clear requests go straight to the controller. Bar types tied to an NPC wait in
        /// m_cachedSceneProcessBarNtf until that ship exists on the client, types not tied to an
        /// NPC show at once, and other values are ignored.
        /// </summary>
        public void OnInSpaceSceneProcessBarNtf(InSpaceSceneProcessBarNtf ntf)
        {
            if (ntf.IsClear)
            {
                this.m_mainCtrl.ShowSceneProcess(ntf);
                return;
            }
            switch ((SceneProcessBarType)(ntf.Type))
            {
                case SceneProcessBarType.DistancePlayerToNpc:
                case SceneProcessBarType.DistanceNpcToDummyLoc:
                case SceneProcessBarType.NpcHP:
                case SceneProcessBarType.NpcShield:
                case SceneProcessBarType.NpcArmor:
                    ClientNpcSpaceShip npc =
                        this.PlayerCtx.CurrClientSolarSystem.GetObjectByObjId<ClientNpcSpaceShip>(
                            ntf.NpcObjId);
                    if (npc == null)
                    {
                        this.m_cachedSceneProcessBarNtf = ntf;
                    }
                    else
                    {
                        this.m_mainCtrl.ShowSceneProcess(ntf);
                    }
                    break;

                case SceneProcessBarType.DistancePlayerToDummyLoc:
                case SceneProcessBarType.TimeOut:
                case SceneProcessBarType.TimeOutPercentage:
                case SceneProcessBarType.Custom:
                    this.m_mainCtrl.ShowSceneProcess(ntf);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only Custom bars take incremental updates; updates for other bar types are ignored.
        /// </summary>
        public void OnInSpaceSceneProcessBarUpdateNtf(
                    InSpaceSceneProcessBarUpdateNtf updateNtf)
        {
            if ((SceneProcessBarType)(updateNtf.Type) == SceneProcessBarType.Custom)
            {
                this.m_mainCtrl.UpdateSceneProcess(updateNtf);
            }
        }
        #endregion

        /// <summary>
        /// Ignored while UI input is disabled. Otherwise it plays the finish box's animated hide
        /// and raises EventOnBackToSpaceStationButtonClick.
        /// </summary>
        private void OnBackToSpaceStationButtonClick()
        {
            if (!this.IsUIInputEnable)
            {
                return;
            }

            CommonUIStateEffectProcess noticeEffectProcess =
                this.m_mainCtrl.HideQuestFinishMsgBox(false);
            base.PlayUIProcess(noticeEffectProcess, true);
            if (this.EventOnBackToSpaceStationButtonClick != null)
            {
                this.EventOnBackToSpaceStationButtonClick();
            }
        }

        /// <summary>
        /// Hides the finish box. If a next science-explore quest was chosen, it raises the event
        /// with that quest and clears it, so a second click only hides the box.
        /// </summary>
        private void OnNextButtonClick()
        {
            if (!this.IsUIInputEnable)
            {
                return;
            }

            base.PlayUIProcess(this.m_mainCtrl.HideQuestFinishMsgBox(false), true);

            if (this.m_nextScienceExploreQuest != null)
            {
                if (this.EventOnGoToNextQeustButtonClick != null)
                {
                    this.EventOnGoToNextQeustButtonClick(this.m_nextScienceExploreQuest);
                }
                this.m_nextScienceExploreQuest = null;
            }
        }

        private bool IsReadyToShowNextQuestDialog()
        {
            return this.m_isLastQuestCompleteAnimationFinished;
        }

        /// <summary>
        /// Fires the chat-end user-guide trigger with the dialog that just ended, then plays the
        /// next cached line, so cached batches advance one line per chat end.
        /// </summary>
        private void OnNPCChatEnd()
        {
            Debug.LogWarning("OnNPCChatEnd lastId = " + this.m_lastNpcChatDialogId);
            UITaskBase solarTask = UIManager.Instance.FindUITaskWithName(SolarSystemUITask.TaskName, true);
            UserGuideUITask.ExecuteUserGuideTriggerPoint(solarTask, UserGuideTriggerPoint.UserGuideTriggerPoint_NpcChatEnd, this.m_lastNpcChatDialogId);
            this.PlayFirstChatInCache();
        }

        /// <summary>
        /// Takes the first id of the first cached batch, removing the batch when that was its last
        /// id. Example: [(A, [102, 103]), (B, [201])] plays 102, then 103 while removing A's batch,
        /// then 201. The line itself starts through the handler queue.
        /// </summary>
        private void PlayFirstChatInCache()
        {
            if (this.m_cacheNPCChatInfoList.Count == 0)
            {
                return;
            }

            var cacheInfo = this.m_cacheNPCChatInfoList[0];
            NpcDNId replaceNpcId = cacheInfo.Key;
            int dlgId = cacheInfo.Value[0];
            if (cacheInfo.Value.Count == 1)
            {
                this.m_cacheNPCChatInfoList.RemoveAt(0);
            }
            else
            {
                cacheInfo.Value.RemoveAt(0);
            }
            
            //因为你需要在播一个NPC聊天的时候，前端收到其他聊天ntf
            this.AddWaitingHandlerToQueue(delegate()
                {
                    this.StartInSpaceNpcTalkerChat(replaceNpcId, dlgId);
                });
        }

        /// <summary>
        /// True only when the ship exists and its high-slot auto-run is on, it is in a guild fleet
        /// (id above 0) without RefuseFormation set, a navigator exists, and that navigator's ship
        /// is in the ship's current interest list.
        /// </summary>
        public bool IsFollowGuildFleetFormation()
        {
            if (this.PlayerCtx.SelfShip == null)
            {
                return false;
            }
            if (!this.PlayerCtx.SelfShip.GetLBFireControll().IsHighSlotAutoRun())
            {
                return false;
            }
            LogicBlockGuildClient guild = this.PlayerCtx.GetLBGuild();
            ulong fleetId = guild.GetGuildFleetId();
            if (fleetId > 0 &&
                (guild.GetGuildFleetSetting() & GuildFleetPersonalSetting.RefuseFormation) == 0)
            {
                GuildFleetMemberInfo navigator =
                            guild.GetGuildFleetMemberByPosition(FleetPosition.FleetPosition_Navigator);
                // The navigator must be another player, so a player who is the fleet navigator is
                // never reported as following.
                if (navigator != null && navigator.m_memberGameUserId != this.PlayerCtx.m_gameUserId)
                {
                    //这里不再使用视野列表直接查找，而且从INtertestList中找是因为，存在二次改变sceepos的情况， 二次改变后视野列表不实时，INtertestList实时， 
                    foreach (var lbTarget in this.PlayerCtx.SelfShip.GetLBAOI().GetCurrInterestTargetList())
                    {
                        if (lbTarget.IsPlayerShip() && ((ILBInSpacePlayerShip)lbTarget).GetLBPlayerInfo().GetPlayerGameUserId() ==
                            navigator.m_memberGameUserId)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Formation following overrides the command. The first formation update shows the start
        /// tip, and later ones pass hideTween true. Leaving formation clears the state and shows
        /// the loss tip once before the command itself is handled.
        /// </summary>
        public void ShowShipMoveState4MoveCmd(MoveCmd cmd)
        {
            if (this.IsFollowGuildFleetFormation())
            {
                this.m_mainCtrl.ShowShipMoveCmdState(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_KeepFormationWithGuildFleet),
                    string.Empty, this.m_isFollowingGuildFleetFormation);
                if (!this.m_isFollowingGuildFleetFormation)
                {
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_GuildFleet_StartFollowFormation);
                }
                this.m_isFollowingGuildFleetFormation = true;
            }
            else
            {
                if (this.m_isFollowingGuildFleetFormation)
                {
                    this.ClearShipMoveCmdState();
                    this.m_isFollowingGuildFleetFormation = false;
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_GuildFleet_LossSycnFormation);
                }
                // Target-based commands get target text, MoveToDirection hides the state without
                // changing m_currentMoveCmd, Stop shows the stopping text, and other types change
                // nothing.
                if (cmd.m_type == MoveCmd.CmdType.MoveCloseToTarget ||
                    cmd.m_type == MoveCmd.CmdType.MoveAwayFromTarget ||
                    cmd.m_type == MoveCmd.CmdType.MoveArroundTarget ||
                    cmd.m_type == MoveCmd.CmdType.HoldDistanceToTarget ||
                    cmd.m_type == MoveCmd.CmdType.HoldOffsetToTarget ||
                    cmd.m_type == MoveCmd.CmdType.MoveToEnterStation ||
                    cmd.m_type == MoveCmd.CmdType.MoveToUseStarGate)
                {
                    this.ShowShipMoveState4Target(cmd);
                }
                else if (cmd.m_type == MoveCmd.CmdType.MoveToDirection)
                {
                    //移动路径上只有轨道自转，不更新状态
                    this.m_mainCtrl.HideShipMoveCmdState();
                }
                else if (cmd.m_type == MoveCmd.CmdType.Stop)
                {
                    // A repeated Stop does not replay the tween, because hideTween is true only
                    // when the stored command is also Stop.
                    bool hideTween = false;
                    if (!this.m_currentMoveCmd.IsNoneCmdType())
                    {
                        hideTween = (this.m_currentMoveCmd.m_type == MoveCmd.CmdType.Stop);
                    }
                    this.m_currentMoveCmd = cmd;

                    string moveCmdState = string.Empty;
                    string cmdTargetName = string.Empty;
                    var stringTableMgr = GameManager.Instance.StringTableManager;
                    var sceneConfig = (GameManager.Instance.ConfigDataLoader as ClientConfigDataLoader);
                    // The stopping text is looked up by string-table id, then translated through
                    // the default string table.
                    moveCmdState = sceneConfig.GetConfigDataStringTable((int)StringTableId.StringTableId_ShiGeStatus_Stopping).ValueStrKey; //Stopping
                    cmdTargetName = stringTableMgr.GetStringInDefaultStringTable(moveCmdState);
                    this.m_mainCtrl.ShowShipMoveCmdState(cmdTargetName, string.Empty, hideTween);
                }
            }
        }

        /// <summary>
        /// Builds "&lt;state&gt; &lt;distance&gt;" text and a target name. If no client object has
        /// the target id, the state is hidden and the stored command and target stay unchanged.
        /// </summary>
        private void ShowShipMoveState4Target(MoveCmd cmd)
        {
            ClientConfigDataLoader loader = GameManager.Instance.ConfigDataLoader as ClientConfigDataLoader;
            ClientSpaceObject targetObj = this.PlayerCtx.CurrClientSolarSystem.GetObjectByObjId<ClientSpaceObject>(cmd.m_targetObjId);
            var stringTableMgr = GameManager.Instance.StringTableManager;
            if (targetObj == null)
            {
                this.m_mainCtrl.HideShipMoveCmdState();
                return;
            }

            bool hideTween = false;
            // Compares against the stored command and target before they are replaced below; the
            // same type on the same object id gives hideTween true.
            if (!cmd.IsNoneCmdType() && this.m_currentTargetObj != null)
            {
                hideTween = ((this.m_currentMoveCmd.m_type == cmd.m_type) && (this.m_currentTargetObj.ObjId == targetObj.ObjId));
            }

            this.m_currentTargetObj = targetObj;
            this.m_currentMoveCmd = cmd;

            double distance = SelfShip.CalcDistanceToTarget(this.m_currentTargetObj, true);
            string distanceStr = StringFormatUtil.ConvertDistanceFloatWithUnitToString(distance);

            string moveCmdState = string.Empty;
            string cmdTargetName = string.Empty;
            switch (cmd.m_type)
            {
                case MoveCmd.CmdType.MoveCloseToTarget:
                case MoveCmd.CmdType.MoveToEnterStation:
                case MoveCmd.CmdType.MoveToUseStarGate:
                    moveCmdState = loader.GetConfigDataStringTable((int)StringTableId.StringTableId_ShiGeStatus_Chasing).ValueStrKey; //Follow
                    break;
                case MoveCmd.CmdType.MoveAwayFromTarget:
                    moveCmdState = loader.GetConfigDataStringTable((int)StringTableId.StringTableId_ShiGeStatus_Keeping).ValueStrKey; //Keep
                    break;
                case MoveCmd.CmdType.MoveArroundTarget:
                    moveCmdState = loader.GetConfigDataStringTable((int)StringTableId.StringTableId_ShiGeStatus_Arroundig).ValueStrKey; //Arround
                    break;
                case MoveCmd.CmdType.HoldDistanceToTarget:
                case MoveCmd.CmdType.HoldOffsetToTarget:
                    moveCmdState = loader.GetConfigDataStringTable((int)StringTableId.StringTableId_ShiGeStatus_Holding).ValueStrKey; //Hold
                    break;
                default:
                    break;
            }
            cmdTargetName = stringTableMgr.GetStringInDefaultStringTable(moveCmdState);
            // Only orbiting shows the distance. For other types distanceStr is emptied, so the
            // text is the state followed by a space.
            if (cmd.m_type != MoveCmd.CmdType.MoveArroundTarget)
            {
                distanceStr = string.Empty;
            }
            cmdTargetName = string.Format("{0} {1}", cmdTargetName, distanceStr);

            string destObjName = this.m_currentTargetObj.GetName();

            // Player ships show the owner name with the guild code through GetPlayerFullName, and
            // other ships show the owner name. Objects that are not ships keep GetName.
            var targetPlayerShip = this.m_currentTargetObj as ClientSpaceShip;
            if (targetPlayerShip != null)
            {
                if (targetPlayerShip.IsPlayerShip())
                {
                    var targetClientPlayerShip = targetPlayerShip as ClientPlayerSpaceShip;
                    if (targetClientPlayerShip != null)
                    {
                        destObjName =
                            CharacterUIHelper.GetPlayerFullName(
                                targetPlayerShip.GetLBSpaceObject().GetOwnerName(),
                                targetClientPlayerShip.GetLBGuildInfo().GetGuildCodeName());
                    }
                }
                else
                {
                    destObjName = targetPlayerShip.GetLBSpaceObject().GetOwnerName();
                }
            }

            this.m_mainCtrl.ShowShipMoveCmdState(cmdTargetName, destObjName, hideTween);
        }

        public void ShowWingShipState(string wingShipState, bool needResetShipIcon, Sprite shipIcon)
        {
            this.m_mainCtrl.ShowWingShipState(wingShipState, needResetShipIcon, shipIcon);
        }

        /// <summary>
        /// Shows the text with no target name and with the tween.
        /// </summary>
        public void ShowShipMoveCmdState(string str)
        {
            this.m_mainCtrl.ShowShipMoveCmdState(str, string.Empty, false);
        }

        public void ShowShipMoveCmdState(string str, string targetName, bool hideTween = false)
        {
            this.m_mainCtrl.ShowShipMoveCmdState(str, targetName, hideTween);
        }

        public void ClearShipMoveCmdState()
        {
            this.m_mainCtrl.HideShipMoveCmdState();
        }

        /// <summary>
        /// Hides the normal text at once, then the urgent text, then the quest message through its
        /// effect. OnEnterScene calls this before showing the new scene's quest.
        /// </summary>
        public void ClearUI()
        {
            this.m_mainCtrl.HideNoramlNoticeText(true);
            this.m_mainCtrl.HideUrgetnNoticeText();
            CommonUIStateEffectProcess effectProcess = this.m_mainCtrl.HideQuestMsg();
            if (effectProcess != null)
            {
                base.PlayUIProcess(effectProcess, true);
            }
        }

        /// <summary>
        /// When going from hidden to shown, the flag is set before SetAnnouncementTextInfo runs,
        /// because that method checks it. Hiding only changes alpha and raycast blocking. The chat
        /// panel follows isShowNPCChat, which defaults to shown even when the notice panel is
        /// hidden.
        /// </summary>
        public void SetVisible(bool isShow, bool isShowNPCChat = true)
        {
            if (!this.m_isPanelShow && isShow)
            {
                this.m_isPanelShow = isShow;
                this.SetAnnouncementTextInfo();
            }
            this.m_isPanelShow = isShow;
            if (this.m_noticeCanvasGroup != null)
            {
                this.m_noticeCanvasGroup.alpha = isShow ? 1 : 0;
                this.m_noticeCanvasGroup.blocksRaycasts = isShow;
            }

            if (this.m_npcChatCanvasGroup != null)
            {
                this.m_npcChatCanvasGroup.alpha = isShowNPCChat ? 1 : 0;
                this.m_npcChatCanvasGroup.blocksRaycasts = isShowNPCChat;
            }
        }

        /// <summary>
        /// Null buffs and buffs whose FightBufType is 0 add no icon.
        /// </summary>
        public void ShowAttachedBuffInfo(LBShipFightBuf lbBuf)
        {
            if (lbBuf == null || lbBuf.GetConfInfo().FightBufType == 0)
            {
                return;
            }
            this.m_mainCtrl.m_buffNoticeContainerUICtrl.AddBuffUIItemFromBuffInfo(
                new SolarSystemBuffNoticeItemUIController.BuffTypeUIInfo
                {
                    m_bufType = lbBuf.GetConfInfo().FightBufType,
                    m_isEnhance = lbBuf.IsEnhance()
                });
        }

        public void ShowEquipEffectVirtualBufInfo(EquipEffectVirtualBufInfo bufInfo)
        {
            if (bufInfo == null)
            {
                return;
            }

            this.m_mainCtrl.m_buffNoticeContainerUICtrl.AddBuffUIItemFromBuffInfo(
                new SolarSystemBuffNoticeItemUIController.BuffTypeUIInfo
                {
                    m_bufType = bufInfo.GetBufType(),
                    m_isEnhance = bufInfo.IsEnhance()
                });
        }

        public int GetLastNpcChatDialogId()
        {
            return this.m_lastNpcChatDialogId;
        }

        public int GetCurrTextNoticeDialogId()
        {
            return this.m_currTextNoticeDialogId;
        }

        /// <summary>
        /// Waits 10 ticks, then runs a pass with a null intent. The mask also makes that pass load
        /// dynamic resources, including the faction icons that ShowNewArriveSolarSystemInfoImpl
        /// uses.
        /// </summary>
        public void ShowNewArriveSolarSystemInfo()
        {
            this.ExecAfterTicks(() => {
                this.EnablePipelineStateMask(PipeLineStateMaskType.ShowNewArriveSolarSystemInfo);
                this.m_currPipeLineCtx.m_blockGlobalUIInput = false;
                StartUpdatePipeLine(null);
            }, 10);
        }

        /// <summary>
        /// Copies the chat fields from the context, moves the chat panel to the main controller's
        /// dummy position, and starts the line with the resources loaded for this pass.
        /// </summary>
        private void UpdateView_NPCChat()
        {
            string dialogStr = this.CurrentPipeLineCtx.m_dialogStr;
            string dialogAudioPath = this.CurrentPipeLineCtx.m_dialogAudioPath;
            string npcIconPath = this.CurrentPipeLineCtx.m_npcIconPath;
            string npcName = this.CurrentPipeLineCtx.m_npcName;
            float durationTime = this.CurrentPipeLineCtx.m_npcChatDurationTime;
            bool canInterrupt = this.CurrentPipeLineCtx.m_canInterrupt;
            bool isRemoteNpc = this.CurrentPipeLineCtx.m_isRemoteNpc;

            this.m_npcChatUICtrl.SetPos(
                        this.m_mainCtrl.GetNPCChatDummyPos());

            this.m_npcChatUICtrl.ShowNPCChatInfo(
                        npcIconPath,
                        npcName,
                        dialogStr,
                        canInterrupt,
                        this.m_dynamicResCacheDict, isRemoteNpc, true, false, false, dialogAudioPath, durationTime);
        }

        /// <summary>
        /// Reopens the completion-animation gate and turns on return-notice suppression; OnPause
        /// and OnStop call it.
        /// </summary>
        private void ClearDataCache()
        {
            this.m_isLastQuestCompleteAnimationFinished = true;
            this.m_isDisableReturnNotice = true;
        }

        private void ShowNewArriveSolarSystemInfoImpl()
        {
            GDBSolarSystemInfo gdbSSInfo = this.PlayerCtx.GetLBCharacter().GetCurrGDBSolarSystemInfo();
            this.m_mainCtrl.ShowNewArriveSolarSystemInfo(
                        gdbSSInfo.Id, this.m_dynamicResCacheDict);
        }

        /// <summary>
        /// 判断当前的重要提示是否可以显示
        /// </summary>
        /// <returns></returns>
        private bool CheckTopNoticeCanShow(TopNoticeType type)
        {
            // Returns false only while the slot holds WormholeDebuffWarning, which
            // StopFullScreenEffectForWormholeDebuffWarning releases. In every other case it hides
            // what the slot held, stores the new type and returns true.
            if (this.m_currTopNoticeType == TopNoticeType.WormholeDebuffWarning)
            {
                return false;
            }

            // The quest message stays when NormalNotice replaces QuestInfo or QuestComplete, or
            // when QuestInfo replaces NormalNotice. Example: slot QuestInfo with new NormalNotice
            // hides nothing; slot NormalNotice with new Navigation hides the normal text and the
            // quest message. A same-type claim hides its own panel first, as Navigation does
            // before SetNavigationUIInfo redraws it.
            switch (this.m_currTopNoticeType)
            {
                case TopNoticeType.NormalNotice:
                    this.m_mainCtrl.HideNoramlNoticeText(true);
                    if (type != TopNoticeType.QuestInfo)
                    {
                        // 任务描述需要一起移除掉，以防残留
                        this.m_mainCtrl.HideQuestMsg();
                    }
                    break;
                case TopNoticeType.Navigation:
                    this.m_mainCtrl.CurrentSolarSystemNavigationUICtrl.ShowOrHideNavigationUI(false);
                    break;
                case TopNoticeType.QuestComplete:
                case TopNoticeType.QuestInfo:
                    if (type != TopNoticeType.NormalNotice)
                    {
                        // 任务描述需要一起移除掉，脱战清空描述，以防残留
                        this.m_mainCtrl.HideQuestMsg();
                    }
                    break;
                case TopNoticeType.QuestFinishMsgBox:
                    CommonUIStateEffectProcess effectProcess = this.m_mainCtrl.HideQuestFinishMsgBox(true);
                    base.PlayUIProcess(effectProcess, true);
                    break;
                case TopNoticeType.WormholeDebuffWarning:
                    break;
            }

            this.m_currTopNoticeType = type;
            return true;
        }

        /// <summary>
        /// Offers the return-to-station box only when the player came from a wormhole system into
        /// one that is not. LastSolarSystemId must be above 0, differ from the current id, and
        /// resolve to a wormhole system. This box does not claim the top-notice slot.
        /// </summary>
        private void ShowReturnStationBoxForLeaveWornhole()
        {
            if (this.PlayerCtx.LastSolarSystemId <= 0 ||
                this.PlayerCtx.LastSolarSystemId == this.PlayerCtx.CurrSolarSystemId ||
                this.PlayerCtx.CurrSolarSystemInfo.SolarsystemType == (int)GESolarSystemType.GESolarSystemType_WormHoleSolarSystem)
            {
                return;
            }
            
            GDBSolarSystemSimpleInfo lastSSInfo =
                ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(
                    this.PlayerCtx.LastSolarSystemId);
            if (lastSSInfo == null || lastSSInfo.SolarsystemType != (int)GESolarSystemType.GESolarSystemType_WormHoleSolarSystem)
            {
                return;
            }

            string msg = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_BackToStationAfterLeaveWormhole);
            CommonUIStateEffectProcess effectProcess =
                        this.m_mainCtrl.ShowQuestFinishMsgBox(
                            true, msg, false, true);
            base.PlayUIProcess(effectProcess, true);
        }


        /// <summary>
        /// Both mask helpers convert the enum to int for the context, so setting and checking a bit
        /// use the same key.
        /// </summary>
        protected bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            return this.m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        protected void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            this.m_currPipeLineCtx.AddUpdateMask((int)state);
        }

        /// <summary>
        /// While the teleport task runs, the update is retried every 2 seconds. Otherwise, and only
        /// when the panel is shown and the task is Running, it fetches the next announcement if the
        /// controller is ready for one, or else refreshes the current text.
        /// </summary>
        public void SetAnnouncementTextInfo()
        {
            var teleportUITask = UIManager.Instance.FindUITaskWithName(SolarSystemTeleportUITask.TaskName, true);
            if (null != teleportUITask && teleportUITask.State == Task.TaskState.Running)
            {
                this.PostDelayTimeExecuteAction(delegate ()
                {
                    this.SetAnnouncementTextInfo();
                }, 2.0f);
            }
            else
            {
                if (this.m_isPanelShow &&
                    this.State == Task.TaskState.Running)
                {
                    if (this.m_mainCtrl.IsNeedGetNextAnnouncement())
                    {
                        float durationTime;
                        string content;
                        this.m_announcementUITask.GetNextAnnoucement(out durationTime, out content);
                        this.m_isInAnnouncement = !string.IsNullOrEmpty(content);
                        this.m_mainCtrl.SetAnnouncementTextInfo(content, durationTime);
                    }
                    else
                    {
                        this.m_mainCtrl.SetAnnouncementTextInfo();
                    }
                }
            }
        }

        /// <summary>
        /// Clears the state here and in the announcement task, and blanks the controller's text
        /// when the controller exists.
        /// </summary>
        public void StopAnnouncementTextInfo()
        {
            this.m_isInAnnouncement = false;
            this.m_announcementUITask.ClearCurrAnnoucement();
            if (this.m_mainCtrl != null)
            {
                this.m_mainCtrl.SetAnnouncementTextInfo(null, 0f);
            }
        }

        /// <summary>
        /// When an announcement finishes, the next one is fetched at once.
        /// </summary>
        public void OnAnnouncementEnd()
        {
            this.m_isInAnnouncement = false;
            this.SetAnnouncementTextInfo();
        }

        /// <summary>
        /// A new announcement is fetched only when show is true and nothing is on screen.
        /// </summary>
        public void OnAnnouncementAdd(bool show)
        {
            if (show && !this.m_isInAnnouncement)
            {
                this.SetAnnouncementTextInfo();
            }
        }

        public void OnAnnouncementButtonClick(UIControllerBase ctrl)
        {
            if (!this.IsUIInputEnable)
            {
                return;
            }
            if (this.EventOnAnnouncementButtonClick != null)
            {
                this.EventOnAnnouncementButtonClick();
            }
        }

        /// <summary>
        /// Read from the game manager on each access; null if the context is not a
        /// ProjectXPlayerContext.
        /// </summary>
        public ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        private ClientSelfPlayerSpaceShip SelfShip
        {
            get
            {
                return this.PlayerCtx.SelfShip;
            }
        }

        /// <summary>
        /// The cast works because CreatePipeLineCtx creates a SolarSystemNoticePipeLineCtx.
        /// </summary>
        protected SolarSystemNoticePipeLineCtx CurrentPipeLineCtx
        {
            get
            {
                return this.m_currPipeLineCtx as SolarSystemNoticePipeLineCtx;
            }
        }

        public ClientSpaceObject CurrentTargetObj
        {
            get
            {
                return this.m_currentTargetObj;
            }
        }

        public MoveCmd CurrentMoveCmd
        {
            get
            {
                return this.m_currentMoveCmd;
            }
        }

        protected override UITaskBase.LayerDesc[] LayerDescArray
        {
            get { return this.m_layerDescArray; }
        }

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            get { return this.m_uiCtrlDescArray; }
        }

        /// <summary>
        /// These events are set to null in OnPause and OnStop, which drops every subscriber.
        /// </summary>
        public event Action EventOnBackToSpaceStationButtonClick = null;

        public event Action<LBProcessingQuestBase> EventOnGoToNextQeustButtonClick = null;

        public event Action EventOnAnnouncementButtonClick = null;
        // 导航UI星图按钮事件
        public event Action EventOnClickNavigationUIStarMapButton;

        public class CacheNPChatInfo
        {
            public NpcDNId m_npcDNId;
            public int m_dialogId;
            public int m_emotionType;
            public int m_durationTime;
            public bool m_canInterrupt;
        }

        /// <summary>
        /// Per-pass payload written by the chat and text-notice handlers and read by UpdateView.
        /// </summary>
        public class SolarSystemNoticePipeLineCtx : UITaskPipeLineCtx
        {
            /// <summary>
            /// Both durations default to 3 seconds, and chat lines default to interruptible until a
            /// dialog config sets the flag.
            /// </summary>
            public SolarSystemNoticePipeLineCtx()
            {
                this.m_npcIconPath = string.Empty;
                this.m_npcName = string.Empty;
                this.m_dialogStr = string.Empty;
                this.m_textNoticeStr = string.Empty;
                this.m_dialogAudioPath = string.Empty;
                this.m_canInterrupt = true;
                this.m_npcChatDurationTime = 3f;
                this.m_textNoticeDurationTime = 3f;
            }

            /// <summary>
            /// Resets the strings, the remote flag, the parameters and the clear flag, but leaves
            /// m_npcName, m_noticeType, m_canInterrupt and both durations. Each handler sets the
            /// ones it uses before starting its pass.
            /// </summary>
            public override void Clear()
            {
                this.m_npcIconPath = string.Empty;
                this.m_isRemoteNpc = false;
                this.m_dialogStr = string.Empty;
                this.m_textNoticeStr = string.Empty;
                this.m_dialogAudioPath = string.Empty;
                this.m_dialogStrParams = null;
                this.m_noticeIsClear = false;
                base.Clear();
            }

            public string m_npcIconPath;
            public string m_npcName;
            public bool m_isRemoteNpc;
            public bool m_noticeIsClear;
            public SceneTextNoticeType m_noticeType;
            public string m_dialogStr;
            public string m_textNoticeStr;
            public string m_dialogAudioPath;
            //为了有些NPC对话会带参数，比如说帕拉丁一言千金
            //冯爷的爆料姐姐
            public string[] m_dialogStrParams;

            public bool m_canInterrupt;
            public float m_npcChatDurationTime;
            public float m_textNoticeDurationTime;
        }
        /// <summary>
        /// One mask bit per kind of view update. UpdateView checks them in declaration order, from
        /// ShowNPCChat to ShowNewArriveSolarSystemInfo.
        /// </summary>
        protected enum PipeLineStateMaskType
        {
            ShowNPCChat,
            ShowSceneNotice,
            ShowQuestCompleteEffect,
            ShowGuildActionCompleteEffect,
            ShowNewArriveSolarSystemInfo,
        }

        /// <summary>
        /// Kinds held by the top-notice slot. None is the starting value and the value after the
        /// wormhole warning stops.
        /// </summary>
        protected enum TopNoticeType
        {
            None,
            WormholeDebuffWarning,
            Navigation,
            QuestComplete,
            QuestFinishMsgBox,
            NormalNotice,
            QuestInfo,
        }
        #region 导航UI事件
        /// <summary>
        /// 导航UI事件初始化
        /// </summary>
        private void InitNavigationUIEvent()
        {
            // Both navigation buttons route through handlers that check IsUIInputEnable first.
            this.m_mainCtrl.CurrentSolarSystemNavigationUICtrl.EventOnStarMapButtonClick += this.OnNavigationUIStarMapButtonClick;
            this.m_mainCtrl.CurrentSolarSystemNavigationUICtrl.EventOnStopNavigatonButtonClick += this.OnNavigationUIStopNavigationButtonClick;
        }
        /// <summary>
        /// 导航UI星图按钮点击事件
        /// </summary>
        private void OnNavigationUIStarMapButtonClick()
        {
            if (!this.IsUIInputEnable)
            {
                return;
            }
            if (this.EventOnClickNavigationUIStarMapButton != null)
            {
                this.EventOnClickNavigationUIStarMapButton();
            }
        }
        /// <summary>
        /// 导航UI停止航线按钮点击事件
        /// </summary>
        private void OnNavigationUIStopNavigationButtonClick()
        {
            // Stopping navigation needs enabled input and a passing in-space operation-time check
            // before the stop request is sent.
            if (!this.IsUIInputEnable)
            {
                return;
            }
            if(!this.PlayerCtx.CheckOprationTimeInSpace(true))
            {
                return;
            }
            this.PlayerCtx.SendNavigationStopReq();
        }
        #endregion
        #region 导航事件
        /// <summary>
        /// 注册导航相关事件
        /// </summary>
        private void RegisterNavigationEvent()
        {
            // Every handler added here is removed in UnRegisterNavigationEvent, called from
            // OnStop.
            LogicBlockNavigationClient lbNavi = this.PlayerCtx.GetLBNavigation() as LogicBlockNavigationClient;
            lbNavi.EventOnNavigationStart += this.OnNavigationStart;
            lbNavi.EventOnNavigationStop += this.OnNavigationStop;
            lbNavi.EventOnNavigationDestChanged += this.OnNavigationDestChanged;
            lbNavi.EventOnNavigationFinished += this.OnNavigationFinished;
        }
        /// <summary>
        /// 取消注册导航相关事件
        /// </summary>
        private void UnRegisterNavigationEvent()
        {
            LogicBlockNavigationClient lbNavi = this.PlayerCtx.GetLBNavigation() as LogicBlockNavigationClient;
            lbNavi.EventOnNavigationStart -= this.OnNavigationStart;
            lbNavi.EventOnNavigationStop -= this.OnNavigationStop;
            lbNavi.EventOnNavigationDestChanged -= this.OnNavigationDestChanged;
            lbNavi.EventOnNavigationFinished -= this.OnNavigationFinished;
        }
        /// <summary>
        /// 导航开始事件，设置导航信息
        /// </summary>
        private void OnNavigationStart()
        {
            // When Running, builds the route from the start system to the end system, claims the
            // slot for Navigation, draws the route from the current system, and plays the tip and
            // the voice. When not Running, only the tip is flagged; InitNavigationUIState draws
            // the route on the next init or resume pass.
            if (this.State == Task.TaskState.Running)
            {
                List<GDBSolarSystemSimpleInfo> pathList = this.PlayerCtx.GetGDBHelper().FindPath(
                    this.PlayerCtx.GetLBNavigation().StartSolarSystemId,
                    this.PlayerCtx.GetLBNavigation().EndSolarSystemId);

                if (!this.CheckTopNoticeCanShow(
                           SolarSystemNoticeAndNPCChatUITask.TopNoticeType.Navigation))
                {
                    return;
                }
                this.m_mainCtrl.CurrentSolarSystemNavigationUICtrl.SetNavigationUIInfo(this.PlayerCtx.CurrSolarSystemId, pathList);
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NavigationStart));
                PlayLogicalSoundUtil.PlaySpeech(LogicalSoundResTableID.LogicalSoundResTableID_AudioVoice_NavigateDestSet, 1f);
            }
            else
            {
                this.m_isNavigationStartNoticeWaitingForDisplay = true;
            }
        }
        /// <summary>
        /// 导航停止事件，隐藏导航UI
        /// </summary>
        private void OnNavigationStop()
        {
            // Stopping hides the navigation UI without changing the top-notice slot.
            if (this.State == Task.TaskState.Running)
            {
                // 导航停止
                this.m_mainCtrl.CurrentSolarSystemNavigationUICtrl.ShowOrHideNavigationUI(false);
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NavigationStop));
            }
            else
            {
                this.m_isNavigationStopNoticeWaitingForDisplay = true;
            }
        }
        /// <summary>
        /// 导航目的地改变事件，更新导航信息
        /// </summary>
        private void OnNavigationDestChanged()
        {
            // Works like a start, except that it claims the slot before computing the path and
            // plays no voice.
            if (this.State == Task.TaskState.Running)
            {
                if (!this.CheckTopNoticeCanShow(
                           SolarSystemNoticeAndNPCChatUITask.TopNoticeType.Navigation))
                {
                    return;
                }
                List<GDBSolarSystemSimpleInfo> pathList = this.PlayerCtx.GetGDBHelper().FindPath(
                    this.PlayerCtx.GetLBNavigation().StartSolarSystemId,
                    this.PlayerCtx.GetLBNavigation().EndSolarSystemId);

                this.m_mainCtrl.CurrentSolarSystemNavigationUICtrl.SetNavigationUIInfo(this.PlayerCtx.CurrSolarSystemId, pathList);

                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NavigationDestChanged));
            }
            else
            {
                this.m_isNavigationDestChangedNoticeWaitingForDisplay = true;
            }
        }
        /// <summary>
        /// 导航完成事件，隐藏导航UI
        /// </summary>
        private void OnNavigationFinished()
        {
            // There is no pending flag for this event. A finish while not Running takes effect
            // when InitNavigationUIState hides the UI on the next init or resume pass.
            if (this.State == Task.TaskState.Running)
            {
                // 导航完成
                this.m_mainCtrl.CurrentSolarSystemNavigationUICtrl.ShowOrHideNavigationUI(false);
            }
        }
        /// <summary>
        /// 初始化导航UI状态
        /// </summary>
        private void InitNavigationUIState()
        {
            // With no navigation in progress, the UI is hidden without claiming the slot.
            // Otherwise the slot is claimed and the route is redrawn from the current system.
            if (!this.PlayerCtx.GetLBNavigation().IsNavigationInProcess())
            {
                // 不正在进行导航
                this.m_mainCtrl.CurrentSolarSystemNavigationUICtrl.ShowOrHideNavigationUI(false);
            }
            else
            {
                if (!this.CheckTopNoticeCanShow(
                           SolarSystemNoticeAndNPCChatUITask.TopNoticeType.Navigation))
                {
                    return;
                }
                int startSolarSystemId = this.PlayerCtx.GetLBNavigation().StartSolarSystemId;
                int endSolarSystemId = this.PlayerCtx.GetLBNavigation().EndSolarSystemId;
                List<GDBSolarSystemSimpleInfo> pathList = this.PlayerCtx.GetGDBHelper().FindPath(startSolarSystemId, endSolarSystemId);
                this.m_mainCtrl.CurrentSolarSystemNavigationUICtrl.SetNavigationUIInfo(this.PlayerCtx.CurrSolarSystemId, pathList);
            }
        }
        /// <summary>
        /// 因为某些UI动画阻挡导致导航消息提示无法显示，所以在UI动画结束之后再继续显示
        /// </summary>
        protected void TickForNavigationEvent()
        {
            // Shows at most one tip per tick, in the order start, stop, destination change. If
            // start and stop are both pending, the start tip shows first and the stop tip shows on
            // the next running tick.
            if (this.m_isNavigationStartNoticeWaitingForDisplay)
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NavigationStart));
                this.m_isNavigationStartNoticeWaitingForDisplay = false;
            }
            else if (this.m_isNavigationStopNoticeWaitingForDisplay)
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NavigationStop));
                this.m_isNavigationStopNoticeWaitingForDisplay = false;
            }
            else if (this.m_isNavigationDestChangedNoticeWaitingForDisplay)
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NavigationDestChanged));
                this.m_isNavigationDestChangedNoticeWaitingForDisplay = false;
            }
        }
        #endregion

        /// <summary>
        /// 是否允许触发任务接受对白
        /// </summary>
        /// <returns></returns>
        public bool IsAllowToTriggerQuestAcceptDialog()
        {
            // False unless the task is Running, the ship is not jumping, preparing to jump,
            // entering a station or using a star gate, and the last completion animation has
            // finished.
            if (this.State != Task.TaskState.Running)
            {
                return false;
            }
            if (!this.CheckAcceptDialogCharacterState())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Queues the completion effect with a process timeout of 4000. A quest flagged to skip the
        /// effect, or a refused slot, ends the item at once. Otherwise the gate closes, the sound
        /// plays and a ShowQuestCompleteEffect pass starts.
        /// </summary>
        protected void ShowQuestCompleteEffectTipWindow(ConfigDataQuestInfo confQuest)
        {
            UIManager.UIActionQueueItem questCompleteEffectItem = new UIManager.UIActionQueueItem();
            questCompleteEffectItem.m_priority = UIActionQueueItemPriority.QuestCompleteEffectPriority;
            questCompleteEffectItem.m_name = "QuestCompleteEffectTipWindow";
            questCompleteEffectItem.m_processTimeOut = 4000;
            questCompleteEffectItem.m_cbCanStart = () => true;
            questCompleteEffectItem.m_cbOnStart = () =>
            {
                if (LBProcessingQuestBase.CheckQuestFlag(confQuest, QuestFlag.QuestFlag_NotShowQuestCompleteEffect)
                || !this.CheckTopNoticeCanShow(SolarSystemNoticeAndNPCChatUITask.TopNoticeType.QuestComplete))
                {
                    questCompleteEffectItem.OnEnd();
                }
                else
                {
                    this.m_isLastQuestCompleteAnimationFinished = false;
                    PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_QuestCompleteAudioResFullPath);
                    this.EnablePipelineStateMask(PipeLineStateMaskType.ShowQuestCompleteEffect);
                    StartUpdatePipeLine(m_currIntent);
                }
            };
            // On end, reopens the gate and, for a science-explore quest, picks the next such quest
            // by jump distance. It then offers that quest or the return-to-station box, and blocks
            // input for 10 ticks.
            questCompleteEffectItem.m_cbOnEnd = () =>
            {
                this.m_isLastQuestCompleteAnimationFinished = true;
                this.m_nextScienceExploreQuest = null;
                if (confQuest.QuestType == QuestType.QuestType_ScienceExplore)
                {
                    // Hop 0 (the current system) wins at once; otherwise the smallest positive hop
                    // wins, with ties keeping the earlier quest. Example: hops 3, 1, 2 pick the
                    // quest at 1, and hops 3, 0 stop at the 0. Negative hops are skipped.
                    int minHop = int.MaxValue;
                    foreach (LBProcessingQuestBase quest in PlayerCtx.GetLBQuest().GetProcessingQuestList())
                    {
                        if (!quest.IsScienceExploreQuest())
                        {
                            continue;
                        }
                        int hop = PlayerCtx.GDBHelper.CalcSolarSystemJumpDistanceWithCache(quest.GetSceneSolarSystemId(), PlayerCtx.CurrSolarSystemId);
                        if (hop == 0)
                        {
                            this.m_nextScienceExploreQuest = quest;
                            break;
                        }
                        if (hop > 0 && hop < minHop)
                        {
                            minHop = hop;
                            this.m_nextScienceExploreQuest = quest;
                        }
                    }
                }
                if (this.m_nextScienceExploreQuest == null)
                {
                    this.ShowReturnStationTipWindow();
                }
                else
                {
                    this.ShowGoToNextScieneExploreQuest();
                }
                UIManager.Instance.GlobalUIInputBlockForTicks(10);
            };
            UIManager.Instance.RegisterUIAction(questCompleteEffectItem);
        }

        /// <summary>
        /// Uses the same item shape as the quest effect, but with no flag or slot check. Its end
        /// only reopens the gate and blocks input for 10 ticks.
        /// </summary>
        protected void ShowGuildActionCompleteEffectTipWindow()
        {
            UIManager.UIActionQueueItem guildActionCompleteEffectItem = new UIManager.UIActionQueueItem();
            guildActionCompleteEffectItem.m_priority = UIActionQueueItemPriority.QuestCompleteEffectPriority;
            guildActionCompleteEffectItem.m_name = "QuestCompleteEffectTipWindow";
            guildActionCompleteEffectItem.m_processTimeOut = 4000;
            guildActionCompleteEffectItem.m_cbCanStart = () => true;
            guildActionCompleteEffectItem.m_cbOnStart = () =>
            {
                this.m_isLastQuestCompleteAnimationFinished = false;
                PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_QuestCompleteAudioResFullPath);
                this.EnablePipelineStateMask(PipeLineStateMaskType.ShowGuildActionCompleteEffect);
                StartUpdatePipeLine(m_currIntent);
            };
            guildActionCompleteEffectItem.m_cbOnEnd = () =>
            {
                this.m_isLastQuestCompleteAnimationFinished = true;
                UIManager.Instance.GlobalUIInputBlockForTicks(10);
            };
            UIManager.Instance.RegisterUIAction(guildActionCompleteEffectItem);
        }

        /// <summary>
        /// Returns while suppressed. If an auto-accept quest is waiting for its accept dialog, the
        /// box is deferred through the action queue; otherwise it shows now.
        /// </summary>
        protected void ShowReturnStationTipWindow()
        {
            Debug.Log("QueueItem::ShowReturnStationTipWindow");
            if (this.m_isDisableReturnNotice)
            {
                Debug.LogWarning("[任务回站提示]:该任务标记为不显示回站");
                return;
            }
                        
            QuestWaitForAcceptInfo autoAcceptQuestInfo =
                QuestBackgroundUITask.Instance.GetFirstAutoAcceptQuestForQuestAcceptDialog();
            if (autoAcceptQuestInfo != null)
            {
                this.CreateShowReturnStationTipWindowUIQuene();
                return;
            }

            this.ShowReturnStationTipWindowImp();
        }

        /// <summary>
        /// Turns suppression on first. Even when it returns early because the scene still has a
        /// relative quest, the box stays suppressed until something clears the flag.
        /// </summary>
        private void ShowReturnStationTipWindowImp()
        {
            this.m_isDisableReturnNotice = true;
            var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (ctx.GetLBSpaceScene().GetRelativeQuest() != null)
            {
                Debug.LogWarning(string.Format("[任务回站提示]:场景{0}上还有关联的任务{1}",
                    ctx.GetLBSpaceScene().GetSpaceSceneId(),
                    ctx.GetLBSpaceScene().GetRelativeQuestId()));
                return;
            }
            Debug.Log("[任务回站提示]:显示回站提示");
            if (!this.CheckTopNoticeCanShow(
                        SolarSystemNoticeAndNPCChatUITask.TopNoticeType.QuestFinishMsgBox))
            {
                return;
            }
            string msg = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SolarSystem_QuestCompleteNotify);
            CommonUIStateEffectProcess effectProcess =
                this.m_mainCtrl.ShowQuestFinishMsgBox(
                    true, msg, false, true);
            if (effectProcess != null)
            {
                base.PlayUIProcess(effectProcess, true);
            }
        }

        /// <summary>
        /// The item ends itself as soon as it starts, and its end callback is
        /// m_showReturnStationTipAction, so the box appears when the queue reaches this item. Input
        /// is blocked while it waits.
        /// </summary>
        private void CreateShowReturnStationTipWindowUIQuene()
        {
            UIManager.UIActionQueueItem returnSationItem = new UIManager.UIActionQueueItem();
            returnSationItem.m_priority = UIActionQueueItemPriority.InSpaceReturnToStationPriority;
            returnSationItem.m_name = UIActionNameForReturnStationTipWindowUI;
            returnSationItem.m_blockGlobalUIInputForWaiting = true;
            returnSationItem.m_ignoreBlockGlobalUIInputForWaitingInProcessing = true;
            returnSationItem.m_cbOnEnd = this.m_showReturnStationTipAction;
            returnSationItem.m_cbCanStart = () => true;
            returnSationItem.m_cbOnStart = () =>
            {
                returnSationItem.OnEnd();
            };
            UIManager.Instance.RegisterUIAction(returnSationItem);
        }

        /// <summary>
        /// Follows the same deferral rule as ShowReturnStationTipWindow, but without the
        /// suppression flag.
        /// </summary>
        protected void ShowGoToNextScieneExploreQuest()
        {
            Debug.Log("QueueItem::ShowGoToNextScieneExploreQuest");

            QuestWaitForAcceptInfo autoAcceptQuestInfo =
                QuestBackgroundUITask.Instance.GetFirstAutoAcceptQuestForQuestAcceptDialog();
            if (autoAcceptQuestInfo != null)
            {
                this.CreateShowGoToNextScienceExploreQuestTipWindowUIQuene();
                return;
            }

            this.ShowGoToNextScienceExploreQuestTipWindowImp();
        }

        /// <summary>
        /// Skipped while the scene still has a relative quest or the slot refuses. Otherwise it
        /// shows the next-quest box, which OnNextButtonClick answers.
        /// </summary>
        private void ShowGoToNextScienceExploreQuestTipWindowImp()
        {
            var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (ctx.GetLBSpaceScene().GetRelativeQuest() != null)
            {
                Debug.LogWarning(string.Format("[前往下一个探索任务提示]:场景{0}上还有关联的任务{1}",
                    ctx.GetLBSpaceScene().GetSpaceSceneId(),
                    ctx.GetLBSpaceScene().GetRelativeQuestId()));
                return;
            }
            Debug.Log("[前往下一个探索任务提示]:显示前往下一个探索任务提示");
            if (!this.CheckTopNoticeCanShow(
                        SolarSystemNoticeAndNPCChatUITask.TopNoticeType.QuestFinishMsgBox))
            {
                return;
            }
            CommonUIStateEffectProcess effectProcess =
                this.m_mainCtrl.ShowGotoNextScienceExploreQuestMsgBox(
                    true, false);
            if (effectProcess != null)
            {
                base.PlayUIProcess(effectProcess, true);
            }
        }

        /// <summary>
        /// Uses the return-to-station priority and name, but its end callback shows the next-quest
        /// box instead.
        /// </summary>
        private void CreateShowGoToNextScienceExploreQuestTipWindowUIQuene()
        {
            UIManager.UIActionQueueItem returnSationItem = new UIManager.UIActionQueueItem();
            returnSationItem.m_priority = UIActionQueueItemPriority.InSpaceReturnToStationPriority;
            returnSationItem.m_name = UIActionNameForReturnStationTipWindowUI;
            returnSationItem.m_blockGlobalUIInputForWaiting = true;
            returnSationItem.m_ignoreBlockGlobalUIInputForWaitingInProcessing = true;
            returnSationItem.m_cbOnEnd = this.m_showGoToNextScienceExploreQuestTipAction;
            returnSationItem.m_cbCanStart = () => true;
            returnSationItem.m_cbOnStart = () =>
            {
                returnSationItem.OnEnd();
            };
            UIManager.Instance.RegisterUIAction(returnSationItem);
        }

        protected bool CheckAcceptDialogCharacterState()
        {
            if (this.PlayerCtx.SelfShip.IsInJumping() ||
                this.PlayerCtx.SelfShip.IsInJumpPrepare())
            {
                return false;
            }

            if (this.PlayerCtx.SelfShip.GetLBSpaceObject().IsPreparingForEnterStation() ||
                this.PlayerCtx.SelfShip.GetLBSpaceObject().IsPreparingForUsingStarGate())
            {
                return false;
            }

            if (!this.IsReadyToShowNextQuestDialog())
            {
                return false;
            }
            return true;
        }

        #region 虫洞颠簸Debuff预警
        /// <summary>
        /// 显示虫洞颠簸Debuff预警锁主动中断
        /// </summary>
        public void ShowFullScreenEffectForWormholeDebuffWarning(Action onBackButtonClick)
        {
            // Claims the slot, hiding the previous top notice. While the warning holds the slot,
            // every claim fails, including a second call here, so the warning controller is set up
            // only once until the warning stops.
            if (!this.CheckTopNoticeCanShow(
                        SolarSystemNoticeAndNPCChatUITask.TopNoticeType.WormholeDebuffWarning))
            {
                return;
            }

            WormholeDebuffWarningUIController uiCtrl = this.m_mainCtrl.GetOrCreateFullScreenEffectForWormholeDebuffWarning();
            uiCtrl.InitDebuffWarningUIState(onBackButtonClick);
        }
        /// <summary>
        /// 停止并隐藏虫洞颠簸Debuff预警效果
        /// </summary>
        public void StopFullScreenEffectForWormholeDebuffWarning()
        {
            // Does nothing unless the warning holds the slot. It resets the slot to None before
            // stopping the effect, so the next claim hides nothing.
            if (this.m_currTopNoticeType != TopNoticeType.WormholeDebuffWarning)
            {
                return;
            }
            this.m_currTopNoticeType = TopNoticeType.None;

            WormholeDebuffWarningUIController uiCtrl = this.m_mainCtrl.GetCurrFullScreenEffectForWormholeDebuffWarning();
            if (uiCtrl != null)
            {
                uiCtrl.StopDebuffWarningEffect();
            }
        }
        #endregion
    }
}
