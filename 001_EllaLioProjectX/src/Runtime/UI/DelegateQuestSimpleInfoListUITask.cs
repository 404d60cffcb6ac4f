/*
 * Drives a screen listing the player's finished delegate missions, filtered by signal type and
 * ordered by descending complete time, with one representative captain picked per mission. The
 * base pipeline asks IsNeedUpdateDataCache and UpdateDataCache to rebuild the lists from the
 * player context. It then calls CollectAllDynamicResForLoad to gather icons, including each picked
 * captain's portrait, and InitAllUIControllers and UpdateView to hand the lists to the controller.
 * Filter clicks and successful mission complete or cancel events set a PipeLineMaskType mask and
 * restart the pipeline, so the same path reruns. Network handlers are attached on resume and
 * controller init, and detached on pause and stop.
 */
#region using

using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.ConfigData;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime;

#endregion

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// UI task whose state is the filtered mission list and a captain list of the same length and
    /// order; the controller reads both by item index.
    /// </summary>
    public class DelegateQuestSimpleInfoListUITask : UITaskBase
    {
        /// <summary>
        /// Target task name placed in the intent built by StartDelegateQuestSimpleInfoListUITask,
        /// so it has to match the name the UI manager knows this task by.
        /// </summary>
        public const string TaskName = "DelegateQuestSimpleInfoListUITask";

        /// <summary>
        /// Only builds the layer and controller descriptors and empty lists; the filter list stays
        /// null until the first UpdateDataCache run.
        /// </summary>
        public DelegateQuestSimpleInfoListUITask(string name)
            : base(name)
        {
            m_isNeedLastItemTips = false;
            m_historyDelegateSimpleInfoList = new List<DelegateMissionInfo>();
            m_showCaptainInfoList = new List<NpcCaptainInfo>();
            // The layer name here has to equal m_attachLayerName in the controller descriptor
            // below, or the controller has no layer to attach to.
            m_layerDescArray = new[]
            {
                new LayerDesc
                {
                    m_layerName = "DelegateQuestSimpleInfoListLayer",
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InStation_ABS/DelegateLogUIPrefab.prefab",
                    m_isUILayer = true,
                },
            };

            m_uiCtrlDescArray = new[]
            {
                new UIControllerDesc
                {
                    m_attachLayerName = "DelegateQuestSimpleInfoListLayer",
                    m_attachPath = "DelegateLogUIPrefab",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.DelegateQuestSimpleInfoListUIController"),
                    m_ctrlName = "DelegateQuestSimpleInfoListUIController",
                },
            };
        }

        /// <summary>
        /// Wraps returnIntent in a UIIntentReturnable so the close button can go back to that
        /// screen later. Logs an error and returns null when the started task is not of this type.
        /// </summary>
        public static DelegateQuestSimpleInfoListUITask StartDelegateQuestSimpleInfoListUITask(UIIntent returnIntent,
            Action onResLoadEnd = null)
        {
            var intent = new UIIntentReturnable(returnIntent, TaskName);

            var task = UIManager.Instance.StartUITask(intent, true, false, onResLoadEnd) as DelegateQuestSimpleInfoListUITask;
            if (task == null)
            {
                Debug.LogError("Start DeletegateQuestSimpleInfoListUITask Fail !");
            }

            return task;
        }


        #region Base UITask Methods

        /// <summary>
        /// Turns on the 3D layer blur before the base start pipeline runs; OnPause and OnStop turn
        /// it off again.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            SceneManager.Instance.Enable3DLayerBlur(true);

            return base.OnStart(intent, onPipelineEnd);
        }

        /// <summary>
        /// Pushes the main layer back onto the scene stack only when it is not already there, then
        /// restores blur and the network handlers that OnPause removed.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }

            SceneManager.Instance.Enable3DLayerBlur(true);

            RegisterNetWorkEvent();

            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnPause()
        {
            UnRegisterNetWorkEvent();

            SceneManager.Instance.Enable3DLayerBlur(false);

            // Writes the current mode into the intent, so that a later resume from this intent
            // comes back in the same mode.
            m_currIntent.TargetMode = m_currMode;

            base.OnPause();
        }

        /// <summary>
        /// UI events are unregistered only when a controller exists, because InitAllUIControllers
        /// registers them only in that case.
        /// </summary>
        protected override void OnStop()
        {
            SceneManager.Instance.Enable3DLayerBlur(false);

            if (m_mainCtrl != null)
            {
                m_mainCtrl.Clear();

                UnRegisterUIEvent();
            }

            if (PlayerCtx != null)
            {
                UnRegisterNetWorkEvent();
            }

            base.OnStop();
        }

        /// <summary>
        /// Shows the "already last report" tip once each time the list reaches its end. The flag is
        /// set whenever the view is away from the end and cleared when the tip shows. It starts
        /// false, so a list that opens already at its end shows no tip until the user scrolls away
        /// and back.
        /// </summary>
        protected override void OnTick()
        {
            base.OnTick();

            if (m_mainCtrl != null)
            {
                m_mainCtrl.m_corutineHelepr.Tick();
                if (m_mainCtrl.IsScrollViewInEnd() == true)
                {
                    if (m_isNeedLastItemTips == true)
                    {
                        m_isNeedLastItemTips = false;
                        TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_DelegateQuestSimpleInfoListAlreadyLastReport);
                    }
                }
                else
                {
                    m_isNeedLastItemTips = true;
                }
            }
            

        }

        /// <summary>
        /// Dynamic resources are reloaded on the first run, on resume, or when the mission list
        /// changed. A filter change alone does not set this.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            return m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume || m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.DelegateItemListCacheChange);
        }

        /// <summary>
        /// The data cache is rebuilt on the first run, on resume, or when either mask bit is set,
        /// so filter clicks and mission events both reach UpdateDataCache.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume ||
                   m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.FilterChange) ||
                   m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.DelegateItemListCacheChange);
        }

        protected override void UpdateDataCache()
        {
            // On the first run and on every resume, the filter is reset to both signal types, so a
            // filter chosen before a pause is not kept.
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                m_filterList = new List<SignalType>()
                {
                    SignalType.SignalType_DelegateFight,
                    SignalType.SignalType_DelegateMineral,
                };
            }

            // Rebuilds the history list from scratch on each run, keeping only missions whose
            // source signal type is in the current filter.
            m_historyDelegateSimpleInfoList.Clear();
            var missionList = PlayerCtx.GetLBDelegateMission().GetHistoryDelegateMissionList();
            foreach (var delegateItem in missionList)
            {
                if (m_filterList.Exists(e => e == delegateItem.m_sourceSignal.m_type))
                {
                    m_historyDelegateSimpleInfoList.Add(delegateItem);
                }
            }

            // The comparison returns -1 when a completed later, so larger m_completeTime comes
            // first: times 300, 100, 200 end up as 300, 200, 100. List.Sort is not stable, so
            // missions with equal times may swap places between runs.
            m_historyDelegateSimpleInfoList.Sort((a, b) =>
            {
                if (a.m_completeTime > b.m_completeTime)
                {
                    return -1;
                }
                if (a.m_completeTime < b.m_completeTime)
                {
                    return 1;
                }

                return 0;
            });

            // Builds one captain per mission, in the same order as the sorted list. The highest
            // GetLevel wins, and a level tie goes to the larger m_subRank. A tie on both keeps the
            // earlier captain. Example: (level 5, sub 1), (level 7, sub 0), (level 7, sub 2)
            // selects the third.
            m_showCaptainInfoList.Clear();
            foreach (var delegateMissionInfo in m_historyDelegateSimpleInfoList)
            {
                // Requires each mission to have at least one captain; indexing [0] on an empty
                // list throws.
                var importantCaptain = delegateMissionInfo.m_captainList[0];
                foreach (var captain in delegateMissionInfo.m_captainList)
                {
                    if (captain.GetLevel() > importantCaptain.GetLevel())
                    {
                        importantCaptain = captain;
                    }
                    else if (captain.GetLevel() == importantCaptain.GetLevel())
                    {
                        var rankTypeA = captain.m_staticInfo.m_subRank;
                        var rankTypeB = importantCaptain.m_staticInfo.m_subRank;
                        if (rankTypeA > rankTypeB)
                        {
                            importantCaptain = captain;
                        }
                    }
                }

                m_showCaptainInfoList.Add(importantCaptain);
            }

        }

        /// <summary>
        /// Returns the asset paths the task loads before UpdateView. These are the profession
        /// icons, a fixed error icon, five fixed images and one portrait per shown captain.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            var resList = new List<string>();

            NpcUIHelper.CollectProfessionTypeIconResPath(resList);
            resList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_Item_Error.png@Icon_Item_Error");
            resList.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/R1Image.png@R1Image");
            resList.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/R2Image.png@R2Image");
            resList.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/R3Image.png@R3Image");
            resList.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/R4Image.png@R4Image");
            resList.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/R5Image.png@R5Image");
            
            //加载NPC图片
            foreach (var item in m_showCaptainInfoList)
            {
                // Null captains are skipped and add no portrait.
                if (item != null)
                {
                    // The captain's m_resId is looked up in the NPC talker config, and its ResPath
                    // is turned into a full square-icon path under the character image folder.
                    var npcResId = item.m_staticInfo.m_resId;
                    var configDataNpcTalkerResInfo =
                        ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(npcResId);
                    var resPath =
                        CommonLogicUtil.GetSquareIconSpriteResFullPath(
                            "Assets/GameProject/RuntimeAssets/UI/UIImages/Character/",
                            configDataNpcTalkerResInfo.ResPath);

                    // Avoids duplicates: two missions with the same captain portrait add its path
                    // only once, and empty paths are dropped.
                    if (string.IsNullOrEmpty(resPath) == false && resList.Contains(resPath) == false)
                    {
                        resList.Add(resPath);
                    }
                }
            }

            return resList;
        }

        /// <summary>
        /// The first controller in the array is taken as the main controller. Events are only
        /// registered when it exists and has the expected type.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (m_uiCtrlArray != null && m_uiCtrlArray.Length >= 1)
            {
                m_mainCtrl = m_uiCtrlArray[0] as DelegateQuestSimpleInfoListUIController;

                RegisterUIEvent();
                RegisterNetWorkEvent();
            }
        }

        /// <summary>
        /// The panel and filter toggles are refreshed on every pipeline run, including filter
        /// changes and mission events.
        /// </summary>
        protected override void UpdateView()
        {
            m_mainCtrl.UpdateMissionQuestSimpleInfoListPanel(m_historyDelegateSimpleInfoList, m_showCaptainInfoList, m_dynamicResCacheDict);
            m_mainCtrl.SetFilterListState(m_filterList);

            // The open animation plays only on the first run or resume. The filter panel is hidden
            // as part of that animation, and m_isFilterPanelShow is reset to match, so the next
            // toggle click shows it.
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                //正常打开时，
                var normalPlayProcess = m_mainCtrl.GetUIShowOrHideUIProcess(true, false);
                m_isFilterPanelShow = false;
                var normalPlayFilterPanelProcess = m_mainCtrl.GetShowOrHideFilterPanelProcess(false, true);
                normalPlayProcess.AddChild(normalPlayFilterPanelProcess);

                PlayUIProcess(normalPlayProcess);
            }
        }

        #endregion

        #region Event Process

        /// <summary>
        /// Sends the mission at itemIndex as a chat link, passing the current intent along.
        /// </summary>
        void OnShareButtonClick(int itemIndex)
        {
            Debug.Log("OnShareButtonClick");
            ChatLinkSendUITask.SendDelegateMissionItemChatLink(m_historyDelegateSimpleInfoList[itemIndex], m_currIntent);
        }

        /// <summary>
        /// Opens the fleet detail screen for the clicked mission, with this task's intent as the
        /// return target.
        /// </summary>
        void OnDelegateMissionItemClick(int itemIndex)
        {
            Debug.Log("OnDelegateMissionItemClick");

            // Pause runs only after the index check passes, so an out-of-range click leaves this
            // task active.

            if (itemIndex < m_historyDelegateSimpleInfoList.Count)
            {
                Pause();
                var delegateInfo = m_historyDelegateSimpleInfoList[itemIndex];
                DelegateMissionFleetDetailUITask.StartDelegateMissionFleetDetailUITask(delegateInfo, m_currIntent);
            }
            else
            {
                Debug.Log("OnDelegateMissionItemClick::Error Index Out");
            }
        }

        /// <summary>
        /// Plays the hide animation first. Only in its completion callback does it pause this task
        /// and return to the screen stored in the returnable intent, logging an error when that
        /// return fails.
        /// </summary>
        private void OnCloseButtonClick(UIControllerBase uCtrl)
        {
            Debug.Log("OnCloseButtonClick");
            PlayUIProcess(
                m_mainCtrl.GetUIShowOrHideUIProcess(false, false),
                true,
                (process, result) =>
                {
                    Pause();
                    var prevIntent = m_currIntent as UIIntentReturnable;
                    if (prevIntent != null)
                    {
                        var ret = UIManager.Instance.ReturnUITask(prevIntent.PrevTaskIntent);
                        if (ret == null)
                        {
                            Debug.LogError("OnCloseButtonClick::Return Fail To " + prevIntent.PrevTaskIntent.TargetTaskName);
                        }
                    }
                }
            );
        }

        /// <summary>
        /// Indices outside the list are ignored. It shows the info panel for the player in the last
        /// entry of the mission's m_invadeInfoList, so that list must not be empty.
        /// </summary>
        void OnPlayerNameButtonClick(int itemIndex)
        {
            if (itemIndex < 0 || itemIndex >= m_historyDelegateSimpleInfoList.Count)
            {
                return;
            }
            var missionInfo = m_historyDelegateSimpleInfoList[itemIndex];
            var playerSimpleInfo = missionInfo.m_invadeInfoList[missionInfo.m_invadeInfoList.Count - 1].m_playerInfo;
            var proPlayerSimplestInfo = CommonLogicUtil.Convert2ProPlayerSimplestInfo(playerSimpleInfo);
            // The panel is opened with the UseInput position type, zero vectors and a 5.0 value,
            // tagged "StartByChatPanel".
            var characterSimpleInfoUITask = CharacterSimpleInfoUITask.ShowCharacterSimpleInfoPanel(
                "StartByChatPanel", proPlayerSimplestInfo,
                new Vector3(), new Vector2(), 5.0f,
                CharacterSimpleInfoUITask.PostionType.UseInput,
                CharacterSimpleInfoUITask.DiplomacyPostionType.Left);

            // Panel button handlers are attached only when the panel task actually started.
            if (characterSimpleInfoUITask != null)
            {
                RegisterCharacterSimpleInfoEvent(characterSimpleInfoUITask);
            }
        }

        /// <summary>
        /// Flips the stored panel state and plays the matching show or hide animation, without
        /// changing the filter.
        /// </summary>
        void OnShowOrHideFilterButtonClick(UIControllerBase uCtrl)
        {
            Debug.Log("OnShowOrHideFilterButtonClick");

            m_isFilterPanelShow = !m_isFilterPanelShow;
            PlayUIProcess(m_mainCtrl.GetShowOrHideFilterPanelProcess(m_isFilterPanelShow, false));
        }

        /// <summary>
        /// Toggles one signal type in the filter. Removing the last remaining type is refused with
        /// a tip, and the method returns without closing the panel or refreshing. Example: with
        /// {Fight, Mineral}, clicking Fight leaves {Mineral}; clicking Mineral then only shows the
        /// tip.
        /// </summary>
        void OnFilterItemClick(SignalType type)
        {
            if (m_filterList.Exists(e => e == type))
            {
                if (m_filterList.Count > 1)
                {
                    m_filterList.Remove(type);
                }
                else
                {
                    TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DelegateSimplePanel_AtLeastOne));
                    return;
                }
            }
            else
            {
                m_filterList.Add(type);
            }

            // After a real change the panel is closed, and the FilterChange mask reruns the
            // pipeline so that UpdateDataCache rebuilds the list.
            m_isFilterPanelShow = false;
            PlayUIProcess(m_mainCtrl.GetShowOrHideFilterPanelProcess(m_isFilterPanelShow, false));
            m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.FilterChange);
            StartUpdatePipeLine();
            
        }

        /// <summary>
        /// Only an OK result triggers a refresh. The mask makes both the data cache and the dynamic
        /// resources reload, so newly listed captains get portraits.
        /// </summary>
        protected void OnDelegateQuestComplete(int result, List<ItemInfo> rewardList)
        {
            if (result == (int)ErrorCodes.OK)
            {
                m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.DelegateItemListCacheChange);
                StartUpdatePipeLine();
            }
        }

        /// <summary>
        /// Same refresh path as a completed mission, taken when the player cancels one and the
        /// result is OK.
        /// </summary>
        protected void OnDelegateQuestCancel(int result)
        {
            if (result == (int)ErrorCodes.OK)
            {
                m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.DelegateItemListCacheChange);
                StartUpdatePipeLine();
            }
        }

        #endregion

        #region Register / UnRegister Methods

        /// <summary>
        /// Button names must match the controller's buttons. The handlers here are removed in
        /// UnRegisterUIEvent, which OnStop calls.
        /// </summary>
        private void RegisterUIEvent()
        {
            m_mainCtrl.SetButtonClickListener("CloseButton", OnCloseButtonClick);
            m_mainCtrl.SetButtonClickListener("FilterShowOrHideButton", OnShowOrHideFilterButtonClick);
            m_mainCtrl.EventOnDelegateQuestItemClick += OnDelegateMissionItemClick;
            m_mainCtrl.EventOnFilterItemClick += OnFilterItemClick;
            m_mainCtrl.EventOnItemPlayerNameClick += OnPlayerNameButtonClick;
            m_mainCtrl.EventOnItemShareClick += OnShareButtonClick;
        }

        /// <summary>
        /// Paired with UnRegisterNetWorkEvent. OnResume and InitAllUIControllers attach these
        /// handlers, while OnPause and OnStop detach them.
        /// </summary>
        private void RegisterNetWorkEvent()
        {
            PlayerCtx.EventOnDelegateMissionBalance += OnDelegateQuestComplete;
            PlayerCtx.EventOnDelegateMissionCancelByPlayer += OnDelegateQuestCancel;
        }

        /// <summary>
        /// Clears the button listeners by name with null and removes the four item event handlers
        /// added in RegisterUIEvent.
        /// </summary>
        private void UnRegisterUIEvent()
        {
            m_mainCtrl.SetButtonClickListener("CloseButton", null);
            m_mainCtrl.SetButtonClickListener("BgButton", null);
            m_mainCtrl.SetButtonClickListener("FilterShowOrHideButton", null);
            m_mainCtrl.EventOnDelegateQuestItemClick -= OnDelegateMissionItemClick;
            m_mainCtrl.EventOnFilterItemClick -= OnFilterItemClick;
            m_mainCtrl.EventOnItemPlayerNameClick -= OnPlayerNameButtonClick;
            m_mainCtrl.EventOnItemShareClick -= OnShareButtonClick;
        }

        private void UnRegisterNetWorkEvent()
        {
            PlayerCtx.EventOnDelegateMissionBalance -= OnDelegateQuestComplete;
            PlayerCtx.EventOnDelegateMissionCancelByPlayer -= OnDelegateQuestCancel;
        }

        /// <summary>
        /// Before this task's three button handlers are added, UnRegisterOutSideBindUIEvent is
        /// called on the panel task. Null tasks are ignored.
        /// </summary>
        private void RegisterCharacterSimpleInfoEvent(CharacterSimpleInfoUITask task)
        {
            if (task != null)
            {
                task.UnRegisterOutSideBindUIEvent();
                task.EventOnCharacterDetailButtonClick += CharSimpleTask_CharacterDetailButtonClick;
                task.EventOnSendMailButtonClick += CharSimpleTask_SendMailButtonClick;
                task.EventOnTeamInviteButtonClick += CharSimpleTask_TeamInviteButtonClick;
            }
        }

        /// <summary>
        /// Does nothing while UI input is disabled. For the player's own name, it pauses and opens
        /// the character screen in Self mode. For another player it sends an observe request first.
        /// </summary>
        private void CharSimpleTask_CharacterDetailButtonClick(
            ProPlayerSimplestInfo playerInfo)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            if (PlayerCtx.m_playerName == playerInfo.Name)
            {
                Pause();
                var intent = new UIIntentReturnable(m_currIntent, "CharacterInfoUITask", "CharacterUITaskMode_Self");
                UIManager.Instance.StartUITask(intent, true);
            }
            else
            {
                var datachr =
                    new CharactorObserveReqNetTas(playerInfo.PlayerGameUserId);
                // The pause and screen switch happen only in this callback after an OK reply, so a
                // failed request keeps this task active and shows an error tip.
                datachr.EventOnStop += returnTask =>
                {
                    var charactorObserveReqNetTask = returnTask as CharactorObserveReqNetTas;
                    var result = charactorObserveReqNetTask.m_ackResult;

                    if (result == (int) ErrorCodes.OK)
                    {
                        Pause();
                        var charactorObserverAck = charactorObserveReqNetTask.m_charactorObserverAckInfo;
                        var intent = new UIIntentReturnable(m_currIntent, "CharacterInfoUITask",
                            "CharacterUITaskMode_AnotherPlayer");
                        // The observe reply is passed to the character screen as a parameter in
                        // AnotherPlayer mode.
                        intent.SetParam(CharacterInfoUITask.AnotherPlayerInfoParamName, charactorObserverAck);
                        UIManager.Instance.StartUITask(intent, true);
                    }
                    else
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
                        Debug.LogError("DelegateQuest::CharSimpleTask_CharacterDetailButtonClick CharactorObserveReqNetTas Fail: result " + result);
                    }
                };
                datachr.Start();
            }
        }

        /// <summary>
        /// Pauses this task and opens private mail to the chosen player, with this task's intent as
        /// the return target.
        /// </summary>
        private void CharSimpleTask_SendMailButtonClick(ProPlayerSimplestInfo playerInfo)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            Pause();
            MailUITask.StartTask(m_currIntent, MailUITask.Mode.SendPrivate, playerInfo);
        }

        /// <summary>
        /// Opens the team invite window over this task without pausing it, passing the player's
        /// name and game user id as intent parameters.
        /// </summary>
        private void CharSimpleTask_TeamInviteButtonClick(ProPlayerSimplestInfo playerInfo)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            var intent = new UIIntentCustom("TeamInviteWindowUITask", "TeamInviteWindowUITaskMode_Normal");
            intent.SetParam("PlayerName", playerInfo.Name);
            intent.SetParam("PlayerGameUserId", playerInfo.PlayerGameUserId);
            UIManager.Instance.StartUITask(intent, false);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Fetched from the game manager on every access rather than cached.
        /// </summary>
        ProjectXPlayerContext PlayerCtx
        {
            get { return GameManager.Instance.GetPlayerContext<ProjectXPlayerContext>(); }
        }

        protected override LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }

        #endregion

        #region Fields
        /// <summary>
        /// True while the list is away from its end, which makes the next arrival at the end show
        /// the tip.
        /// </summary>
        private bool m_isNeedLastItemTips;
        /// <summary>
        /// Missions kept by the filter, sorted by descending complete time. Item indices from the
        /// controller refer to this list.
        /// </summary>
        private List<DelegateMissionInfo> m_historyDelegateSimpleInfoList;
        /// <summary>
        /// One captain per entry of the history list, at the same index.
        /// </summary>
        private List<NpcCaptainInfo> m_showCaptainInfoList;
        private bool m_isFilterPanelShow;
        /// <summary>
        /// Signal types to show. It is null until the first UpdateDataCache run and never left
        /// empty by OnFilterItemClick.
        /// </summary>
        private List<SignalType> m_filterList;
        private DelegateQuestSimpleInfoListUIController m_mainCtrl;
        #endregion

        #region UI Layer /UIController Common Methods Override

        private LayerDesc[] m_layerDescArray;

        private UIControllerDesc[] m_uiCtrlDescArray;

        #endregion

        /// <summary>
        /// Bits passed to AddUpdateMask and IsNeedUpdate as ints (0 and 1). They decide which
        /// pipeline steps rerun.
        /// </summary>
        public enum PipeLineMaskType
        {
            FilterChange,
            DelegateItemListCacheChange,
        }
    }
}
