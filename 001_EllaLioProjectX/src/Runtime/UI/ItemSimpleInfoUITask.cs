/*
 * Shows a small information panel for one store item, with a set of buttons chosen by a mode
 * string and an optional list of places where the item can be obtained. The static starters pack
 * every argument into a custom intent; UpdateDataCache copies those params into fields,
 * CollectAllDynamicResForLoad lists the icons to load, InitAllUIControllers wires the controller's
 * buttons to the handlers, and UpdateView fills the panel and plays the opening process. While the
 * open or close animation runs, a new intent is held in m_cachedNextItemUIIntent and replayed
 * through CheckIsNeedToRefresh once the animation ends. Most button handlers check a function-open
 * state, start another UI task with m_returnToUIIntent, raise EventOnEnterAnotherTask with that
 * task's name and pause this one. A repeatable guide path, set by
 * StartItemSimpleInfoForNotForceGuide, highlights the choose button after opening.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 物品简要信息UITask
    /// </summary>
    public class ItemSimpleInfoUITask : UITaskBase
    {
        //System.String;mode参数对应的常量
        public const string ItemSimpleInfoUIMode_OnlyDetail = "OnlyDetail";

        /// <summary>
        /// Each of the five mode strings is registered in InitlizeBeforeManagerStartIt and picks
        /// one case in UpdateView. A mode outside the five falls into the default case there, so
        /// the info controller keeps whatever mode and item it showed before.
        /// </summary>
        public const string ItemSimpleInfoUIMode_NoButton = "NoButton";

        public const string ItemSimpleInfoUIMode_PreviewAndProduce = "PreviewAndProduce";

        public const string ItemSimpleInfoUIMode_PreviewAndTech = "PreviewAndTech";

        public const string ItemSimpleInfoUIMode_PreviewAndChoose = "PreviewAndChoose";

        // 对应参数的KEY
        public const string ParamKey_WindowWorldPos = "WindowWorldPos";

        // 对应参数的KEY
        public const string ParamKey_PositionType = "PositionType";

        // 对应于参数的KEY   返回某个界面
        public const string ParamKey_ReturnToUIIntent = "ReturnToUIIntent";

        // 对应参数的KEY
        public const string ParamKey_LBItem = "LBItem";

        // 对应参数的KEY
        public const string ParamKey_IsShowItemObtainSource = "IsShowItemObtainSource";

        // 对应于参数的KEY
        public const string ParamKey_BackgroundManager = "BackgroundManager";

        // 对应于参数的KEY
        public const string ParamKey_CanGotoTechForRelativeTech = "CanGotoTechForRelativeTech";

        // 对应于参数的KEY  是否可以分享
        public const string ParamKey_CanShare = "ForbiddenShare";

        // 对应参数的KEY
        public const string ParamKey_FromIntentIsInStatck = "FromIntentIsInStatck";

        /// <summary>
        /// 主UI控制器
        /// </summary>
        private ItemSimpleInfoUIMainController m_mainCtrl;

        /// <summary>
        /// 道具简易信息UI控制器
        /// </summary>
        private ItemSimpleInfoUIController m_itemSimpleInfoCtrl;

        /// <summary>
        /// 道具分布信息UI控制器
        /// </summary>
        private ItemObtainSourceUIController m_itemObtainSourceCtrl;

        /// <summary>
        /// UI控制器描述
        /// </summary>
        private readonly UITaskBase.UIControllerDesc[] m_uiCtrlDescArray;

        /// <summary>
        /// 层描述
        /// </summary>
        private readonly UITaskBase.LayerDesc[] m_layerDescArray;

        /// <summary>
        /// Holds the newest intent that arrived while m_isOpening or m_isClosing was set. Each
        /// arrival overwrites the last, so only the final one is replayed. CheckIsNeedToRefresh
        /// consumes it.
        /// </summary>
        private UIIntent m_cachedNextItemUIIntent;
        /// <summary>
        /// Taken from the intent and may be null. It is handed to the detail, tech, shop and
        /// action-plan tasks, and LeaveBackground uses it to report the task being left.
        /// </summary>
        private IUIBackgroundManager m_backgroundManager;

        /// <summary>
        /// 道具
        /// </summary>
        private ILBStoreItemClient m_lbItem;

        /// <summary>
        /// Read from the intent under ParamKey_CanShare and passed on to UpdateItemInfo on every
        /// view update.
        /// </summary>
        private bool m_canShare;
        /// <summary>
        /// Set only inside the close callback of CloseSimpleInfoWindowImpl, and cleared again right
        /// after onWindowClosed runs. IsTheSameItem can therefore return true only while that
        /// callback is running.
        /// </summary>
        private ILBStoreItemClient m_lastLbItem;
        /// <summary>
        /// The screen to go back to. It is passed to every task started from this panel, and some
        /// handlers rewrite it into the next intent. UpdateDataCache resets it in the intent after
        /// reading, so a later refresh of the same intent object reads null.
        /// </summary>
        private UIIntent m_returnToUIIntent;

        /// <summary>
        /// 窗口世界坐标
        /// </summary>
        private Vector3 m_windowWorldPos;

        /// <summary>
        /// 位置
        /// </summary>
        private PositionType m_positionType;

        /// <summary>
        /// 窗口关闭标记
        /// </summary>
        private bool m_closeWindowFlag;

        /// <summary>
        /// 窗口关闭回调
        /// </summary>
        private Action m_onWindowClosed;

        /// <summary>
        /// Passed to UpdateItemInfo and to the item detail task started by StartItemDetailUITask.
        /// </summary>
        private bool m_showGoTechButtonForRelativeTech;

        /// <summary>
        /// Set in UpdateView before the opening process starts and cleared in that process's end
        /// callback. While it is set, OnNewIntent caches the incoming intent instead of handling
        /// it.
        /// </summary>
        private bool m_isOpening;

        /// <summary>
        /// Set while the hide process of CloseSimpleInfoWindowImpl plays. Like m_isOpening, it
        /// makes OnNewIntent cache the incoming intent.
        /// </summary>
        private bool m_isClosing;

        /// <summary>
        /// Frame number at which OnNewIntent last accepted an intent. OnBackGroundClick does
        /// nothing in that same frame, so a new item opened by a click is not closed by a
        /// background click reported in the same frame.
        /// </summary>
        private int m_notCloseWindowFrameIndex;
        /// <summary>
        /// When true, StartItemDetailUITask opens the detail task through a returnable intent; when
        /// false, through a custom intent.
        /// </summary>
        private bool m_fromIntentIsInStatck;

        /// <summary>
        /// Copied from the intent; it decides both whether obtain-source icons are loaded and
        /// whether UpdateView fills the obtain-source list.
        /// </summary>
        private bool m_isShowItemObtainSource;

        /// <summary>
        /// Raised with the name of the task about to be entered, just before this task pauses.
        /// Listeners persist across starts unless UnregisterAllEvent clears them.
        /// </summary>
        public event Action<string> EventOnEnterAnotherTask;

        /// <summary>
        /// Raised with the current item only after OnChooseButtonClick has passed its unlock and
        /// tech checks.
        /// </summary>
        public event Action<ILBStoreItemClient> EventOnChooseButtonClick;

        /// <summary>
        /// Used as the intent target by both starters, as the lookup name when re-entry is
        /// disallowed, and as the fallback name in LeaveBackground.
        /// </summary>
        public const string TaskName = "ItemSimpleInfoUITask";

        /// <summary>
        /// Builds one UI layer and one main controller attached at that layer's root. The
        /// controller's m_attachLayerName must equal the layer's m_layerName, or the controller has
        /// nothing to attach to.
        /// </summary>
        public ItemSimpleInfoUITask(string name)
            : base(name)
        {
            this.m_layerDescArray = new UITaskBase.LayerDesc[]
            {
                new UITaskBase.LayerDesc
                {
                    m_layerName = "ItemSimpleInfoMainUILayer",
                    m_layerResPath =  "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/ItemStore/ItemSimpleInfoMainUIPrefab.prefab",
                    m_isUILayer = true
                }
            };

            this.m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[]
            {
                new UITaskBase.UIControllerDesc
                {
                    m_attachLayerName = "ItemSimpleInfoMainUILayer",
                    m_attachPath = "./",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ItemSimpleInfoUIMainController"),
                    m_ctrlName = typeof(ItemSimpleInfoUIMainController).Name
                }
            };

            // This true holds only until UpdateDataCache overwrites m_isNeedBG from the EnableBg
            // param of the first intent.
            this.m_isNeedBG = true;
        }

        /// <summary>
        /// Opens the panel for an item and returns the running task. It returns null when re-entry
        /// is disallowed and an instance is already Running, or when the manager's result is not
        /// this task type. Example: mode null and showType null gives NoButton. Mode OnlyDetail
        /// with an item that has no detail info also gives NoButton.
        /// </summary>
        public static ItemSimpleInfoUITask StartItemSimpleInfoUITask(
            ILBStoreItemClient item,
            UIIntent returnToUIIntent,
            bool isReturnIntentInStatck = true,
            Vector3 windowWorldPosition = default(Vector3),
            string mode = null,
            PositionType posType = PositionType.UseInput,
            bool isShowItemObtainSource = false,
            Action<bool> onPipelineEnd = null,
            IUIBackgroundManager backgroundManager = null,
            bool showGoTechForRelativeTech = true,
            bool canShare = true,
            bool enableBg = true,
            bool bUnregisterAllEvent = false,
            bool isNeedBlur = false,
            bool isNeedResume = true,
            string showType = null,
            Vector3? pos = null,
            bool allowReEnterAnotherSimpleInfoTask = true)
        {
            // showType and pos are the names some callers give the mode and the window position.
            if (showType != null)
            {
                mode = showType;
            }
            if (pos.HasValue)
            {
                windowWorldPosition = pos.Value;
            }
            // The defaulting runs after the aliases are applied, so a non-null showType always
            // wins over mode, and NoButton is used only when neither was given.
            if (mode == null)
            {
                mode = ItemSimpleInfoUIMode_NoButton;
            }
            // Without allowReEnterAnotherSimpleInfoTask a window already showing an item is not
            // taken over by another one.
            if (!allowReEnterAnotherSimpleInfoTask)
            {
                // Only a Running instance blocks the start; an instance in any other state lets
                // the start go on and receive the new intent.
                var runningTask = UIManager.Instance.FindUITaskWithName(TaskName, true);
                if (runningTask != null && runningTask.State == EllaLio.ZendaNex.Runtime.TaskNs.Task.TaskState.Running)
                {
                    return null;
                }
            }
            // 快速入口特殊处理,仅详情入口
            if (mode == ItemSimpleInfoUIMode_OnlyDetail)
            {
                // Turning OnlyDetail into NoButton keeps the panel from offering a detail button
                // for an item that has nothing to show behind it.
                if (!ClientStoreItemBaseHelper.IsItemHasDetailInfo(item))
                {
                    mode = ItemSimpleInfoUIMode_NoButton;
                }
            }
            // Every key set here is read back in UpdateDataCache, so a new param must be added in
            // both places and in StartItemSimpleInfoForNotForceGuide.
            UIIntentCustom intent = new UIIntentCustom(TaskName, mode);
            intent.SetParam(ParamKey_LBItem, item);
            intent.SetParam(ParamKey_WindowWorldPos, windowWorldPosition);
            intent.SetParam(ParamKey_PositionType, posType);
            intent.SetParam(ParamKey_ReturnToUIIntent, returnToUIIntent);
            // ParamKey_EnableBg is declared as a private constant near the end of the class.
            intent.SetParam(ParamKey_EnableBg, enableBg);
            intent.SetParam(ParamKey_IsShowItemObtainSource, isShowItemObtainSource);
            intent.SetParam(ParamKey_BackgroundManager, backgroundManager);
            intent.SetParam(ParamKey_CanGotoTechForRelativeTech, showGoTechForRelativeTech);
            intent.SetParam(ParamKey_CanShare, canShare);
            intent.SetParam(ParamKey_FromIntentIsInStatck, isReturnIntentInStatck);
            // The returned task is null if the manager did not start a task of this type.
            // isNeedResume false starts a paused window afresh; isNeedBlur blurs the 3D layers under it.
            var task = UIManager.Instance.StartUITaskByOptions(intent, isNeedResume: isNeedResume,
                isNeedBlurEffect: isNeedBlur, onPipelineEnd: onPipelineEnd) as ItemSimpleInfoUITask;
            // bUnregisterAllEvent drops the listeners that earlier starts left on the window.
            if (task != null && bUnregisterAllEvent)
            {
                // Clearing happens after the start, so handlers that the caller subscribes to the
                // returned task afterwards are kept.
                task.UnregisterAllEvent();
            }
            return task;
        }

        /// <summary>
        /// The manager accepts only modes registered here. A new mode string needs to be added both
        /// here and as a case in UpdateView.
        /// </summary>
        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            this.RegisterModesDefine(ItemSimpleInfoUIMode_OnlyDetail, ItemSimpleInfoUIMode_NoButton,
                ItemSimpleInfoUIMode_PreviewAndProduce, ItemSimpleInfoUIMode_PreviewAndTech,
                ItemSimpleInfoUIMode_PreviewAndChoose);
        }

        /// <summary>
        /// When the task was paused, its main layer may have been popped from the scene stack. It
        /// is pushed back before the base resume runs the pipeline that redraws it.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            if (this.MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(this.MainLayer);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// The main controller is cleared before the base stop runs, and only when
        /// InitAllUIControllers found one.
        /// </summary>
        protected override void OnStop()
        {
            if (this.m_mainCtrl != null)
            {
                this.m_mainCtrl.Clear();
            }
            base.OnStop();
        }

        /// <summary>
        /// Returns false when the layer does not exist yet, so the manager handles the intent
        /// another way. During the open or close animation it stores the intent and returns true.
        /// Example: a click on item A and then on item B during the opening leaves only B cached,
        /// and B is shown after the opening ends.
        /// </summary>
        public override bool OnNewIntent(UIIntent intent, Action<bool> onPipelineEnd)
        {
            if (this.MainLayer == null)
                return false;
            //如果正在做tween动画，缓存intent，等动画播完后检测有没有缓存的intent
            if (m_isOpening || m_isClosing)
            {
                m_cachedNextItemUIIntent = intent;
                return true;
            }

            // Recorded before the base pipeline runs, so any background click handled in this
            // frame is ignored by OnBackGroundClick.
            this.m_notCloseWindowFrameIndex = Time.frameCount;
            return base.OnNewIntent(intent, onPipelineEnd);
        }

        /// <summary>
        /// Always true, so the intent params are re-read on every pipeline, including resumes and
        /// new intents.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        /// <summary>
        /// Copies every param of the current intent into fields, then resets three of them in the
        /// intent itself, and finally updates the repeatable-guide state. A non-custom intent
        /// leaves the fields as they were.
        /// </summary>
        protected override void UpdateDataCache()
        {
            UIIntentCustom intentCustom = this.m_currIntent as UIIntentCustom;
            if (intentCustom != null)
            {
                this.m_windowWorldPos = intentCustom.GetStructParam<Vector3>(ParamKey_WindowWorldPos);
                this.m_lbItem = intentCustom.GetClassParam<ILBStoreItemClient>(ParamKey_LBItem);
                this.m_positionType = intentCustom.GetStructParam<PositionType>(ParamKey_PositionType);
                this.m_isShowItemObtainSource = intentCustom.GetStructParam<bool>(ParamKey_IsShowItemObtainSource);
                this.m_returnToUIIntent = intentCustom.GetClassParam<UIIntent>(ParamKey_ReturnToUIIntent);
                this.m_isNeedBG = intentCustom.GetStructParam<bool>(ParamKey_EnableBg);

                this.m_backgroundManager = intentCustom.GetClassParam<IUIBackgroundManager>(ParamKey_BackgroundManager);
                this.m_showGoTechButtonForRelativeTech = intentCustom.GetStructParam<bool>(ParamKey_CanGotoTechForRelativeTech);
                this.m_canShare = intentCustom.GetStructParam<bool>(ParamKey_CanShare);
                this.m_fromIntentIsInStatck = intentCustom.GetStructParam<bool>(ParamKey_FromIntentIsInStatck);

                //刷新数据设置为空, 避免 自动化断线重连刷新情况导致 泄露任务
                intentCustom.SetParam(ParamKey_PositionType, PositionType.UseInput);
                intentCustom.SetParam(ParamKey_IsShowItemObtainSource, false);
                // After these resets a later refresh of the same intent object sees UseInput, no
                // obtain-source list and no return intent, unless a fresh intent is passed.
                intentCustom.SetParam(ParamKey_ReturnToUIIntent, null);
            }

            // Runs even for a non-custom intent; that method checks the intent type itself.
            UpdateDataCache_NotForceUserGuide();
        }

        /// <summary>
        /// Always true, so CollectAllDynamicResForLoad runs on every pipeline.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        /// <summary>
        /// Builds the list of icon paths for the manager to load into m_dynamicResCacheDict, which
        /// UpdateView later hands to the controllers. Empty paths are skipped and duplicates are
        /// not removed. With a null item only the common paths of the first pipeline are returned.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPathList = new List<string>();

            // The shared item-info icons are collected only on the first pipeline. Later pipelines
            // for new items add only the paths that depend on the item.
            if (this.m_currPipeLineCtx.m_isInitPipeLine)
            {
                // 增加通用的物品详情信息加载
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resPathList);
                StoreItemUIHelper.CollectCommonItemInfoCommonResPath(resPathList);
                StoreItemUIHelper.CollectCurrecyIconResPath(resPathList);
            }

            if (this.m_lbItem != null)
            {
                string mainIconResPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(m_lbItem);
                if (!string.IsNullOrEmpty(mainIconResPath))
                {
                    resPathList.Add(mainIconResPath);
                }

                // For a production blueprint, each cost of item type adds its icon, with P1 taken
                // as the store item type and P2 as the config id. Costs of other types add
                // nothing. The dependency and related-tech icons are then collected.
                if (this.m_lbItem.GetItemType() == StoreItemType.StoreItemType_ProduceBlueprint)
                {
                    // 制造蓝图
                    var blue = m_lbItem.GetConfigInfo<ConfigDataProduceBlueprintInfo>();
                    foreach (CostInfo costInfo in blue.CostList)
                    {
                        if (costInfo.CostType == CostType.CostType_Item)
                        {
                            string iconResPath = ClientStoreItemBaseHelper.GetItemIconResFullPath((StoreItemType)costInfo.P1,
                                costInfo.P2);
                            if (!string.IsNullOrEmpty(iconResPath))
                            {
                                resPathList.Add(iconResPath);
                            }
                        }
                    }
                    // These icons are needed by the tech lines that UpdateItemInfo shows for a
                    // blueprint.
                    StoreItemUIHelper.CollectItemDepenceAndRelativeTechIcon(StoreItemType.StoreItemType_ProduceBlueprint, blue, resPathList);
                }
                else if (this.m_lbItem.GetItemType() == StoreItemType.StoreItemType_GuildProduceTemplete)
                {
                    //公会生产蓝图
                    var gildBlue = m_lbItem.GetConfigInfo<ConfigDataGuildProduceTempleteInfo>();
                    // Same cost walk as for a production blueprint, but read from the guild
                    // template config.
                    foreach (var costInfo in gildBlue.CostList)
                    {
                        if (costInfo.CostType == CostType.CostType_Item)
                        {
                            string iconResPath = ClientStoreItemBaseHelper.GetItemIconResFullPath((StoreItemType)costInfo.P1,
                                    costInfo.P2);

                            if (!string.IsNullOrEmpty(iconResPath))
                            {
                                resPathList.Add(iconResPath);
                            }
                        }
                    }
                    // The path uses a "file@sprite" form, naming one sprite inside the image file.
                    resPathList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Army_TradeMoney.png@Army_TradeMoney");
                }

                // 加载是否需要获取来源
                if (this.m_isShowItemObtainSource)
                {
                    // 来源获取类型列表
                    List<ConfigDataItemObtainSourceTypeInfo> obtainSourceList =
                       ClientStoreItemBaseHelper.GetItemObtainSourceTypeInfoList(this.m_lbItem.GetItemType(), 
                        m_lbItem.GetConfigInfo<object>());

                    // A null list adds nothing. Each source type with an icon path adds one entry.
                    if (obtainSourceList != null)
                    {
                        foreach (var obtainSource in obtainSourceList)
                        {
                            string iconResPath = StoreItemUIHelper.GetItemObtainSourcePath(obtainSource);
                            if (!string.IsNullOrEmpty(iconResPath))
                            {
                                resPathList.Add(iconResPath);
                            }
                        }
                    }
                }
            }

            return resPathList;
        }

        /// <summary>
        /// After the base creates the controllers, the first one is treated as the main controller
        /// and its events and sub-controllers are wired to this task's handlers.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            // With no controllers created there is nothing to wire, and the sub-controller fields
            // stay null.
            if (this.m_uiCtrlArray.Length <= 0)
            {
                return;
            }

            this.m_mainCtrl = this.m_uiCtrlArray[0] as ItemSimpleInfoUIMainController;
            if (this.m_mainCtrl != null)
            {
                this.m_mainCtrl.EventOnBackGroundClick += this.OnBackGroundClick;
                this.m_mainCtrl.EventOnGotoTechButtonClick += this.OnGotoTechButtonClick;
                this.m_itemSimpleInfoCtrl = this.m_mainCtrl.ItemSimpleInfoUICtrl;
                // The string keys must match the button names the info controller knows; a key it
                // does not know leaves that button with no handler here.
                this.m_itemSimpleInfoCtrl.SetButtonClickListener(
                    "DetailButton", this.OnDetailButtonClick);
                this.m_itemSimpleInfoCtrl.SetButtonClickListener("ShareButton", this.OnShareButtonClick);
                this.m_itemSimpleInfoCtrl.SetButtonClickListener(
                    "ChooseButton", this.OnChooseButtonClick);
                this.m_itemSimpleInfoCtrl.SetButtonClickListener(
                    "ItemPreviewButton", this.OnItemPreviewButtonClick);
                this.m_itemSimpleInfoCtrl.SetButtonClickListener(
                    "ProduceButton", this.OnGoProduceButtonClick);
                this.m_itemSimpleInfoCtrl.SetButtonClickListener(
                    "GoTechButton", this.OnGoTechButtonClick);
                this.m_itemSimpleInfoCtrl.SetButtonClickListener(
                    "GoCrackButton", this.OnGoToCrackButtonClick);
                this.m_itemObtainSourceCtrl = this.m_mainCtrl.ItemObtainSourceUICtrl;
            }

            // The obtain-source controller comes from the main controller set in the block above.
            this.m_itemObtainSourceCtrl.EventOnItemObtainSourceButtonClick +=
                this.OnItemObtainSourceButtonClick;
        }

        /// <summary>
        /// Sets the info controller's mode and item, fills the obtain-source list when wanted, then
        /// plays the opening process. All five mode cases use button position Up and the same
        /// UpdateItemInfo arguments; they differ only in the mode enum.
        /// </summary>
        protected override void UpdateView()
        {
            switch (this.m_currMode)
            {
                case ItemSimpleInfoUIMode_OnlyDetail:
                    this.m_itemSimpleInfoCtrl.SetItemInfoUIMode(
                        ItemSimpleInfoUIController.ItemInfoUIMode.OnlyDetail,
                        ItemSimpleInfoUIController.ItemInfoButtonPosition.Up);
                    this.m_itemSimpleInfoCtrl.UpdateItemInfo(this.m_lbItem,
                        this.m_dynamicResCacheDict, false, m_canShare, this.m_showGoTechButtonForRelativeTech);
                    break;

                case ItemSimpleInfoUIMode_NoButton:
                    this.m_itemSimpleInfoCtrl.SetItemInfoUIMode(
                        ItemSimpleInfoUIController.ItemInfoUIMode.NoButton,
                        ItemSimpleInfoUIController.ItemInfoButtonPosition.Up);
                    this.m_itemSimpleInfoCtrl.UpdateItemInfo(this.m_lbItem,
                        this.m_dynamicResCacheDict, false, m_canShare, this.m_showGoTechButtonForRelativeTech);
                    break;


                case ItemSimpleInfoUIMode_PreviewAndProduce:
                    this.m_itemSimpleInfoCtrl.SetItemInfoUIMode(
                        ItemSimpleInfoUIController.ItemInfoUIMode.PreviewAndProduce,
                        ItemSimpleInfoUIController.ItemInfoButtonPosition.Up);
                    this.m_itemSimpleInfoCtrl.UpdateItemInfo(this.m_lbItem,
                        this.m_dynamicResCacheDict, false, m_canShare, this.m_showGoTechButtonForRelativeTech);
                    break;

                case ItemSimpleInfoUIMode_PreviewAndTech:
                    this.m_itemSimpleInfoCtrl.SetItemInfoUIMode(
                        ItemSimpleInfoUIController.ItemInfoUIMode.PreviewAndTech,
                        ItemSimpleInfoUIController.ItemInfoButtonPosition.Up);
                    this.m_itemSimpleInfoCtrl.UpdateItemInfo(this.m_lbItem,
                        this.m_dynamicResCacheDict, false, m_canShare, this.m_showGoTechButtonForRelativeTech);
                    break;

                case ItemSimpleInfoUIMode_PreviewAndChoose:
                    this.m_itemSimpleInfoCtrl.SetItemInfoUIMode(
                        ItemSimpleInfoUIController.ItemInfoUIMode.PreviewAndChoose,
                        ItemSimpleInfoUIController.ItemInfoButtonPosition.Up);
                    this.m_itemSimpleInfoCtrl.UpdateItemInfo(this.m_lbItem,
                        this.m_dynamicResCacheDict, false, m_canShare, this.m_showGoTechButtonForRelativeTech);
                    break;

                default:
                    break;
            }

            // Becomes true only when obtain sources were requested and the list for this item has
            // at least one entry. It is passed to Show, so an empty list keeps that part hidden.
            bool isShowItemObtainSource = false;

            if (this.m_isShowItemObtainSource)
            {
                // 获取物品详细的获取信息
                List<ConfigDataItemObtainSourceTypeInfo> srcList =
                    ClientStoreItemBaseHelper.GetItemObtainSourceTypeInfoList(this.m_lbItem.GetItemType(),
                        m_lbItem.GetConfigInfo<object>());
                if (srcList != null && srcList.Count > 0)
                {
                    isShowItemObtainSource = true;
                    this.m_itemObtainSourceCtrl.UpdateItemObtainSourceList(this.m_dynamicResCacheDict, srcList);
                }
            }

            // Lifts this layer over any layers pushed since it was opened.
            BringToTop();

            // Set before the process starts; every new intent from now until the end callback is
            // cached.
            this.m_isOpening = true;

            // The panel stays invisible until executor2 has placed it, so it does not flash at a
            // stale position.
            this.m_mainCtrl.CanvasAlphaCtrl.alpha = 0;
            // The serial parent runs executorProcess1, which only waits one tick, and then
            // executorProcess2. That second child runs executor2 and the show process side by
            // side.
            var commonUiStateProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial);
            // Delays one tick before reporting success, so the layout has a frame to settle before
            // the panel size is read.
            CustomUIProcess.UIProcessExecutor executor1 = new CustomUIProcess.UIProcessExecutor(onEnd => {
                this.PostDelayTicksExecuteAction(
                    () =>
                    {
                        if (onEnd != null)
                            onEnd(true);
                    }
                    , 1);
            }
            );
            var executorProcess1 = UIProcessFactory.CreateExecutorProcess(
                UIProcess.ProcessExecMode.Serial,
                executor1
                );

            // One more tick later, the panel position is computed from the current panel size and
            // the panel becomes visible.
            CustomUIProcess.UIProcessExecutor executor2 = new CustomUIProcess.UIProcessExecutor(
                onEnd =>
                {
                    PostDelayTicksExecuteAction(
                        () =>
                        {
                            Vector3 panelPos = this.CalcPanelPos();
                            m_mainCtrl.SetPosition(panelPos);
                            m_mainCtrl.CanvasAlphaCtrl.alpha = 1;

                            if (onEnd != null)
                                onEnd(true);
                        }, 1);
                }
                );
            var executorProcess2 = UIProcessFactory.CreateExecutorProcess(
                UIProcess.ProcessExecMode.Parallel,
                executor2
            );

            // The show process is added as a child of executorProcess2, so it plays alongside the
            // positioning step.
            var show = this.m_mainCtrl.Show(isShowItemObtainSource, false, true);

            executorProcess2.AddChild(show);

            commonUiStateProcess.AddChild(executorProcess1, executorProcess2);

            // End order: clear m_isOpening, start the guide step if one is active, apply the
            // background setting, and then replay any intent cached during the opening.
            this.PlayUIProcess(commonUiStateProcess, true, (p, r) =>
            {
                m_isOpening = false;

                if (m_isDuringNotForceUserGuide)
                    ShowNotForceUserGuide();

                m_mainCtrl.EnableBg(m_isNeedBG);
                // If an intent arrived during the opening, a new update pipeline starts for it
                // here and this view is replaced at once.
                this.CheckIsNeedToRefresh();
            }
                );
            this.m_itemSimpleInfoCtrl.ShowBlackBackGround(true);
        }

        /// <summary>
        /// Handles a close requested through CloseItemSimpleInfoWindow before the resources had
        /// loaded. The flag and callback are cleared after the close starts.
        /// </summary>
        protected override void PostUpdateView()
        {
            // 窗口关闭处理
            if (this.m_closeWindowFlag)
            {
                this.CloseSimpleInfoWindowImpl(this.m_onWindowClosed);
                this.m_closeWindowFlag = false;
                this.m_onWindowClosed = null;
            }
        }

        /// <summary>
        /// A pending cached intent takes priority over closing. Otherwise the panel closes, unless
        /// a new intent was accepted in this same frame.
        /// </summary>
        private void OnBackGroundClick(Action onEnd = null)
        {
            if (CheckIsNeedToRefresh())
                return;
            if (this.m_notCloseWindowFrameIndex != Time.frameCount)
            {
                this.CloseSimpleInfoWindowImpl(onEnd);
            }
        }

        /// <summary>
        /// Opens the detail task for the current item; StartItemDetailUITask also raises the event
        /// and pauses this task.
        /// </summary>
        private void OnDetailButtonClick(UIControllerBase ctrl)
        {
            if (!this.IsUIInputEnable)
            {
                return;
            }

            if (this.m_lbItem == null)
            {
                return;
            }

            this.StartItemDetailUITask(this.m_lbItem);
        }

        /// <summary>
        /// Sends a chat link for the item's type and config id, with m_returnToUIIntent as the
        /// return target, then pauses. This task is not hidden through LeaveBackground here.
        /// </summary>
        private void OnShareButtonClick(UIControllerBase ctrl)
        {
            if (!this.IsUIInputEnable)
            {
                return;
            }

            if (this.m_lbItem == null)
            {
                return;
            }
            ChatLinkSendUITask.SendItemChatLink(this.m_lbItem.GetItemType(),
                ClientStoreItemBaseHelper.GetItemConfigId(this.m_lbItem.GetItemType(),
                m_lbItem.GetConfigInfo<object>()), m_returnToUIIntent);

            this.Pause();
        }

        /// <summary>
        /// Maps the clicked obtain-source type to its starter. Most starters do their own
        /// function-open check and may end in a tip or message box instead of leaving. A type with
        /// no case only logs an error.
        /// </summary>
        protected void OnItemObtainSourceButtonClick(ItemObtainSourceType srcType)
        {
            if (!this.IsUIInputEnable)
            {
                return;
            }
            switch (srcType)
            {
                case ItemObtainSourceType.ItemObtainSourceType_NPCShop:
                    this.StartNpcShopReapeatableGuide();
                    break;
                case ItemObtainSourceType.ItemObtainSourceType_Production:
                    StartProduceReapeatableGuide();
                    break;
                case ItemObtainSourceType.ItemObtainSourceType_Special1:
                    StartWormHoleReapeatableGuide();
                    break;
                case ItemObtainSourceType.ItemObtainSourceType_Crack:
                    StartCrackReapeatableGuide();
                    break;
                case ItemObtainSourceType.ItemObtainSourceType_DelegateMisson:
                    StartDelegateMineralReapeatableGuide();
                    break;
                case ItemObtainSourceType.ItemObtainSourceType_DelegateMisson_Fight:
                    StartDelegateFightReapeatableGuide();
                    break;
                case ItemObtainSourceType.ItemObtainSourceType_FreeQuest:
                    StartFreeQuestReapeatableGuide();
                    break;
                case ItemObtainSourceType.ItemObtainSourceType_FreeSignal_Engineer:
                    StartFreeQuestReapeatableGuide(QuestType.QuestType_FreeSignal_Engineer);
                    break;
                case ItemObtainSourceType.ItemObtainSourceType_FreeSignal_Explorer:
                    StartFreeQuestReapeatableGuide(QuestType.QuestType_FreeSignal_Explorer);
                    break;
                case ItemObtainSourceType.ItemObtainSourceType_FreeSignal_Scientist:
                    StartFreeQuestReapeatableGuide(QuestType.QuestType_FreeSignal_Scientist);
                    break;
                case ItemObtainSourceType.ItemObtainSourceType_FreeSignal_Soldier:
                    StartFreeQuestReapeatableGuide(QuestType.QuestType_FreeSignal_Soldier);
                    break;
                case ItemObtainSourceType.ItemObtainSourceType_InfectMisson:
                    StartInfectMissonRepeatableGuide();
                    break;
                case ItemObtainSourceType.ItemObtainSourceType_Auction:
                    this.StartEnterAuctionGuide();
                    break;
                case ItemObtainSourceType.ItemObtainSourceType_GuildProduction:
                    this.StartEnterGuildProduction();
                    break;
                case ItemObtainSourceType.ItemObtainSourceType_GuildAction:
                    this.StartEnterGuildAction();
                    break;
                case ItemObtainSourceType.ItemObtainSourceType_BlackMarket_Personal:
                    this.StartEnterBlackMarket_Personal();
                    break;
                case ItemObtainSourceType.ItemObtainSourceType_BlackMarket_Guild:
                    this.StartEnterBlackMarket_Guild();
                    break;
                case ItemObtainSourceType.ItemObtainSourceType_FactionNpcShop:
                    StartFactionCreditUI();
                    break;
                case ItemObtainSourceType.ItemObtainSourceType_GuildGalaNpcShop:
                    this.StartEnterGuildGalaNpcShop();
                    break;
                case ItemObtainSourceType.ItemObtainSourceType_PanGalaNpcShop:
                    this.StartEnterPanGalaNpcShop();
                    break;
                //科学家特性
                case ItemObtainSourceType.ItemObtainSourceType_ScienceExplore:
                    GotoScienceExplore();
                    break;
                //猎人特性
                case ItemObtainSourceType.ItemObtainSourceType_SpaceSignal:
                    GotoSpaceSignal();
                    break;
                // Both types show the description string from the obtain-source config row, looked
                // up by the enum's integer value. No row means nothing is shown.
                case ItemObtainSourceType.ItemObtainSourceType_GuildMiningStation:
                case ItemObtainSourceType.ItemObtainSourceType_GuildTradePort:
                    var guildFuncInfo =
                         ConfigDataHelper.ConfigDataLoader.GetConfigDataItemObtainSourceTypeInfo(
                             (int)srcType);
                    if (guildFuncInfo != null)
                    {
                        TipWindowUITask.ShowTipWindow(
                            ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(guildFuncInfo.DescStrKey));
                    }
                    break;
                // Any source type not handled above only logs an error, and nothing happens on
                // screen.
                default:
                    UnityEngine.Debug.LogError("功能尚未完成，待补");
                    break;
            }
        }


        /// <summary>
        /// Checks run in order: guild template unlock condition, then the blueprint tech
        /// dependency, and each failure shows a tip and stops. On success listeners get the item
        /// and the task pauses.
        /// </summary>
        public void OnChooseButtonClick(UIControllerBase uCtl)
        {
            if (!this.IsUIInputEnable)
            {
                return;
            }

            if (this.m_lbItem == null)
            {
                return;
            }

            if (this.m_lbItem.GetItemType() == StoreItemType.StoreItemType_GuildProduceTemplete)
            {
                var guildBlueConfig = m_lbItem.GetConfigInfo<ConfigDataGuildProduceTempleteInfo>();
                if (guildBlueConfig != null)
                {
                    int errCode;
                    // The out error code comes from the guild logic and is shown as given.
                    if (!PlayerCtx.GetLBGuild().CheckProduceTempleteUnlockCondition(guildBlueConfig, out errCode))
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(errCode, true);
                        return;
                    }
                }
            }

            // 如果此时此刻，客户端本地验证处于锁定状态，直接弹出一个TipWindow，提示科技尚未解锁，并return，不跳转。
            if (this.m_lbItem.GetItemType() == StoreItemType.StoreItemType_ProduceBlueprint &&
                !StoreItemUIHelper.CheckCurrItemTechDependence(StoreItemType.StoreItemType_ProduceBlueprint, m_lbItem.GetConfigInfo<object>()))
            {
                // The tip for code -1484 is the same one OnGoProduceButtonClick shows when the
                // tech check fails.
                TipWindowUITask.ShowTipWindowWithErrorCode(-1484, true);
                return;
            }

            // The task pauses whether or not anyone listens to the event.
            if (EventOnChooseButtonClick != null)
                EventOnChooseButtonClick(m_lbItem);
            this.Pause();
        }

        /// <summary>
        /// Requires the produce function to be open and the item to carry a production blueprint
        /// config. If the tech check passes, ProduceUITask is started with this blueprint
        /// preselected; otherwise the -1484 tip is shown.
        /// </summary>
        public void OnGoProduceButtonClick(UIControllerBase uCtl)
        {
            if (!this.IsUIInputEnable)
            {
                return;
            }

            if (this.m_lbItem == null)
            {
                return;
            }

            if (!PlayerCtx.GetLBFunctionOpenState().IsFunctionOpen(SystemFuncType.SystemFuncType_Produce))
            {
                TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_Produce);
                return;
            }

            var blue = m_lbItem.GetConfigInfo<ConfigDataProduceBlueprintInfo>();
            if (blue == null)
            {
                return;
            }
            // 如果此时此刻，客户端本地验证处于锁定状态，直接弹出一个TipWindow，提示科技尚未解锁，并return，不跳转。
            if (StoreItemUIHelper.CheckCurrItemTechDependence(StoreItemType.StoreItemType_ProduceBlueprint, blue))
            {
                // The returnable intent wraps m_returnToUIIntent, so leaving the produce screen
                // goes back to the caller's screen rather than to this panel.
                UIIntentReturnable retIntent = new UIIntentReturnable(this.m_returnToUIIntent, "ProduceUITask");
                retIntent.SetParam("BlueprintId", blue.ID);
                retIntent.SetParam("IsAutoSetBlueprintMode", true);
                retIntent.SetParam("SelectBluePrintBindState", m_lbItem.IsBind());
                var taskProduce = UIManager.Instance.StartUITask(retIntent, true);
                // On failure this task is resumed. On success only the background is left; this
                // method neither raises EventOnEnterAnotherTask nor pauses.
                if (taskProduce == null)
                {
                    UnityEngine.Debug.LogError("Start ProduceUITask Fail");
                    this.Resume();
                }
                else
                {
                    this.LeaveBackground();
                }
            }
            else
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(-1484, true);
            }
        }

        /// <summary>
        /// Finds the first dependency tech the player has not reached and opens its upgrade screen.
        /// Example: DependTechList [(101,2),(102,1)] with tech 101 at level 3 and 102 not learned
        /// gives techId 102. If every dependency is met, or the player context is not the expected
        /// type, techId stays 0.
        /// </summary>
        public void OnGoTechButtonClick(UIControllerBase uCtl)
        {
            if (!this.IsUIInputEnable)
            {
                return;
            }

            if (this.m_lbItem == null)
            {
                return;
            }

            int techId = 0;
            ConfigDataProduceBlueprintInfo blue = m_lbItem.GetConfigInfo<ConfigDataProduceBlueprintInfo>();
            // The loop reads the blueprint config directly, so this button relies on the item
            // carrying a production blueprint config.
            foreach (var idLevel in blue.DependTechList)
            {
                ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                if (ctx != null)
                {
                    LBTech lbTech = ctx.GetLBTech().GetTechById(idLevel.Id);
                    if (lbTech == null || lbTech.GetLevel() < idLevel.Level)
                    {
                        techId = idLevel.Id;
                        break;
                    }
                }
            }

            // Hands off to the shared tech handler, which repeats the input and item checks.
            this.OnGotoTechButtonClick(techId);
        }

        /// <summary>
        /// Previews the product of the current blueprint or guild template rather than the item
        /// itself, wrapping a built ItemInfo in a FakeLBStoreItem. For a guild template the bind
        /// and freezing flags are always false.
        /// </summary>
        public void OnItemPreviewButtonClick(UIControllerBase ctrl)
        {
            if (!this.IsUIInputEnable)
            {
                return;
            }

            if (this.m_lbItem == null)
            {
                return;
            }

            ItemInfo itemInfo = null;
            int blueId = 0;
            var blue = m_lbItem.GetConfigInfo<ConfigDataProduceBlueprintInfo>();
            if (blue != null)
            {
                blueId = blue.ID;
                itemInfo = new ItemInfo
                {
                    m_configId = blue.ProductId,
                    m_isBind = this.m_lbItem.IsBind(),
                    m_isFreezing = this.m_lbItem.IsFreezing(),
                    m_type = blue.ProductType
                };
            }

            // Checked after the blueprint, so if both configs were found the guild template's
            // product wins.
            var guildProduceTemplete = m_lbItem.GetConfigInfo<ConfigDataGuildProduceTempleteInfo>();
            if (guildProduceTemplete != null)
            {
                blueId = guildProduceTemplete.ID;
                itemInfo = new ItemInfo
                {
                    m_configId = guildProduceTemplete.ProductId,
                    m_isBind = false,
                    m_isFreezing = false,
                    m_type = guildProduceTemplete.ProduceCategory
                };
            }


            // An item that is neither kind leaves itemInfo null and the click does nothing.
            if (itemInfo == null)
            {
                return;
            }

            this.StartItemDetailUITask(new FakeLBStoreItem(itemInfo));
        }

        /// <summary>
        /// Requires the crack function. If the return intent already targets CrackManagerUITask it
        /// is reused; a non-custom one is replaced by a custom intent with the same task name and
        /// mode but none of its params. Otherwise the plain return intent is passed.
        /// </summary>
        public void OnGoToCrackButtonClick(UIControllerBase uCtl)
        {
            if (!this.IsUIInputEnable)
            {
                return;
            }
            if (this.m_lbItem == null)
            {
                return;
            }

            if (!this.PlayerCtx.GetLBFunctionOpenState().IsFunctionOpen(SystemFuncType.SystemFuncType_Crack))
            {
                TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_Crack);
                return;
            }

            UIIntentCustom nextIntent = null;
            if (this.m_returnToUIIntent != null && this.m_returnToUIIntent.TargetTaskName == "CrackManagerUITask")
            {
                nextIntent = this.m_returnToUIIntent as UIIntentCustom;
                if (nextIntent == null)
                {
                    nextIntent = new UIIntentCustom(this.m_returnToUIIntent.TargetTaskName, this.m_returnToUIIntent.TargetMode);
                }
            }

            UITaskBase taskBase = CrackManagerUITask.StartCrackUITask(nextIntent ?? this.m_returnToUIIntent);
            // Only a started task leads to leaving the background, raising the event and pausing;
            // on failure the panel stays as it is.
            if (taskBase != null)
            {
                this.LeaveBackground();
                if (this.EventOnEnterAnotherTask != null)
                {
                    // The crack manager task's name is reported; listeners receive it as given.
                    this.EventOnEnterAnotherTask("CrackManagerUITask");
                }
                this.Pause();
            }
        }

        /// <summary>
        /// Reached from the main controller's tech event and from OnGoTechButtonClick. When the
        /// return intent targets ProduceItemStoreUITask, selection params are added so that screen
        /// reopens with this blueprint chosen. If that intent is already an UIIntentCustom, the
        /// params are written into that same object.
        /// </summary>
        private void OnGotoTechButtonClick(int techId)
        {
            if (!this.IsUIInputEnable)
            {
                return;
            }

            if (this.m_lbItem == null)
            {
                return;
            }

            UIIntentCustom nextIntent = null;
            if (this.m_returnToUIIntent != null && this.m_returnToUIIntent.TargetTaskName == "ProduceItemStoreUITask")
            {
                nextIntent = this.m_returnToUIIntent as UIIntentCustom;
                if (nextIntent == null)
                {
                    nextIntent = new UIIntentCustom(this.m_returnToUIIntent.TargetTaskName, this.m_returnToUIIntent.TargetMode);
                }
                nextIntent.SetParam(ProduceItemStoreUITask.ParamKey_IsSelectedMode, true);
                // Reads the blueprint config's ID directly, so this branch relies on the item
                // carrying a production blueprint config.
                nextIntent.SetParam(ProduceItemStoreUITask.ParamKey_SelectedBlueprintId, 
                    m_lbItem.GetConfigInfo<ConfigDataProduceBlueprintInfo>().ID);
                nextIntent.SetParam(ProduceItemStoreUITask.ParamKey_BindState, this.m_lbItem.IsBind());
                nextIntent.SetParam(ProduceItemStoreUITask.ParamKey_FreezingState, this.m_lbItem.IsFreezing());
            }

            // The event and pause happen only when the tech screen reports that it started.
            if (TechUIHelper.StartTechUpgradeUIById(techId, nextIntent ?? this.m_returnToUIIntent, this.m_backgroundManager))
            {
                if (this.EventOnEnterAnotherTask != null)
                {
                    this.EventOnEnterAnotherTask("TechUpgradeInfoUITask");
                }
                this.Pause();
            }
        }

        /// <summary>
        /// Matches on type and config id against m_lastLbItem. It can only succeed while an
        /// onWindowClosed callback is running, because that field is cleared right after.
        /// </summary>
        public bool IsTheSameItem(StoreItemType itemType, int configId)
        {
            if (this.m_lastLbItem == null)
            {
                return false;
            }

            if (this.m_lastLbItem.GetItemType() == itemType && 
                ClientStoreItemBaseHelper.GetItemConfigId(this.m_lastLbItem.GetItemType(),
                m_lastLbItem.GetConfigInfo<object>()) == configId)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Does nothing before the main layer exists.
        /// </summary>
        public void BringToTop()
        {
            if (this.MainLayer != null)
            {
                SceneManager.Instance.BringLayerToTop(this.MainLayer as UISceneLayer);
            }
        }

        /// <summary>
        /// Closes now if all resources have loaded. Otherwise it stores the request for
        /// PostUpdateView, and a second early request replaces the first callback.
        /// </summary>
        public void CloseItemSimpleInfoWindow(Action onWindowClosed)
        {
            if (this.IsLoadAllResCompleted())
            {
                this.CloseSimpleInfoWindowImpl(onWindowClosed);
            }
            else
            {
                this.m_closeWindowFlag = true;
                this.m_onWindowClosed = onWindowClosed;
            }
        }

        /// <summary>
        /// Turns the input world position into the panel position using half of the panel size.
        /// With input (100,50,0) and size (200,80): OnLeft gives (0,50,0), OnRight (200,50,0),
        /// LeftTop (200,90,0) and RightTop (0,90,0). UseInput and Pivot return the input unchanged;
        /// OnTop and OnBottom leave Vector3.zero.
        /// </summary>
        private Vector3 CalcPanelPos()
        {
            Vector3 pos = Vector3.zero;
            switch (m_positionType)
            {
                case PositionType.UseInput:
                case PositionType.Pivot:
                    pos = m_windowWorldPos;
                    break;
                case PositionType.OnLeft:
                    float x1 = m_windowWorldPos.x;
                    var size1 = m_mainCtrl.GetPanelSize();
                    pos = new Vector3(x1 - size1.x * 0.5f, m_windowWorldPos.y, m_windowWorldPos.z);
                    break;
                case PositionType.OnTop:
                    //先铺垫，需求未明确
                    break;
                case PositionType.OnRight:
                    float x3 = m_windowWorldPos.x;
                    var size3 = m_mainCtrl.GetPanelSize();
                    pos = new Vector3(x3 + size3.x * 0.5f, m_windowWorldPos.y, m_windowWorldPos.z);
                    break;
                case PositionType.OnBottom:
                    //先铺垫，需求未明确
                    break;
                case PositionType.LeftTop:
                    float x5 = m_windowWorldPos.x;
                    var size5 = m_mainCtrl.GetPanelSize();
                    float newX5 = x5 + size5.x * 0.5f;
                    float y5 = m_windowWorldPos.y;
                    var sizeY = m_mainCtrl.GetPanelSize();
                    pos = new Vector3(newX5, y5 + sizeY.y * 0.5f, m_windowWorldPos.z);
                    break;
                case PositionType.RightTop:
                    float x7 = m_windowWorldPos.x;
                    var size7 = m_mainCtrl.GetPanelSize();
                    float newX7 = x7 - size7.x * 0.5f;
                    float y7 = m_windowWorldPos.y;
                    var sizeY7 = m_mainCtrl.GetPanelSize();
                    pos = new Vector3(newX7, y7 + sizeY7.y * 0.5f, m_windowWorldPos.z);
                    break;
            }

            return pos;
        }

        /// <summary>
        /// Drops every listener of both events, including ones added by other callers.
        /// </summary>
        public void UnregisterAllEvent()
        {
            EventOnEnterAnotherTask = null;
            EventOnChooseButtonClick = null;
        }

        /// <summary>
        /// Plays the hide process. When it ends, a cached intent is replayed instead of pausing,
        /// and onWindowClosed is then not called. Otherwise the task pauses, the item moves to
        /// m_lastLbItem for the duration of the callback, and is then cleared.
        /// </summary>
        private void CloseSimpleInfoWindowImpl(Action onWindowClosed)
        {
            m_isClosing = true;

            this.PlayUIProcess(m_mainCtrl.Hide(false, true), true, (p,r) =>
            {
                m_isClosing = false;

                if (CheckIsNeedToRefresh())
                    return;
                
                this.Pause();

                // m_lbItem is null from here on, so button handlers ignore clicks until a new
                // intent brings an item.
                this.m_lastLbItem = this.m_lbItem;
                this.m_lbItem = null;

                if (onWindowClosed != null)
                {
                    onWindowClosed();
                }

                this.m_lastLbItem = null;
            }
           );
        }

        /// <summary>
        /// The cached intent is taken and the field cleared before the pipeline starts, so a nested
        /// call during that pipeline does not replay it twice. Returns true when a refresh was
        /// started.
        /// </summary>
        protected bool CheckIsNeedToRefresh()
        {
            if (m_cachedNextItemUIIntent != null)
            {
                UIIntent intent = m_cachedNextItemUIIntent;
                m_cachedNextItemUIIntent = null;

                StartUpdatePipeLine(intent);
                return true;
            }

            return false;
        }

        #region 可重复的指导界面

        /// <summary>
        /// Requires the produce function. Leaving for the produce screen happens only while the
        /// character stays with the mothership; otherwise the enter-station message box is shown.
        /// The config id comes from FakeLBStoreItem or, for any other item, from a cast to
        /// LBStoreItemClient.
        /// </summary>
        private void StartProduceReapeatableGuide()
        {
            if (!this.PlayerCtx.GetLBFunctionOpenState().IsFunctionOpen(SystemFuncType.SystemFuncType_Produce))
            {
                TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_Produce);
                return;
            }

            if (this.PlayerCtx.GetLBCharacter().IsStayWithMotherShip())
            {
                this.LeaveBackground();
                if (EventOnEnterAnotherTask != null)
                    EventOnEnterAnotherTask("ProduceUITask");
                this.Pause();
                var lbItem = this.m_lbItem as FakeLBStoreItem;
                var itemId = lbItem != null ? lbItem.GetConfgId() : ((LBStoreItemClient)m_lbItem).GetConfId();
                // The produce task is started after this task has already paused and raised its
                // event.
                ProduceUITask.StartProduceUITaskForNotForceGuide(this.m_returnToUIIntent, m_lbItem.GetItemType(), itemId);
            }
            else
            {
                MsgBoxForEnterStationUITask.ShowMsgBoxForEnterStation(true, true);
            }
        }


        /// <summary>
        /// Unlike the crack and delegate guides, this has no location check: once the wormhole
        /// function is open it always leaves for the star map.
        /// </summary>
        private void StartWormHoleReapeatableGuide()
        {
            if (!PlayerCtx.GetLBFunctionOpenState().IsFunctionOpen(SystemFuncType.SystemFuncType_WormHole))
            {
                TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_WormHole);
                return;
            }
            this.LeaveBackground();
            if (EventOnEnterAnotherTask != null)
                EventOnEnterAnotherTask("StarMapManagerUITask");
            this.Pause();
            StarMapManagerUITask.StartWormHoleRepeatableGuide(m_returnToUIIntent, true);
        }

        /// <summary>
        /// Same order as the produce guide: function check, then the mothership check that picks
        /// between leaving and the message box.
        /// </summary>
        private void StartCrackReapeatableGuide()
        {
            if (!PlayerCtx.GetLBFunctionOpenState().IsFunctionOpen(SystemFuncType.SystemFuncType_Crack))
            {
                TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_Crack);
                return;
            }
            else if (PlayerCtx.GetLBCharacter().IsStayWithMotherShip())
            {
                LeaveBackground();
                if (EventOnEnterAnotherTask != null)
                    EventOnEnterAnotherTask("CrackManagerUITask");
                this.Pause();
                CrackManagerUITask.StartCrackUITaskWithRepteableGuide(m_returnToUIIntent);
            }
            else
            {
                MsgBoxForEnterStationUITask.ShowMsgBoxForEnterStation(true, true);
            }
        }

        /// <summary>
        /// Leaves for the star map's mineral delegation guide only from the mothership; elsewhere
        /// the message box is shown.
        /// </summary>
        private void StartDelegateMineralReapeatableGuide()
        {
            if (!PlayerCtx.GetLBFunctionOpenState().IsFunctionOpen(SystemFuncType.SystemFuncType_DelegateMineral))
            {
                TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_DelegateMineral);
                return;
            }
            else
            {
                if (PlayerCtx.GetLBCharacter().IsStayWithMotherShip())
                {
                    this.LeaveBackground();
                    if (EventOnEnterAnotherTask != null)
                        EventOnEnterAnotherTask("StarMapManagerUITask");
                    this.Pause();
                    StarMapManagerUITask.StartDelegateMineralGuide(m_returnToUIIntent);
                    return;
                }
                MsgBoxForEnterStationUITask.ShowMsgBoxForEnterStation(true, true);
            }
        }

        /// <summary>
        /// Same pattern as the mineral guide, starting the delegated-fight guide instead.
        /// </summary>
        private void StartDelegateFightReapeatableGuide()
        {
            if (!PlayerCtx.GetLBFunctionOpenState().IsFunctionOpen(SystemFuncType.SystemFuncType_DelegateFight))
            {
                TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_DelegateFight);
                return;
            }
            else
            {
                if (PlayerCtx.GetLBCharacter().IsStayWithMotherShip())
                {
                    this.LeaveBackground();
                    if (EventOnEnterAnotherTask != null)
                        EventOnEnterAnotherTask("StarMapManagerUITask");
                    this.Pause();
                    StarMapManagerUITask.StartStarMapUITaskWithDelegateFightGuide(m_returnToUIIntent);
                    return;
                }
                MsgBoxForEnterStationUITask.ShowMsgBoxForEnterStation(true, true);
            }
        }


        /// <summary>
        /// Requires the NPC shop function and that the character is not in space. The event and
        /// pause run inside the callback, so they happen only when the shop task calls it.
        /// </summary>
        private void StartNpcShopReapeatableGuide()
        {
            if (!PlayerCtx.GetLBFunctionOpenState().IsFunctionOpen(SystemFuncType.SystemFuncType_NpcShop))
            {
                TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_NpcShop);
                return;
            }

            if (this.PlayerCtx.GetLBCharacter().IsInSpace())
            {
                MsgBoxForEnterStationUITask.ShowMsgBoxForEnterStation(false, true);
            }
            else
            {
                StoreItemType itemType = this.m_lbItem.GetItemType();
                var lbItem = this.m_lbItem as FakeLBStoreItem;
                var itemId = lbItem != null ? lbItem.GetConfgId() : ((LBStoreItemClient)m_lbItem).GetConfId();
                NpcShopMainUITask.OpenNpcShopWithoutDialog(this.m_returnToUIIntent, itemType, itemId, () =>
                {
                    if (this.EventOnEnterAnotherTask != null)
                    {
                        this.EventOnEnterAnotherTask("NpcShopMainUITask");
                    }
                    this.Pause();
                });
            }
        }

        /// <summary>
        /// QuestType_None skips the lock check and just opens the free-signal guide. For a given
        /// type, the first level-limit row whose limit quest is still incomplete supplies the
        /// allowed types. Example: first row incomplete with allowed [Explorer]; asking for Soldier
        /// shows the locked tip. If every limit quest is done the list stays null and nothing is
        /// locked.
        /// </summary>
        private void StartFreeQuestReapeatableGuide(QuestType type = QuestType.QuestType_None )
        {
            if (!PlayerCtx.GetLBFunctionOpenState().IsFunctionOpen(SystemFuncType.SystemFuncType_StarMapQuestProbe))
            {
                TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_StarMapQuestProbe);
                return;
            }

            if(type != QuestType.QuestType_None)
            {
                //检查对应类型的任务，是否被屏蔽了
                var allFreeSignalLevelLimits = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataFreeSignalLevelLimit();
                List<QuestType> filterTypeList = null;
                //从任务类型1级开始轮询
                foreach (var kv in allFreeSignalLevelLimits)
                {
                    var questId = kv.Value.LimitQuestId;
                    //读取解锁条件对应的任务ID如果没有完成
                    if (!PlayerCtx.GetLBQuest().IsQuestCompleted(questId))
                    {
                        filterTypeList = kv.Value.FreeSignalQuestType;
                        break;
                    }
                }
                if(filterTypeList!=null &&
                    !filterTypeList.Exists(e=>{ return e==type; }) )
                {
                    TipWindowUITask.ShowTipWindow(
                        StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_FreeQuestLocked));
                    return;
                }
            }
            

            this.LeaveBackground();
            if (EventOnEnterAnotherTask != null)
                EventOnEnterAnotherTask("StarMapManagerUITask");
            this.Pause();

            // The star map receives the quest type, or QuestType_None for the plain free-quest
            // source.
            StarMapManagerUITask.StartFreeSingnalQuestGuide(m_returnToUIIntent, type);
        }

        /// <summary>
        /// Gated by the star map function rather than a mission-specific one; there is no location
        /// check.
        /// </summary>
        private void StartInfectMissonRepeatableGuide()
        {
            if (!PlayerCtx.GetLBFunctionOpenState().IsFunctionOpen(SystemFuncType.SystemFuncType_StarMap))
            {
                TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_StarMap);
                return;
            }

            this.LeaveBackground();
            if (EventOnEnterAnotherTask != null)
                EventOnEnterAnotherTask("StarMapManagerUITask");
            this.Pause();

            StarMapManagerUITask.StartInfectMissonRepeatableGuide(m_returnToUIIntent);
        }
        #endregion

        // 来源接口

        private void StartEnterAuctionGuide()
        {
            // Requires the trade center and that the character is not in space. The event and
            // pause happen only when the auction prepare callback reports success.
            if (!this.PlayerCtx.GetLBFunctionOpenState().IsFunctionOpen(SystemFuncType.SystemFuncType_TradeCenter))
            {
                TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_TradeCenter);
                return;
            }

            if (this.PlayerCtx.GetLBCharacter().IsInSpace())
            {
                MsgBoxForEnterStationUITask.ShowMsgBoxForEnterStation(false, true);
            }
            else
            {
                // Start A UITask
                AuctionUITask.StartAuctionUITaskWithPrepare(this.m_returnToUIIntent, this.m_lbItem, (bool res) =>
                {
                    if (res)
                    {
                        if (this.EventOnEnterAnotherTask != null)
                        {
                            this.EventOnEnterAnotherTask("AuctionStoreUITask");
                        }

                        this.Pause();
                    }
                });
            }
        }

        /// <summary>
        /// If a guild produce task is already Running, this task pauses and retargets it to the
        /// item without raising the event or leaving the background. Otherwise the produce task is
        /// prepared and the result code picks the outcome: 0 enters it, -1 shows a tip, -2 opens
        /// the produce item store for the returned template, -3 and -4 only log. Any other code is
        /// ignored.
        /// </summary>
        private void StartEnterGuildProduction()
        {
            if (!this.PlayerCtx.GetLBFunctionOpenState().IsFunctionOpen(SystemFuncType.SystemFuncType_GuildProduce))
            {
                TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_GuildProduce);
                return;
            }
            GuildProduceUITask guildProduceUITask =
                UIManager.Instance.FindUITaskWithName("GuildProduceUITask", true) as
                    GuildProduceUITask;
            if (guildProduceUITask != null && guildProduceUITask.State == EllaLio.ZendaNex.Runtime.TaskNs.Task.TaskState.Running)
            {
                this.Pause();
                guildProduceUITask.UpdateViewByAppointId(this.m_lbItem.GetItemType(), 
                    ClientStoreItemBaseHelper.GetItemConfigId(this.m_lbItem.GetItemType(),
                    m_lbItem.GetConfigInfo<object>()));
            }
            else
            {
                // Start A UITask
                GuildProduceUITask.StartGuildProduceUITask2PointTempleteWithPrepare(
                    this.m_lbItem.GetItemType(), 
                    ClientStoreItemBaseHelper.GetItemConfigId(this.m_lbItem.GetItemType(),
                    m_lbItem.GetConfigInfo<object>()), this.m_returnToUIIntent, (int result, int templeteId) =>
                    {
                        if (result == 0)
                        {
                            if (this.EventOnEnterAnotherTask != null)
                            {
                                this.EventOnEnterAnotherTask("GuildProduceUITask");
                            }

                            this.Pause();
                        }
                        else if (result == -1)
                        {
                            TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_GuildProudctionLineListNotIdle);
                        }
                        else if (result == -2)
                        {
                            this.LeaveBackground();
                            if (this.EventOnEnterAnotherTask != null)
                            {
                                this.EventOnEnterAnotherTask("ProduceItemStoreUITask");
                            }

                            this.Pause();
                            ProduceItemStoreUITask.StartProduceItemStoreUITask("GuildProduce", 
                                this.m_returnToUIIntent, templeteId, false, false);
                        }
                        else if (result == -3)
                        {
                            UnityEngine.Debug.LogError("物品对应的目标生产模板未找到");
                        }
                        else if (result == -4)
                        {
                            UnityEngine.Debug.LogError("GuildProduceUITask Task 启动失败");
                        }
                    });
            }
        }

        /// <summary>
        /// Only shows a tip; the panel stays open.
        /// </summary>
        private void StartEnterGuildAction()
        {
            TipWindowUITask.ShowTipWindow(
                StringFormatUtil.GetStringInStringTableWithId(
                    StringTableId.StringTableId_CouldGetTheMineralBySpecificGuildActivity));
        }

        /// <summary>
        /// 黑市_前往个人商店
        /// </summary>
        private void StartEnterBlackMarket_Personal()
        {
            // There is no function-open check here; the event is raised and the task pauses before
            // the black market task is even requested.
            if (this.EventOnEnterAnotherTask != null)
            {
                this.EventOnEnterAnotherTask(typeof(BlackMarketManagerUITask).Name);
            }

            this.Pause();
            BlackMarketManagerUITask.StartBlackMarketManagerUItaskToResourceShopWithPrepare(
                this.m_returnToUIIntent, null,
                ResourceShopItemCategory.ResourceShopItemCategory_PersonalShop, this.m_lbItem);
        }

        /// <summary>
        /// 黑市_前往公会商店
        /// </summary>
        private void StartEnterBlackMarket_Guild()
        {
            // Stops silently when the permission check fails.
            if (!GuildUIHelper.CheckGuildPermissionForBlackMarket())
                return;
            if (this.EventOnEnterAnotherTask != null)
            {
                this.EventOnEnterAnotherTask(typeof(BlackMarketManagerUITask).Name);
            }
            this.Pause();
            BlackMarketManagerUITask.StartBlackMarketManagerUItaskToResourceShopWithPrepare(
                this.m_returnToUIIntent, null,
                ResourceShopItemCategory.ResourceShopItemCategory_GuildShop, this.m_lbItem);
        }


        /// <summary>
        /// The detail task is started without checking its result, and the event and pause follow
        /// in every case.
        /// </summary>
        private void StartItemDetailUITask(ILBStoreItemClient item)
        {
            if (m_fromIntentIsInStatck)
                ItemDetailInfoUITask.ShowItemDetailUIUseRetuenableIntent(item, this.m_returnToUIIntent,
                    this.m_backgroundManager, this.m_showGoTechButtonForRelativeTech);
            else
                ItemDetailInfoUITask.ShowItemDetailUIUseCustomIntent(item, this.m_returnToUIIntent,
                    this.m_backgroundManager, this.m_showGoTechButtonForRelativeTech);
            if (this.EventOnEnterAnotherTask != null)
            {
                this.EventOnEnterAnotherTask("ItemDetailInfoUITask");
            }
            this.Pause();
        }

        /// <summary>
        /// The function check helper reports on its own, so a closed function just returns here.
        /// </summary>
        private void StartEnterGuildGalaNpcShop()
        {
            if (!FunctionOpenStateUtil.CheckFunctionOpenNotIncludeAnim(
                SystemFuncType.SystemFuncType_Guild))
                return;

            EnterNpcShop(NpcShopFlag.NpcShopFlag_GuildGalaNpcShop);
        }

        /// <summary>
        /// Same as the guild gala shop, gated by the trade function.
        /// </summary>
        private void StartEnterPanGalaNpcShop()
        {
            if (!FunctionOpenStateUtil.CheckFunctionOpenNotIncludeAnim(
                SystemFuncType.SystemFuncType_Trade))
                return;

            EnterNpcShop(NpcShopFlag.NpcShopFlag_PanGalaNpcShop);
        }

        /// <summary>
        /// Shared by both gala shops. In space it shows the message box; otherwise the event and
        /// pause happen only when the shop task calls back.
        /// </summary>
        private void EnterNpcShop(NpcShopFlag flag)
        {
            if (this.PlayerCtx.GetLBCharacter().IsInSpace())
            {
                MsgBoxForEnterStationUITask.ShowMsgBoxForEnterStation(false, true);
                return;
            }

            NpcShopMainUITask.StartNpcShopMainUITaskWithOutDialog_Defult(flag, 
                this.m_returnToUIIntent,
                () =>
                {
                    if (this.EventOnEnterAnotherTask != null)
                    {
                        this.EventOnEnterAnotherTask("NpcShopMainUITask");
                    }
                    this.Pause();
                }, this.m_backgroundManager, this.m_lbItem);
        }

        //前往星区探索 科学家特性
        private void GotoScienceExplore()
        {
            // Tries targets in order: an accepted science-explore quest, then a puzzle-game quest,
            // then an explore ticket in the item store while at the mothership, then an accepted
            // explorer free-signal quest, then the first unaccepted explorer signal. If none
            // exists it shows a tip. The first step that finds something pauses this task and
            // returns.
            LogicBlockQuestClient logicBlockQuestClient = PlayerCtx.GetLBQuest();
            int questInstanceId = logicBlockQuestClient.GetFristAcceptScienceExploreQuestInstanceId();
            // A zero id counts as not found and triggers the puzzle-game lookup.
            questInstanceId = questInstanceId == 0 ? logicBlockQuestClient.GetFristAcceptPuzzleGameQuestInstanceId() : questInstanceId;
            if (questInstanceId > 0)
            {
                ActionPlanManagerUITask actionPlanManagerUITask = ActionPlanManagerUITask.
                    StartActionPlanUITaskWithQuestInstanceId(
                    m_returnToUIIntent, questInstanceId,null,true,m_backgroundManager);
                // The event is raised only when the action plan task started, but the pause below
                // happens either way.
                if (actionPlanManagerUITask != null && this.EventOnEnterAnotherTask != null)
                {
                    EventOnEnterAnotherTask("ActionPlanManagerUITask");
                }
                Pause();
                return;
            }

            // The ticket lookup runs only at the mothership; elsewhere the method moves on to the
            // free-quest lookup.
            if (PlayerCtx.GetLBCharacter().IsStayWithMotherShip())
            {
                //前往星域探索未完成则查找空间中是否有未完成的，获取的探索道具是否已完成（使用星域探测凭证）
                var ticketItemInStore = ((LogicBlockItemStoreClient)PlayerCtx.GetLBItemStore()).GetFristExploreTicket();
                if (ticketItemInStore != null)
                {
                    ItemStoreUITask.StartItemStoreUITaskWithItem(m_returnToUIIntent, ticketItemInStore);
                    Pause();
                    return;
                }
            }

            int id = logicBlockQuestClient.GetFristAcceptFreeQuestInstanceIdWithType(QuestType.QuestType_FreeSignal_Explorer);
            if (id > 0)
            {
                //查看飞星的探索信号是否完成（才探索凭证）
                ActionPlanManagerUITask actionPlanManagerUITask =
                    ActionPlanManagerUITask.StartActionPlanUITaskWithQuestInstanceId(m_returnToUIIntent, id,null,
                    true, m_backgroundManager);
                if (actionPlanManagerUITask != null && this.EventOnEnterAnotherTask != null)
                {
                    EventOnEnterAnotherTask("ActionPlanManagerUITask");
                }
                Pause();
                return;
            }

            //没有自由任务可做 或 自由任务已完成 -> 打开任务列表
            LBSignalManualQuest signal = QuestUIHelper.GetFristSignalWithType(QuestType.QuestType_FreeSignal_Explorer);
            // The signal is not yet accepted, so the action plan is opened through its
            // unaccepted-quest entry.
            if (signal != null)
            {
                ActionPlanManagerUITask actionPlanManagerUITask =
                    ActionPlanManagerUITask.StartActionPlanUITaskWithUnaccptQuest(m_returnToUIIntent, signal,
                    null,true,m_backgroundManager);
                if (actionPlanManagerUITask != null && this.EventOnEnterAnotherTask != null)
                {
                    EventOnEnterAnotherTask("ActionPlanManagerUITask");
                }
                Pause();
                return;
            }

            TipWindowUITask.ShowTipWindow(
                StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DoExplorerFreeQuestToGetExploreTicket));
        }

        //前往空间单位击杀 猎人特性
        protected void GotoSpaceSignal()
        {
            // Only shows a tip; nothing is opened.
            TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_ItemObtainSource_SpaceSignalTip);
        }

        /// <summary>
        /// 前往派系信誉界面    
        /// </summary>
        private void StartFactionCreditUI()
        {
            // Requires the faction credit function. The action plan opens on its faction credit
            // tab; the event depends on the task starting, the pause does not.
            if (!this.PlayerCtx.GetLBFunctionOpenState().IsFunctionOpen(SystemFuncType.SystemFuncType_FactionCredit))
            {
                TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_FactionCredit);
                return;
            }

            var taskPlanUITask = ActionPlanManagerUITask.
                StartActionPlanUITask(this.m_returnToUIIntent, ActionPlanTabType.FactionCredit, null, m_backgroundManager);
            if (taskPlanUITask != null && this.EventOnEnterAnotherTask != null)
            {
                this.EventOnEnterAnotherTask("ActionPlanManagerUITask");
            }
            this.Pause();
        }

        /// <summary>
        /// Tells the background manager which task is being left: the return intent's target task,
        /// or this task's own name when there is no return intent. Without a manager it does
        /// nothing.
        /// </summary>
        private void LeaveBackground()
        {
            if(this.m_backgroundManager != null)
            {
                string currTaskName = TaskName;
                if(this.m_returnToUIIntent != null)
                {
                    currTaskName = this.m_returnToUIIntent.TargetTaskName;
                }
                this.m_backgroundManager.OnLeaveBackground(currTaskName);
            }
        }

        /// <summary>
        /// 层描述
        /// </summary>
        protected override UITaskBase.LayerDesc[] LayerDescArray
        {
            // Returns the array built in the constructor, which the base uses to load the layer.
            get { return this.m_layerDescArray; }
        }

        /// <summary>
        /// UI控制器描述
        /// </summary>
        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            // Returns the controller array built in the constructor; InitAllUIControllers reads
            // the created controllers in this order.
            get { return this.m_uiCtrlDescArray; }
        }

        private ProjectXPlayerContext PlayerCtx
        {
            // Cast on every access; it is null when the game's player context is of another type.
            get { return GameManager.Instance.PlayerContext as ProjectXPlayerContext; }
        }


        /// <summary>
        /// Read by CalcPanelPos. The integer values are stored in intents as given, so changing
        /// them changes what existing callers ask for.
        /// </summary>
        public enum PositionType : int
        {
            UseInput = 0,
            OnLeft = 1,
            OnTop = 2,
            OnRight = 3,
            OnBottom = 4,
            LeftTop = 5,
            RightTop = 6,
            // The panel's pivot sits on the given world position, as with UseInput.
            Pivot = 7,
        }

        /// <summary>
        /// The mode strings by name, for callers that pass ButtonMode.NoButton rather than the constant.
        /// </summary>
        public static class ButtonMode
        {
            public const string OnlyDetail = ItemSimpleInfoUIMode_OnlyDetail;
            public const string NoButton = ItemSimpleInfoUIMode_NoButton;
            public const string PreviewAndProduce = ItemSimpleInfoUIMode_PreviewAndProduce;
            public const string PreviewAndTech = ItemSimpleInfoUIMode_PreviewAndTech;
            public const string PreviewAndChoose = ItemSimpleInfoUIMode_PreviewAndChoose;
        }

        #region 非强制引导

        /// <summary>
        /// Unlike StartItemSimpleInfoUITask, it takes the mode as given without any fallback, has
        /// no re-entry check, and always sets the repeatable-guide flag. It starts through
        /// StartUITask instead of the options overload.
        /// </summary>
        public static ItemSimpleInfoUITask StartItemSimpleInfoForNotForceGuide(
            ILBStoreItemClient item,
            UIIntent returnToUIIntent,
            bool isReturnIntentInStatck,
            Vector3 windowWorldPosition,
            string mode,
            PositionType posType,
            bool isShowItemObtainSource = false,
            Action<bool> onPipelineEnd = null,
            IUIBackgroundManager backgroundManager = null,
            bool showGoTechForRelativeTech = true,
            bool canShare = true,
            bool enableBg = true)
        {
            UIIntentCustom intent = new UIIntentCustom(TaskName, mode);
            intent.SetParam(ParamKey_LBItem, item);
            intent.SetParam(ParamKey_WindowWorldPos, windowWorldPosition);
            intent.SetParam(ParamKey_PositionType, posType);
            intent.SetParam(ParamKey_ReturnToUIIntent, returnToUIIntent);
            intent.SetParam(ParamKey_IsShowItemObtainSource, isShowItemObtainSource);
            intent.SetParam(ParamKey_EnableBg, enableBg);
            // Read once by UpdateDataCache_NotForceUserGuide and then set back to false in the
            // intent.
            intent.SetParam(ParamKey_IsInRepeatableGuide, true);
            intent.SetParam(ParamKey_BackgroundManager, backgroundManager);
            intent.SetParam(ParamKey_CanGotoTechForRelativeTech, showGoTechForRelativeTech);
            intent.SetParam(ParamKey_CanShare, canShare);
            intent.SetParam(ParamKey_FromIntentIsInStatck, isReturnIntentInStatck);
            return UIManager.Instance.StartUITask(intent, false, false, null, onPipelineEnd) as ItemSimpleInfoUITask;
        }

        /// <summary>
        /// Advances the guide one step: Start goes to Comfirm, and Comfirm or any other state goes
        /// to None.
        /// </summary>
        private GuideState GetNextGuideState()
        {
            switch (m_currGuideState)
            {
                case GuideState.Start:
                    return GuideState.Comfirm;
                case GuideState.Comfirm:
                    return GuideState.None;
                default:
                    return GuideState.None;
            }
        }

        /// <summary>
        /// Only the first pipeline or a resume restarts the guide; a new intent for a running task
        /// keeps the current state. The flag is cleared in the intent, so the next resume of the
        /// same intent does not start the guide again.
        /// </summary>
        private void UpdateDataCache_NotForceUserGuide()
        {
            if (this.m_currPipeLineCtx.m_isInitPipeLine || this.m_currPipeLineCtx.m_isTaskResume)
            {
                ResetGuideState();

                var intentCustom = this.m_currIntent as UIIntentCustom;
                if (intentCustom != null)
                {
                    m_isDuringNotForceUserGuide = intentCustom.GetStructParam<bool>(ParamKey_IsInRepeatableGuide);

                    if (m_isDuringNotForceUserGuide)
                    {
                        m_currGuideState = GuideState.Start;
                        intentCustom.SetParam(ParamKey_IsInRepeatableGuide, false);
                    }
                }
            }
        }

        /// <summary>
        /// Runs at the end of the opening process. If a forced user guide is active, the repeatable
        /// guide is dropped. Otherwise the state moves on, and only the step into Comfirm starts a
        /// guide that masks the choose button using this layer's camera.
        /// </summary>
        private void ShowNotForceUserGuide()
        {
            if (UserGuideUITask.IsInUserGuide())
            {
                ResetGuideState();
                return;
            }

            m_currGuideState = GetNextGuideState();

            switch (m_currGuideState)
            {
                case GuideState.Comfirm:
                    var mask = (RectTransform) this.m_itemSimpleInfoCtrl.ChooseButton.transform;
                    RepeatableUserGuideUITask.StartRepeatableUserGuideUITask(
                        MainLayer.LayerCamera,
                        mask, OnClickReturn4NotForceUserGuide, true);
                    break;
            }
        }

        /// <summary>
        /// A false result ends the guide. A true result leaves the state at Comfirm, and the next
        /// call to ShowNotForceUserGuide moves it to None.
        /// </summary>
        private void OnClickReturn4NotForceUserGuide(bool result)
        {
            if (!result)
            {
                ResetGuideState();
            }
        }

        /// <summary>
        /// Clears both guide fields together, so ShowNotForceUserGuide is not called at the next
        /// opening.
        /// </summary>
        private void ResetGuideState()
        {
            m_isDuringNotForceUserGuide = false;
            m_currGuideState = GuideState.None;
        }

        /// <summary>
        /// Steps of the repeatable guide, moved along by GetNextGuideState.
        /// </summary>
        private enum GuideState
        {
            None,
            Start,
            Comfirm,
        }

        //是否在指导界面内
        private bool m_isDuringNotForceUserGuide;
        /// <summary>
        /// Stays None unless the intent carried the repeatable-guide flag.
        /// </summary>
        private GuideState m_currGuideState;

        /// <summary>
        /// Set only by StartItemSimpleInfoForNotForceGuide.
        /// </summary>
        private const string ParamKey_IsInRepeatableGuide = "IsInRepeatableGuide";
        /// <summary>
        /// Written by both starters and read into m_isNeedBG by UpdateDataCache.
        /// </summary>
        private const string ParamKey_EnableBg = "EnableBg";

        /// <summary>
        /// Field initializers run before the constructor body, so this false is replaced by the
        /// constructor's true and later by the intent's EnableBg value, which EnableBg applies at
        /// the end of the opening.
        /// </summary>
        private bool m_isNeedBG = false;

        #endregion
    }
}
