/*
 * Shows a popup of recommended special recharge gift packages, lets the player buy one or inspect
 * its contents, and returns to the previous UI when closed. The static starter wraps the caller's
 * intent in a returnable intent that also carries an end callback. The task pipeline then runs in
 * order: OnStart subscribes to the delivery notice and turns on the 3D blur; UpdateDataCache
 * fetches and sorts the packages, closing at once if there are none; the resources for the first
 * package are collected and loaded; UpdateView fills the controller and plays its show animation.
 * OnStop reverses OnStart, marks the packages as recommended and runs the end callback.
 */
using EllaLio.ZendaNex.Runtime.UI;
using System;
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ProjectX.Common;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.Scene;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class SpecialGiftPackageRecommendUITask : UITaskBase
    {      
#region LogicBlock

        /// <summary>
        /// Key under which the starter stores the end callback in the intent and OnStart reads it
        /// back.
        /// </summary>
        public static string ParamKey_OnEndAction = @"OnEndAction";
        EllaLio.ProjectX.PlayerContext.LogicBlockClientSdkInterface LBSdkInterface
        {
            get
            {
                // Looks up the player context on every access; the direct cast throws
                // InvalidCastException if the context is another type.
                return ((PlayerContext.ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBSdkInterface();
            }
        }

        LogicBlockRechargeGiftPackageClient LBGiftPackageClient
        {
            get
            {
                return ((PlayerContext.ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBRechargeGiftPackage() as Common.LogicBlockRechargeGiftPackageClient;
            }
        }

        private PlayerContext.ProjectXPlayerContext PlayerCtx
        {
            get
            {
                // Uses `as`, so this yields null rather than throwing when the context is another
                // type.
                return GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            }
        }
#endregion

        /// <summary>
        /// The name argument is ignored; the task is always named after its class, the same string
        /// the starter puts into its intent.
        /// </summary>
        public SpecialGiftPackageRecommendUITask(string name) : base(typeof(SpecialGiftPackageRecommendUITask).Name)
        {            
        }

        public static SpecialGiftPackageRecommendUITask StartSpecialGiftPackageRecommendUITask(
         UIIntent preIntent, System.Action onEnd)
        {
            // The returnable intent keeps preIntent so that CloseRecommendGiftPackagePanel can
            // return to it through PrevTaskIntent.
            UIIntentReturnable intent = new UIIntentReturnable(preIntent, typeof(SpecialGiftPackageRecommendUITask).Name);
            intent.SetParam(SpecialGiftPackageRecommendUITask.ParamKey_OnEndAction, onEnd);
            UITaskBase uiTask = UIManager.Instance.StartUITask(intent);
            // Yields null if the manager returns a task of another type.
            return uiTask as SpecialGiftPackageRecommendUITask;
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            RegisterPlayCtxEvent();
            // Keeps the callback so OnStop can run it whichever way the panel closes.
            m_onEndAction = (intent as UIIntentCustom).GetClassParam<Action>(ParamKey_OnEndAction);
            // Blur is switched on here and back off in OnStop, so each start must be matched by a
            // stop.
            SceneManager.Instance.Enable3DLayerBlur(true);
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            // Runs on every stop, including the immediate close for an empty list, and before the
            // end callback runs.
            LBGiftPackageClient.MarkVaildSpecialRechargeGiftPackageAllRecommended();
            UnregisterPlayCtxEvent();
            SceneManager.Instance.Enable3DLayerBlur(false);
            if (m_onEndAction != null)
            {
                // The callback also runs when the panel closes at once because nothing was
                // recommended.
                m_onEndAction();
            }
            base.OnStop();
        }

        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        protected override void UpdateDataCache()
        {
            List<LBRechargeGiftPackage> recommedSpecialRechargeGiftPackageList = LBGiftPackageClient.GetRecommedSpecialRechargeGiftPackageList();
            //推荐的对象按照配置里的UIPriority字段排序
            recommedSpecialRechargeGiftPackageList.Sort((LBRechargeGiftPackage a, LBRechargeGiftPackage b) =>
            {
                if (a.m_confInfo.UIPriority != b.m_confInfo.UIPriority)
                    return b.m_confInfo.UIPriority - a.m_confInfo.UIPriority;
                return a.m_readonlyInfo.m_id - b.m_readonlyInfo.m_id;
            });
            //使用决定推荐的对象序列缓存下来供展示用
            m_specialGiftPackageList = recommedSpecialRechargeGiftPackageList;

            //如果没有推荐礼包数据，则主动关闭当前界面
            if (m_specialGiftPackageList.Count == 0)
            {
                // Closes without the hide animation, since nothing has been shown yet.
                CloseRecommendGiftPackagePanel(true);
                return;
            }
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            // Also guards CollectAllDynamicResForLoad, which reads index 0 and needs at least one
            // package.
            if (m_specialGiftPackageList == null || m_specialGiftPackageList.Count == 0)
                return false;
            return true;
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> ret = new List<string>();
            //背景
            StoreItemUIHelper.CollectCommonItemIconCommonResPath(ret);

            // Only the first package after sorting, the one with the highest priority, has its
            // resources collected here.
            var pkg = m_specialGiftPackageList[0];
            //礼包头图
            string iconPath = CommonUIUtil.GetIconSpriteResFullPath(
                "Assets/GameProject/RuntimeAssets/UI/FunUIImages/BlackMarket/", pkg.m_confInfo.IconResPath);
            // Empty paths are dropped and duplicates are skipped, so each resource is requested
            // once.
            if (!string.IsNullOrEmpty(iconPath) && !ret.Contains(iconPath))
                ret.Add(iconPath);

            //礼包内物品图标的
            foreach (QuestRewardInfo itemAward in pkg.m_confInfo.GiftPackageContent4Display)
            {
                if (itemAward.RewardType == QuestRewardType.QuestRewardType_Currency
                    || itemAward.RewardType == QuestRewardType.QuestRewardType_GuildTradeMoney)
                {
                    var fakeStoreItem = BlackMarkUIHelper.ConvertQuestRewardInfo2FakeLBStoreItem(itemAward);
                    var itemConfig = ClientStoreItemBaseHelper.GetItemConfigData(fakeStoreItem.GetItemType(), fakeStoreItem.GetConfgId());
                    iconPath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(StoreItemType.StoreItemType_Normal, itemConfig);
                }
                else
                {
                    iconPath = QuestUIHelper.GetQuestRewardIconResPathWithInfo(itemAward);
                }

                if (!string.IsNullOrEmpty(iconPath) && !ret.Contains(iconPath))
                    ret.Add(iconPath);
            }
           
            //礼包的好处图标
            foreach (var featureID in pkg.m_confInfo.FeatureList)
            {
                var feature = ConfigDataLoader.GetConfigDataGiftPackageFeatureInfo(featureID);
                // Feature ids whose config lookup returns null add no icon.
                if (feature != null)
                {
                    string featureIconPath = CommonUIUtil.GetIconSpriteResFullPath(
                        "Assets/GameProject/RuntimeAssets/UI/FunUIImages/BlackMarket/", feature.IconPath);
                    ret.Add(featureIconPath);
                }
            }
            return ret;
        }

        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            base.InitLayerStateOnLoadAllResCompleted();
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            AutomationInitUIControllers();
        }

        private SpecialGiftPackageRecommendUIController m_specialGiftPackageRecommendUIController;
        private void AutomationInitUIControllers()
        {
            // The controller is the first entry, matching the single descriptor in
            // m_uiCtrlDescArray; if the cast fails, no listeners are attached.
            if (m_uiCtrlArray.Length >= 1)
                m_specialGiftPackageRecommendUIController = m_uiCtrlArray[0] as SpecialGiftPackageRecommendUIController;
            if (m_specialGiftPackageRecommendUIController != null)
            {                
                // Tapping the background closes the panel with its hide animation.
                m_specialGiftPackageRecommendUIController.SetButtonClickListener("BgButton", OnBgButtonClick);
                m_specialGiftPackageRecommendUIController.EventOnGiftPackageItemBuyButtonClick += OnGiftPackageItemBuyButtonClick;
                m_specialGiftPackageRecommendUIController.EventOnGiftContentItemIconClick += OnGiftContentItemIconClick;
            }
        }

        protected override void UpdateView()
        {
            // The show process is fetched first, the items are filled from the sorted list and the
            // loaded resource cache, and only then is the animation played, so items are in place
            // when the panel appears.
            UIProcess showProcess = m_specialGiftPackageRecommendUIController.GetMainPanelShowOrHideProcess(true, false, false);
            m_specialGiftPackageRecommendUIController.UpdateRecommendGiftPackageItem(m_specialGiftPackageList, m_dynamicResCacheDict);
            PlayUIProcess(showProcess, true);
        }

        protected override void PostUpdateView()
        {

        }

        void RegisterPlayCtxEvent()
        {
            // Paired with UnregisterPlayCtxEvent in OnStop so that a stopped panel stops getting
            // delivery notices.
            PlayerCtx.EventOnRechargeGiftPackageDeliverNtf += OnRechargeGiftPackageDeliverNtf;

        }

        void UnregisterPlayCtxEvent()
        {
            PlayerCtx.EventOnRechargeGiftPackageDeliverNtf -= OnRechargeGiftPackageDeliverNtf;      
        }

        void OnRechargeGiftPackageDeliverNtf(ulong orderInstanceId)
        {
            Debug.LogError("SpecialGiftPackageUITask OnRechargeGiftPackageDeliverNtf");
            //礼包订单弹窗确认后，返回礼包界面
            BlackMarkUIHelper.ShowRechargeOrderInfoPanel(orderInstanceId, () => 
            {
                Debug.Log("SpecialGiftPackageUITask OnRechargeGiftPackageDeliverNtf");
                CloseRecommendGiftPackagePanel(false);
            });
        }

        void OnGiftContentItemIconClick(int packageIndex, ILBStoreItemClient rewardItem, Vector3 pos)
        {
            // packageIndex is a position in the sorted list that UpdateView passed to the
            // controller.
            LBRechargeGiftPackage package = m_specialGiftPackageList[packageIndex];
            if (package == null || rewardItem == null)
                return;

            ShowItemSimpleInfoPanel(packageIndex, rewardItem, pos);
        }

        //购买按钮响应
        void OnGiftPackageItemBuyButtonClick(int itemIndex)
        {
            // Indices past the end of the list are ignored.
            if (itemIndex >= m_specialGiftPackageList.Count)
                return;
            LBRechargeGiftPackage package = m_specialGiftPackageList[itemIndex];
            // Packages the helper reports as not purchasable start no purchase.
            if (!BlackMarkUIHelper.IsGiftPackageCanPurchase(package))
                return;
            GiftPackagePurchaseTask task = new GiftPackagePurchaseTask(package); 
            task.EventOnPurchaseEnd += (PurchaseRechargeGoodsResult res) =>
            {
                // Success does nothing here; closing waits for the delivery notice handled in
                // OnRechargeGiftPackageDeliverNtf, and other results are ignored.
                if (res == PurchaseRechargeGoodsResult.Success)
                {
                    //成功则什么都不做，等收到通知再消失了弹出订单              
                }
            };
            task.Start();
        }

        void CloseRecommendGiftPackagePanel(bool isImmedite)
        {
            // PrevTaskIntent here is the preIntent given to the starter.
            UIIntentReturnable returnIntent = CurrentIntent as UIIntentReturnable;
            if (!isImmedite && m_specialGiftPackageRecommendUIController != null)
            {
                UIProcess showProcess = m_specialGiftPackageRecommendUIController.GetMainPanelShowOrHideProcess(false, false, false);
                // Stop and the return run only once the hide process finishes.
                PlayUIProcess(showProcess, true, (p, r) =>
                {
                    Stop();
                    UIManager.Instance.ReturnUITask(returnIntent.PrevTaskIntent);
                }, false);
            }
            else
            {
                // Also taken when the controller is missing, since there is then no animation to
                // play.
                Stop();
                UIManager.Instance.ReturnUITask(returnIntent.PrevTaskIntent);
            }           
        }

        void OnBgButtonClick(UIControllerBase controllerBase)
        {
            CloseRecommendGiftPackagePanel(false);
        }

        void OnItemRewardConfirmButtonClick(UIControllerBase controllerBase)
        {
        }

        /// <summary>
        /// Remembers the last info popup so that tapping the same item again opens nothing new.
        /// </summary>
        ItemSimpleInfoUITask m_itemSimpleInfoUITask = null;
        void ShowItemSimpleInfoPanel(int packageIndex, ILBStoreItemClient rewardItem, Vector3 pos)
        {
            StoreItemType itemType = rewardItem.GetItemType();
            int itemConfigId = ClientStoreItemBaseHelper.GetItemConfigId(itemType, rewardItem.GetConfigInfo<object>());
            // Same item means the same store item type and config id.
            if (m_itemSimpleInfoUITask != null && m_itemSimpleInfoUITask.IsTheSameItem(itemType, itemConfigId))
                return;
            string buttonState = @"OnlyDetail";
            // Items with no detail info get a popup with no buttons instead of the detail button.
            if (!ClientStoreItemBaseHelper.IsItemHasDetailInfo(rewardItem))
                buttonState = @"NoButton";
            m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(
                rewardItem, null, false, pos, buttonState, ItemSimpleInfoUITask.PositionType.UseInput, false);
            if (m_itemSimpleInfoUITask != null)
            {
                // Clears the popup's existing event handlers before attaching this task's own,
                // whose body is empty.
                m_itemSimpleInfoUITask.UnregisterAllEvent();
                m_itemSimpleInfoUITask.EventOnEnterAnotherTask += OnItemSimpleInfoUITaskEnterAnotherUITask;
            }
            
        }

        void OnItemSimpleInfoUITaskEnterAnotherUITask(string taskName)
        {

        }

        public void RequestSwitchTask(Action<UIIntent> onRequestEndAction)
        {
            // Does nothing when no one has subscribed.
            if (EventOnRequestSwitchTask != null)
            {
                EventOnRequestSwitchTask(onRequestEndAction);
            }                
        }
        public event Action<Action, bool> EventOnRequestGiftContentInfoUIPause;
        public event Action<Action<UIIntent>> EventOnRequestSwitchTask;
      

        private System.Action m_onEndAction = null;
         /// <summary>
         /// Stays null until UpdateDataCache runs; after that it holds the packages in display
         /// order.
         /// </summary>
         private List<LBRechargeGiftPackage> m_specialGiftPackageList;


        /// <summary>
        /// A single layer named "Base", which the controller descriptor below refers to.
        /// </summary>
        readonly LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc("Base"),
        };

        readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc("ShopUIController", "Assets/GameProject/GameAssets/UI/FunctionUI/RechargeGiftPackage/Specials/RecommendSpecialGiftPackagesUIPrefab.prefab", "Base") { m_attachPath = "./", m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SpecialGiftPackageRecommendUIController") },
        };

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

    }
}
