/*
 * Runs the hangar screen as a UI task that switches between modes. The modes are registered before
 * the manager starts the task, and SetCurrentMode records which mode to go back to. On each
 * pipeline pass, IsNeedUpdateDataCache decides whether the cached ship list is stale; if it is,
 * UpdateDataCache rebuilds the list and picks the selected ship. IsNeedLoadStaticRes then decides
 * whether the current mode's layer still needs loading, judged by whether its controller exists
 * yet. Layers and controllers are declared in descriptor arrays, and pipeline state masks carry
 * refresh requests from one step to the next.
 */
using System;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime.UI;
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
	// 船坞的主界面
	[HotFix]
	public partial class ShipHangarUITask : UITaskBase
	{
		private List<LBStaticPlayerShipClient> m_RecommendShipTemp = new List<LBStaticPlayerShipClient>();
		/// <summary>
		/// The name argument is not used, so the task always registers under the class name, which
		/// equals TaskName.
		/// </summary>
		public ShipHangarUITask( string name)
			: base(typeof(ShipHangarUITask).Name)
		{
		}

		/// <summary>
		/// Collects paths for preloading: the main prefab, the slot-detail layer, the ammo reload
		/// layer, and every resource of each non-null ship in the player's hangar. If the player
		/// context is not a ProjectXPlayerContext, only the three layer paths are added.
		/// </summary>
		public static void CollectResPathForReserve(List<string> resList)
		{
            resList.Add(ShipHangarUIPrefabAssetPath);

            resList.Add(ShipWeaponEquipDetailInfoUILayerAssetPath);
            resList.Add(AmmoReloadUILayerAssetPath);
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                var lbShipHangar = playerCtx.GetLBShipHangars();
                List<ILBStaticPlayerShip> players = lbShipHangar.GetShipHangarList();
                foreach(var info in players)
                {
                    if (info != null)
                    {
                        // The cast throws InvalidCastException for any hangar entry that is not a
                        // LBStaticPlayerShipClient.
                        var lbstatic = (LBStaticPlayerShipClient)info;
                        lbstatic.GetLBResouce().CollectAllResources(resList);
                    }        
                }
            }
		}

        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();

            // These five names are the modes this task accepts; the base class keeps the
            // registered set.
            this.RegisterModesDefine(
                ShipListOverviewMode, AmmoReloadMode, WeaponEquipDetailInfoMode, 
                OnlyThreeDBackGroundMode, ShipSalvageMode);

            this.InitFunctionOpenStateDisplayInfos();
        }

		/// <summary>
		/// Keeps m_lastMode as the mode to return to. Entering the weapon detail mode from another
		/// mode remembers the mode being left. Entering list overview or ammo reload records that
		/// mode itself. Salvage and the 3D-background mode leave it unchanged. Example: going from
		/// AmmoReloadMode to WeaponEquipDetailInfoMode sets m_lastMode to AmmoReloadMode, and
		/// re-entering detail while already in detail keeps that value.
		/// </summary>
		protected override bool SetCurrentMode(string mode)
		{
			if (mode == WeaponEquipDetailInfoMode && mode != m_currMode)
			{
				m_lastMode = m_currMode;
			}
			else if (mode == ShipListOverviewMode)
			{
				m_lastMode = ShipListOverviewMode;
			}
			else if (mode == AmmoReloadMode)
			{
				m_lastMode = AmmoReloadMode;
			}
			return base.SetCurrentMode(mode);
		}

        /// <summary>
        /// In list or salvage mode, three triggers are checked in order and the first one that
        /// holds ends the check. In ammo reload mode, a refresh happens only when the pipeline
        /// context says the user came back from trading. In all other cases the cache is kept.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            if(m_currMode == ShipListOverviewMode || m_currMode == ShipSalvageMode)
            {
                if(IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsRefreshShipList))
                {
                    return true;

                }
                var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                var lbShipHangar = playerCtx.GetLBShipHangars() as LogicBlockShipHangarsClient;
                // The hangar's update time differs from the one stored by the last
                // UpdateDataCache, so the list changed. Setting the mask marks the list for
                // rebuilding in later steps, not only in the cache update.
                if (m_lastShipHangerListUpdateCacheTime != lbShipHangar.LastShipHangerListUpdateTime)
                {
                    EnablePipelineStateMask(PipeLineStateMaskType.IsRefreshShipList);
                    return true;
                }
                // The intent parameter uses the key defined by WeaponEquipSetUITask. A changed
                // recommend flag marks both the ship list and the equipment slot panel for
                // refresh.
                bool recommendChanged = ((UIIntentCustom)m_currIntent).GetStructParam<bool>(WeaponEquipSetUITask.ParamKey_RecommendFlagChanged);
                if (recommendChanged)
                {
                    EnablePipelineStateMask(PipeLineStateMaskType.IsRefreshShipList);
                    EnablePipelineStateMask(ShipHangarUITask.PipeLineStateMaskType.IsUpdateWeaponEquipSlotPanel);
                    return true;
                }
            }
            if (m_currMode == ShipHangarUITask.AmmoReloadMode
                && CurrPipeLineCtx.m_returnFromTrading)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Requests dynamic resource loading on every cache update, then rebuilds the sorted ship
        /// list.
        /// </summary>
        protected override void UpdateDataCache()
        {
            EnablePipelineStateMask(PipeLineStateMaskType.IsNeedLoadDynamicRes);

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var lbShipHangar = playerCtx.GetLBShipHangars() as LogicBlockShipHangarsClient;
            m_shipHangarShipInfoCacheList = GetShipHangarShipInfoSortedList();
            // Storing the hangar's time here keeps the next IsNeedUpdateDataCache from triggering
            // again until the hangar changes.
            m_lastShipHangerListUpdateCacheTime = lbShipHangar.LastShipHangerListUpdateTime;

            // The selection is chosen only when the reset mask is set. A negative requested index
            // selects the first non-null ship whose destroy state is None; otherwise the entry
            // with the matching hangar index is selected. Example: for the list [destroyed,
            // intact] with index -1, the selection becomes 1. If nothing matches, the previous
            // selection stays.
            if(IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsResetSelectHangarShipIndex))
            {
                for(int i = 0; i < m_shipHangarShipInfoCacheList.Count; ++i)
                {
                    var info = m_shipHangarShipInfoCacheList[i];
                    if(info != null)
                    {
                        if(CurrPipeLineCtx.m_selectHangarShipIndex < 0)
                        {
                            if (info.GetLBStaticBasicCtx().GetShipDestroyState() == ShipDestroyState.None)
                            {
                                m_currSelectShipListIndex = i;
                                break;  
                            }
                        }
                        else
                        {
                            if (CurrPipeLineCtx.m_selectHangarShipIndex == info.GetHangarIndex())
                            {
                                m_currSelectShipListIndex = i;
                                break;
                            }
                        }
                    }
                }
            }
        }

		/// <summary>
		/// List mode defers to the base class. The slot-detail, ammo reload and salvage modes ask
		/// for loading only while their controller is still null, because their layers load lazily
		/// and the controllers appear once the layer is loaded. Every other case, including the
		/// 3D-background mode, returns false.
		/// </summary>
		protected override bool IsNeedLoadStaticRes()
		{

			if ( m_currMode == ShipListOverviewMode )
			{
				return base.IsNeedLoadStaticRes();
			}
			else if ( m_currMode == WeaponEquipDetailInfoMode )
			{
				if ( m_weaponEquipDetailInfoUICtrl == null )
				{
					return true;
				}
			}
			else if ( m_currMode == ShipHangarUITask.AmmoReloadMode )
			{
				if ( m_ammoReloadUICtrl == null )
				{
					return true;
				}
			}
			else if( m_currMode == ShipSalvageMode)
            {
				if ( m_shipSalvageUICtrl == null )
				{
					return true;
				}
			}
			return false;
		}

		#region User guide inner



		public const string TaskName = "ShipHangarUITask";

		private ShipHangarBGUITask m_bgTask = null;
		private CommonWeaponEquipSimpleInfoUITask m_weaponEquipSimpleInfoTask = null;
		private WeaponEquipSetUITask m_weaponEquipSetUITask = null;

		/// <summary>
		/// Tracks whether the background task has finished loading its resources.
		/// </summary>
		private bool m_isShipHangarBGUITaskResourceLoadComplete = false;


		/// <summary>
		/// References to the lazily loaded layers; each is null until its mode first loads it.
		/// </summary>
		private SceneLayerBase m_weaponEquipDetailInfoLayer = null;
		private SceneLayerBase m_ammoReloadLayer = null;
		private SceneLayerBase m_shipSalvageLayer = null;


		private ShipHangarUIController m_mainCtrl = null;
		private HangarShipListUIController m_hangarShipListUICtrl = null;
		private HangarShipWeaponEquipSlotPanelUIController m_weaponEquipSlotPanelUICtrl = null;
		private HangarShipInfoPanelUIController m_shipInfoPanelUICtrl = null;
		private HangarShipDetailInfoPanelUIController m_shipDetailInfoPanelCtrl = null;
		private HangarShipWeaponEquipDetailInfoPanelUIController m_weaponEquipDetailInfoUICtrl = null;
		private HangarShipAmmoReloadUIController m_ammoReloadUICtrl = null;
		private HangarShipAssemblyOptimizationInfoPanelUIController m_assemblyOptimizationInfoPanelUICtrl = null;
		private HangarShipLowSlotGroupAssemblyUIController m_lowSlotGroupAssemblyUICtrl = null;
		private AutoReloadAmmoBuyPanelUIController m_autoReloadAmmoBuyPanelUICtrl = null;


		/// <summary>
		/// Filled by UpdateDataCache in sorted order; stays null until the first cache update.
		/// </summary>
		private List<ILBStaticPlayerShip> m_shipHangarShipInfoCacheList = null; // list upate信息的缓存
		/// <summary>
		/// Starts at a fixed past time, so it is compared against the hangar's update time until
		/// the first cache update stores a real value.
		/// </summary>
		private DateTime m_lastShipHangerListUpdateCacheTime = DateTime.Parse("2014-1-1");
		/// <summary>
		/// Static, so the selected list position is shared by all instances and outlives any one
		/// task instance.
		/// </summary>
		private static int m_currSelectShipListIndex = -1;

		protected ComingSourceType m_comingSoruceType = ComingSourceType.Normal;
		protected TipWndType m_currTipWndType = TipWndType.ToShipYardButton;
		protected SlotEditType m_currSlotEditType = SlotEditType.None;
		protected int m_currSelectSlotIndex = -1;
		protected int m_currRefillAmmoSlotIndex = -1;
		protected bool m_isShowBuyAmmoPanel = false;
		protected bool m_isShowLowSlotGroupPanel = false;
		protected bool m_isLongPressReleased = false;

		/// <summary>
		/// Defaults to ammo reload until SetCurrentMode records another mode.
		/// </summary>
		protected string m_lastMode = AmmoReloadMode;

		/// <summary>
		/// Each item category keeps its own auction sort filter and dropdown value; all start at
		/// PowerRatioAsc and -1.
		/// </summary>
		protected AuctionBuyItemFilterType m_currWeaponAuctionFilter = AuctionBuyItemFilterType.PowerRatioAsc;
		protected int m_currWeaponItemDropDownValue = -1;
		protected AuctionBuyItemFilterType m_currAmmoAuctionFilter = AuctionBuyItemFilterType.PowerRatioAsc;
		protected AuctionBuyItemFilterType m_currDeviceAuctionFilter = AuctionBuyItemFilterType.PowerRatioAsc;
		protected int m_currDeviceItemDropDownValue = -1;
		protected AuctionBuyItemFilterType m_currComponentAuctionFilter = AuctionBuyItemFilterType.PowerRatioAsc;
		protected int m_currComponentItemDropDownValue = -1;



		private readonly ShipAssemblyOptimizationInfo m_assemblyOptimizationInfo = new ShipAssemblyOptimizationInfo();
		private const float LowPowerOccupationRateThreshold = 0.35f;

		// The layers by index (CollectAllStaticResDescForLoad, PostOnLoadAllResCompleted): 0 the
		// ship list, 1 a slot's item detail, 2 ammo reload, 3 salvage; and the controllers by the
		// index InitAllUIControllers reads them at.
		private LayerDesc[] m_layerDescArray = new LayerDesc[]
		{
			new LayerDesc
			{
				// Each controller descriptor attaches to a layer by matching this name exactly, so
				// a renamed layer needs the same change in m_uiCtrlDescArray.
				m_layerName = "ShipHangarUILayer",
				m_layerResPath = ShipHangarUIPrefabAssetPath,
				m_isUILayer = true,
			},
			new LayerDesc
			{
				m_layerName = "ShipWeaponEquipDetailInfoUILayer",
				m_layerResPath = ShipWeaponEquipDetailInfoUILayerAssetPath,
				m_isUILayer = true,
				m_isLazyLoad = true,
			},
			new LayerDesc
			{
				m_layerName = "AmmoReloadUILayer",
				m_layerResPath = AmmoReloadUILayerAssetPath,
				m_isUILayer = true,
				m_isLazyLoad = true,
			},
			new LayerDesc
			{
				m_layerName = "ShipSalvageUILayer",
				m_layerResPath = ShipSalvageUILayerAssetPath,
				m_isUILayer = true,
				m_isLazyLoad = true,
			},
		};
		/// <summary>
		/// Each controller is created under its layer at m_attachPath relative to the layer root,
		/// and "./" means the root itself. The type is named as assembly@full type name.
		/// Controllers on lazy layers exist only after that layer loads, which is why
		/// IsNeedLoadStaticRes tests them for null.
		/// </summary>
		private UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
		{
			new UIControllerDesc
			{
				m_attachLayerName = "ShipHangarUILayer",
				m_attachPath = "./",
				m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ShipHangarUIController"),
				m_ctrlName = "ShipHangarUIController",
			},
			new UIControllerDesc
			{
				m_attachLayerName = "ShipHangarUILayer",
				m_attachPath = "./ShipListPanel",
				m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.HangarShipListUIController"),
				m_ctrlName = "HangarShipListUIController",
			},
			new UIControllerDesc
			{
				m_attachLayerName = "ShipHangarUILayer",
				m_attachPath = "./ShipWeaponEquipSlotGroup",
				m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.HangarShipWeaponEquipSlotPanelUIController"),
				m_ctrlName = "HangarShipWeaponEquipSlotPanelUIController",
			},
			new UIControllerDesc
			{
				m_attachLayerName = "ShipHangarUILayer",
				m_attachPath = "./ShipInfoPanelRoot",
				m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.HangarShipInfoPanelUIController"),
				m_ctrlName = "HangarShipInfoPanelUIController",
			},
			new UIControllerDesc
			{
				m_attachLayerName = "ShipHangarUILayer",
				m_attachPath = "./ShipDetailInfoPanel",
				m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.HangarShipDetailInfoPanelUIController"),
				m_ctrlName = "HangarShipDetailInfoPanelUIController",
			},
			new UIControllerDesc
			{
				m_attachLayerName = "ShipWeaponEquipDetailInfoUILayer",
				m_attachPath = "./",
				m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.HangarShipWeaponEquipDetailInfoPanelUIController"),
				m_ctrlName = "HangarShipWeaponEquipDetailInfoPanelUIController",
			},
			new UIControllerDesc
			{
				m_attachLayerName = "AmmoReloadUILayer",
				m_attachPath = "./",
				m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.HangarShipAmmoReloadUIController"),
				m_ctrlName = "HangarShipAmmoReloadUIController",
			},
			new UIControllerDesc
			{
				m_attachLayerName = "ShipHangarUILayer",
				m_attachPath = "./LowSlotAssemblyPanel",
				m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.HangarShipLowSlotGroupAssemblyUIController"),
				m_ctrlName = "HangarShipLowSlotGroupAssemblyUIController",
			},
			new UIControllerDesc
			{
				m_attachLayerName = "ShipHangarUILayer",
				m_attachPath = "./ShipFeaturesTipWindow",
				m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.HangarShipFeaturesTipWndUIController"),
				m_ctrlName = "HangarShipFeaturesTipWndUIController",
			},
			new UIControllerDesc
			{
				m_attachLayerName = "ShipHangarUILayer",
				m_attachPath = "./ShipUniqueWeaponEquipTipWindows",
				m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.HangarShipUniqueWeaponEquipTipWndUIController"),
				m_ctrlName = "HangarShipUniqueWeaponEquipTipWndUIController",
			},
			new UIControllerDesc
			{
				m_attachLayerName = "AmmoReloadUILayer",
				m_attachPath = "./AutoReloadAmmoBuyPanel",
				m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.AutoReloadAmmoBuyPanelUIController"),
				m_ctrlName = "AutoReloadAmmoBuyPanelUIController",
			},
			new UIControllerDesc
			{
				m_attachLayerName = "ShipHangarUILayer",
				m_attachPath = "./AssemblyOptimizationInfoPanel",
				m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.HangarShipAssemblyOptimizationInfoPanelUIController"),
				m_ctrlName = "HangarShipAssemblyOptimizationInfoPanelUIController",
			},
			new UIControllerDesc
			{
				m_attachLayerName = "ShipSalvageUILayer",
				m_attachPath = "./",
				m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.HangarShipSalvageUIController"),
				m_ctrlName = "HangarShipSalvageUIController",
			},
		};

		#endregion


		#region Function Lock

		/// <summary>
		/// Names used by the function lock state for the hangar and its sub-features.
		/// </summary>
		private const string LockLayerName = "ShipHangar";
		private const string LockShipConfigName = "ShipConfig";
		private const string LockShipPackName = "Pack";
		private const string LockShipAmmoReloadLayerName = "AmmoReload";

		protected bool m_needInitFuncLock = false;
		protected List<FunctionOpenStateUtil.FunctionOpenStateDisplayInfo> m_functionOpenStateDisplayInfos = new List<FunctionOpenStateUtil.FunctionOpenStateDisplayInfo>();
		#endregion


		#region User guide

		/// <summary>
		/// Current step of the user guide; starts at 0.
		/// </summary>
		private int m_currStep = 0;

		/// <summary>
		/// 反复自动配置用低槽位编号(目前为0槽位)
		/// </summary>
		private int m_lowSlotIndexInRepeatUserGuide = 0;

        /// <summary>
        /// 反复自动配置用中槽位编号(目前为4槽位)
        /// </summary>
        private int m_middleSlotIndexInRepeatUserGuide = 4;

        /// <summary>
        /// 反复自动配置用弹药槽位编号(目前为0槽位)
        /// </summary>
        private int m_ammoSlotIndexInRepeatUserGuide = 0;

		/// <summary>
		/// When set, the repeated auto-configuration guide is to stop.
		/// </summary>
		private bool m_forceStopRepeatUserGuide = false;

		/// <summary>
		/// The slot and ship list item the guide wants the user to act on.
		/// </summary>
		private int m_wanttedEditSlot = 0;
		private HangarShipListItemUIController m_wanttedShipItemCtrl = null;


		/// <summary>
		/// 目前是否是处于反复自动配置中
		/// </summary>
		private bool m_isInRepeatUserGuide = false;

		/// <summary>
		/// Invalid means no ship type is requested by the guide.
		/// </summary>
		private ShipType m_wantedShipType = ShipType.Invalid;

		/// <summary>
		/// 反复自动配置类型
		/// </summary>
		private ShipHangarRepeatableUserGuideType m_repeatUserGuideType = ShipHangarRepeatableUserGuideType.Invalid;

		#endregion

		/// <summary>
		/// Salvage controller, null until the salvage layer loads; its UI mode starts Close.
		/// </summary>
		private HangarShipSalvageUIController m_shipSalvageUICtrl = null;
		private HangarShipSalvageUIController.UIMode m_shipSalvageUIMode = HangarShipSalvageUIController.UIMode.Close;
	}
}
