/*
 * Shows the rewards of one recharge order in a UI task and, in process-all mode, steps through
 * every unacknowledged order one after another. Callers start it through
 * StartRechargeOrderRewardViewTask or ProcessAllUnvisitedOrderReward, which pass the order id, the
 * process-all flag and an end callback as intent params. OnStart reads these params and sets the
 * RefreshAll mask, so the pipeline hooks below re-read the order, collect icon paths for its goods
 * type and then call UpdateView. When the confirm button is clicked in process-all mode, the order
 * is acknowledged and the next pending one is loaded into this same task by setting the mask again
 * and restarting the pipeline. Otherwise, or when no orders remain, the task stops and OnStop runs
 * the end callback once.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class RechargeOrderRewardViewUITask : UITaskBase
    {
        /// <summary>
        /// Taken from the first entry of m_uiCtrlArray by AutomationInitUIControllers; UpdateView
        /// and ShowItemSimpleInfoPanel use it without a null check.
        /// </summary>
        RechargeOrderRewardViewUIController m_rechargeOrderRewardUIController = null;
        /// <summary>
        /// The last item detail popup started, kept so that clicking the item it already shows does
        /// not open it again.
        /// </summary>
        ItemSimpleInfoUITask m_itemSimpleInfoUITask = null;
        /// <summary>
        /// There is only one mask bit, so every refresh reloads the data, the resources and the
        /// view together.
        /// </summary>
        enum PipeLineStateMaskType
        {
            RefreshAll
        }
        /// <summary>
        /// StartRechargeOrderRewardViewTask stores the intent params under these keys and OnStart
        /// reads them back, so both sides must use the same key.
        /// </summary>
        public const string ParamKey_OnEndAction = "OnEndAction";
        public const string ParamKey_OrderInstanceId = "OrderInstanceId";
        public const string ParamKey_ProcessAllOrder = "ProcessAllOrder";
        /// <summary>
        /// In process-all mode this is replaced by the next unacknowledged order after each
        /// acknowledgement.
        /// </summary>
        ulong m_rechargeOrderInstanceId;
        /// <summary>
        /// Fetched again in UpdateDataCache; while it is null, UpdateView draws nothing and no
        /// goods-specific icons are collected.
        /// </summary>
        RechargeOrderInfo m_rechargeOrder;
        /// <summary>
        /// Run in OnStop and then cleared, so a second stop does not run it again.
        /// </summary>
        Action m_onEndAction;
        bool m_isProcessAllOrder = false;

        /// <summary>
        /// The name argument is ignored; the task always registers under the class name, which is
        /// the same name StartRechargeOrderRewardViewTask uses for its intent.
        /// </summary>
        public RechargeOrderRewardViewUITask(string name)
          : base(typeof(RechargeOrderRewardViewUITask).Name)
        {
            
        }

        /// <summary>
        /// Opens the view on the first unacknowledged order in process-all mode, so the task steps
        /// through the remaining orders by itself. onEnd runs when the task stops, or right away if
        /// nothing is pending. Example: with 3 pending orders, one task shows the first, and each
        /// confirm loads the next until the list is empty.
        /// </summary>
        public static void ProcessAllUnvisitedOrderReward(Action onEnd)
        {
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockRechargeOrderClient lbRechargeOrder = playerCtx.GetLBRechargeOrder() as LogicBlockRechargeOrderClient;
            List<RechargeOrderInfo> unvisitedOrderList = lbRechargeOrder.GetUnacknowledgedOrderList();
            if (unvisitedOrderList.Count > 0)
            {
                // Wrapping onEnd means the task always gets a non-null callback, even when onEnd
                // itself is null.
                StartRechargeOrderRewardViewTask(unvisitedOrderList[0].m_orderInstanceId, true, () => {
                    if(onEnd != null)
                    {
                        onEnd();
                    }
                });
            }
            else
            {
                if (onEnd != null)
                {
                    onEnd();
                }
            }
        }

        /// <summary>
        /// Packs the arguments into a custom intent named after the class. The as-cast returns null
        /// if the UI manager gives back something other than this task type.
        /// </summary>
        public static RechargeOrderRewardViewUITask StartRechargeOrderRewardViewTask(ulong orderInstanceId, bool processAll, Action onEnd)
        {
            UIIntentCustom intent = new UIIntentCustom(typeof(RechargeOrderRewardViewUITask).Name);
            intent.SetParam(ParamKey_OnEndAction, onEnd);
            intent.SetParam(ParamKey_OrderInstanceId, orderInstanceId);
            intent.SetParam(ParamKey_ProcessAllOrder, processAll);
            RechargeOrderRewardViewUITask orderRewardViewUITask = UIManager.Instance.StartUITask(intent) as RechargeOrderRewardViewUITask;
            return orderRewardViewUITask;
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // This must be fetched first, because EnablePipelineStateMask below writes into it.
            m_currPipeLineCtx = GetPipeLineCtx();

            m_onEndAction = (intent as UIIntentCustom).GetClassParam<Action>(ParamKey_OnEndAction);
            m_rechargeOrderInstanceId = (intent as UIIntentCustom).GetStructParam<ulong>(ParamKey_OrderInstanceId);
            m_isProcessAllOrder = (intent as UIIntentCustom).GetStructParam<bool>(ParamKey_ProcessAllOrder);

            // The 3D scene is blurred behind the panel only outside space; OnStop tests the same
            // condition to turn the blur off.
            if (!PlayerCtx.GetLBCharacter().IsInSpace())
            {
                EllaLio.ZendaNex.Runtime.Scene.SceneManager.Instance.Enable3DLayerBlur(true);
            }

            // The mask is set before base.OnStart so that the first pipeline pass reloads the
            // data, the resources and the view.
            EnablePipelineStateMask(PipeLineStateMaskType.RefreshAll);
            bool ret = base.OnStart(intent, onPipelineEnd);
            return ret;
        }

        protected override void OnStop()
        {
            if (!PlayerCtx.GetLBCharacter().IsInSpace())
            {
                EllaLio.ZendaNex.Runtime.Scene.SceneManager.Instance.Enable3DLayerBlur(false);
            }

            if(m_onEndAction != null)
            {
                m_onEndAction();
                m_onEndAction = null;
            }

            base.OnStop();
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            bool ret = base.OnResume(intent, onPipelineEnd);
            return ret;
        }

        /// <summary>
        /// Returns true only while RefreshAll is in the mask. OnStart sets it, and so does
        /// OnQuitVisitOrderReward when it moves to the next order.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.RefreshAll))
            {
                return true;
            }

            return false;
        }

        protected override void UpdateDataCache()
        {                       
            // The order is looked up by id on every refresh, so after m_rechargeOrderInstanceId
            // changes, the new order is shown.
            m_rechargeOrder = LBRechargeOrderClient.GetRechargeOrder(m_rechargeOrderInstanceId);
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.RefreshAll))
            {
                return true;
            }

            return false;
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resList = new List<string>();

            // Common item icon resources are added only on the first pipeline run, not on later
            // refreshes for following orders.
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resList);
            }

            if (m_rechargeOrder != null)
            {
                // Each goods type adds its own icons. Item goods add nothing because their
                // collector is empty, and any other type adds nothing either.
                switch (m_rechargeOrder.m_goodsType)
                {
                    case RechargeGoodsType.GiftPackage:
                        CollectDynamicRes4GiftPackage(resList);
                        break;
                    case RechargeGoodsType.Item:
                        CollectDynamicRes4RechargeItem(resList);
                        break;
                    case RechargeGoodsType.MonthlyCard:
                        CollectDynamicRes4MonthCard(resList);
                        break;
                    default:
                        break;
                }
            }

            return resList;
        }

        /// <summary>
        /// Adds one icon per displayed gift entry and skips empty paths and duplicates. Currency
        /// and guild trade money rewards are turned into a fake store item, and their icon comes
        /// from that item's config as a normal store item; all other rewards use the quest reward
        /// icon path.
        /// </summary>
        void CollectDynamicRes4GiftPackage(List<string> resList)
        {
            var configDataGiftPackageInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGiftPackageInfo(m_rechargeOrder.m_goodsId);
            if (configDataGiftPackageInfo == null)
            {
                return;
            }

            string iconPath = string.Empty;
            foreach (var rewardInfo in configDataGiftPackageInfo.GiftPackageContent4Display)
            {
                if(rewardInfo.RewardType == ConfigData.QuestRewardType.QuestRewardType_Currency
                    || rewardInfo.RewardType == ConfigData.QuestRewardType.QuestRewardType_GuildTradeMoney)
                {
                    FakeLBStoreItem fakeLBStoreItem = BlackMarkUIHelper.ConvertQuestRewardInfo2FakeLBStoreItem(rewardInfo);
                    object itemConfigObj = Common.Client.ClientStoreItemBaseHelper.GetItemConfigData(fakeLBStoreItem.GetItemType(), fakeLBStoreItem.GetConfgId());
                    iconPath = Common.Client.ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(ConfigData.StoreItemType.StoreItemType_Normal, itemConfigObj);
                }
                else
                {
                    iconPath = QuestUIHelper.GetQuestRewardIconResPathWithInfo(rewardInfo);
                }

                if (!string.IsNullOrEmpty(iconPath)
                    && !resList.Contains(iconPath))
                {
                    resList.Add(iconPath);
                }
            }

        }

        /// <summary>
        /// Adds nothing, so Item goods load no extra icons.
        /// </summary>
        void CollectDynamicRes4RechargeItem(List<string> resPath)
        {

        }

        /// <summary>
        /// Uses privilege icons when the card has any privileges, and falls back to the item icons
        /// of its daily rewards only if that list is empty. Unlike the gift package collector, this
        /// one does not check for duplicates, so the same path can be added twice.
        /// </summary>
        void CollectDynamicRes4MonthCard(List<string> resList)
        {
            var configDataMonthCardInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataMonthlyCardInfo(m_rechargeOrder.m_goodsId);
            if (configDataMonthCardInfo == null)
            {
                return;
            }

            if (configDataMonthCardInfo.PriviledgeList.Count > 0)
            {
                foreach(var priviledge in configDataMonthCardInfo.PriviledgeList)
                {
                    // The privilege type enum, cast to int, serves as the config id; privileges
                    // with no config entry are skipped.
                    var priviledgeInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataMonthlyCardPriviledgeTypeInfo((int)priviledge.PriviledgeType);
                    if (priviledgeInfo == null)
                    {
                        continue;
                    }
                    string iconPath = CommonUIUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/BlackMarket/", priviledgeInfo.IconPath);
                    if(!string.IsNullOrEmpty(iconPath))
                    {
                        resList.Add(iconPath);
                    }
                }
            }
            else if (configDataMonthCardInfo.DailyRewardContent.Count > 0)
            {
                foreach (var reward in configDataMonthCardInfo.DailyRewardContent)
                {
                    switch (reward.RewardType)
                    {
                        case ConfigData.QuestRewardType.QuestRewardType_BindItem:
                        case ConfigData.QuestRewardType.QuestRewardType_Item:
                            // For item rewards, this cast reads P1 as the store item type and P2
                            // as the config id.
                            string iconPath = Common.Client.ClientStoreItemBaseHelper.GetItemIconResFullPath((ConfigData.StoreItemType)reward.P1, reward.P2);
                            if (!string.IsNullOrEmpty(iconPath))
                            {
                                resList.Add(iconPath);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            base.InitLayerStateOnLoadAllResCompleted();
        }

        /// <summary>
        /// AutomationInitUIControllers must bind the controller before the event is subscribed, or
        /// the field would still be null here.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            AutomationInitUIControllers();

            // This subscribes once per controller init; later orders reuse the same task and do
            // not subscribe again.
            m_rechargeOrderRewardUIController.EventOnRewardItemClick += OnRewardItemClick;
        }

        void AutomationInitUIControllers()
        {
            // Takes the controller created from the single entry of m_uiCtrlDescArray at index 0;
            // the as-cast leaves the field null if the type differs.
            if(m_uiCtrlArray.Length >= 1)
            {
                m_rechargeOrderRewardUIController = m_uiCtrlArray[0] as RechargeOrderRewardViewUIController;
            }
            if(m_rechargeOrderRewardUIController != null)
            {
                m_rechargeOrderRewardUIController.SetButtonClickListener("ItemRewardConfirmButton", OnItemRewardConfirmButtonClick);
            }
        }

        protected override void UpdateView()
        {
            // Without order data the panel is not updated.
            if(m_rechargeOrder == null)
            {
                return;
            }

            // Passes the resource cache filled from CollectAllDynamicResForLoad, so the controller
            // can take its icons from it.
            m_rechargeOrderRewardUIController.UpdateRechargeOrderRewardPanel(m_rechargeOrder, m_dynamicResCacheDict);
        }

        protected override void PostUpdateView()
        {
        }

        /// <summary>
        /// Clicks on slots with no item are ignored.
        /// </summary>
        void OnRewardItemClick(int index, Common.Client.ILBStoreItemClient lbItem)
        {
            if (lbItem == null)
            {
                return;
            }

            ShowItemSimpleInfoPanel(index, lbItem);
        }

        void OnItemRewardConfirmButtonClick(UIControllerBase controllerBase)
        {
            OnQuitVisitOrderReward();
        }

        /// <summary>
        /// Both mask helpers cast the enum to int for the pipeline context; they only work after
        /// OnStart has set m_currPipeLineCtx.
        /// </summary>
        bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }

        /// <summary>
        /// In process-all mode, sends the acknowledge request first and re-reads the unacknowledged
        /// list only in its completion callback. Example: orders A and B are pending; confirming A
        /// sends the request, the list then gives [B], the id switches to B and the pipeline
        /// reruns. Confirming B gives an empty list and the task stops. Outside process-all mode
        /// the task stops without sending any request.
        /// </summary>
        void OnQuitVisitOrderReward()
        {
            if (m_isProcessAllOrder)
            {
                BlackMarkUIHelper.SendRechargeOrderAcknowledgeReq(m_rechargeOrderInstanceId, () =>
                {
                    List<EllaLio.ProjectX.Common.RechargeOrderInfo> unvisitedOrders = LBRechargeOrderClient.GetUnacknowledgedOrderList();
                    if (unvisitedOrders.Count > 0)
                    {
                        m_rechargeOrderInstanceId = unvisitedOrders[0].m_orderInstanceId;
                        // The same task refreshes in place instead of starting a new one, so the
                        // end callback still runs only once, at the final Stop.
                        EnablePipelineStateMask(PipeLineStateMaskType.RefreshAll);
                        StartUpdatePipeLine();
                    }
                    else
                    {
                        Stop();
                    }

                });
            }
            else
            {
                Stop();
            }
        }

        /// <summary>
        /// Does nothing if the popup already shows this item. The source type is "NoButton" when
        /// the item has no detail info and "OnlyDetail" otherwise.
        /// </summary>
        void ShowItemSimpleInfoPanel(int index, Common.Client.ILBStoreItemClient itemInfo)
        {
            ConfigData.StoreItemType storeItemType = itemInfo.GetItemType();
            int itemId = Common.Client.ClientStoreItemBaseHelper.GetItemConfigId(storeItemType, itemInfo.GetConfigInfo<object>());
            if (m_itemSimpleInfoUITask != null && m_itemSimpleInfoUITask.IsTheSameItem(storeItemType, itemId))
            {
                return;
            }

            // The popup is placed at the world position of the clicked slot, which is why the
            // index is passed along.
            UnityEngine.Vector3 clickPos = m_rechargeOrderRewardUIController.GetSimpleInfoWorldLocationByItemIndex(index);
            string sourceType = "OnlyDetail";
            if (!Common.Client.ClientStoreItemBaseHelper.IsItemHasDetailInfo(itemInfo))
            {
                sourceType = "NoButton";
            }

            m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(itemInfo, null, false, clickPos
                , sourceType, ItemSimpleInfoUITask.PositionType.UseInput, false, null, null, true, true, true);

            if (m_itemSimpleInfoUITask != null)
            {
                // Clears earlier listeners before adding this one, so handlers do not stack up if
                // the same popup task is returned again.
                m_itemSimpleInfoUITask.UnregisterAllEvent();
                m_itemSimpleInfoUITask.EventOnEnterAnotherTask += OnItemSimpleInfoUITaskEnterAnotherUITask;
            }
        }

        /// <summary>
        /// Empty, so entering another task from the popup triggers nothing here.
        /// </summary>
        void OnItemSimpleInfoUITaskEnterAnotherUITask(string taskName)
        {
        }


        /// <summary>
        /// Resolved from the current player context on every access rather than cached.
        /// </summary>
        LogicBlockRechargeOrderClient LBRechargeOrderClient
        {
            get
            {
                return (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBRechargeOrder() as LogicBlockRechargeOrderClient;
            }
        }

        ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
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
        /// The single layer; its name must equal m_attachLayerName below so the controller binds to
        /// this prefab.
        /// </summary>
        readonly LayerDesc[] m_layerDescArray = new LayerDesc[]
{
            new LayerDesc
            {
                m_layerName = "RechargeOrderRewardViewUIPrefab",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InStation_ABS/BlackMarket/RechargeOrderRewardViewUIPrefab.prefab",
                m_isUILayer = true
            },
        };

        /// <summary>
        /// The type name string must match the controller's assembly and full type name for it to
        /// be created.
        /// </summary>
        readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc
            {
                m_attachLayerName = "RechargeOrderRewardViewUIPrefab",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.RechargeOrderRewardViewUIController"),
                m_ctrlName = "RechargeOrderRewardViewUIController"
            },
        };
    }
}
