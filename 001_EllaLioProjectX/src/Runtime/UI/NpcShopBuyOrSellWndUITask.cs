/*
 * A UI task that shows a popup for choosing how many of one NPC shop item to buy or sell, in one
 * of two modes. On start or resume, the caller's intent is read into cached fields: the item info,
 * the minimum and maximum count and an error code. Icon resources for the currency and the item
 * are then gathered for loading. After that the single controller is filled in and, on the first
 * display, the window's opening process is played. The confirm button pauses the task and hands
 * the controller to subscribers of EventOnConfirmButtonClick, which are cleared on every start and
 * resume, so callers must subscribe after starting the task.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class NpcShopBuyOrSellWndUITask : UITaskBase
    {
        public const string NpcShopBuyOrSellWndUITaskMode_Buy = "NpcShopBuyOrSellWndUITaskMode_Buy";
        public const string NpcShopBuyOrSellWndUITaskMode_Sell = "NpcShopBuyOrSellWndUITaskMode_Sell";
        private NpcShopBuyOrSellWndUIController m_mainCtrl = null;
        /// <summary>
        /// One UI layer loaded from the prefab path; its name must match m_attachLayerName in the
        /// controller description or the controller has nothing to attach to.
        /// </summary>
        private UITaskBase.LayerDesc[] m_layerDescArray = new UITaskBase.LayerDesc[1] { new UITaskBase.LayerDesc() {
        m_layerName = "NpcShopBuyOrSellWindowUILayer", m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InStation_ABS/NpcShop/NpcShopBuyOrSellWindowUIPrefab.prefab", m_isUILayer = true
        }};
        /// <summary>
        /// The controller is created from its type name at the layer's root, and
        /// InitAllUIControllers takes it as element 0 of m_uiCtrlArray.
        /// </summary>
        private UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[1]
        {
        new UITaskBase.UIControllerDesc() { m_attachLayerName = "NpcShopBuyOrSellWindowUILayer", m_attachPath = "./", m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.NpcShopBuyOrSellWndUIController"), m_ctrlName = "NpcShopBuyOrSellWndUIController" }
        };
        /// <summary>
        /// The count range and error code are refilled from the intent on every data cache update
        /// and passed straight to the controller in UpdateView.
        /// </summary>
        private int m_minBuyOrSellItemCount;
        private int m_maxBuyOrSellItemCount;
        private int m_errorCode;

        /// <summary>
        /// Receives the controller when confirm is clicked; it is reset to null in OnStart and
        /// OnResume.
        /// </summary>
        public event Action<NpcShopBuyOrSellWndUIController> EventOnConfirmButtonClick;

        private NpcShopMainUITask.NpcShopItemUIInfo m_currShopItemInfo;
        /// <summary>
        /// Bit index in the pipeline update mask meaning the window is being shown fresh and its
        /// opening process should play.
        /// </summary>
        private const int m_initWindowFlagIndex = 0;
        public const string TaskName = "NpcShopBuyOrSellWndUITask";

        public NpcShopBuyOrSellWndUITask(string name)
          : base(name)
        {
        }

        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            // UpdateDataCache, CollectAllDynamicResForLoad and UpdateView branch on these two mode
            // names and do nothing for any other mode.
            this.RegisterModesDefine(NpcShopBuyOrSellWndUITaskMode_Buy, new string[] { NpcShopBuyOrSellWndUITaskMode_Sell });
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Drops handlers from a previous use of this task so an old subscriber is not called
            // for a new purchase or sale.
            this.EventOnConfirmButtonClick = null;
            this.m_currPipeLineCtx = this.GetPipeLineCtx();
            // Setting the init flag makes UpdateView play the opening process on this pass.
            this.m_currPipeLineCtx.AddUpdateMask(m_initWindowFlagIndex);
            return this.StartUpdatePipeLine(intent, false, false, true, onPipelineEnd);
        }
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            this.EventOnConfirmButtonClick = null;
            this.m_currPipeLineCtx.AddUpdateMask(m_initWindowFlagIndex);
            // The layer may have left the stack while paused, so it is pushed back before the base
            // resume runs the pipeline.
            if (this.MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(this.MainLayer);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            // m_mainCtrl stays null if the controllers were never initialized, so Clear is only
            // called once they exist.
            if (this.m_mainCtrl != null)
            {
                this.m_mainCtrl.Clear();
            }
            base.OnStop();
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        protected override void UpdateDataCache()
        {
            switch (this.m_currMode)
            {
                case NpcShopBuyOrSellWndUITaskMode_Buy:
                    this.UpdateDataCache_BuyMode();
                    break;
                case NpcShopBuyOrSellWndUITaskMode_Sell:
                    this.UpdateDataCache_SellMode();
                    break;
            }
        }

        protected void UpdateDataCache_BuyMode()
        {
            // The intent must be a UIIntentCustom; any other type gives null here and the
            // parameter reads below would throw.
            UIIntentCustom intent = this.m_currIntent as UIIntentCustom;
            this.m_currShopItemInfo = intent.GetClassParam<NpcShopMainUITask.NpcShopItemUIInfo>("ShopItemInfo");
            this.m_minBuyOrSellItemCount = intent.GetStructParam<int>("BuyCountMin");
            this.m_maxBuyOrSellItemCount = intent.GetStructParam<int>("BuyCountMax");
            this.m_errorCode = intent.GetStructParam<int>("ErrorCode");
        }

        protected void UpdateDataCache_SellMode()
        {
            UIIntentCustom intent = this.m_currIntent as UIIntentCustom;
            this.m_currShopItemInfo = intent.GetClassParam<NpcShopMainUITask.NpcShopItemUIInfo>("ShopItemInfo");
            this.m_minBuyOrSellItemCount = intent.GetStructParam<int>("SellCountMin");
            this.m_maxBuyOrSellItemCount = intent.GetStructParam<int>("SellCountMax");
            // Sell mode takes no error code from the intent, so a value left over from an earlier
            // buy is overwritten here.
            this.m_errorCode = 0;
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resList = new List<string>();
            // The shared item icon resources are only collected on the initial pipeline run, not
            // on later refreshes.
            if (this.m_currPipeLineCtx.m_isInitPipeLine)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resList);
            }
            switch (this.m_currMode)
            {
                case NpcShopBuyOrSellWndUITaskMode_Buy:
                    this.CollectAllDynamicResForLoad_BuyMode(resList);
                    break;
                case NpcShopBuyOrSellWndUITaskMode_Sell:
                    this.CollectAllDynamicResForLoad_SellMode(resList);
                    break;
            }
            return resList;
        }

        protected void CollectAllDynamicResForLoad_BuyMode(List<string> resList)
        {
            // The buy-mode currency comes from the shop client's current currency type; paths that
            // are empty or already listed are skipped.
            string currencyIconPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Currency, (int)this.LBNpcShopClient.GetCurrNpcShopCurrencyType());
            if (!string.IsNullOrEmpty(currencyIconPath) && !resList.Contains(currencyIconPath))
            {
                resList.Add(currencyIconPath);
            }
            // Buy mode identifies the item through its shop config data, while sell mode uses
            // m_itemType and m_itemConfigId.
            string itemIconPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(this.m_currShopItemInfo.m_shopItemConfigData.Type, this.m_currShopItemInfo.m_shopItemConfigData.ConfigID);
            if (!string.IsNullOrEmpty(itemIconPath) && !resList.Contains(itemIconPath))
            {
                resList.Add(itemIconPath);
            }
        }

        protected void CollectAllDynamicResForLoad_SellMode(List<string> resList)
        {
            // Currency type 1 is always collected in sell mode, in addition to the item's own
            // currency type below.
            string currencyIconPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Currency, 1);
            if (!string.IsNullOrEmpty(currencyIconPath) && !resList.Contains(currencyIconPath))
            {
                resList.Add(currencyIconPath);
            }
            currencyIconPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Currency, (int)this.m_currShopItemInfo.m_currencyType);
            if (!string.IsNullOrEmpty(currencyIconPath) && !resList.Contains(currencyIconPath))
            {
                resList.Add(currencyIconPath);
            }
            string itemIconPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(this.m_currShopItemInfo.m_itemType, this.m_currShopItemInfo.m_itemConfigId);
            if (!string.IsNullOrEmpty(itemIconPath) && !resList.Contains(itemIconPath))
            {
                resList.Add(itemIconPath);
            }
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (this.m_uiCtrlArray.Length != 0)
            {
                // The cast gives null if the created controller is of another type, and the
                // subscriptions below would then throw.
                this.m_mainCtrl = this.m_uiCtrlArray[0] as NpcShopBuyOrSellWndUIController;
                // Both button handlers are wired once, here, after the base class has created the
                // controller.
                this.m_mainCtrl.EventOnConfirmButtonClick += this.OnConfirmButtonClick;
                this.m_mainCtrl.EventOnBGButtonClick += this.OnBGButtonClick;
            }
        }

        protected override void UpdateView()
        {
            switch (this.m_currMode)
            {
                case NpcShopBuyOrSellWndUITaskMode_Buy:
                    this.UpdateView_BuyMode();
                    break;
                case NpcShopBuyOrSellWndUITaskMode_Sell:
                    this.UpdateView_SellMode();
                    break;
            }
            // The flag is only set in OnStart and OnResume, so plain refreshes update the contents
            // without replaying the opening process.
            if (this.m_currPipeLineCtx.IsNeedUpdate(m_initWindowFlagIndex))
            {
                this.PlayUIProcess(this.m_mainCtrl.CreatNpcShopBuyOrSellWndUIProcess(true, false, false), true, null, false);
            }
        }

        protected void UpdateView_BuyMode()
        {
            // The true flag selects buy presentation; sell mode passes false.
            this.m_mainCtrl.InitItemInfo(this.m_currShopItemInfo, true, this.m_dynamicResCacheDict);
            // The minimum is also the starting count. For example, with min 1 and max 10, the
            // window opens at 1.
            this.m_mainCtrl.SetItemCountInfo(this.m_minBuyOrSellItemCount, this.m_maxBuyOrSellItemCount, this.m_minBuyOrSellItemCount, this.m_errorCode);
        }

        protected void UpdateView_SellMode()
        {
            // Same data as buy mode, but with the sell presentation flag.
            this.m_mainCtrl.InitItemInfo(this.m_currShopItemInfo, false, this.m_dynamicResCacheDict);
            // In sell mode the error code is not read from the intent, so it is reset to zero
            // when the data cache is updated.
            this.m_mainCtrl.SetItemCountInfo(this.m_minBuyOrSellItemCount, this.m_maxBuyOrSellItemCount, this.m_minBuyOrSellItemCount, this.m_errorCode);
        }

        private void OnConfirmButtonClick()
        {
            // Clicks are ignored while UI input is disabled, so the event cannot fire during
            // transitions.
            if (!this.IsUIInputEnable)
            {
                return;
            }
            // The task is paused before the event fires, and the subscriber gets the controller so
            // it can read the window's current state.
            this.Pause();
            if (this.EventOnConfirmButtonClick != null)
            {
                this.EventOnConfirmButtonClick(this.m_mainCtrl);
            }
        }

        private void OnBGButtonClick()
        {
            // Plays the closing process and pauses the task in its completion callback, whatever
            // the result; no confirm event is raised.
            this.PlayUIProcess(this.m_mainCtrl.CreatNpcShopBuyOrSellWndUIProcess(false, false, true), true, (UIProcess process, bool result) =>
            {
                this.Pause();
            }, false);
        }

        /// <summary>
        /// The base class reads this array to know which layer to load.
        /// </summary>
        protected override UITaskBase.LayerDesc[] LayerDescArray
        {
            get
            {
                return this.m_layerDescArray;
            }
        }

        /// <summary>
        /// The base class reads this array to create and attach the controller.
        /// </summary>
        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return this.m_uiCtrlDescArray;
            }
        }

        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        /// <summary>
        /// Used only to get the shop's current currency type when collecting buy-mode icons.
        /// </summary>
        private LogicBlockNpcShopClient LBNpcShopClient
        {
            get
            {
                return this.PlayerCtx.GetLBNpcShop() as LogicBlockNpcShopClient;
            }
        }
    }
}
