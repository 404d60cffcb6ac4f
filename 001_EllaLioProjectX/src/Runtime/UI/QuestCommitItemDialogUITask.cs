/*
 * Shows an NPC dialog in which the player hands over quest items to meet one completion condition
 * of a quest in progress, and sends the commit request to the server when the player confirms. A
 * static entry point builds a custom intent holding the quest instance id, the condition index and
 * an enough-items flag. OnStart and OnResume read these into fields that both
 * CollectAllDynamicResForLoad and UpdateView use to pick the talker id, item icon and dialog
 * options. Once resources are loaded, the two layers are pushed onto the scene stack, and the
 * controllers' click events are routed to the option and item handlers. Confirming starts
 * QuestCommitItemDialogNetTask, and when that task stops the dialog returns to the basic UI task.
 */
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ConfigData;
using System.Reflection;



namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// UI task that pairs an NPC talker layer with a quest item layer and keeps the quest and
    /// condition chosen by its intent for the life of the task.
    /// </summary>
    public class QuestCommitItemDialogUITask : UITaskBase
    {
        /// <summary>
        /// Looked up from the player context each time the intent is read; resource collection and
        /// UpdateView index its complete condition list with m_completeCondIndex.
        /// </summary>
        private LBProcessingQuestBase m_processingQuest;

        /// <summary>
        /// These keys are written by ShowQuestCommitItemDialogUITask and read back by
        /// InitDataFromIntent, so both sides must use the same constants.
        /// </summary>
        public const string QuestCommitItemDialogCustomParamKey_QuestInstanceId = "QuestInstanceId";
        public const string QuestCommitItemDialogCustomParamKey_CondIndex = "CondIndex";
        public const string QuestCommitItemDialogCustomParamKey_IsItemEnough = "IsItemEnough";
        public const string QuestCommitItemDialogCustomParamKey_MainUIIntent = "MainUIIntent";

        /// <summary>
        /// Position in the quest's complete condition list; it selects whose item and talker ids
        /// are shown and is sent unchanged in the commit request.
        /// </summary>
        private int m_completeCondIndex;
        /// <summary>
        /// Chooses between the talker ids in P4 and P5, and decides whether a confirm option is
        /// offered at all.
        /// </summary>
        private bool m_isItemEnough;
        private NpcTalkerDialogUIController m_npcTalkerUICtrl;
        private QuestItemForCommitUIController m_questItemUICtrl;
        /// <summary>
        /// Info panel opened from this dialog; clicking the same item again clears it instead of
        /// opening a second one.
        /// </summary>
        private ItemSimpleInfoUITask m_itemSimpleInfoUITask = null;
        /// <summary>
        /// Order matters: index 0 is the talker layer and index 1 the item layer, and
        /// InitLayerState pushes them by these positions.
        /// </summary>
        private LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc()
            {
                m_layerName = "QuestCommitItemDialogUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/Npc/NPCTalkerDialogUIPrefabNEW.prefab",
                m_isUILayer = true
            },
            new LayerDesc()
            {
                m_layerName = "QuestItemForCommitUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/Quest/QuestItemUIPrefab.prefab",
                m_isUILayer = true
            }
        };

        /// <summary>
        /// Controller order must match the positional casts in InitAllUIControllers: element 0
        /// becomes the talker controller and element 1 the item controller.
        /// </summary>
        private UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc()
            {
                m_attachLayerName = "QuestCommitItemDialogUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.NpcTalkerDialogUIController"),
                m_ctrlName = "NpcTalkerDialogUIController"
            },
            new UIControllerDesc()
            {
                m_attachLayerName = "QuestItemForCommitUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.QuestItemForCommitUIController"),
                m_ctrlName = "QuestItemForCommitUIController"
            }
        };

        public QuestCommitItemDialogUITask(string name)
            : base(name)
        {
        }

        /// <summary>
        /// P1 and P2 are stored as-is and later unboxed with an int cast, so they must hold ints.
        /// P3 is stored as a string because the reader runs int.Parse on it, where any nonzero
        /// value means enough items; for example "2" gives true and "0" gives false.
        /// </summary>
        public static void ShowQuestCommitItemDialogUITask(NpcDialogOptInfo optInfo,
            Action onEndAction = null)
        {
            UIIntentCustom intent = new UIIntentCustom("QuestCommitItemDialogUITask", null);
            intent.SetParam(QuestCommitItemDialogCustomParamKey_QuestInstanceId, optInfo.P1);
            intent.SetParam(QuestCommitItemDialogCustomParamKey_CondIndex, optInfo.P2);
            intent.SetParam(QuestCommitItemDialogCustomParamKey_IsItemEnough,
                optInfo.P3.ToString());

            UITaskBase uiTask = UIManager.Instance.StartUITask(intent, false, false);
            if (onEndAction != null && uiTask != null)
            {
                // The callback is attached only after StartUITask returns, so it runs when the
                // dialog task later stops.
                uiTask.EventOnStop += (Task task) =>
                {
                    onEndAction();
                };
            }

            // A null result is only logged; in that case onEndAction is never attached and never
            // runs.
            if (uiTask == null)
            {
                Debug.LogError("Start QuestCommitItemDialogUITask failed!");
            }
        }

        /// <summary>
        /// The intent is read before base.OnStart, because the pipeline it starts collects
        /// resources and updates the view, and both index the quest with these fields.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            InitDataFromIntent(intent);
            SceneManager.Instance.Enable3DLayerBlur(true);
            return base.OnStart(intent, onPipelineEnd);
        }

        /// <summary>
        /// Resume re-reads the intent so a newer quest or condition replaces the old one, and
        /// re-pushes any layer that has left the stack before turning the blur back on.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            InitDataFromIntent(intent);
            InitLayerState();
            SceneManager.Instance.Enable3DLayerBlur(true);
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Detaches the option handler from the talker controller and turns off the 3D blur that
        /// OnStart and OnResume turned on.
        /// </summary>
        protected override void OnStop()
        {
            if (m_npcTalkerUICtrl != null)
            {
                m_npcTalkerUICtrl.EventOnNpcDialogOptionClick -= OnDialogOptionButtonClick;
            }
            
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnStop();
        }

        protected override void OnPause()
        {
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnPause();
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        /// <summary>
        /// Builds the list of sprites UpdateView will take from m_dynamicResCacheDict: option
        /// icons, the talker body icon, the unknown-character fallback and the item icon.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            var resPathList = new List<string>();
            QuestCompleteCondInfo condInfo = m_processingQuest.GetCompleteCondList()[m_completeCondIndex];
            int npcTalkerId = 0;
            if (m_isItemEnough)
            {
                // The talker choice must match UpdateView. With enough items and P4 = 12, both
                // methods use talker 12, so the body icon loaded here is the one UpdateView later
                // looks up in the cache.
                npcTalkerId = condInfo.P4;
                var iconPath = NpcUIHelper.GetNpcDialogOptionIconResPath(NpcDialogOptType.Confirm2Server);
                if (!resPathList.Contains(iconPath))
                {
                    resPathList.Add(iconPath);
                }
            }
            else
            {
                npcTalkerId = condInfo.P5;
            }
            
            // The close option is always shown, so its icon is always loaded, while the confirm
            // icon is loaded only when items are enough.
            var closeIconPath = NpcUIHelper.GetNpcDialogOptionIconResPath(NpcDialogOptType.Close);
            if (!resPathList.Contains(closeIconPath))
            {
                resPathList.Add(closeIconPath);
            }
            
            NpcDNId npcDNId = m_processingQuest.GetCompleteCondNpcDNId();
            bool resNotExist_WhenTalkerMatchedByIdNotFound = false;
            ConfigDataNpcTalkerInfo npcTalkerInfo = NPCChatHelper.
                GetNpcTalkerInfoForDialog(npcTalkerId, out resNotExist_WhenTalkerMatchedByIdNotFound, null, npcDNId, m_processingQuest.GetConfInfo().EnvTypeId);

            var npcTalkerIconPath = NPCChatHelper.GetNpcBodyIconPathByTalkerInfo(npcTalkerInfo);
            if (!string.IsNullOrEmpty(npcTalkerIconPath))
            {
                resPathList.Add(npcTalkerIconPath);
            }
            // The fallback is always loaded so UpdateView can swap it in when the talker's own
            // icon is missing from the cache.
            var unknownNpcBodyIconPath =
                CommonLogicUtil.GetNpcBodySpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/",
                    "Group01_ABS/Icon_UnknownCharacter");
            if (!string.IsNullOrEmpty(unknownNpcBodyIconPath))
            {
                resPathList.Add(unknownNpcBodyIconPath);
            }

            resPathList.Add(ClientStoreItemBaseHelper.GetItemIconResFullPath((StoreItemType) condInfo.P1, condInfo.P2));
            // Shared item icon resources are gathered only in the initial pipeline, not when the
            // task resumes.
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resPathList);
            }

            return resPathList;
        }

        /// <summary>
        /// The layers are pushed only after every dynamic resource has loaded.
        /// </summary>
        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            base.InitLayerStateOnLoadAllResCompleted();
            InitLayerState();
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            // Controllers are taken by position, and the length checks keep a short array from
            // throwing on indexing.
            if (m_uiCtrlArray.Length > 0)
            {
                m_npcTalkerUICtrl = m_uiCtrlArray[0] as NpcTalkerDialogUIController;
                m_npcTalkerUICtrl.EventOnNpcDialogOptionClick += OnDialogOptionButtonClick;

                if (m_uiCtrlArray.Length > 1)
                {
                    m_questItemUICtrl = m_uiCtrlArray[1] as QuestItemForCommitUIController;
                    m_questItemUICtrl.EventOnRewardItemClick += OnCommitRewardItemClick;
                }
            }
        }

        protected override void UpdateView()
        {
            // Same condition lookup as CollectAllDynamicResForLoad, so the view uses the talker
            // and item whose resources were loaded.
            QuestCompleteCondInfo condInfo = m_processingQuest.GetCompleteCondList()[m_completeCondIndex];

            int npcTalkerId = 0;
            if (m_isItemEnough)
            {
                npcTalkerId = condInfo.P4;
            }
            else
            {
                npcTalkerId = condInfo.P5;
            }

            // The item controller receives the player's current count next to the required amount
            // taken from P3.
            int currCount =
                StoreItemUIHelper.GetCurrentItemCount((StoreItemType) condInfo.P1, condInfo.P2, true);
            m_questItemUICtrl.SetItemInfo((StoreItemType) condInfo.P1, condInfo.P2, false, false, currCount, condInfo.P3, m_dynamicResCacheDict);
                   
            NpcDNId npcDNId = m_processingQuest.GetCompleteCondNpcDNId();
            bool resNotExist_WhenTalkerMatchedByIdNotFound = false;
            ConfigDataNpcTalkerInfo npcTalkerInfo = NPCChatHelper.
                GetNpcTalkerInfoForDialog(npcTalkerId, out resNotExist_WhenTalkerMatchedByIdNotFound, null, npcDNId, m_processingQuest.GetConfInfo().EnvTypeId);

            string npcBodyIconPath = string.Empty;
            if (npcTalkerInfo != null)
            {
                npcBodyIconPath = NPCChatHelper.GetNpcBodyIconPathByTalkerInfo(npcTalkerInfo);
            }

            // Falls back to the unknown-character sprite when there is no talker info or its icon
            // is not in the cache.
            Sprite npcBodyIcon = CommonUIUtil.GetSpriteFromCache(m_dynamicResCacheDict, npcBodyIconPath, true);
            if (npcBodyIcon == null)
            {
                var unknownNpcBodyIconPath =
                    CommonLogicUtil.GetNpcBodySpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/",
                        "Group01_ABS/Icon_UnknownCharacter");
                npcBodyIcon = CommonUIUtil.GetSpriteFromCache(m_dynamicResCacheDict, unknownNpcBodyIconPath, true);
            }

            // With no talker info, the name is left empty instead of being looked up.
            string npcBodyName = npcTalkerInfo != null
                ? ConfigDataHelper.StringTableProvider.GetStringInStoryStringTable(npcTalkerInfo.NameStrKey)
                : string.Empty;

            string dialogContent = NPCChatHelper.GetDialogContent(npcTalkerId, npcTalkerInfo, m_processingQuest.GetQuestId());
            var optionInfoList = new List<KeyValuePair<string, NpcDialogOptType>>();
            // Option order defines the indices that OnDialogOptionButtonClick receives. With
            // enough items the list is [confirm, close]; otherwise it is [close], so index 0 means
            // close and the handler's m_isItemEnough check routes it to the return branch.
            if (m_isItemEnough)
            {
                optionInfoList.Add(new KeyValuePair<string, NpcDialogOptType>(
                    StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NpcDialogOptionConfirm),
                    NpcDialogOptType.Confirm2Server));
            }
            optionInfoList.Add(new KeyValuePair<string, NpcDialogOptType>(
                StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NpcDialogOptionClose),
                NpcDialogOptType.Close));
            m_npcTalkerUICtrl.UpdateNpcDialogContent(npcBodyIcon, npcBodyName, dialogContent, optionInfoList, false, false, m_dynamicResCacheDict);
        }

        /// <summary>
        /// Each layer is pushed only if it is not already InStack, so calling this from both the
        /// load completion and OnResume never pushes a layer twice.
        /// </summary>
        private void InitLayerState()
        {
            if (m_layerArray[0].State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[0]);
            }

            if (m_layerArray[1].State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[1]);
            }
        }

        /// <summary>
        /// Each parameter is optional; a missing key leaves the field's previous value.
        /// </summary>
        private void InitDataFromIntent(UIIntent intent)
        {
            object objVal = null;
            if ((intent as UIIntentCustom).TryGetParam(
                QuestCommitItemDialogCustomParamKey_QuestInstanceId, out objVal))
            {
                int instanceId = (int)objVal;
                var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                m_processingQuest = ctx.GetLBQuest().GetProcessingQuestByInstanceId(instanceId);
            }

            objVal = null;
            if ((intent as UIIntentCustom).TryGetParam(
                QuestCommitItemDialogCustomParamKey_CondIndex, out objVal))
            {
                m_completeCondIndex = (int)objVal;
                // Example: with three conditions, an index of 3 only logs an error and the value
                // is still stored.
                if (m_completeCondIndex >= m_processingQuest.GetCompleteCondList().Count)
                {
                    Debug.LogError("Complete condition index out of range!");
                }
            }

            objVal = null;
            if ((intent as UIIntentCustom).TryGetParam(
                QuestCommitItemDialogCustomParamKey_IsItemEnough, out objVal))
            {
                string itemEnoughValue = objVal as string;
                int tempValue = int.Parse(itemEnoughValue);
                m_isItemEnough = tempValue == 0 ? false : true;
            }
        }

        /// <summary>
        /// Toggles the item info panel. If the open panel shows the same item type and config id,
        /// the panel is closed; otherwise a new one opens at the zero position to the right.
        /// </summary>
        private void OnCommitRewardItemClick(CommonItemIconUIController ctrl)
        {
            if (!IsUIInputEnable) return;

            Vector3 pos = Vector3.zero;
            ItemSimpleInfoUITask.PositionType positionType = ItemSimpleInfoUITask.PositionType.OnRight;
            var itemInfo = ctrl.ItemData as ItemInfo;

            if (m_itemSimpleInfoUITask != null && m_itemSimpleInfoUITask.IsTheSameItem(itemInfo.m_type, itemInfo.m_configId))
            {
                CloseItemSimpleInfoPanel();
                return;
            }

            ShowItemSimpleInfoPanel(new FakeLBStoreItem(itemInfo), pos, positionType);
        }

        protected void CloseItemSimpleInfoPanel()
        {
            m_itemSimpleInfoUITask = null;
        }

        protected void ShowItemSimpleInfoPanel(FakeLBStoreItem item, Vector3 pos, ItemSimpleInfoUITask.PositionType type)
        {
            if (item == null) return;
            var buttonName = "NoButton";

            // The current intent is passed to the info task, and that task's events are then
            // unregistered so it does not call back into this dialog.
            m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(item, CurrentIntent, true,
                    pos, buttonName, type, false, null, null, false, true, true);

            if (m_itemSimpleInfoUITask != null)
            {
                m_itemSimpleInfoUITask.UnregisterAllEvent();
            }
        }
        
        /// <summary>
        /// The net task carries the quest instance id and condition index, and the dialog returns
        /// to the basic UI only after that task stops, whatever ItemCommitResult holds.
        /// </summary>
        private void OnDialogOptionButtonClick(int optionIdx)
        {
            Debug.Log("OnNextButtonClick");
            if (!IsUIInputEnable)
            {
                return;
            }
            
            Debug.LogWarning("[新手引导]-选项点击，tick: " + Timer.m_currTick);
            
            if (optionIdx == 0 && m_isItemEnough)
            {
                var task = new QuestCommitItemDialogNetTask(m_processingQuest.GetInstanceId(), m_completeCondIndex);
                task.EventOnStop += (Task task_) =>
                {
                    CommonUITaskHelper.ReturnToBasicUITask();
                };
                
                task.Start();
            }
            else
            {
                CommonUITaskHelper.ReturnToBasicUITask();
            }
        }

        protected override LayerDesc[] LayerDescArray { get { return m_layerDescArray; } }
        protected override UIControllerDesc[] UICtrlDescArray { get { return m_uiCtrlDescArray; } }
    }

    /// <summary>
    /// A network transaction that listens for the commit acknowledgement on the player context,
    /// sends the commit request, and stops when the acknowledgement arrives.
    /// </summary>
    public class QuestCommitItemDialogNetTask : NetWorkTransactionTask
    {
        private int m_questInstanceId;
        private int m_questCondIndex;

        /// <summary>
        /// Stays -1 until an acknowledgement sets it.
        /// </summary>
        public int ItemCommitResult { get; private set; }

        public QuestCommitItemDialogNetTask(int questInsId, int condIndex)
            : base(10.0f, true, false, false)
        {
            m_questInstanceId = questInsId;
            m_questCondIndex = condIndex;
            ItemCommitResult = -1;
        }

        /// <summary>
        /// This must be paired with UnregisterNetworkEvent so the handler is removed from the
        /// player context and does not outlive the task.
        /// </summary>
        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            
            var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            ctx.EventOnNpcDialogQuestCommitItemAck += OnCommitItemResult;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            
            var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            ctx.EventOnNpcDialogQuestCommitItemAck -= OnCommitItemResult;
        }

        /// <summary>
        /// The send call's return value becomes the result of this method, while the base call's
        /// return value is ignored.
        /// </summary>
        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            
            var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return ctx.SendNpcDialogQuestCommitItemReq(m_questInstanceId, m_questCondIndex);
        }

        /// <summary>
        /// Storing the result before Stop lets EventOnStop subscribers, such as the dialog's return
        /// handler, read ItemCommitResult.
        /// </summary>
        protected void OnCommitItemResult(int result)
        {
            ItemCommitResult = result;
            Stop();
        }
    }
}
