/*
 * Shows a small info window for one ship weapon or equipment slot at a given world position, with
 * optional detail, replace and unload buttons. UpdateDataCache_NormalMode reads the intent
 * parameters. CollectAllDynamicResForLoad then picks an icon by the runtime type of the slot info.
 * InitAllUIControllers hooks the button events, and UpdateView sends the info to the matching
 * controller update and plays the show effect. A close request that arrives while resources are
 * still loading is stored and carried out in PostUpdateView.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CommonWeaponEquipSimpleInfoUITask : UITaskBase
    {
        /// <summary>
        /// This is the only mode registered. UpdateDataCache, CollectAllDynamicResForLoad and
        /// UpdateView act only when m_currMode equals it; in any other mode they do nothing.
        /// </summary>
        public const string CommonWeaponEquipSimpleInfoUIMode_Normal = "CommonWeaponEquipSimpleInfoUIMode_Normal";

        /// <summary>
        /// These are keys read from a UIIntentCustom in UpdateDataCache_NormalMode.
        /// WeaponEquipGroupInfo is read as a plain object, and its runtime type chooses both the
        /// icon and the controller update. ShipConfInfo is used only by the two super-slot config
        /// types.
        /// </summary>
        public const string UIIntentParam_WeaponEquipGroupInfo = "UIIntentParam_WeaponEquipGroupInfo";
        public const string UIIntentParam_IsFlagShip = "UIIntentParam_IsFlagShip";
        public const string UIIntentParam_WindowWorldPos = "UIIntentParam_WindowWorldPos";
        public const string UIIntentParam_WithButtonGroup = "UIIntentParam_WithButtonGroup";
        public const string UIIntentParam_ShipConfInfo = "UIIntentParam_ShipConfInfo";
        public const string UIIntentParam_WithRecommendItem = "UIIntentParam_WithRecommendItem";

        /// <summary>
        /// Set in InitAllUIControllers from the first entry of m_uiCtrlArray. UpdateView and
        /// CloseSimpleInfoWindowImpl use it without a null check.
        /// </summary>
        private CommonWeaponEquipSimpleInfoUIController m_mainCtrl;

        /// <summary>
        /// A single UI layer loaded from the prefab. Each controller descriptor below attaches to
        /// it by this m_layerName.
        /// </summary>
        private LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc
            {
                m_layerName = "CommonWeaponEquipSimpleInfoUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/ItemStore/CommonEquipInfoPanel.prefab",
                m_isUILayer = true
            },
        };

        /// <summary>
        /// The order matters: index 0 is the root controller and is taken as m_mainCtrl. It is
        /// followed by two item controllers of the same type and name, one under WithButtonGroup
        /// and one under NoButtonGroup.
        /// </summary>
        private UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc
            {
                m_attachLayerName = "CommonWeaponEquipSimpleInfoUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CommonWeaponEquipSimpleInfoUIController"), // 配置动态创建的UIController的类型，根据dnName创建，便于热更DLL创建对于类型
                m_ctrlName = "CommonWeaponEquipSimpleInfoUIController",
            },
            new UIControllerDesc
            {
                m_attachLayerName = "CommonWeaponEquipSimpleInfoUILayer",
                m_attachPath = "./WithButtonGroup",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CommonWeaponEquipSimpleInfoItemUIController"), // 配置动态创建的UIController的类型，根据dnName创建，便于热更DLL创建对于类型
                m_ctrlName = "CommonWeaponEquipSimpleInfoItemUIController",
            },
            new UIControllerDesc
            {
                m_attachLayerName = "CommonWeaponEquipSimpleInfoUILayer",
                m_attachPath = "./NoButtonGroup",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CommonWeaponEquipSimpleInfoItemUIController"), // 配置动态创建的UIController的类型，根据dnName创建，便于热更DLL创建对于类型
                m_ctrlName = "CommonWeaponEquipSimpleInfoItemUIController",
            },
        };

        /// <summary>
        /// These fields cache the values of the current intent. They are refilled on every
        /// pipeline, because IsNeedUpdateDataCache returns true.
        /// </summary>
        private bool m_isFlagShip = false;
        private object m_weaponEquipInfo = null;
        private ConfigDataSpaceShipInfo m_shipConfInfo = null;
        private bool m_withButtonGroup = false; // 默认只显示关闭按钮

        private Vector3 m_windowWorldPos = Vector3.zero;

        private bool m_closeWindowFlag = false; // 如果UI正在加载，不赞成关闭窗口，设置为true，表示等加载完成后关闭窗口
        /// <summary>
        /// This field and the next hold a deferred close request: the callback and the hide mode
        /// saved by CloseSimpleInfoWindow. PostUpdateView uses them and then resets them.
        /// </summary>
        private System.Action m_onWindowClosed = null;
        private bool m_closeImmediateHide = false;
        private bool m_needRecommendFlag = false; //是否需要推荐装备的提示框

        /// <summary>
        /// Raised by the private click handlers. UnregisterButtonClickEvents clears these events on
        /// stop and on pause, so callers must subscribe again after each start or resume.
        /// </summary>
        public event System.Action EventOnDetailButtonClick;
        public event System.Action EventOnUnloadButtonClick;
        public event System.Action EventOnReplaceButtonClick;
        public const string TaskName = "CommonWeaponEquipSimpleInfoUITask";
        public CommonWeaponEquipSimpleInfoUITask(string name) : base(name)
        {
        }
        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();

            // Registers the Normal mode before the manager starts the task. UpdateDataCache,
            // CollectAllDynamicResForLoad and UpdateView act only in this mode.
            RegisterModesDefine(CommonWeaponEquipSimpleInfoUIMode_Normal, new string[0]);
        }

        /// <summary>
        /// Pushes the main layer only when its state is not InStack, so a layer already on the
        /// stack is not pushed twice. It then clears the input-block flag before the base resume
        /// runs.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // 先恢复UI层级
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }

            m_currPipeLineCtx.m_blockGlobalUIInput = false;

            return base.OnResume(intent, onPipelineEnd);
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // GetPipeLineCtx must run first so that m_currPipeLineCtx exists before its flag is
            // set.
            GetPipeLineCtx();
            m_currPipeLineCtx.m_blockGlobalUIInput = false;

            return base.OnStart(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            // m_mainCtrl is null if the task stops before InitAllUIControllers has run, hence the
            // check.
            if (m_mainCtrl != null)
            {
                m_mainCtrl.Clear();
            }

            UnregisterButtonClickEvents();

            base.OnStop();
        }

        protected override void OnPause()
        {
            UnregisterButtonClickEvents();

            base.OnPause();
        }

        /// <summary>
        /// A new intent is accepted only after all resources of the current load have finished.
        /// Otherwise the method returns false without calling the base, and the intent is not
        /// applied.
        /// </summary>
        public override bool OnNewIntent(UIIntent intent, Action<bool> onPipelineEnd)
        {
            if (IsLoadAllResCompleted())
            {
                m_currPipeLineCtx.m_blockGlobalUIInput = false;

                return base.OnNewIntent(intent, onPipelineEnd);
            }
            else
            {
                return false;
            }
        }

        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        protected override void UpdateDataCache()
        {
            switch (m_currMode)
            {
                case CommonWeaponEquipSimpleInfoUIMode_Normal:
                    {
                        UpdateDataCache_NormalMode();
                    }
                    break;
            }
        }

        protected void UpdateDataCache_NormalMode()
        {
            // Flags and the position are read with GetStructParam; the slot info and the ship
            // config are read with GetClassParam.
            var intent = m_currIntent as UIIntentCustom;

            m_windowWorldPos = intent.GetStructParam<Vector3>(UIIntentParam_WindowWorldPos);
            m_isFlagShip = intent.GetStructParam<bool>(UIIntentParam_IsFlagShip);
            m_weaponEquipInfo = intent.GetClassParam<object>(UIIntentParam_WeaponEquipGroupInfo);
            m_withButtonGroup = intent.GetStructParam<bool>(UIIntentParam_WithButtonGroup);
            m_needRecommendFlag = intent.GetStructParam<bool>(UIIntentParam_WithRecommendItem);

            m_shipConfInfo = intent.GetClassParam<ConfigDataSpaceShipInfo>(UIIntentParam_ShipConfInfo);
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        /// <summary>
        /// Builds the load list from at most one icon path plus the shared item resources. The type
        /// checks run in the same order as in UpdateView, and only the first match is used. For
        /// example, an LBWeaponGroupBase on the first open queues the weapon icon plus the common
        /// paths; a later intent queues only the weapon icon.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            var dynamicResLoadInfoList = new List<string>();

            string iconSpriteResFullPathArray = string.Empty;

            switch (m_currMode)
            {
                case CommonWeaponEquipSimpleInfoUIMode_Normal:
                    {
                        // A static slot group passes its own item type. Equip and weapon groups
                        // use fixed store item types. The two super configs build the path from a
                        // fixed Item folder plus their IconResPath.
                        if (m_weaponEquipInfo is LBStaticWeaponEquipSlotGroup)
                        {
                            var staticInfo = m_weaponEquipInfo as LBStaticWeaponEquipSlotGroup;

                            iconSpriteResFullPathArray = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(staticInfo.GetItemType(), staticInfo.GetConfInfo<object>());
                        }
                        else if (m_weaponEquipInfo is LBEquipGroupBase)
                        {
                            var lbEquipInfo = m_weaponEquipInfo as LBEquipGroupBase;
                            iconSpriteResFullPathArray = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(StoreItemType.StoreItemType_Equip,
                                lbEquipInfo.GetConfInfo());
                        }
                        else if (m_weaponEquipInfo is LBWeaponGroupBase)
                        {
                            var lbWeaponInfo = m_weaponEquipInfo as LBWeaponGroupBase;
                            iconSpriteResFullPathArray = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(StoreItemType.StoreItemType_Weapon,
                                lbWeaponInfo.GetConfInfo());
                        }
                        else if (m_weaponEquipInfo is ConfigDataSuperWeaponInfo)
                        {
                            var superWeaponConfInfo = m_weaponEquipInfo as ConfigDataSuperWeaponInfo;
                            iconSpriteResFullPathArray = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Item/", superWeaponConfInfo.IconResPath);
                        }
                        else if (m_weaponEquipInfo is ConfigDataShipSuperEquipInfo)
                        {
                            var shipSuperEquipConfInfo = m_weaponEquipInfo as ConfigDataShipSuperEquipInfo;
                            iconSpriteResFullPathArray = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Item/", shipSuperEquipConfInfo.IconResPath);
                        }
                    }
                    break;
            }

            // When no type matches, or the helper returns an empty path, no icon is queued.
            if (!string.IsNullOrEmpty(iconSpriteResFullPathArray))
            {
                dynamicResLoadInfoList.Add(iconSpriteResFullPathArray);
            }

            // 公共的数据加载
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(dynamicResLoadInfoList);
                StoreItemUIHelper.CollectCommonItemInfoCommonResPath(dynamicResLoadInfoList);
            }
            return dynamicResLoadInfoList;
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            // Only the first controller is cast. Click events are subscribed only on its
            // m_withButtonSimpleInfoItemCtrl, so the no-button item controller raises nothing to
            // this task.
            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as CommonWeaponEquipSimpleInfoUIController;

                m_mainCtrl.m_withButtonSimpleInfoItemCtrl.EventOnDetailButtonClick += OnDetailButtonClick;
                m_mainCtrl.m_withButtonSimpleInfoItemCtrl.EventOnReplaceButtonClick += OnReplaceButtonClick;
                m_mainCtrl.m_withButtonSimpleInfoItemCtrl.EventOnUnloadButtonClick += OnUnloadButtonClick;
            }
        }

        /// <summary>
        /// Sends the info to the matching update using the same type order as the resource list.
        /// Only the static slot group also gets m_needRecommendFlag, and the super paths get
        /// m_shipConfInfo instead of m_isFlagShip. The window is then moved to m_windowWorldPos and
        /// the show effect plays.
        /// </summary>
        protected override void UpdateView()
        {
            switch (m_currMode)
            {
                case CommonWeaponEquipSimpleInfoUIMode_Normal:
                    {
                        if (m_weaponEquipInfo is LBStaticWeaponEquipSlotGroup)
                        {
                            m_mainCtrl.UpdateShipStaticSlotGroupSimpleInfo(m_weaponEquipInfo as LBStaticWeaponEquipSlotGroup,
                                m_isFlagShip, m_dynamicResCacheDict, m_withButtonGroup, m_needRecommendFlag);
                        }
                        else if (m_weaponEquipInfo is LBEquipGroupBase)
                        {
                            m_mainCtrl.UpdateShipInSpaceEquipSlotSimpleInfo(m_weaponEquipInfo as LBEquipGroupBase,
                                m_isFlagShip, m_dynamicResCacheDict, m_withButtonGroup);
                        }
                        else if (m_weaponEquipInfo is LBWeaponGroupBase)
                        {
                            m_mainCtrl.UpdateShipInSpaceWeaponSlotSimpleInfo(m_weaponEquipInfo as LBWeaponGroupBase,
                                m_isFlagShip, m_dynamicResCacheDict, m_withButtonGroup);
                        }
                        else if (m_weaponEquipInfo is ConfigDataSuperWeaponInfo)
                        {
                            m_mainCtrl.UpdateShipSuperWeaponSlotSimpleInfo(m_weaponEquipInfo as ConfigDataSuperWeaponInfo,
                                m_shipConfInfo, m_dynamicResCacheDict, m_withButtonGroup);
                        }
                        else if (m_weaponEquipInfo is ConfigDataShipSuperEquipInfo)
                        {
                            m_mainCtrl.UpdateShipSuperEquipSlotSimpleInfo(m_weaponEquipInfo as ConfigDataShipSuperEquipInfo,
                                m_shipConfInfo, m_dynamicResCacheDict, m_withButtonGroup);
                        }

                        m_mainCtrl.transform.position = m_windowWorldPos;
                    }
                    break;
            }

            PlayUIProcess(m_mainCtrl.CreateUIShowOrHideProcess(isShow:true), true);
        }

        protected override void PostUpdateView()
        {
            // When a close was requested during loading, it runs now with the saved callback and
            // hide mode. Input that CloseSimpleInfoWindow turned off is turned back on, and the
            // flag and callback are reset so the close does not repeat.
            if (m_closeWindowFlag)
            {
                CloseSimpleInfoWindowImpl(m_onWindowClosed, m_closeImmediateHide);
                EnableUIInput(true, true);
                m_closeWindowFlag = false;
                m_onWindowClosed = null;
            }
        }

        /// <summary>
        /// Each button handler ignores clicks while UI input is disabled, for example while a
        /// deferred close is pending.
        /// </summary>
        private void OnDetailButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            if (EventOnDetailButtonClick != null)
            {
                EventOnDetailButtonClick();
            }
        }

        private void OnUnloadButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            if (EventOnUnloadButtonClick != null)
            {
                EventOnUnloadButtonClick();
            }
        }
        private void OnReplaceButtonClick()
        {
            if(!IsUIInputEnable)
            {
                return;
            }

            if (EventOnReplaceButtonClick != null)
            {
                EventOnReplaceButtonClick();
            }
        }

        /// <summary>
        /// Closes at once when all resources are loaded. Otherwise it disables input and stores the
        /// request for PostUpdateView. A second call before loading ends overwrites the stored
        /// callback and hide mode.
        /// </summary>
        public void CloseSimpleInfoWindow(Action onWindowClosed, bool isImmediateHide = false)
        {
            if (IsLoadAllResCompleted())
            {
                CloseSimpleInfoWindowImpl(onWindowClosed, isImmediateHide);
            }
            else
            {
                EnableUIInput(false, false);
                m_closeWindowFlag = true;
                m_onWindowClosed = onWindowClosed;
                m_closeImmediateHide = isImmediateHide;
            }
        }

        private void UnregisterButtonClickEvents()
        {
            EventOnDetailButtonClick = null;
            EventOnReplaceButtonClick = null;
            EventOnUnloadButtonClick = null;
        }

        private void CloseSimpleInfoWindowImpl(Action onWindowClosed, bool isImmediateHide = false)
        {
            // The completion callback clears the pipeline context, pauses the task and then
            // invokes onWindowClosed. Pausing also runs OnPause, which clears the event
            // subscribers.
            PlayUIProcess(m_mainCtrl.CreateUIShowOrHideProcess(false, isImmediateHide, true), true, (p, b) =>
            {
                m_currPipeLineCtx.Clear();
                Pause();
                if (onWindowClosed != null)
                {
                    onWindowClosed();
                }
            });
        }

        /// <summary>
        /// The base class reads this array and UICtrlDescArray to create the layer and its
        /// controllers.
        /// </summary>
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

        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }
    }
}
