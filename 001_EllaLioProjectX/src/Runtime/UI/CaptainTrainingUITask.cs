/*
 * Runs the screen where a hired captain is trained with three kinds of memoir book. The captain
 * instance id is read from the UI intent, and the profession icon plus each book's item and
 * sub-rank icons are loaded. The controller's book click and long-press events are then bound. A
 * click spends one book, while a long press adds one book per tick. Both paths keep the selected
 * id, the count spent and the count owned in shared fields, animate the exp on the controller, and
 * send one add-exp network request only after the animation callback. The reply restarts the
 * update pipeline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ConfigData;
using UnityEngine;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// UI task that declares a single layer and a single controller. It exposes events so an outer
    /// screen can show or close the item info panel, react to the start and end of training, and
    /// learn when this screen closes.
    /// </summary>
    public class CaptainTrainingUITask : UITaskBase 
    {
        /// <summary>
        /// Intent key for the captain instance id. The value must be a boxed ulong, because
        /// GetCacheDataFromUIIntent unboxes it with (ulong), and any other boxed type throws an
        /// InvalidCastException there.
        /// </summary>
        public const string ParamKey_CaptainInstanceId = "CaptainInstanceId";

        /// <summary>
        /// Assigned in InitAllUIControllers from the first controller. Most handlers and UpdateView
        /// use it without a null check.
        /// </summary>
        CaptainTrainingUIController m_mainCtrl;

        /// <summary>
        /// Resolved from the intent in UpdateDataCache. While it is null, IsNeedLoadDynamicRes
        /// returns false, so CollectAllDynamicResForLoad, which reads its profession, is skipped.
        /// </summary>
        LBStaticHiredCaptain m_selCaptain = null;

        /// <summary>
        /// Raised only from ShowSelectedBookItemInfo, when a clicked book is not owned.
        /// </summary>
        public event EllaLio.ProjectX.Common.Action<ILBStoreItemClient, Vector3, string, ItemSimpleInfoUITask.PositionType, bool> EventOnShowItemSimpleInfo;

        /// <summary>
        /// Raised before the close animation and when a long press starts, so any open item panel
        /// is dismissed first.
        /// </summary>
        public event Action EventOnCloseItemSimpleInfo;

        /// <summary>
        /// 添加经验之前的事件
        /// </summary>
        public event Action EventOnCaptainTrainStart;

        /// <summary>
        /// 冒泡进度条动画结束之后
        /// </summary>
        public event Action EventOnCaptainTrainEnd;
        
        /// <summary>
        /// Invoked after the closing UI process finishes. StartCaptainTrainingUITask subscribes to
        /// it, and OnStop clears it.
        /// </summary>
        public event Action OnCloseUI;

        /// <summary>
        /// Selected book id, books spent in the current batch, and books owned when the selection
        /// began. For example, with 5 owned and three long-press ticks, the count is 3 and the
        /// controller shows 5 - 3 = 2.
        /// </summary>
        int m_currentSelMemoirId;
        int m_currentSelMemoirCount;
        int m_currentSelMemoirTotalCount;

        /// <summary>
        /// Set when a long-press tick would need more books than are owned. It is reset when a long
        /// press starts.
        /// </summary>
        bool m_isSelCountExceedTotalCount;

        /// <summary>
        /// Set once adding the next book would fail the level check. Further long-press ticks are
        /// then ignored until the next long press starts.
        /// </summary>
        bool m_isExpOverflow;

        LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc("MainLayer", 0) { m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InMS_ABS/Captain/CaptainTrainingUIPrefab.prefab", m_isUILayer = true },
        };

        UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc("MainLayer", "CaptainTrainingUIController"),
        };

        protected override LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }

        /// <summary>
        /// The name argument is ignored. The base always receives the class name, which is the same
        /// name the intent in StartCaptainTrainingUITask asks for.
        /// </summary>
        public CaptainTrainingUITask(string name)
            : base(typeof(CaptainTrainingUITask).Name)
        { }

        /// <summary>
        /// Starts the task through UIManager with the captain id in the intent. It logs and returns
        /// null when the started task is not this type. onPiplineEnd is passed through to
        /// StartUITask.
        /// </summary>
        public static CaptainTrainingUITask StartCaptainTrainingUITask(ulong captainInsId, Action onCloseAction, Action<bool> onPiplineEnd = null)
        {
            var intent = new UIIntentCustom("CaptainTrainingUITask", null);

            intent.SetParam(ParamKey_CaptainInstanceId, captainInsId);

            var task = UIManager.Instance.StartUITask(intent, false, false, null, onPiplineEnd);

            CaptainTrainingUITask ret = task as CaptainTrainingUITask;

            if (ret == null)
            {
                Debug.LogError("Fail to start CaptainTrainingUITask!");
                return null;
            }

            // Removing the delegate before adding it leaves a single subscription if the same
            // instance is returned again with the same close action.
            ret.OnCloseUI -= onCloseAction;
            ret.OnCloseUI += onCloseAction;

            return ret;
        }

        public void BringToTop()
        {
            if (MainLayer != null)
            {
                SceneManager.Instance.BringLayerToTop(MainLayer as UISceneLayer);
            }
        }

        /// <summary>
        /// Returns the icon image transform of the third book controller, or null when fewer than
        /// three controllers exist.
        /// </summary>
        public RectTransform GetThirdMemoirsBookRect()
        {
            List<CaptainMemoirsBookUIController> ctrlList = m_mainCtrl.m_memoirsBookCtrlList;
            if (ctrlList != null && ctrlList.Count >= 3)
            {
                return ctrlList[2].GetIconImageTransform();
            }
            else
            {
                return null;
            }
        }

        public Camera GetLayerCamera()
        {
            return MainLayer.LayerCamera;
        }

        /// <summary>
        /// Uses the same three-controller check as the method above, but returns the first
        /// controller's own transform rather than its icon.
        /// </summary>
        public RectTransform GetFirstMemoirsBookRect()
        {
            List<CaptainMemoirsBookUIController> ctrlList = m_mainCtrl.m_memoirsBookCtrlList;
            if (ctrlList != null && ctrlList.Count >= 3)
            {
                return ctrlList[0].transform as RectTransform;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Pushes the layer again when it is not in the stack, so a resumed task is shown before
        /// the base resume continues.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            return base.OnResume(intent, onPipelineEnd);
        }
        
        /// <summary>
        /// Detaches the close button and the four book handlers. It then clears the training and
        /// close events so a later session does not call subscribers from this one.
        /// </summary>
        protected override void OnStop()
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetButtonClickListener("CloseButton", null);
                m_mainCtrl.EventOnMemoirsBookClick -= OnMemoirBookButtonClick;
                m_mainCtrl.EventOnMemoirsBookLongPressingStart -= OnMemoirBookButtonLongPressingStart;
                m_mainCtrl.EventOnMemoirsBookLongPressing -= OnMemoirBookButtonLongPressing;
                m_mainCtrl.EventOnMemoirsBookLongPressingEnd -= OnMemoirBookButtonLongPressingEnd;
            }

            EventOnCaptainTrainStart = null;
            EventOnCaptainTrainEnd = null;
            OnCloseUI = null;

            base.OnStop();
        }

        /// <summary>
        /// Always true, so every pipeline rereads the intent and looks the captain up again.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        protected override void UpdateDataCache()
        {
            GetCacheDataFromUIIntent();
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return (m_selCaptain != null)? true : false;
        }

        /// <summary>
        /// Builds a list of resource paths with duplicates removed. It holds the profession icon,
        /// then the item icon and the sub-rank icon of each of the three books. Empty paths are
        /// skipped.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> ret = new List<string>();
            
            //icon
            string iconResPath = NpcUIHelper.GetNpcProfessionIconResPath(m_selCaptain.GetProfession());
            if (!string.IsNullOrEmpty(iconResPath))
            {
                if (!ret.Contains(iconResPath))
                {
                    ret.Add(iconResPath);
                }
            }

            //botton
            for (int i = 0; i < 3; i++)
            {
                int memoirBookId = GetMemoirBookIdWithIndex(i);
                ConfigDataNormalItemInfo item = ConfigDataLoader.GetConfigDataNormalItemInfo(memoirBookId);

                string itemIconResPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Item/", item.IconResPath);
                if (!string.IsNullOrEmpty(itemIconResPath))
                {
                    if (!ret.Contains(itemIconResPath))
                    {
                        ret.Add(itemIconResPath);
                    }
                }

                string subRankIconResFile = ClientStoreItemBaseHelper.GetItemSubRankLevelResFullPath(item.SubRank);
                if (!string.IsNullOrEmpty(subRankIconResFile))
                {
                    if (!ret.Contains(subRankIconResFile))
                    {
                        ret.Add(subRankIconResFile);
                    }
                }
            }

            return ret;
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as CaptainTrainingUIController;
            }

            if (m_mainCtrl != null)
            {
                // Binds the close button and every book event. The level-up event gets an empty
                // handler.
                m_mainCtrl.SetButtonClickListener("CloseButton", new Action<UIControllerBase>(OnCloseButtonClick));
                m_mainCtrl.EventOnMemoirsBookClick += OnMemoirBookButtonClick;
                m_mainCtrl.EventOnMemoirsBookLongPressingStart += OnMemoirBookButtonLongPressingStart;
                m_mainCtrl.EventOnMemoirsBookLongPressing += OnMemoirBookButtonLongPressing;
                m_mainCtrl.EventOnMemoirsBookLongPressingEnd += OnMemoirBookButtonLongPressingEnd;
                m_mainCtrl.EventOnCaptainExpLevelUp += OnCaptainExpLevelUp;
            }
        }

        protected override void UpdateView()
        {
            var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            // Passes the character level so the controller can show the captain data against it,
            // together with the loaded sprites.
            m_mainCtrl.UpdateCaptainTrainingInfo(m_selCaptain,  
                ctx.GetLBCharacter().GetLevel(), 
                m_dynamicResCacheDict);
            
            // The user guide trigger and the opening animation run only on the first pipeline or a
            // resume, not on the refresh started after an add-exp reply.
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                UserGuideUITask.ExecuteUserGuideTriggerPoint(this,
                    UserGuideTriggerPoint.UserGuideTriggerPoint_CaptainTrainingUI);

                var processList = m_mainCtrl.CreateMainWindowProcess(true, false, true);
                PlayUIProcess(processList, true);
            }
        }

        /// <summary>
        /// Ignored while input is disabled. Otherwise it closes the item panel, plays the closing
        /// process, and only in its completion pauses the task and raises OnCloseUI.
        /// </summary>
        void OnCloseButtonClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            CloseItemSimpleInfoPanel();
            
            var processList = m_mainCtrl.CreateMainWindowProcess(false, false, true);
            PlayUIProcess(processList, true, (p, r) =>
            {
                Pause();
                if (OnCloseUI != null)
                {
                    OnCloseUI();
                }
            });
        }

        /// <summary>
        /// Single-book path. The checks run in this order: delegate mission, captain at max level,
        /// no books owned, level cap. Only after all four pass is input disabled and the exp
        /// animation started.
        /// </summary>
        void OnMemoirBookButtonClick(int idx)
        {
            Debug.Log("CaptainTrainingUITask OnMemoirBookButtonClick: " + idx);

            if (!IsUIInputEnable)
            {
                return;
            }

            if (!CheckHiredCaptainCanAddExp())
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(-1327, true);
                return;
            }


            ConfigDataNpcCaptainLevelInfo item = ConfigDataLoader.GetConfigDataNpcCaptainLevelInfo(m_selCaptain.GetLevel());
            // A LevelUpExp of 0 in the captain's current level config is treated as the maximum
            // level, so nothing is spent.
            if (item.LevelUpExp == 0)
            {
                string tips = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_HiredCaptainTrainFail_CaptainMaxLevel);
                TipWindowUITask.ShowTipWindow(tips);

                return;
            }

            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            m_currentSelMemoirId = GetMemoirBookIdWithIndex(idx);
            // A click always spends exactly one book.
            m_currentSelMemoirCount = 1;
            m_currentSelMemoirTotalCount = ctx.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, m_currentSelMemoirId);
            if (m_currentSelMemoirTotalCount <= 0)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(-1323, true);
                // With no books owned, the item panel for that book is shown so the player can see
                // what it is.
                ShowSelectedBookItemInfo(idx);
                return;
            }

            if (CheckHiredCaptainLevelExceedCharacterLevel(m_currentSelMemoirCount))
            {
                return;
            }

            EnableUIInput(false);
            ConfigDataNormalItemInfo memoirBookItemInfo = ConfigDataLoader.GetConfigDataNormalItemInfo(m_currentSelMemoirId);

            // The item's Param is used as the exp granted per book.
            ShowExpProgressAndSendAddExpNetReq(idx, memoirBookItemInfo.Param);
        }

        /// <summary>
        /// Shows the exp gain locally first and sends the request from the animation callback. With
        /// exp 0, only the two flags are reset and nothing is animated or sent.
        /// </summary>
        void ShowExpProgressAndSendAddExpNetReq(int idx, int exp)
        {
            if (exp == 0)
            {
                m_isSelCountExceedTotalCount = false;
                m_isExpOverflow = false;

                return;
            }

            if (EventOnCaptainTrainStart != null)
            {
                EventOnCaptainTrainStart();
            }

            // Shows the remaining count. For example, owning 4 and spending 1 shows 3.
            m_mainCtrl.UpdateMemoirBookCount(idx, m_currentSelMemoirTotalCount - m_currentSelMemoirCount);
            m_mainCtrl.AddExpToCaptain(exp,
                    () =>
                    {
                        SendHiredCaptainAddExpByItemNetReq();
                    });
        }

        /// <summary>
        /// Starts a batch: it selects the book, reads the owned count, and resets the spent count
        /// to 0. The two flags are reset only when at least one book is owned.
        /// </summary>
        void OnMemoirBookButtonLongPressingStart(int idx)
        {
            Debug.Log("CaptainTrainingUITask OnMemoirBookButtonLongPressingStart: " + idx);

            if (!IsUIInputEnable)
            {
                return;
            }

            CloseItemSimpleInfoPanel();

            if (!CheckHiredCaptainCanAddExp())
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(-1327, true);
                return;
            }
            
            m_currentSelMemoirId = GetMemoirBookIdWithIndex(idx);

            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            m_currentSelMemoirTotalCount = ctx.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, m_currentSelMemoirId);
            m_currentSelMemoirCount = 0;

            if (m_currentSelMemoirTotalCount == 0)
            {
                return;
            }

            m_isSelCountExceedTotalCount = false;
            m_isExpOverflow = false;
        }

        /// <summary>
        /// Called repeatedly during a press. Each tick adds one book and animates that book's exp,
        /// up to the owned count or the level cap. For example, with Param 100 and 3 owned, three
        /// ticks add 100 exp each and show 2, 1, 0. A fourth tick only sets the exceed flag.
        /// </summary>
        void OnMemoirBookButtonLongPressing(int idx)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            if (!CheckHiredCaptainCanAddExp())
            {
                return;
            }

            if (m_currentSelMemoirTotalCount == 0)
            {
                return;
            }

            if (m_isExpOverflow)
            {
                return;
            }

            int doubleTimes = 1;
            if (m_currentSelMemoirCount + doubleTimes <= m_currentSelMemoirTotalCount)
            {
                // The check is made on the cumulative count plus one, so the level cap is judged
                // for the whole batch and not only for the new book.
                if (CheckHiredCaptainLevelExceedCharacterLevel(m_currentSelMemoirCount + doubleTimes))
                {
                    m_isExpOverflow = true;
                    return;
                }

                m_currentSelMemoirCount += doubleTimes;

                m_mainCtrl.UpdateMemoirBookCount(idx, m_currentSelMemoirTotalCount - m_currentSelMemoirCount);
                ConfigDataNormalItemInfo memoirBookItemInfo = ConfigDataLoader.GetConfigDataNormalItemInfo(m_currentSelMemoirId);
                m_mainCtrl.AddExpToCaptain(memoirBookItemInfo.Param * doubleTimes, null);
            }
            else
            {
                if (!m_isSelCountExceedTotalCount)
                {
                    m_isSelCountExceedTotalCount = true;
                }
            }
        }

        /// <summary>
        /// Ends the batch. Input is disabled, and AddExpToCaptain is called with 0 exp so the
        /// request is sent only once the running animation finishes, using the count gathered
        /// during the press.
        /// </summary>
        void OnMemoirBookButtonLongPressingEnd(int idx)
        {
            Debug.Log("CaptainTrainingUITask OnMemoirBookButtonLongPressingEnd: " + idx);

            if (!IsUIInputEnable)
            {
                return;
            }

            if (!CheckHiredCaptainCanAddExp())
            {
                return;
            }

            if (m_currentSelMemoirTotalCount == 0)
            {
                return;
            }

            EnableUIInput(false);
            if (EventOnCaptainTrainStart != null)
            {
                EventOnCaptainTrainStart();
            }

            m_mainCtrl.AddExpToCaptain(0,           //加经验表现结束
                () =>
                {
                    SendHiredCaptainAddExpByItemNetReq();

                });
        }

        /// <summary>
        /// Sends the spent count to the server. With a count of 0, no request is made: input is
        /// re-enabled and the end event is raised straight away.
        /// </summary>
        void SendHiredCaptainAddExpByItemNetReq()
        {
            if (m_currentSelMemoirCount == 0)
            {
                EnableUIInput(true);
                if (EventOnCaptainTrainEnd != null)
                {
                    EventOnCaptainTrainEnd();
                }
                return;
            }

            var task = new HiredCaptainAddExpByItemReqNetTask(m_selCaptain.GetInstanceId(), m_currentSelMemoirId, m_currentSelMemoirCount);
            task.EventOnStop += (Task t) =>
                {
                    // The count is cleared before the result is examined, so the next click or
                    // press starts from zero whatever the reply.
                    m_currentSelMemoirCount = 0;
                    if (EventOnCaptainTrainEnd != null)
                    {
                        EventOnCaptainTrainEnd();
                    }

                    HiredCaptainAddExpByItemReqNetTask netTask = t as HiredCaptainAddExpByItemReqNetTask;
                    // On a network error the handler returns after the end event, without
                    // re-enabling input or refreshing the view.
                    if (netTask.IsNetworkError)
                    {
                        return;
                    }

                    // A result of 0 restarts the update pipeline so the view is redrawn from the
                    // updated captain data. Any other result is shown as an error tip, and the
                    // pipeline is restarted with its second argument set to true.
                    if (netTask.CaptainAddExpResult == 0)
                    {
                        EnableUIInput(true);

                        //start ppl
                        StartUpdatePipeLine();
                    }
                    else
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(netTask.CaptainAddExpResult, true);
                        EnableUIInput(true);

                        StartUpdatePipeLine(null, true);
                    }
                    
                };
            task.Start();
        }

        void OnCaptainExpLevelUp()
        {
        }

        /// <summary>
        /// Leaves the current captain unchanged when the intent is not a UIIntentCustom or carries
        /// no id.
        /// </summary>
        void GetCacheDataFromUIIntent()
        {
            UIIntentCustom intent = CurrentIntent as UIIntentCustom;
            if (intent == null)
            {
                return;
            }

            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            object paramObject;
            if (intent.TryGetParam(ParamKey_CaptainInstanceId, out paramObject))
            {
                ulong captainInsId = (ulong)paramObject;
                m_selCaptain = ctx.GetLBHiredCaptainManagement().GetCaptainByInstanceId(captainInsId);
            }            
        }

        /// <summary>
        /// Maps the three book slots to item ids read from configurable constants. Any other index
        /// returns 0.
        /// </summary>
        int GetMemoirBookIdWithIndex(int idx)
        {
            switch (idx)
            {
                case 0:
                    return ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.NpcCaptainTrainingSetting_MemoirsBookBlueItemId).Value;
                case 1:
                    return ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.NpcCaptainTrainingSetting_MemoirsBookPurpleItemId).Value;
                case 2:
                    return ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.NpcCaptainTrainingSetting_MemoirsBookOrangeItemId).Value;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Training is refused only while the captain is on a delegate mission.
        /// </summary>
        bool CheckHiredCaptainCanAddExp()
        {
            //in delegating mission
            if (m_selCaptain.IsInDelegateMission())
            {
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Returns true and shows a tip when spending bookCnt books of the selected item is not
        /// allowed. This happens when the level reached needs a higher character level, or when
        /// some exp could not be added. m_currentSelMemoirId must be set first. For example, Param
        /// 100 and 3 books give 300 exp; from level 10 with levelDeltaMax 2, the level 12 config is
        /// read, and a NeedPlayerLevel of 30 against a character level of 28 shows the tip with 30.
        /// </summary>
        bool CheckHiredCaptainLevelExceedCharacterLevel(int bookCnt)
        {
            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            ConfigDataNormalItemInfo memoirBookItemInfo = ConfigDataLoader.GetConfigDataNormalItemInfo(m_currentSelMemoirId);
            int cantAddExp;
            int levelDeltaMax = ctx.GetLBHiredCaptainManagement().CheckAddExp2Captain(m_selCaptain, memoirBookItemInfo.Param * bookCnt, out cantAddExp);

            int curLevel = m_selCaptain.GetLevel();
            ConfigDataNpcCaptainLevelInfo captainLevelInfo = ConfigDataLoader.GetConfigDataNpcCaptainLevelInfo(curLevel + levelDeltaMax);
            int needPlayerLevel = captainLevelInfo.NeedPlayerLevel;

            if (needPlayerLevel > ctx.GetLBCharacter().GetLevel())
            {
                string fmt = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_HiredCaptainTrainFail_LevelExceedCharacter);
                TipWindowUITask.ShowTipWindow(string.Format(fmt, needPlayerLevel));

                return true;
            }

            if (cantAddExp > 0)
            {
                string tips = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_HiredCaptainTrainFail_CaptainMaxLevel);
                TipWindowUITask.ShowTipWindow(string.Format(tips, needPlayerLevel));

                return true;
            }
            return false;
        }

        void ShowSelectedBookItemInfo(int idx)
        {
            int itemId = GetMemoirBookIdWithIndex(idx);
            // A store item built only from the type and id, for the info panel of a book that is
            // not owned.
            FakeLBStoreItem item = new FakeLBStoreItem(StoreItemType.StoreItemType_Normal, itemId);

            string buttonName = "NoButton";
            Vector3 posInScreen = m_mainCtrl.GetItemSimpleInfoPanelDummyPos();
            if (EventOnShowItemSimpleInfo != null)
            {
                EventOnShowItemSimpleInfo(item, posInScreen, buttonName, ItemSimpleInfoUITask.PositionType.OnLeft, true);
            }
        }

        /// <summary>
        /// Raises the close event only if there is a subscriber. It is called before closing the
        /// screen and when a long press starts.
        /// </summary>
        void CloseItemSimpleInfoPanel()
        {
            if (EventOnCloseItemSimpleInfo != null)
            {
                EventOnCloseItemSimpleInfo();
            }
        }
    }
}
