/*
 * Runs a station-room NPC conversation screen with two panels: one lists every NPC talker in the
 * room, and the other shows the dialog of the selected NPC. ShowNpcListDialog packs the room type,
 * a target NPC id, the main intent and a background manager into a custom intent.
 * PrepareForStartOrResume reads them back, collects and sorts the room's NPCs, chooses which one
 * to select, and waits for the server to return that NPC's dialog before the start goes on. The
 * resource and view steps then use that dialog and the sorted list, and an update mask skips list
 * work when only the selection changed. Clicking a list entry fetches dialog again, and each
 * dialog-next reply either hands over to the single-NPC dialog task or returns to the main intent.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ConfigData;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// NPC对白界面的UITask(带Npc列表)
    /// </summary>
    public class NpcListDialogUITask : NpcTalkerDialogBase
    {
        /// <summary>
        /// Keys under which ShowNpcListDialog stores intent parameters and InitParamFromIntent
        /// reads them back, so both sides must use the same strings.
        /// </summary>
        public static string NpcListDialogCustomParamKey_RoomType = "RoomType";
        public static string NpcListDialogCustomParamKey_MainUIIntent = "MainUIIntent";
        public static string NpcListDialogCustomParamKey_TalkToNpcId = "TalkToNpcId";
        public const string NpcListDialogCustomParamKey_BackgroundManager = "BackgroundManager";

        /// <summary>
        /// Room whose NPC talkers are listed; reset to NONE by ClearContextOnPause.
        /// </summary>
        SpaceStationRoomType m_roomType;
        /// <summary>
        /// NPC id to preselect, where 0 means none; it is read once per prepare, and the intent's
        /// copy is then zeroed.
        /// </summary>
        int m_talkToNpcId;

        /// <summary>
        /// Sorted once in each prepare; m_currNpcIndex and the list controller both refer to
        /// positions in this order.
        /// </summary>
        List<LBNpcTalkerBase> m_npcTalkerList;

        /// <summary>
        /// Taken from the second UI controller in InitAllUIControllers; the dialog-next handlers
        /// use it to hide the list panel.
        /// </summary>
        NpcListDialogUIController m_npcListCtrl;
                
        /// <summary>
        /// Order matters: index 0 is the dialog layer and index 1 is the list layer, and
        /// InitLayerState pushes m_layerArray in this order.
        /// </summary>
        UITaskBase.LayerDesc[] m_layerDescArray = new UITaskBase.LayerDesc[]
        {
            new UITaskBase.LayerDesc() { m_layerName = "NpcListTalkerDialogUILayer", m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/Npc/NPCTalkerDialogUIPrefabNEW.prefab", m_isUILayer = true },
            new UITaskBase.LayerDesc() { m_layerName = "NpcListUILayer", m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/Npc/NpcListUIPrefab.prefab", m_isUILayer = true },
        };
        /// <summary>
        /// Order matches the casts in InitAllUIControllers: slot 0 must be the dialog controller
        /// and slot 1 the list controller.
        /// </summary>
        UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[]
        {
            new UITaskBase.UIControllerDesc() { m_attachLayerName = "NpcListTalkerDialogUILayer", m_attachPath = "./", m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.NpcTalkerDialogUIController"), m_ctrlName = "NpcTalkerDialogUIController"},
            new UITaskBase.UIControllerDesc() { m_attachLayerName = "NpcListUILayer", m_attachPath = "./", m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.NpcListDialogUIController"), m_ctrlName = "NpcListDialogUIController"},
        };

        /// <summary>
        /// The list is allocated once here and emptied on each prepare instead of being replaced.
        /// </summary>
        public NpcListDialogUITask(string name) : base(name)
        {
            m_npcTalkerList = new List<LBNpcTalkerBase>();
        }

        /// <summary>
        /// 显示NPC对白窗口
        /// </summary>
        /// <param name="roomType">NPC对白窗口所在的房间类型</param>
        public static void ShowNpcListDialog(SpaceStationRoomType roomType, UIIntent mainIntent,
            int fixedTalkerId, Action<bool> onEnd, IUIBackgroundManager backgroundManager = null)
        {
            // Keyed by TaskName, so UIManager starts this task type.
            UIIntentCustom intent = new UIIntentCustom(TaskName);
            // The room type and NPC id are always stored. The main intent and background manager
            // are stored only when a main intent is given.
            intent.SetParam(NpcListDialogCustomParamKey_RoomType, roomType);
            intent.SetParam(NpcListDialogCustomParamKey_TalkToNpcId, fixedTalkerId);
            if (mainIntent != null)
            {
                intent.SetParam(NpcListDialogCustomParamKey_MainUIIntent, mainIntent);
                intent.SetParam(NpcListDialogCustomParamKey_BackgroundManager, backgroundManager);
            }
            // If the start fails, the warning is logged and the caller's main intent, when one was
            // given, is brought back so the user is not left without a screen; onEnd is passed
            // through to UIManager.
            UIManager.Instance.StartUITaskWithPrepare(intent, (bool rst) =>
            {
                if (!rst)
                {
                    UnityEngine.Debug.LogWarning("Start NpcListDialogUITask failed!");
                    if (mainIntent != null)
                    {
                        UIManager.Instance.ReturnUITask(mainIntent, null);
                    }
                }
            }, false, onEnd);
        }

        /// <summary>
        /// Runs before start or resume; onPrepareEnd is only called once the dialog request
        /// finishes, or with false right away when the room has no NPCs.
        /// </summary>
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            InitParamFromIntent(intent);

            // The list is reused between starts, so it is emptied before being filled for the
            // current room type.
            m_npcTalkerList.Clear();
            ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            context.GetLBStationContext().GetNpcTalkerInRoom(m_roomType, m_npcTalkerList);

            // An empty room shows an error tip, leaves for the main UI and reports false, so the
            // start does not go on.
            if (m_npcTalkerList.Count == 0)
            {
                Debug.LogWarning(string.Format("[NpcNpcListDialogUITask]RoomType:{0},没有Npc", m_roomType));
                TipWindowUITask.ShowTipWindowWithErrorCode(-1010, true);
                ReturnToMainUI();
                onPrepareEnd(false);
                return;
            }

            //为Npc排序
            m_npcTalkerList.Sort(NpcTalkerComparer);

            // Selection priority: the passed-in NPC id, then the first NPC with a quest to
            // complete, then the first with a quest to accept, and otherwise index 0. For example,
            // with no target id and only the NPC at index 2 having a quest to complete, index 2 is
            // selected.
            LBNpcTalkerBase candidateNpc = null;
            int selectIndex = 0;
            //从外部传入的npcId(主要是用于任务指引)
            candidateNpc = FindTalkToNpc(out selectIndex);
            //第一个状态是可以完成任务的Npc
            if (candidateNpc == null)
            {
                candidateNpc = FindQuestCompleteNpc(out selectIndex);
            }
            //第二个状态是可以接任务的Npc
            if (candidateNpc == null)
            {
                candidateNpc = FindQuestAcceptNpc(out selectIndex);
            }

            //如果找到则在列表中选中这个Npc
            if (candidateNpc != null)
            {
                // The id combines the current solar system, the character's station and the chosen
                // talker id; the dialog request below uses its NpcId.
                m_currentNpcDNId = new NpcDNId(context.CurrSolarSystemId, context.GetLBCharacter().GetSpaceStationId(), candidateNpc.GetNpcTalkerId(), false);
                m_currNpcIndex = selectIndex;
                // Resets the option page so the new NPC's options are shown from the first one.
                m_currentOptionTopIndex = 0;
            }
            //否则找第一个Npc
            else
            {
                m_currentNpcDNId = new NpcDNId(context.CurrSolarSystemId, context.GetLBCharacter().GetSpaceStationId(), m_npcTalkerList[0].GetNpcTalkerId(), false);
                m_currNpcIndex = 0;
                m_currentOptionTopIndex = 0;
            }

            //请求当前Npc Talker的对白信息
            GetCurrentNpcTalkerDialogInfoFromServer(onPrepareEnd);
        }

        /// <summary>
        /// Turns the 3D background blur on before the base start pipeline runs.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            //打开模糊背景
            SceneManager.Instance.Enable3DLayerBlur(true);
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Re-pushes whichever of the two layers is not in the scene stack, then turns the blur
            // back on before the base resume.
            InitLayerState();
            SceneManager.Instance.Enable3DLayerBlur(true);
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnPause()
        {
            // Clears the selection and the cache of loaded dynamic resources, so the next resume
            // chooses and loads them again in prepare.
            m_currentNpcDNId = null;
            m_currNpcIndex = 0;
            m_dynamicResCacheDict.Clear();
            //关闭模糊背景
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnPause();
        }

        protected override void OnStop()
        {
            // Removes the handlers added in InitAllUIControllers, each only if its controller was
            // found.
            if (m_npcTalkerUICtrl != null)
            {
                m_npcTalkerUICtrl.EventOnNpcDialogOptionClick -= OnDialogOptionClick;
            }
            if (m_npcListCtrl != null)
            {
                m_npcListCtrl.EventOnNpcItemToggleChanged -= OnNpcItemClick;
            }
            //关闭模糊背景
            SceneManager.Instance.Enable3DLayerBlur(false);

            base.OnStop();
        }

        protected override void ClearContextOnPause()
        {
            // The room type and target NPC are cleared together with the base context whenever the
            // task pauses.
            m_roomType = SpaceStationRoomType.SpaceStationRoomType_NONE;
            m_talkToNpcId = 0;
            base.ClearContextOnPause();
        }

        void InitParamFromIntent(UIIntent intent)
        {
            // The intent is cast to UIIntentCustom, matching the type that ShowNpcListDialog
            // builds.
            UIIntentCustom intentCustom = intent as UIIntentCustom;
            m_roomType = intentCustom.GetStructParam<SpaceStationRoomType>(NpcListDialogCustomParamKey_RoomType);
            m_mainUIIntent = intentCustom.GetClassParam<UIIntent>(NpcListDialogCustomParamKey_MainUIIntent);
            m_talkToNpcId = intentCustom.GetStructParam<int>(NpcListDialogCustomParamKey_TalkToNpcId);
            m_backgroundManager = intentCustom.GetClassParam<IUIBackgroundManager>(NpcListDialogCustomParamKey_BackgroundManager);
            //进入后把m_talkToNpcId清空避免影响后续的跳转
            intentCustom.SetParam(NpcListDialogCustomParamKey_TalkToNpcId, 0);
        }

        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            // The base setup runs first, and then both layers are pushed onto the scene stack.
            base.InitLayerStateOnLoadAllResCompleted();
            InitLayerState();
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (m_uiCtrlArray.Length > 0)
            {
                // Each event is subscribed only when the cast to the expected controller type
                // succeeds.
                m_npcTalkerUICtrl = m_uiCtrlArray[0] as NpcTalkerDialogUIController;
                if (m_npcTalkerUICtrl != null)
                {
                    m_npcTalkerUICtrl.EventOnNpcDialogOptionClick += OnDialogOptionClick;
                }
                m_npcListCtrl = m_uiCtrlArray[1] as NpcListDialogUIController;
                if (m_npcListCtrl != null)
                {                    
                    m_npcListCtrl.EventOnNpcItemToggleChanged += OnNpcItemClick;
                }
            }
        }

        void InitLayerState()
        {
            // With fewer than two loaded layers, an error is logged and no layer is pushed.
            if (m_layerArray.Length < 2)
            {
                Debug.LogError("Not enough layer loaded!");
            }
            else
            {
                // A layer already in the stack is not pushed again, which lets this run on both
                // load and resume.
                if (m_layerArray[0].State != SceneLayerBase.LayerState.InStack)
                {
                    SceneManager.Instance.PushLayer(m_layerArray[0]);
                }
                if (m_layerArray[1].State != SceneLayerBase.LayerState.InStack)
                {
                    SceneManager.Instance.PushLayer(m_layerArray[1]);
                }
            }
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            // Always true, so every pipeline run calls CollectAllDynamicResForLoad for the current
            // dialog.
            return true;
        }

        /// <summary>
        /// Builds a list of sprite paths for the current state, and the Contains checks keep each
        /// path to one entry.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPathList = new List<string>();

            //只有在npc选择没有发生变化的时候才添加Npc列表需要的图片资源
            if(!IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsNpcSelectionChanged))
            {
                //Npc列表相关资源
                foreach (LBNpcTalkerBase npc in m_npcTalkerList)
                {
                    //Npc头像
                    ConfigDataNpcTalkerInfo confInfo = npc.GetConfInfo();
                    // Each NPC's square icon comes from its config resource entry; these are
                    // skipped when only the selection changed, because the list is not redrawn
                    // then.
                    ConfigDataNpcTalkerResInfo resInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(confInfo.ResId);
                    string path = CommonLogicUtil.GetSquareIconSpriteResFullPath(
                        "Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", resInfo.ResPath);
                    if (!string.IsNullOrEmpty(path) && !resPathList.Contains(path))
                    {
                        resPathList.Add(path);
                    }
                }
            }

            // The body image belongs to the talker resolved from the current dialog id and the
            // selected NPC, which can differ from the list entry.
            bool candidateDialogIsSameAsShowIn = false;
            ConfigDataNpcTalkerInfo activeTalker = NPCChatHelper.GetNpcTalkerInfoForDialog(
                m_currentDialogInfo.DialogId, out candidateDialogIsSameAsShowIn, null, m_currentNpcDNId);
            //Npc身体
            string bodyIconPath = NPCChatHelper.GetNpcBodyIconPathByTalkerInfo(activeTalker);
            if (!string.IsNullOrEmpty(bodyIconPath) && !resPathList.Contains(bodyIconPath))
            {
                resPathList.Add(bodyIconPath);
            }
            //未知宇航员身体
            string unnkownBodyIconPath = CommonLogicUtil.GetNpcBodySpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", "Group01_ABS/Icon_UnknownCharacter");
            // The unknown-character body is added whenever its path is non-empty, without the
            // duplicate check used for the other paths.
            if (!string.IsNullOrEmpty(unnkownBodyIconPath))
            {
                resPathList.Add(unnkownBodyIconPath);
            }

            // Adds one icon per dialog option, skipping empty and repeated paths.
            foreach (NpcDialogOptInfo currOpt in m_currentDialogInfo.OptList)
            {
                //任务对话中的选项
                string iconResPath = string.Empty;
                if (currOpt.OptType != NpcDialogOptType.QuestCondCommitItem)
                {
                    iconResPath = NpcUIHelper.GetNpcDialogOptionIconResPath(currOpt);
                }
                else
                {
                    iconResPath = NpcUIHelper.GetNpcDialogOptionIconResPath(currOpt);
                }
                if (!string.IsNullOrEmpty(iconResPath) && !resPathList.Contains(iconResPath))
                {
                    resPathList.Add(iconResPath);
                }
            }

            //下一页箭头资源
            if (m_currentDialogInfo.OptList.Count > NpcTalkerDialogUIController.MaxOptionCountInOnePage && !resPathList.Contains("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_Next.png@Icon_UI_Dialogue_Next"))
            {
                // The next-page arrow is loaded only when the options do not fit on one page; for
                // example, with a page size of 4 and 5 options, it is added.
                resPathList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_Next.png@Icon_UI_Dialogue_Next");
            }

            return resPathList;
        }

        protected override void UpdateView()
        {
            // The child processes run in parallel: the dialog panel always updates, and the list
            // panel only updates when the selection did not change.
            CommonUIStateEffectProcess parallelProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel);
            //处理Npc对白界面的innerView
            CommonUIStateEffectProcess npcInnerViewProcess = UpdateNpcTalkerDialogUI();
            parallelProcess.AddChild(npcInnerViewProcess);
            //Npc列表只有在选中的Npc没有发生变化的时候才刷新
            if(!IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsNpcSelectionChanged))
            {
                // An index past the end of the list falls back to the first NPC.
                if (m_currNpcIndex >= m_npcTalkerList.Count)
                {
                    m_currNpcIndex = 0;
                }
                CommonUIStateEffectProcess npcListProcess = UpdateNpcListUI(m_currNpcIndex);
                parallelProcess.AddChild(npcListProcess);

                // The scroll runs through ExecAfterTicks one tick later instead of right away,
                // after the list process has been set up.
                ExecAfterTicks(() =>
                {
                    m_npcListCtrl.SetMenuItemScrollToViewBottom(m_currNpcIndex);
                }, 1);


            }
            // When all the panel processes finish, the guide trigger for this screen fires and the
            // quick-jump guide is checked.
            PlayUIProcess(parallelProcess, true, (process, result) =>
            {
                UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_EnterNpcListDialogUI);
                RepeatGuideStepOne();
            });
        }      

        CommonUIStateEffectProcess UpdateNpcListUI(int selectIndex)
        {
            // Fills the list with the selected index, the sorted NPCs and the loaded resource
            // cache, then returns the process that shows the panel.
            m_npcListCtrl.SetNpcListInfo(selectIndex, m_npcTalkerList, m_dynamicResCacheDict);
            return m_npcListCtrl.GetPanelShorOrHideUIProcess(true);
        }
        

        /// <summary>
        /// Used by List.Sort in PrepareForStartOrResume; that sort is not stable, so NPCs that
        /// compare as equal may end up in any order.
        /// </summary>
        int NpcTalkerComparer(LBNpcTalkerBase npcA, LBNpcTalkerBase npcB)
        {
            int npcASortOrder = npcA.GetConfInfo().SortOrder;
            // Shop NPCs sort first, then NPCs with a positive sort order in ascending order, and
            // NPCs with a sort order of zero or less sort last. With orders 3 and 7, the result is
            // 3 - 7 = -4, so the order-3 NPC comes first. Two shop NPCs, or two NPCs with a sort
            // order of zero or less, compare as equal.
            int npcBSortOrder = npcB.GetConfInfo().SortOrder;
            //商店的Npc排在最前面 排序值不大于0的Npc排在后面 其余按排序值从小到大
            //只有初始化时会排序
            if (npcA.GetConfInfo().FunctionType == NpcFunctionType.NpcFunctionType_PanGalaNpcShop)
            {
                return npcB.GetConfInfo().FunctionType == NpcFunctionType.NpcFunctionType_PanGalaNpcShop ? 0 : -1;
            }
            else if (npcB.GetConfInfo().FunctionType == NpcFunctionType.NpcFunctionType_PanGalaNpcShop)
            {
                return 1;
            }
            else if(npcASortOrder <= 0)
            {
                return npcBSortOrder <= 0 ? 0 : 1;
            }
            else if(npcBSortOrder <= 0)
            {
                return -1;
            }
            return npcASortOrder - npcBSortOrder;
        }

        #region PipeLine

        /// <summary>
        /// 需要在pipeline中更新相应数据的标记
        /// </summary>
        protected enum PipeLineStateMaskType : int
        {
            /// <summary>
            /// Bit index passed to the pipeline context's update mask.
            /// </summary>
            IsNpcSelectionChanged = 0,
        }

        protected bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            // True when the mask bit was set for the pipeline run in progress.
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        protected void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            // Set by OnNpcItemClick just before StartUpdatePipeLine, so that run skips list icons
            // and the list refresh.
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }
        /// <summary>
        /// 在NPC列表中点击某一个Npc处理的相关代码
        /// </summary>
        /// <param name="npcId"></param>
        public void OnNpcItemClick(int npcId)
        {
            // Clicking the NPC that is already selected does nothing.
            if (m_currentNpcDNId.NpcId != npcId)
            {
                // The new id is written before the request because
                // GetCurrentNpcTalkerDialogInfoFromServer reads it, and the old id is put back if
                // the server reports an error.
                int prevNpcId = m_currentNpcDNId.NpcId;
                m_currentNpcDNId.NpcId = npcId;
                GetCurrentNpcTalkerDialogInfoFromServer((bool rst) =>
                {
                    if (rst)
                    {
                        m_currentOptionTopIndex = 0;
                        EnablePipelineStateMask(PipeLineStateMaskType.IsNpcSelectionChanged);
                        StartUpdatePipeLine();
                    }
                    else
                    {
                        m_currentNpcDNId.NpcId = prevNpcId;
                        Debug.LogError("GetCurrentNpcTalkerDialogInfoFromServer failed");
                    }
                });
            }
        }


        #endregion

        /// <summary>
        /// Handles the station reply for the next dialog. On success it hides the list panel,
        /// pauses and opens the single-NPC dialog task, and on a result error it shows a tip and
        /// returns to the main intent; a network error does neither.
        /// </summary>
        protected override void SendInStationNextDailogNetworkReq(int nextDlgId)
        {
            InStationNpcDialogNextReqNetTask netTask = new InStationNpcDialogNextReqNetTask(nextDlgId);
            netTask.EventOnStop += (Task task) =>
            {
                InStationNpcDialogNextReqNetTask returnTask = task as InStationNpcDialogNextReqNetTask;
                if (returnTask.IsNetworkError)
                {
                    return;
                }
                if (returnTask.NextNpcDialogReqResult == 0)
                {
                    PlayUIProcess(m_npcListCtrl.GetPanelShorOrHideUIProcess(false), true, (process, result) =>
                    {
                        ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                        NpcDNId dnId = new NpcDNId(context.CurrSolarSystemId, context.GetLBCharacter().GetSpaceStationId(), returnTask.NpcId, false);
                        // The dialog task is told whether the reply's NPC differs from the one
                        // selected here, through its last argument.
                        bool isSameNpcTalker = NpcDNId.Equals(m_currentNpcDNId, dnId);
                        Pause();
                        NpcTalkerDialogUITask.StartNpcTalkerDialog(m_mainUIIntent, dnId, returnTask.DialogInfo, null, true, !isSameNpcTalker);
                    });
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(returnTask.NextNpcDialogReqResult, true);
                    PlayUIProcess(m_npcListCtrl.GetPanelShorOrHideUIProcess(false), true, (process, result) =>
                    {
                        Pause();
                        UIManager.Instance.ReturnUITask(m_mainUIIntent);
                    });
                }
            };
            netTask.Start();
        }

        /// <summary>
        /// Works like the station variant, but the NPC id has zero system and station parts and the
        /// last flag passed to the dialog task is always true.
        /// </summary>
        protected override void SendInSpaceNextDialogNetworkReq(uint sceneInstanceId, int nextDlgId)
        {
            InSpaceNpcDialogNextReqNetTask netTask = new InSpaceNpcDialogNextReqNetTask(sceneInstanceId, nextDlgId);
            netTask.EventOnStop += (Task task) =>
            {
                InSpaceNpcDialogNextReqNetTask returnTask = task as InSpaceNpcDialogNextReqNetTask;
                if (returnTask.IsNetworkError)
                {
                    return;
                }
                if (returnTask.NextNpcDialogReqResult == 0)
                {
                    PlayUIProcess(m_npcListCtrl.GetPanelShorOrHideUIProcess(false), true, (process, result) =>
                    {
                        Pause();
                        NpcDNId dnId = new NpcDNId(0, 0, returnTask.NpcId, false);
                        NpcTalkerDialogUITask.StartNpcTalkerDialog(m_mainUIIntent, dnId, returnTask.DialogInfo, null, true, true);
                    });
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(returnTask.NextNpcDialogReqResult, true);
                    PlayUIProcess(m_npcListCtrl.GetPanelShorOrHideUIProcess(false), true, (process, result) =>
                    {
                        Pause();
                        UIManager.Instance.ReturnUITask(m_mainUIIntent);
                    });
                }
            };
            netTask.Start();
        }

        /// <summary>
        /// Requests the opening dialog for m_currentNpcDNId.NpcId. A zero result stores the dialog
        /// info and any other result is logged; the callback receives whether the result was zero,
        /// and on a network error it returns without calling onNetRequestEnd.
        /// </summary>
        void GetCurrentNpcTalkerDialogInfoFromServer(Action<bool> onNetRequestEnd)
        {
            InStationNpcDialogStartReqNetTask netTask = new InStationNpcDialogStartReqNetTask(m_currentNpcDNId.NpcId);
            netTask.EventOnStop += (Task task) =>
            {
                InStationNpcDialogStartReqNetTask returnTask = task as InStationNpcDialogStartReqNetTask;
                if (returnTask.IsNetworkError)
                {
                    return;
                }

                if (returnTask.StartNpcDialogReqResult == 0)
                {
                    m_currentDialogInfo = returnTask.DialogInfo;
                }
                else
                {
                    Debug.LogError(string.Format("InStationNpcDialogStartReqNetTask return error !! errorCode:{0}", returnTask.StartNpcDialogReqResult));
                }

                if (onNetRequestEnd != null)
                {
                    onNetRequestEnd(returnTask.StartNpcDialogReqResult == 0);
                }
            };
            netTask.Start();
        }

        /// <summary>
        /// The leave-talk audio plays only when dialog info exists, and the task pauses before
        /// returning to the main intent, if there is one.
        /// </summary>
        void ReturnToMainUI()
        {
            if (m_currentDialogInfo != null)
            {
                bool isSameAsShowIn = true;
                ConfigDataNpcTalkerInfo talkerInfo = NPCChatHelper.GetNpcTalkerInfoForDialog(m_currentDialogInfo.DialogId, out isSameAsShowIn, null, m_currentNpcDNId);
                NPCChatHelper.PlayNpcLeaveTalkAudio(talkerInfo);
            }
            Pause();
            //返回主界面
            if (m_mainUIIntent != null)
            {
                UIManager.Instance.ReturnUITask(m_mainUIIntent);
            }
        }

        /// <summary>
        /// Returns the first NPC whose talker id matches m_talkToNpcId, along with its position; a
        /// zero id skips the search.
        /// </summary>
        LBNpcTalkerBase FindTalkToNpc(out int selectIndex)
        {
            selectIndex = 0;
            if (m_talkToNpcId == 0)
            {
                return null;
            }
            int index = 0;
            foreach (LBNpcTalkerBase npc in m_npcTalkerList)
            {
                if (npc.GetNpcTalkerId() == m_talkToNpcId)
                {
                    selectIndex = index;
                    return npc;
                }
                index++;
            }
            return null;
        }

        /// <summary>
        /// Linear scan for the first NPC with a quest to complete; selectIndex stays 0 when none
        /// matches.
        /// </summary>
        LBNpcTalkerBase FindQuestCompleteNpc(out int selectIndex)
        {
            selectIndex = 0;
            int index = 0;
            foreach (LBNpcTalkerBase npc in m_npcTalkerList)
            {
                if (npc.HasQuest2Complete())
                {
                    selectIndex = index;
                    return npc;
                }
                index++;
            }
            return null;
        }

        /// <summary>
        /// Same scan as FindQuestCompleteNpc, but for a quest to accept.
        /// </summary>
        LBNpcTalkerBase FindQuestAcceptNpc(out int selectIndex)
        {
            selectIndex = 0;
            int index = 0;
            foreach (LBNpcTalkerBase npc in m_npcTalkerList)
            {
                if (npc.HasQuest2Accept())
                {
                    selectIndex = index;
                    return npc;
                }
                index++;
            }
            return null;
        }

        /// <summary>
        /// The guide step is only repeated on the first pipeline run or on a resume.
        /// </summary>
        public void RepeateGuideStepStart()
        {
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                RepeatGuideStepOne();
            }
        }

        /// <summary>
        /// A non-zero QuickJump value in the current intent starts a guide that points at the first
        /// option's text. A tap inside it hides the dialog panel, pauses and opens the NPC shop in
        /// buy mode, copying ItemType and QuickJump into the new intent; a tap outside pauses and
        /// returns to the main intent.
        /// </summary>
        public void RepeatGuideStepOne()
        {
            UIIntentCustom intent = m_currIntent as UIIntentCustom;
            if (intent != null)
            {
                int parminID = intent.GetStructParam<int>("QuickJump");
                if (parminID != 0)
                {
                    RectTransform targetRect = m_npcTalkerUICtrl.Option1.GetComponentInChildren<Text>().rectTransform;
                    RepeatableUserGuideUITask.StartRepeatableUserGuideUITask(
                        MainLayer.LayerCamera,
                        targetRect,
                        (bool isInRect) =>
                        {
                            if (!isInRect)
                            {
                                Pause();
                                //返回主界面
                                if (m_mainUIIntent != null)
                                {
                                    UIManager.Instance.ReturnUITask(m_mainUIIntent);
                                }
                            }
                            else
                            {
                                PlayUIProcess(m_npcTalkerUICtrl.GetPanelShorOrHideUIProcess(false), true, (process, result) =>
                                {
                                    Pause();
                                    UIIntentCustom intentReturn = new UIIntentCustom("NpcShopMainUITask", "NpcShopMainUITaskMode_Buy");
                                    intentReturn.SetParam("ItemType", intent.GetStructParam<int>("ItemType"));
                                    intentReturn.SetParam("QuickJump", intent.GetStructParam<int>("QuickJump"));
                                    UIManager.Instance.StartUITask(intentReturn, true);
                                });
                            }
                        }
                        );
                }
            }
        }
        /// <summary>
        /// Gives the base class the two layer descriptions in their required order.
        /// </summary>
        protected override UITaskBase.LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        /// <summary>
        /// Gives the base class the controller descriptions, whose order InitAllUIControllers
        /// depends on.
        /// </summary>
        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }

        /// <summary>
        /// Name used for the intent built in ShowNpcListDialog.
        /// </summary>
        public const string TaskName = "NpcListDialogUITask";
    }
}
