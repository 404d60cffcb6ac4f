/*
 * Runs the activity screen as a UI task. It loads one layer that carries four controllers: the
 * main panel, the activity toggle list, the detail panel and the vitality reward panel. It builds
 * a sorted activity list and a vitality reward list from the player context and config tables,
 * then passes them to those controllers during the base class's update pipeline. Numeric update
 * masks, named in the nested PipeLineMask enum, choose which parts are rebuilt; server
 * notifications and clicks add masks and restart the pipeline. Navigation to other screens goes
 * only through the close, switch-task and switch-tab events that an owner subscribes to.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using IL;
namespace EllaLio.ProjectX.Runtime.UI
{
	/// <summary>
	/// Every member first checks its matching static DelegateBridge field; when that field is
	/// non-null, the arguments are forwarded to it and the body below is skipped.
	/// </summary>
	public class ActivityInfoUITask : UITaskBase
	{
		/// <summary>
		/// Raised by CloseExplorePanel with the after-pause callback, the ignore-animation flag and
		/// the repeatable-guide flag; with no subscriber, close requests do nothing and the
		/// callback never runs.
		/// </summary>
		private Action<Action, bool, bool> m_eventOnRequestExploreUIClose;
		/// <summary>
		/// Raised by RequestSwitchTask. The star-map and hangar callbacks passed through it cast
		/// the received intent to UIIntentReturnable, so the subscriber has to supply one for those
		/// paths.
		/// </summary>
		private Action<Action<UIIntent>> m_eventOnRequestSwitchTask;
		/// <summary>
		/// Argument order is (tab, guide flag, param, extra object), which differs from
		/// RequestSwitchTab's parameter order; RequestSwitchTab reorders them before raising.
		/// </summary>
		private Action<ActionPlanTabType, bool, int, object> m_eventOnRequestSwitchTab;
		/// <summary>
		/// Receives the hangar index found by GetShipWithScanEquipHangarIndex when the space-signal
		/// shortcut runs while the player is not in space.
		/// </summary>
		private Action<int> m_eventOnLeaveStationWithFixedShip;
		/// <summary>
		/// Toggle index to select after a refresh. -1 means nothing has been chosen yet, which
		/// makes UpdateDataCache select index 0.
		/// </summary>
		private int m_setToggleIndex = -1;
		/// <summary>
		/// Cleared at the start of every activity-change or mode-change recheck, and set again only
		/// if the previously selected type is found in the new list.
		/// </summary>
		private bool m_isCurrActivityExist = true;
		/// <summary>
		/// Only its m_type survives a list rebuild: after a change, the entry of the same type in
		/// the new list replaces it.
		/// </summary>
		private ActivityInfo m_currSelectedActivityInfo;
		/// <summary>
		/// Sorted output of SortActivityList. It stays null until a data-cache update runs with a
		/// list-refresh mask.
		/// </summary>
		private List<ActivityInfo> m_allActivityList;
		/// <summary>
		/// Per-player activity data from the activity logic block, passed with the sorted list to
		/// the toggle list controller.
		/// </summary>
		private List<PlayerActivityInfo> m_playActivityList;
		/// <summary>
		/// Every vitality reward config row, in dictionary enumeration order, rebuilt whenever the
		/// vitality panel needs a refresh.
		/// </summary>
		private List<ConfigDataVitalityRewardInfo> m_vitalityRewardList;
		/// <summary>
		/// Returned by reference through WaitForCompleteSubQuestList, so callers see and can change
		/// the same list.
		/// </summary>
		private List<int> m_waitForCompleteSubQuestList = new List<int>();
		public List<int> m_mainStoryList = new List<int>();
		public int m_waitOrAlreadyCompelteCount;
		private int m_currStoryQuest;
		/// <summary>
		/// Set by UpdateView on the init pipeline so that PostUpdateView pauses the task once
		/// instead of running the base post-update.
		/// </summary>
		private bool m_isTaskInit;
		/// <summary>
		/// True only while UpdateViewExplore selects a toggle in code, so
		/// OnActivityToggleItemSelected ignores any selection event that arrives during that call.
		/// </summary>
		private bool m_isBlockToggleEvent;
		/// <summary>
		/// True means the open animations play; UpdateView passes it inverted as the "immediate"
		/// argument of each show process.
		/// </summary>
		private bool m_isPlayPanelOpenAnim;
		/// <summary>
		/// First controller in m_uiCtrlDescArray; after InitAllUIControllers it also holds
		/// references to the other three controllers.
		/// </summary>
		private ActivityInfoUIController m_mainCtrl;
		/// <summary>
		/// Open item popup, kept so that a second click on the same item closes it instead of
		/// opening another one.
		/// </summary>
		private ItemSimpleInfoUITask m_itemSimpleInfoUITask;
		/// <summary>
		/// Supplied by the owner through SetBackGroundManager; handed to tasks opened from here and
		/// told when this task leaves its background.
		/// </summary>
		private IUIBackgroundManager m_backgroundManager;
		/// <summary>
		/// A single UI layer loaded from the activity prefab; every controller below attaches to it
		/// by name.
		/// </summary>
		private LayerDesc[] m_layerDescArray = new LayerDesc[]
		{
			new LayerDesc
			{
				m_layerName = "ActivityInfoUILayer",
				m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InMS_ABS/Activity/ActivityUIPrefabNew.prefab",
				m_isUILayer = true
			}
		};
		/// <summary>
		/// The order matters: InitAllUIControllers reads m_uiCtrlArray by index 0 to 3 and casts
		/// each entry to the controller type listed here at that position.
		/// </summary>
		private UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
		{
			new UIControllerDesc
			{
				m_attachLayerName = "ActivityInfoUILayer",
				m_attachPath = "ActivityUIPrefab",
				m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ActivityInfoUIController"),
				m_ctrlName = "ActivityInfoUIController"
			},
			new UIControllerDesc
			{
				m_attachLayerName = "ActivityInfoUILayer",
				m_attachPath = "ActivityUIPrefab/Explore/ActivityToggleListScrollView",
				m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ActivityToggleListUIController"),
				m_ctrlName = "ActivityToggleListUIController"
			},
			new UIControllerDesc
			{
				m_attachLayerName = "ActivityInfoUILayer",
				m_attachPath = "ActivityUIPrefab/Explore/DetailPanel",
				m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ActivityDetailInfoUIController"),
				m_ctrlName = "ActivityDetailInfoUIController"
			},
			new UIControllerDesc
			{
				m_attachLayerName = "ActivityInfoUILayer",
				m_attachPath = "ActivityUIPrefab/Explore/VitalityPanel",
				m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ActivityVitalityPanelUIController"),
				m_ctrlName = "ActivityVitalityPanelUIController"
			}
		};
		/// <summary>
		/// Key for the open-animation flag. StartActivityUITask and ShowAcvityPanel write it, and
		/// UpdateDataCache reads it and then resets it.
		/// </summary>
		public const string IsPlayPanelOpenAaim_ParamKey = "IsPlayPanelOpenAaim";
		/// <summary>
		/// Used as the intent's task name and as the key passed to the background manager in
		/// LeaveCurrBackground.
		/// </summary>
		public const string TaskName = "ActivityInfoUITask";

		private static DelegateBridge _c__Hotfix_ctor;

		private static DelegateBridge __Hotfix_StartActivityUITask;

		private static DelegateBridge __Hotfix_ShowAcvityPanel;

		private static DelegateBridge __Hotfix_HideActivityPanel;

		private static DelegateBridge __Hotfix_SetPanelPostion;

		private static DelegateBridge __Hotfix_BringLayerToTop;

		private static DelegateBridge __Hotfix_SetBackGroundManager;

		private static DelegateBridge __Hotfix_OnStart;

		private static DelegateBridge __Hotfix_OnResume;

		private static DelegateBridge __Hotfix_OnPause;

		private static DelegateBridge __Hotfix_OnStop;

		private static DelegateBridge __Hotfix_IsNeedLoadDynamicRes;

		private static DelegateBridge __Hotfix_IsNeedUpdateDataCache;

		private static DelegateBridge __Hotfix_UpdateDataCache;

		private static DelegateBridge __Hotfix_CollectAllDynamicResForLoad;

		private static DelegateBridge __Hotfix_InitAllUIControllers;

		private static DelegateBridge __Hotfix_UpdateView;

		private static DelegateBridge __Hotfix_UpdateViewExplore;

		private static DelegateBridge __Hotfix_PostUpdateView;

		private static DelegateBridge __Hotfix_OnActivityToggleItemSelected;

		private static DelegateBridge __Hotfix_OnVitalityRewardNodeButtonClick;

		private static DelegateBridge __Hotfix_OnGoButtonClick;

		private static DelegateBridge __Hotfix_OnDropItemClick;

		private static DelegateBridge __Hotfix_OnDailyExpExplainButtonClick;

		private static DelegateBridge __Hotfix_OnBackGroundClick;

		private static DelegateBridge __Hotfix_OnActivityInfoNtf;

		private static DelegateBridge __Hotfix_OnPlayerActivityInfoNtf;

		private static DelegateBridge __Hotfix_StartOrResumeOrNtfExtraProcessForExplore;

		private static DelegateBridge __Hotfix_IsActivityListNeedRefresh;

		private static DelegateBridge __Hotfix_IsActivityDetailNeedRefresh;

		private static DelegateBridge __Hotfix_IsVitalityRewardNeedRefresh;

		private static DelegateBridge __Hotfix_IsSelectedActivity;

		private static DelegateBridge __Hotfix_SortActivityList;

		private static DelegateBridge __Hotfix_CheckActivityOpen;

		private static DelegateBridge __Hotfix_ActivityInfoComparer;

		private static DelegateBridge __Hotfix_ShowMsgBoxForEnterStation;

		private static DelegateBridge __Hotfix_GotoStarMap_DelegateMineral;

		private static DelegateBridge __Hotfix_GotoStarMap_DelegateFight;

		private static DelegateBridge __Hotfix_GotoStarMap_DelegateTransport;

		private static DelegateBridge __Hotfix_GotoStarMap_FreeQuest;

		private static DelegateBridge __Hotfix_GotoStarMap_Wormhole;

		private static DelegateBridge __Hotfix_GotoStarMap_Infect;

		private static DelegateBridge __Hotfix_GotoStarMap_Invade;

		private static DelegateBridge __Hotfix_GotoScienceExplore;

		private static DelegateBridge __Hotfix_GoToFactionQuest;

		private static DelegateBridge __Hotfix_GotoShipHangar;

		private static DelegateBridge __Hotfix_GoToPersonalTrade;

		private static DelegateBridge __Hotfix_GotoSpaceSignal;

		private static DelegateBridge __Hotfix_GetShipWithScanEquipHangarIndex;

		private static DelegateBridge __Hotfix_ChechShipHasSpaceSignalScanEquip;

		private static DelegateBridge __Hotfix_OnUseItemTaskClose;

		private static DelegateBridge __Hotfix_ShowItemSimpleInfoPanel;

		private static DelegateBridge __Hotfix_CloseItemSimpleInfoPanel;

		private static DelegateBridge __Hotfix_RegisterUIEvent;

		private static DelegateBridge __Hotfix_UnRegisterUIEvent;

		private static DelegateBridge __Hotfix_RegisterNetWorkEvent;

		private static DelegateBridge __Hotfix_UnRegisterNetWorkEvent;

		private static DelegateBridge __Hotfix_OnItemSimpleInfoUITaskEnterAnotherUITask;

		private static DelegateBridge __Hotfix_ShowSystemFunctionNotOpenTipWindow;

		private static DelegateBridge __Hotfix_CloseExplorePanel;

		private static DelegateBridge __Hotfix_RequestSwitchTask;

		private static DelegateBridge __Hotfix_RequestSwitchTab;

		private static DelegateBridge __Hotfix_LeaveCurrBackground;

		private static DelegateBridge __Hotfix_GetLayerCamera;

		private static DelegateBridge __Hotfix_GetWormHoleActivityRect;

		private static DelegateBridge __Hotfix_add_EventOnRequestExploreUIClose;

		private static DelegateBridge __Hotfix_remove_EventOnRequestExploreUIClose;

		private static DelegateBridge __Hotfix_add_EventOnRequestSwitchTask;

		private static DelegateBridge __Hotfix_remove_EventOnRequestSwitchTask;

		private static DelegateBridge __Hotfix_add_EventOnRequestSwitchTab;

		private static DelegateBridge __Hotfix_remove_EventOnRequestSwitchTab;

		private static DelegateBridge __Hotfix_add_EventOnLeaveStationWithFixedShip;

		private static DelegateBridge __Hotfix_remove_EventOnLeaveStationWithFixedShip;

		private static DelegateBridge __Hotfix_get_m_lbActivity;

		private static DelegateBridge __Hotfix_get_WaitForCompleteSubQuestList;

		private static DelegateBridge __Hotfix_get_CurrStoryQuest;

		private static DelegateBridge __Hotfix_get_PlayerCtx;

		private static DelegateBridge __Hotfix_get_LayerDescArray;

		private static DelegateBridge __Hotfix_get_UICtrlDescArray;

		public ActivityInfoUITask(string name)
			: base(name)
		{
			// The base constructor has already run with the name before this check.
			if (_c__Hotfix_ctor != null)
			{
				_c__Hotfix_ctor.__Gen_Delegate_Imp5(this, name);
			}
		}

		/// <summary>
		/// Starts the task through the UI manager with the animation flag stored in a fresh custom
		/// intent, and passes onResLoadEnd through as the resource-load callback.
		/// </summary>
		public static ActivityInfoUITask StartActivityUITask(bool isPlayOpenAnim = true, Action onResLoadEnd = null)
		{
			if (__Hotfix_StartActivityUITask != null)
			{
				return __Hotfix_StartActivityUITask.__Gen_Delegate_Imp4103(isPlayOpenAnim, onResLoadEnd);
			}
			UIIntentCustom intent = new UIIntentCustom(TaskName, null);
			intent.SetParam(IsPlayPanelOpenAaim_ParamKey, isPlayOpenAnim);
			UITaskBase task = UIManager.Instance.StartUITask(intent, false, false, onResLoadEnd, null);
			// A failed start is logged, and the method then returns null through the cast below.
			if (task == null)
			{
				Debug.LogError("SpaceStationUITask::OnActivityButtonClick Start ActivityInfoUITask Fail !");
			}
			return task as ActivityInfoUITask;
		}

		/// <summary>
		/// Shows the panel again by restarting this task with its current intent, which must be a
		/// UIIntentCustom. Example: isImmediate true stores false for the animation flag, so
		/// UpdateDataCache turns open animations off for that pass.
		/// </summary>
		public void ShowAcvityPanel(bool isImmediate = false, Action<bool> onEnd = null)
		{
			if (__Hotfix_ShowAcvityPanel != null)
			{
				__Hotfix_ShowAcvityPanel.__Gen_Delegate_Imp73(this, isImmediate, onEnd);
				return;
			}
			UIIntentCustom intent = CurrentIntent as UIIntentCustom;
			intent.SetParam(IsPlayPanelOpenAaim_ParamKey, !isImmediate);
			UIManager.Instance.StartUITask(intent, false, false, null, onEnd);
		}

		/// <summary>
		/// When the task is not running, onEnd(true) is called at once with no animation. Otherwise
		/// the hide process plays first and the task pauses afterwards.
		/// </summary>
		public void HideActivityPanel(bool isImmediate, Action<bool> onEnd = null)
		{
			if (__Hotfix_HideActivityPanel != null)
			{
				__Hotfix_HideActivityPanel.__Gen_Delegate_Imp73(this, isImmediate, onEnd);
				return;
			}
			if (State != TaskState.Running)
			{
				if (onEnd != null)
				{
					onEnd(true);
				}
			}
			else
			{
				CommonUIStateEffectProcess panelShowOrHideProcess = m_mainCtrl.GetPanelShowOrHideProcess(false, isImmediate);
				PlayUIProcess(panelShowOrHideProcess, true, delegate(UIProcess process, bool result)
				{
					// Pausing only after the process ends keeps the panel visible while it
					// animates out; onEnd receives the process result.
					Pause();
					if (onEnd != null)
					{
						onEnd(result);
					}
				}, false);
			}
		}

		/// <summary>
		/// Calls made before the controllers exist are ignored.
		/// </summary>
		public void SetPanelPostion(Vector3 position)
		{
			if (__Hotfix_SetPanelPostion != null)
			{
				__Hotfix_SetPanelPostion.__Gen_Delegate_Imp3616(this, position);
			}
			else if (m_mainCtrl != null)
			{
				m_mainCtrl.SetPanelPosition(position);
			}
		}

		public void BringLayerToTop()
		{
			if (__Hotfix_BringLayerToTop != null)
			{
				__Hotfix_BringLayerToTop.__Gen_Delegate_Imp1(this);
			}
			else
			{
				// Only a layer that is currently in the scene stack can be raised.
				if (MainLayer == null || MainLayer.State != SceneLayerBase.LayerState.InStack)
				{
					return;
				}
				SceneManager.Instance.BringLayerToTop(MainLayer as UISceneLayer);
			}
		}

		public void SetBackGroundManager(IUIBackgroundManager backgroundManager)
		{
			if (__Hotfix_SetBackGroundManager != null)
			{
				__Hotfix_SetBackGroundManager.__Gen_Delegate_Imp5(this, backgroundManager);
			}
			else
			{
				m_backgroundManager = backgroundManager;
			}
		}

		/// <summary>
		/// Marks Init (1) and Refresh (3), so the first pipeline rebuilds every part and selects
		/// the first activity.
		/// </summary>
		protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
		{
			if (__Hotfix_OnStart != null)
			{
				return __Hotfix_OnStart.__Gen_Delegate_Imp43(this, intent, onPipelineEnd);
			}
			m_currPipeLineCtx = GetPipeLineCtx();
			m_currPipeLineCtx.AddUpdateMask(1);
			m_currPipeLineCtx.AddUpdateMask(3);
			return base.OnStart(intent, onPipelineEnd);
		}

		/// <summary>
		/// A layer that has dropped out of the stack is pushed back first. Network events removed
		/// in OnPause are added again, and Refresh (3) and Resume (2) are marked so lists, detail
		/// and vitality all rebuild.
		/// </summary>
		protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
		{
			if (__Hotfix_OnResume != null)
			{
				return __Hotfix_OnResume.__Gen_Delegate_Imp43(this, intent, onPipelineEnd);
			}
			if (MainLayer.State != SceneLayerBase.LayerState.InStack)
			{
				SceneManager.Instance.PushLayer(MainLayer);
			}
			RegisterNetWorkEvent();
			m_currPipeLineCtx.AddUpdateMask(3);
			m_currPipeLineCtx.AddUpdateMask(2);
			return base.OnResume(intent, onPipelineEnd);
		}

		/// <summary>
		/// Removes the network listeners while paused and records the current mode as the intent's
		/// target mode before the base pause.
		/// </summary>
		protected override void OnPause()
		{
			if (__Hotfix_OnPause != null)
			{
				__Hotfix_OnPause.__Gen_Delegate_Imp1(this);
			}
			else
			{
				UnRegisterNetWorkEvent();
				m_currIntent.TargetMode = m_currMode;
				base.OnPause();
			}
		}

		protected override void OnStop()
		{
			if (__Hotfix_OnStop != null)
			{
				__Hotfix_OnStop.__Gen_Delegate_Imp1(this);
				return;
			}
			// UI events are wired only after the controllers exist, so they are removed only when
			// the main controller is set.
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
		/// Always true, so every pipeline asks CollectAllDynamicResForLoad for resource paths.
		/// </summary>
		protected override bool IsNeedLoadDynamicRes()
		{
			if (__Hotfix_IsNeedLoadDynamicRes != null)
			{
				return __Hotfix_IsNeedLoadDynamicRes.__Gen_Delegate_Imp9(this);
			}
			return true;
		}

		/// <summary>
		/// Always true, so every pipeline runs UpdateDataCache.
		/// </summary>
		protected override bool IsNeedUpdateDataCache()
		{
			if (__Hotfix_IsNeedUpdateDataCache != null)
			{
				return __Hotfix_IsNeedUpdateDataCache.__Gen_Delegate_Imp9(this);
			}
			return true;
		}

		protected override void UpdateDataCache()
		{
			if (__Hotfix_UpdateDataCache != null)
			{
				__Hotfix_UpdateDataCache.__Gen_Delegate_Imp1(this);
				return;
			}
			// The animation flag is consumed: after it is read, it is reset to false so that later
			// pipelines on the same intent skip the open animation unless a caller sets it again.
			UIIntentCustom intentCustom = m_currIntent as UIIntentCustom;
			if (intentCustom != null)
			{
				object param = null;
				if (intentCustom.TryGetParam(IsPlayPanelOpenAaim_ParamKey, out param))
				{
					m_isPlayPanelOpenAnim = (bool)param;
					intentCustom.SetParam(IsPlayPanelOpenAaim_ParamKey, false);
				}
				else
				{
					m_isPlayPanelOpenAnim = false;
				}
			}
			// The list is rebuilt for ActivityChange (7), PlayActivityChange (8), Init (1), Resume
			// (2) or ModeChage (4); see IsActivityListNeedRefresh.
			if (IsActivityListNeedRefresh())
			{
				m_allActivityList = SortActivityList(PlayerCtx.GetActivityList());
				m_playActivityList = m_lbActivity.GetPlayerActivityList();
			}
			if (IsVitalityRewardNeedRefresh())
			{
				// Copies the values of the config dictionary into a new list, so the panel gets
				// the rows in the dictionary's enumeration order.
				Dictionary<int, ConfigDataVitalityRewardInfo> allConfigDataVitalityRewardInfo = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataVitalityRewardInfo();
				m_vitalityRewardList = new List<ConfigDataVitalityRewardInfo>();
				foreach (KeyValuePair<int, ConfigDataVitalityRewardInfo> item in allConfigDataVitalityRewardInfo)
				{
					m_vitalityRewardList.Add(item.Value);
				}
			}
			// With no activities there is nothing to select: the selection fields are left as they
			// are, and UpdateViewExplore hides the detail panel.
			if (m_allActivityList.Count <= 0)
			{
				return;
			}
			// On Init, or before anything has been selected, the first sorted entry becomes the
			// selection.
			if (m_currPipeLineCtx.IsNeedUpdate(1) || m_setToggleIndex == -1)
			{
				m_setToggleIndex = 0;
				m_currSelectedActivityInfo = m_allActivityList[0];
			}
			// After an activity or mode change, the previous selection is looked up by type in the
			// rebuilt list. Example: the selected type was at index 2 and the new list puts it at
			// index 0, so m_setToggleIndex becomes 0 and the new entry replaces the old one.
			if (m_currPipeLineCtx.IsNeedUpdate(7) || m_currPipeLineCtx.IsNeedUpdate(4))
			{
				m_isCurrActivityExist = false;
				if (IsSelectedActivity())
				{
					int index = 0;
					foreach (ActivityInfo activity in m_allActivityList)
					{
						if (m_currSelectedActivityInfo.m_type == activity.m_type)
						{
							m_isCurrActivityExist = true;
							m_setToggleIndex = index;
							m_currSelectedActivityInfo = activity;
							break;
						}
						index++;
					}
				}
				// The selected type is gone from the list, or no valid type was selected, so the
				// selection falls back to index 0.
				if (!m_isCurrActivityExist)
				{
					m_setToggleIndex = 0;
					m_currSelectedActivityInfo = m_allActivityList[0];
				}
			}
		}

		/// <summary>
		/// Returns asset paths for the base loader. The loaded assets end up in
		/// m_dynamicResCacheDict, which UpdateViewExplore passes to the controllers. The method
		/// reads the lists that UpdateDataCache builds.
		/// </summary>
		protected override List<string> CollectAllDynamicResForLoad()
		{
			if (__Hotfix_CollectAllDynamicResForLoad != null)
			{
				return __Hotfix_CollectAllDynamicResForLoad.__Gen_Delegate_Imp58(this);
			}
			List<string> resPathList = new List<string>();
			// The currency icons, the experience icon and the common item icons are requested on
			// every pass, whatever masks are set.
			StoreItemUIHelper.CollectCurrecyIconResPath(resPathList);
			resPathList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/ExpIconImage.png@ExpIconImage");
			StoreItemUIHelper.CollectCommonItemIconCommonResPath(resPathList);
			// Adds one activity icon per list entry; entries whose resolved path is empty are
			// skipped.
			if (IsActivityListNeedRefresh() && m_allActivityList.Count > 0)
			{
				foreach (ActivityInfo allActivity in m_allActivityList)
				{
					ConfigDataActivityInfo configDataActivityInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataActivityInfo((int)allActivity.m_type);
					string iconSpriteResFullPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/ActivityImage/", configDataActivityInfo.IconResString);
					if (!string.IsNullOrEmpty(iconSpriteResFullPath))
					{
						resPathList.Add(iconSpriteResFullPath);
					}
				}
			}
			// For the selected activity, adds its picture and the icon of each item in its reward
			// preview drop table; a missing drop table adds nothing.
			if (IsActivityDetailNeedRefresh() && m_allActivityList.Count > 0 && IsSelectedActivity())
			{
				ConfigDataActivityInfo selectedActivityConfig = ConfigDataHelper.ConfigDataLoader.GetConfigDataActivityInfo((int)m_currSelectedActivityInfo.m_type);
				string picResFullPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/ActivityImage/", selectedActivityConfig.PicResString);
				if (!string.IsNullOrEmpty(picResFullPath))
				{
					resPathList.Add(picResFullPath);
				}
				ConfigDataItemDropInfo configDataItemDropInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataItemDropInfo(selectedActivityConfig.RewardPreview);
				if (configDataItemDropInfo != null)
				{
					foreach (ItemDropInfoUIShowItemList uIShowItemList in configDataItemDropInfo.UIShowItemList)
					{
						object itemConfigData = ClientStoreItemBaseHelper.GetItemConfigData(uIShowItemList.type, uIShowItemList.configId);
						string itemIconResFullPathWithConfigInfo = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(uIShowItemList.type, itemConfigData);
						if (!string.IsNullOrEmpty(itemIconResFullPathWithConfigInfo))
						{
							resPathList.Add(itemIconResFullPathWithConfigInfo);
						}
					}
				}
			}
			if (IsVitalityRewardNeedRefresh())
			{
				foreach (ConfigDataVitalityRewardInfo vitalityReward in m_vitalityRewardList)
				{
					// Currency rewards are shown with the icon of the normal item given by
					// UIShowNormalConfigId. This is the same mapping
					// OnVitalityRewardNodeButtonClick uses when it opens a popup.
					string itemIconResFullPath = (vitalityReward.ItemType != StoreItemType.StoreItemType_Currency) ? ClientStoreItemBaseHelper.GetItemIconResFullPath(vitalityReward.ItemType, vitalityReward.ConfigId) : ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Normal, vitalityReward.UIShowNormalConfigId);
					if (!string.IsNullOrEmpty(itemIconResFullPath))
					{
						resPathList.Add(itemIconResFullPath);
					}
				}
			}
			return resPathList;
		}

		protected override void InitAllUIControllers()
		{
			if (__Hotfix_InitAllUIControllers != null)
			{
				__Hotfix_InitAllUIControllers.__Gen_Delegate_Imp1(this);
				return;
			}
			// The base creates the controllers in m_uiCtrlDescArray order, which the index casts
			// below rely on.
			base.InitAllUIControllers();
			if (m_uiCtrlArray.Length != 0)
			{
				m_mainCtrl = (m_uiCtrlArray[0] as ActivityInfoUIController);
				m_mainCtrl.ActivityListCtrl = (m_uiCtrlArray[1] as ActivityToggleListUIController);
				m_mainCtrl.ActivityDetailInfoCtrl = (m_uiCtrlArray[2] as ActivityDetailInfoUIController);
				m_mainCtrl.ActivityVitalityPanelCtrl = (m_uiCtrlArray[3] as ActivityVitalityPanelUIController);
				RegisterUIEvent();
				RegisterNetWorkEvent();
				// The toggles are first created from the player context's unsorted list; an
				// ActivityChange later recreates them from the sorted list.
				m_mainCtrl.ActivityListCtrl.CreateAllActivityToggle(PlayerCtx.GetActivityList());
			}
		}

		/// <summary>
		/// Fills the controllers, then builds the show animation. An OnlyRefreshDetailInfo pass (5)
		/// animates only the detail panel. The init pass plays nothing and leaves the panel to be
		/// paused, a resume pass also shows the whole panel and then fires the enter-activity user
		/// guide point, and any other pass plays the process built so far.
		/// </summary>
		protected override void UpdateView()
		{
			if (__Hotfix_UpdateView != null)
			{
				__Hotfix_UpdateView.__Gen_Delegate_Imp1(this);
				return;
			}
			UpdateViewExplore();
			// In parallel mode the child show processes run at the same time.
			CommonUIStateEffectProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[0]);
			if (m_currPipeLineCtx.IsNeedUpdate(5))
			{
				process.AddChild(m_mainCtrl.ActivityDetailInfoCtrl.GetActivityDetailPanelShowOrHideProcess(true, !m_isPlayPanelOpenAnim));
			}
			else
			{
				process.AddChild(m_mainCtrl.GetExplorePanelShowOrHideProcess(true, !m_isPlayPanelOpenAnim));
				process.AddChild(m_mainCtrl.ActivityDetailInfoCtrl.GetActivityDetailPanelShowOrHideProcess(true, !m_isPlayPanelOpenAnim));
			}
			// On the init pipeline the process is built but never played; PostUpdateView then
			// pauses the task, so the panel stays hidden until ShowAcvityPanel restarts it.
			if (m_currPipeLineCtx.m_isInitPipeLine)
			{
				m_isTaskInit = true;
				return;
			}
			if (m_currPipeLineCtx.m_isTaskResume)
			{
				CommonUIStateEffectProcess panelShowOrHideProcess = m_mainCtrl.GetPanelShowOrHideProcess(true, !m_isPlayPanelOpenAnim);
				process.AddChild(panelShowOrHideProcess);
				PlayUIProcess(process, true, delegate
				{
					UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_EnterActivityUI, new object[0]);
				}, false);
				return;
			}
			PlayUIProcess(process, true, null, false);
		}

		/// <summary>
		/// Order matters: on ActivityChange the toggles are recreated before they are filled, and a
		/// toggle is selected only after list and detail data are in place.
		/// </summary>
		private void UpdateViewExplore()
		{
			if (__Hotfix_UpdateViewExplore != null)
			{
				__Hotfix_UpdateViewExplore.__Gen_Delegate_Imp1(this);
				return;
			}
			StartOrResumeOrNtfExtraProcessForExplore();
			if (IsActivityListNeedRefresh())
			{
				m_mainCtrl.ActivityListCtrl.UpdateAcivityItemListInfo(m_allActivityList, m_playActivityList, m_dynamicResCacheDict);
			}
			if (IsActivityDetailNeedRefresh())
			{
				// An empty activity list hides the detail panel instead of showing stale data.
				if (m_allActivityList.Count > 0)
				{
					m_mainCtrl.ActivityDetailInfoCtrl.UpdateActivityDetailInfo(m_currSelectedActivityInfo, m_dynamicResCacheDict);
				}
				else
				{
					m_mainCtrl.ActivityDetailInfoCtrl.gameObject.SetActive(false);
				}
			}
			if (IsVitalityRewardNeedRefresh())
			{
				m_mainCtrl.ActivityVitalityPanelCtrl.UpdateRewardPanelInfo(m_vitalityRewardList, m_lbActivity.GetVitality(), m_dynamicResCacheDict);
			}
			if (m_currPipeLineCtx.IsNeedUpdate(1) || m_currPipeLineCtx.IsNeedUpdate(7) || m_currPipeLineCtx.IsNeedUpdate(4))
			{
				if (m_allActivityList.Count > 0)
				{
					// The flag is set around the selection so that OnActivityToggleItemSelected
					// does not treat it as a user click.
					m_isBlockToggleEvent = true;
					m_mainCtrl.ActivityListCtrl.SetToggleSelected(m_setToggleIndex);
					m_isBlockToggleEvent = false;
				}
			}
			LogicBlockCharacterBase lBCharacter = PlayerCtx.GetLBCharacter();
			long dailyExpAchieved = lBCharacter.GetDailyExpAchieved();
			long aFKExp = lBCharacter.GetAFKExp();
			ConfigDataCharLevelInfo configDataCharLevelInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataCharLevelInfo(lBCharacter.GetLevel());
			// The daily cap is the level's DailyExpLimit times (1 + ServerLevelFactor), truncated
			// by the long cast. Example: limit 1000 and factor 0.5 give 1500. The third argument
			// is true when the factor is positive, and the fourth is true when any AFK experience
			// is held.
			m_mainCtrl.UpdateDailyExp(dailyExpAchieved, (long)(configDataCharLevelInfo.DailyExpLimit * (1f + configDataCharLevelInfo.ServerLevelFactor)), configDataCharLevelInfo.ServerLevelFactor > 0f, aFKExp > 0);
		}

		/// <summary>
		/// After the init pipeline the task pauses instead of running the base post-update; the
		/// flag is cleared so later pipelines use the base behaviour.
		/// </summary>
		protected override void PostUpdateView()
		{
			if (__Hotfix_PostUpdateView != null)
			{
				__Hotfix_PostUpdateView.__Gen_Delegate_Imp1(this);
			}
			else if (m_isTaskInit)
			{
				Pause();
				m_isTaskInit = false;
			}
			else
			{
				base.PostUpdateView();
			}
		}

		/// <summary>
		/// 选择一个活动Tog
		/// </summary>
		private void OnActivityToggleItemSelected(ActivityInfo info)
		{
			if (__Hotfix_OnActivityToggleItemSelected != null)
			{
				__Hotfix_OnActivityToggleItemSelected.__Gen_Delegate_Imp4104(this, info);
				return;
			}
			Debug.Log("ActivityInfoUITask::OnActivityToggleItemSelected");
			// Skips selections made in code and re-clicks on the already selected type.
			if (!m_isBlockToggleEvent && m_currSelectedActivityInfo.m_type != info.m_type)
			{
				m_currSelectedActivityInfo = info;
				// If a Refresh (3) is already pending, no new pipeline starts, though
				// m_currSelectedActivityInfo has already been updated. Otherwise
				// OnlyRefreshDetailInfo (5) rebuilds only the detail panel and animates only that
				// panel.
				if (!m_currPipeLineCtx.IsNeedUpdate(3))
				{
					m_currPipeLineCtx.AddUpdateMask(3);
					m_currPipeLineCtx.AddUpdateMask(5);
					StartUpdatePipeLine(null, false, false, true, null);
				}
			}
		}

		/// <summary>
		/// 点击活跃度奖励节点
		/// </summary>
		private void OnVitalityRewardNodeButtonClick(ConfigDataVitalityRewardInfo info, int rewardIndex, Vector3 simpleInfoPos)
		{
			if (__Hotfix_OnVitalityRewardNodeButtonClick != null)
			{
				__Hotfix_OnVitalityRewardNodeButtonClick.__Gen_Delegate_Imp4105(this, info, rewardIndex, simpleInfoPos);
				return;
			}
			Debug.Log("ActivityInfoUITask::OnVitalityRewardNodeButtonClick");
			if (!IsUIInputEnable)
			{
				return;
			}
			// A reward can be claimed when it has not been taken and vitality has reached
			// NeedVitality. Example: NeedVitality 60 with vitality 75 sends the claim request;
			// with vitality 50, the click toggles the item popup instead.
			if (!m_lbActivity.CheckVitalityRewardGet(rewardIndex) && m_lbActivity.GetVitality() >= info.NeedVitality)
			{
				ActivityVitalityGetRewardReqTask activityVitalityGetRewardReqTask = new ActivityVitalityGetRewardReqTask(rewardIndex, this);
				activityVitalityGetRewardReqTask.EventOnStop += delegate(Task task)
				{
					// Network errors show nothing; only a server result is handled.
					if (!(task as ActivityVitalityGetRewardReqTask).IsNetworkError)
					{
						int result = (task as ActivityVitalityGetRewardReqTask).Result;
						// Result 0 is success. It starts an OnlyRefreshVitalityInfo (6) pipeline
						// unless a refresh is already pending, then shows a pickup tip.
						if (result == 0)
						{
							if (!m_currPipeLineCtx.IsNeedUpdate(3))
							{
								m_currPipeLineCtx.AddUpdateMask(3);
								m_currPipeLineCtx.AddUpdateMask(6);
								StartUpdatePipeLine(null, false, false, true, null);
							}
							string stringInStringTableWithId = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_PickDropBoxItemSuccess, new object[0]);
							if (info.ItemType == StoreItemType.StoreItemType_Currency)
							{
								// For currency, ConfigId is read as the CurrencyType, and the name
								// and count are joined with two spaces.
								string rewardText = string.Format("{0}  {1}", StringFormatUtil.GetCurrencyTypeName((CurrencyType)info.ConfigId), info.Count);
								TipWindowUITask.ShowTipWindow(string.Format(stringInStringTableWithId, rewardText));
							}
							else if (!PlayerCtx.GetLBCharacter().IsInSpace())
							{
								TipWindowUITask.ShowTipWindow(string.Format(stringInStringTableWithId, SolarSystemUIHelper.GetDropBoxItemDescStr(info.ItemType, info.ConfigId, info.Count)));
							}
						}
						else
						{
							// Any non-zero result is shown through the error-code tip.
							TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
						}
					}
				};
				activityVitalityGetRewardReqTask.Start(null, null);
			}
			else if (m_itemSimpleInfoUITask != null && m_itemSimpleInfoUITask.IsTheSameItem(info.ItemType, info.ConfigId))
			{
				CloseItemSimpleInfoPanel();
			}
			else
			{
				ItemInfo itemInfo = new ItemInfo();
				// A currency reward is displayed as the normal item given by UIShowNormalConfigId,
				// matching the icon requested in CollectAllDynamicResForLoad.
				if (info.ItemType == StoreItemType.StoreItemType_Currency)
				{
					itemInfo.m_configId = info.UIShowNormalConfigId;
					itemInfo.m_type = StoreItemType.StoreItemType_Normal;
				}
				else
				{
					itemInfo.m_configId = info.ConfigId;
					itemInfo.m_type = info.ItemType;
				}
				ShowItemSimpleInfoPanel(itemInfo, simpleInfoPos, ItemSimpleInfoUITask.PositionType.UseInput);
			}
		}

		private void OnGoButtonClick(ActivityInfo info)
		{
			if (__Hotfix_OnGoButtonClick != null)
			{
				__Hotfix_OnGoButtonClick.__Gen_Delegate_Imp4104(this, info);
				return;
			}
			Debug.Log("ActivityInfoUITask_Explore::OnGoButtonClick");
			// Clicks are ignored while UI input is disabled. An activity that fails
			// CheckActivityOpen shows a not-started tip and goes no further.
			if (IsUIInputEnable)
			{
				if (!CheckActivityOpen(info))
				{
					TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_ActivityNotStart, new object[0]);
					return;
				}
				// Both wormhole types share one route. Activity types not listed here do nothing.
				switch (info.m_type)
				{
				case ActivityType.ActivityType_DelegateFight:
					GotoStarMap_DelegateFight();
					break;
				case ActivityType.ActivityType_DelegateMineral:
					GotoStarMap_DelegateMineral();
					break;
				case ActivityType.ActivityType_DelegateTransport:
					GotoStarMap_DelegateTransport();
					break;
				case ActivityType.ActivityType_ManualQuest:
					GotoStarMap_FreeQuest(QuestType.QuestType_None);
					break;
				case ActivityType.ActivityType_Wormhole:
				case ActivityType.ActivityType_RareWormhole:
					GotoStarMap_Wormhole();
					break;
				case ActivityType.ActivityType_DelegateInvade:
					GotoStarMap_Invade();
					break;
				case ActivityType.ActivityType_Infect:
					GotoStarMap_Infect();
					break;
				case ActivityType.ActivityType_ScienceExplore:
					GotoScienceExplore();
					break;
				case ActivityType.ActivityType_FactionQuest:
					GoToFactionQuest();
					break;
				case ActivityType.ActivityType_PlayerTrade:
					GoToPersonalTrade();
					break;
				case ActivityType.ActivityType_SpaceSignal:
					GotoSpaceSignal();
					break;
				}
			}
		}

		private void OnDropItemClick(ItemDropInfoUIShowItemList itemInfo, int itemIndex)
		{
			if (__Hotfix_OnDropItemClick != null)
			{
				__Hotfix_OnDropItemClick.__Gen_Delegate_Imp101(this, itemInfo, itemIndex);
				return;
			}
			Debug.Log("ActivityInfoUITask::OnDropItemClick");
			if (!IsUIInputEnable)
			{
				return;
			}
			Vector3 position;
			ItemSimpleInfoUITask.PositionType type;
			// The popup position and anchoring mode come from the detail controller for the
			// clicked slot index.
			m_mainCtrl.ActivityDetailInfoCtrl.GetSimpleInfoPosition(itemIndex, out position, out type);
			// Clicking the item whose popup is already open closes it; any other item opens a
			// popup for that item.
			if (m_itemSimpleInfoUITask != null && m_itemSimpleInfoUITask.IsTheSameItem(itemInfo.type, itemInfo.configId))
			{
				CloseItemSimpleInfoPanel();
			}
			else
			{
				ItemInfo info = new ItemInfo
				{
					m_configId = itemInfo.configId,
					m_type = itemInfo.type
				};
				ShowItemSimpleInfoPanel(info, position, type);
			}
		}

		private void OnDailyExpExplainButtonClick()
		{
			if (__Hotfix_OnDailyExpExplainButtonClick != null)
			{
				__Hotfix_OnDailyExpExplainButtonClick.__Gen_Delegate_Imp1(this);
				return;
			}
			LogicBlockCharacterBase lBCharacter = PlayerCtx.GetLBCharacter();
			long aFKExp = lBCharacter.GetAFKExp();
			ConfigDataCharLevelInfo configDataCharLevelInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataCharLevelInfo(lBCharacter.GetLevel());
			Dictionary<int, ConfigDataCharLevelInfo> allConfigDataCharLevelInfo = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataCharLevelInfo();
			// Passes the number of level rows in the config table, the current level's server
			// factor, the player's AFK experience and that level's AFK limit to the tips view.
			m_mainCtrl.UpdateDailyExpTips(allConfigDataCharLevelInfo.Count, configDataCharLevelInfo.ServerLevelFactor, aFKExp, configDataCharLevelInfo.AFKExpLimit);
		}

		private void OnBackGroundClick(Action onEnd = null)
		{
			if (__Hotfix_OnBackGroundClick != null)
			{
				__Hotfix_OnBackGroundClick.__Gen_Delegate_Imp5(this, onEnd);
				return;
			}
			// Hides the daily experience tips and sets their state controller to "PanelClose"
			// before running the optional callback.
			m_mainCtrl.DailyExpTipsGroup.SetActive(false);
			m_mainCtrl.DailyExpCommonUIStateController.SetToUIStateExtra("PanelClose", false, true, null);
			if (onEnd != null)
			{
				onEnd();
			}
		}

		protected void OnActivityInfoNtf()
		{
			if (__Hotfix_OnActivityInfoNtf != null)
			{
				__Hotfix_OnActivityInfoNtf.__Gen_Delegate_Imp1(this);
				return;
			}
			// When a refresh is already pending, this notification adds no mask and starts
			// nothing. Otherwise ActivityChange (7) rebuilds the list, recreates the toggles and
			// rechecks the selection.
			if (!m_currPipeLineCtx.IsNeedUpdate(3))
			{
				m_currPipeLineCtx.AddUpdateMask(7);
				m_currPipeLineCtx.AddUpdateMask(3);
				StartUpdatePipeLine(null, false, false, true, null);
			}
		}

		protected void OnPlayerActivityInfoNtf()
		{
			if (__Hotfix_OnPlayerActivityInfoNtf != null)
			{
				__Hotfix_OnPlayerActivityInfoNtf.__Gen_Delegate_Imp1(this);
				return;
			}
			// Same guard as OnActivityInfoNtf. PlayActivityChange (8) rebuilds the list, detail
			// and vitality data but does not recreate the toggles or reselect.
			if (!m_currPipeLineCtx.IsNeedUpdate(3))
			{
				m_currPipeLineCtx.AddUpdateMask(8);
				m_currPipeLineCtx.AddUpdateMask(3);
				StartUpdatePipeLine(null, false, false, true, null);
			}
		}

		protected void StartOrResumeOrNtfExtraProcessForExplore()
		{
			if (__Hotfix_StartOrResumeOrNtfExtraProcessForExplore != null)
			{
				__Hotfix_StartOrResumeOrNtfExtraProcessForExplore.__Gen_Delegate_Imp1(this);
			}
			else if (m_currPipeLineCtx.IsNeedUpdate(7))
			{
				m_mainCtrl.ActivityListCtrl.CreateAllActivityToggle(m_allActivityList);
			}
		}

		protected bool IsActivityListNeedRefresh()
		{
			if (__Hotfix_IsActivityListNeedRefresh != null)
			{
				return __Hotfix_IsActivityListNeedRefresh.__Gen_Delegate_Imp9(this);
			}
			// True for ActivityChange (7), PlayActivityChange (8), Init (1), Resume (2) or
			// ModeChage (4). Refresh (3) alone returns false; it only marks that a pipeline is
			// pending.
			if (!m_currPipeLineCtx.IsNeedUpdate(7) && !m_currPipeLineCtx.IsNeedUpdate(8) && !m_currPipeLineCtx.IsNeedUpdate(1) && !m_currPipeLineCtx.IsNeedUpdate(2))
			{
				return m_currPipeLineCtx.IsNeedUpdate(4);
			}
			return true;
		}

		protected bool IsActivityDetailNeedRefresh()
		{
			if (__Hotfix_IsActivityDetailNeedRefresh != null)
			{
				return __Hotfix_IsActivityDetailNeedRefresh.__Gen_Delegate_Imp9(this);
			}
			// True for the same masks as the list check plus OnlyRefreshDetailInfo (5). Example: a
			// toggle click sets 3 and 5, so the detail refreshes while the list and the vitality
			// panel do not.
			if (!m_currPipeLineCtx.IsNeedUpdate(7) && !m_currPipeLineCtx.IsNeedUpdate(8) && !m_currPipeLineCtx.IsNeedUpdate(1) && !m_currPipeLineCtx.IsNeedUpdate(2) && !m_currPipeLineCtx.IsNeedUpdate(4))
			{
				return m_currPipeLineCtx.IsNeedUpdate(5);
			}
			return true;
		}

		protected bool IsVitalityRewardNeedRefresh()
		{
			if (__Hotfix_IsVitalityRewardNeedRefresh != null)
			{
				return __Hotfix_IsVitalityRewardNeedRefresh.__Gen_Delegate_Imp9(this);
			}
			// True for the same masks as the list check plus OnlyRefreshVitalityInfo (6), which a
			// successful reward claim sets.
			if (!m_currPipeLineCtx.IsNeedUpdate(7) && !m_currPipeLineCtx.IsNeedUpdate(8) && !m_currPipeLineCtx.IsNeedUpdate(1) && !m_currPipeLineCtx.IsNeedUpdate(2) && !m_currPipeLineCtx.IsNeedUpdate(4))
			{
				return m_currPipeLineCtx.IsNeedUpdate(6);
			}
			return true;
		}

		protected bool IsSelectedActivity()
		{
			if (__Hotfix_IsSelectedActivity != null)
			{
				return __Hotfix_IsSelectedActivity.__Gen_Delegate_Imp9(this);
			}
			// ActivityType_Invalid marks "no selection"; UpdateDataCache then skips the search by
			// type and falls back to the first entry.
			return m_currSelectedActivityInfo.m_type != ActivityType.ActivityType_Invalid;
		}

		/// <summary>
		/// Returns a new list in four groups, each sorted with ActivityInfoComparer: daily, then
		/// not yet started, then started, then unavailable. Entries with no config row, or whose
		/// config is not valid, are left out. The input list is not changed.
		/// </summary>
		protected List<ActivityInfo> SortActivityList(List<ActivityInfo> oldActivityInfoList)
		{
			if (__Hotfix_SortActivityList != null)
			{
				return __Hotfix_SortActivityList.__Gen_Delegate_Imp4106(this, oldActivityInfoList);
			}
			List<ActivityInfo> dailyList = new List<ActivityInfo>();
			List<ActivityInfo> notStartedList = new List<ActivityInfo>();
			List<ActivityInfo> startedList = new List<ActivityInfo>();
			List<ActivityInfo> unavailableList = new List<ActivityInfo>();
			foreach (ActivityInfo oldActivityInfo in oldActivityInfoList)
			{
				ConfigDataActivityInfo configDataActivityInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataActivityInfo((int)oldActivityInfo.m_type);
				if (configDataActivityInfo != null && configDataActivityInfo.IsValid)
				{
					// Daily entries go to the first group whatever their availability or start
					// time, so only in this group do available and unavailable entries mix.
					if (configDataActivityInfo.IsDaily)
					{
						dailyList.Add(oldActivityInfo);
					}
					else if (!oldActivityInfo.m_available)
					{
						unavailableList.Add(oldActivityInfo);
					}
					else if (oldActivityInfo.m_startTime < PlayerCtx.GetCurrServerTime())
					{
						startedList.Add(oldActivityInfo);
					}
					else
					{
						notStartedList.Add(oldActivityInfo);
					}
				}
			}
			dailyList.Sort(ActivityInfoComparer);
			notStartedList.Sort(ActivityInfoComparer);
			startedList.Sort(ActivityInfoComparer);
			unavailableList.Sort(ActivityInfoComparer);
			List<ActivityInfo> sortedList = new List<ActivityInfo>();
			sortedList.AddRange(dailyList);
			sortedList.AddRange(notStartedList);
			sortedList.AddRange(startedList);
			sortedList.AddRange(unavailableList);
			return sortedList;
		}

		protected bool CheckActivityOpen(ActivityInfo info)
		{
			if (__Hotfix_CheckActivityOpen != null)
			{
				return __Hotfix_CheckActivityOpen.__Gen_Delegate_Imp4107(this, info);
			}
			// Returns false when the type has no config row or m_available is false. Non-daily
			// entries are also checked against m_startTime and the current server time before true
			// is returned.
			ConfigDataActivityInfo configDataActivityInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataActivityInfo((int)info.m_type);
			if (configDataActivityInfo != null)
			{
				if (configDataActivityInfo.IsDaily)
				{
					if (!info.m_available)
					{
						return false;
					}
				}
				else
				{
					if (!info.m_available)
					{
						return false;
					}
					if (info.m_startTime < PlayerCtx.GetCurrServerTime())
					{
						return false;
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Available entries come before unavailable ones. When both entries have the same
		/// availability, they are ordered by ascending config SortPriority. Example: priorities 5
		/// and 2 give 3, so B sorts before A.
		/// </summary>
		private int ActivityInfoComparer(ActivityInfo activityA, ActivityInfo activityB)
		{
			if (__Hotfix_ActivityInfoComparer != null)
			{
				return __Hotfix_ActivityInfoComparer.__Gen_Delegate_Imp4108(this, activityA, activityB);
			}
			if ((activityA.m_available && activityB.m_available) || (!activityA.m_available && !activityB.m_available))
			{
				int priorityA = ConfigDataHelper.ConfigDataLoader.GetConfigDataActivityInfo((int)activityA.m_type).SortPriority;
				int priorityB = ConfigDataHelper.ConfigDataLoader.GetConfigDataActivityInfo((int)activityB.m_type).SortPriority;
				return priorityA - priorityB;
			}
			if (activityA.m_available && !activityB.m_available)
			{
				return -1;
			}
			if (!activityA.m_available && activityB.m_available)
			{
				return 1;
			}
			return -1;
		}

		private void ShowMsgBoxForEnterStation(bool enterBase)
		{
			if (__Hotfix_ShowMsgBoxForEnterStation != null)
			{
				__Hotfix_ShowMsgBoxForEnterStation.__Gen_Delegate_Imp18(this, enterBase);
			}
			else
			{
				// The flag is passed to the message box as enterBase; callers pass true when the
				// player is away from the mothership and false when the player is in space.
				MsgBoxForEnterStationUITask.ShowMsgBoxForEnterStation(enterBase, true, null);
			}
		}

		/// <summary>
		/// Every star-map route here follows the same order. Stop if the function is closed (a tip
		/// is shown), close the panel, request the task switch from its after-pause callback, leave
		/// the background, then start the star-map guide with the previous task's intent.
		/// </summary>
		private void GotoStarMap_DelegateMineral()
		{
			if (__Hotfix_GotoStarMap_DelegateMineral != null)
			{
				__Hotfix_GotoStarMap_DelegateMineral.__Gen_Delegate_Imp1(this);
			}
			else if (!ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_DelegateMineral))
			{
				if (PlayerCtx.GetLBCharacter().IsStayWithMotherShip())
				{
					CloseExplorePanel(delegate
					{
						RequestSwitchTask(delegate(UIIntent returnIntent)
						{
							LeaveCurrBackground();
							StarMapManagerUITask.StartDelegateMineralGuide((returnIntent as UIIntentReturnable).PrevTaskIntent);
						});
					}, false, false);
				}
				else
				{
					// Away from the mothership, the player is asked to enter the station instead.
					ShowMsgBoxForEnterStation(true);
				}
			}
		}

		private void GotoStarMap_DelegateFight()
		{
			if (__Hotfix_GotoStarMap_DelegateFight != null)
			{
				__Hotfix_GotoStarMap_DelegateFight.__Gen_Delegate_Imp1(this);
			}
			else if (!ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_DelegateFight))
			{
				if (PlayerCtx.GetLBCharacter().IsStayWithMotherShip())
				{
					CloseExplorePanel(delegate
					{
						RequestSwitchTask(delegate(UIIntent returnIntent)
						{
							LeaveCurrBackground();
							StarMapManagerUITask.StartStarMapUITaskWithDelegateFightGuide((returnIntent as UIIntentReturnable).PrevTaskIntent);
						});
					}, false, false);
				}
				else
				{
					ShowMsgBoxForEnterStation(true);
				}
			}
		}

		private void GotoStarMap_DelegateTransport()
		{
			if (__Hotfix_GotoStarMap_DelegateTransport != null)
			{
				__Hotfix_GotoStarMap_DelegateTransport.__Gen_Delegate_Imp1(this);
			}
			else if (!ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_PVESignal))
			{
				Debug.LogError("无用类型，之后会清理");
			}
		}

		/// <summary>
		/// Unlike the delegate routes, this needs no mothership check; the quest type is captured
		/// and passed to the star-map guide.
		/// </summary>
		private void GotoStarMap_FreeQuest(QuestType questType = QuestType.QuestType_None)
		{
			if (__Hotfix_GotoStarMap_FreeQuest != null)
			{
				__Hotfix_GotoStarMap_FreeQuest.__Gen_Delegate_Imp1171(this, questType);
			}
			else if (!ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_StarMapQuestProbe))
			{
				CloseExplorePanel(delegate
				{
					RequestSwitchTask(delegate(UIIntent returnIntent)
					{
						LeaveCurrBackground();
						StarMapManagerUITask.StartFreeSingnalQuestGuide((returnIntent as UIIntentReturnable).PrevTaskIntent, questType);
					});
				}, false, false);
			}
		}

		private void GotoStarMap_Wormhole()
		{
			if (__Hotfix_GotoStarMap_Wormhole != null)
			{
				__Hotfix_GotoStarMap_Wormhole.__Gen_Delegate_Imp1(this);
			}
			else if (!ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_WormHole))
			{
				CloseExplorePanel(delegate
				{
					RequestSwitchTask(delegate(UIIntent returnIntent)
					{
						LeaveCurrBackground();
						// The wormhole guide is started with true as its second argument.
						StarMapManagerUITask.StartWormHoleRepeatableGuide((returnIntent as UIIntentReturnable).PrevTaskIntent, true);
					});
				}, false, false);
			}
		}

		private void GotoStarMap_Infect()
		{
			if (__Hotfix_GotoStarMap_Infect != null)
			{
				__Hotfix_GotoStarMap_Infect.__Gen_Delegate_Imp1(this);
			}
			else if (!ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_StarMap))
			{
				CloseExplorePanel(delegate
				{
					RequestSwitchTask(delegate(UIIntent returnIntent)
					{
						LeaveCurrBackground();
						StarMapManagerUITask.StartInfectMissonRepeatableGuide((returnIntent as UIIntentReturnable).PrevTaskIntent);
					});
				}, false, false);
			}
		}

		private void GotoStarMap_Invade()
		{
			if (__Hotfix_GotoStarMap_Invade != null)
			{
				__Hotfix_GotoStarMap_Invade.__Gen_Delegate_Imp1(this);
			}
			else if (!ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_PVPSignal))
			{
				CloseExplorePanel(delegate
				{
					RequestSwitchTask(delegate(UIIntent returnIntent)
					{
						LeaveCurrBackground();
						StarMapManagerUITask.StartInvadeSingnalGuide((returnIntent as UIIntentReturnable).PrevTaskIntent);
					});
				}, false, false);
			}
		}

		/// <summary>
		/// Tries targets in order. First an accepted science-explore quest, or if that id is 0 an
		/// accepted puzzle quest, which opens the quest tab. Next, at the mothership with an
		/// explore ticket held, the item store opens on that ticket. Then an accepted explorer
		/// free-signal quest, or the first signal of that type, opens the quest tab. Otherwise a
		/// tip is shown.
		/// </summary>
		private void GotoScienceExplore()
		{
			if (__Hotfix_GotoScienceExplore != null)
			{
				__Hotfix_GotoScienceExplore.__Gen_Delegate_Imp1(this);
				return;
			}
			LogicBlockQuestClient lBQuest = PlayerCtx.GetLBQuest();
			int questInstanceId = lBQuest.GetFristAcceptScienceExploreQuestInstanceId();
			questInstanceId = ((questInstanceId != 0) ? questInstanceId : lBQuest.GetFristAcceptPuzzleGameQuestInstanceId());
			if (questInstanceId > 0)
			{
				RequestSwitchTab(ActionPlanTabType.Quest, questInstanceId, true, null);
			}
			else
			{
				if (PlayerCtx.GetLBCharacter().IsStayWithMotherShip())
				{
					ILBStoreItemClient fristExploreTicket = ((LogicBlockItemStoreClient)PlayerCtx.GetLBItemStore()).GetFristExploreTicket();
					if (fristExploreTicket != null)
					{
						CloseExplorePanel(delegate
						{
							RequestSwitchTask(delegate(UIIntent returnIntent)
							{
								ItemStoreUITask.StartItemStoreUITaskWithItem(returnIntent, fristExploreTicket, m_backgroundManager);
							});
						}, false, false);
						// The ticket route returns here, so the quest fallbacks below run only
						// when no ticket is held or the player is away from the mothership.
						return;
					}
				}
				int freeQuestInstanceId = lBQuest.GetFristAcceptFreeQuestInstanceIdWithType(QuestType.QuestType_FreeSignal_Explorer);
				if (freeQuestInstanceId > 0)
				{
					RequestSwitchTab(ActionPlanTabType.Quest, freeQuestInstanceId, true, null);
				}
				else
				{
					LBSignalManualQuest fristSignalWithType = QuestUIHelper.GetFristSignalWithType(QuestType.QuestType_FreeSignal_Explorer);
					if (fristSignalWithType != null)
					{
						// With no quest instance, param is 0 and the signal object goes through as
						// the extra tab argument.
						RequestSwitchTab(ActionPlanTabType.Quest, 0, true, fristSignalWithType);
					}
					else
					{
						TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DoExplorerFreeQuestToGetExploreTicket, new object[0]));
					}
				}
			}
		}

		private void GoToFactionQuest()
		{
			if (__Hotfix_GoToFactionQuest != null)
			{
				__Hotfix_GoToFactionQuest.__Gen_Delegate_Imp1(this);
			}
			else if (!ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_FactionCredit))
			{
				// Opens the faction credit tab with the repeatable-guide flag set to false.
				RequestSwitchTab(ActionPlanTabType.FactionCredit, 0, false, null);
			}
		}

		/// <summary>
		/// In space, the player is asked to reach a station (enterBase false). Otherwise the panel
		/// closes, the switch is requested, and the hangar opens in overview mode with a full
		/// refresh, repeatable-guide mode and the given guide type. cond is read only for AddShip,
		/// so callers that pass another guide type may pass null.
		/// </summary>
		private void GotoShipHangar(ShipHangarRepeatableUserGuideType guideType, QuestCompleteCondInfo cond)
		{
			if (__Hotfix_GotoShipHangar != null)
			{
				__Hotfix_GotoShipHangar.__Gen_Delegate_Imp4109(this, guideType, cond);
				return;
			}
			if (ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_ShipHangar))
			{
				return;
			}
			if (PlayerCtx.GetLBCharacter().IsInSpace())
			{
				ShowMsgBoxForEnterStation(false);
			}
			else
			{
				CloseExplorePanel(delegate
				{
					RequestSwitchTask(delegate(UIIntent returnIntent)
					{
						LeaveCurrBackground();
						UIIntentReturnable intent = new UIIntentReturnable((returnIntent as UIIntentReturnable).PrevTaskIntent, "ShipHangarUITask", ShipHangarUITask.ShipListOverviewMode);
						intent.SetParam(ShipHangarUITask.ParamKey_ShipListRefreshMode, ShipHangarUITask.ShipListRefreshMode_RefreshAll);
						intent.SetParam(ShipHangarUITask.ParameKey_IsInRepeatUserGuide, true);
						intent.SetParam(ShipHangarUITask.ParamKey_RepeatUserGuideType, guideType);
						if (guideType == ShipHangarRepeatableUserGuideType.AddShip)
						{
							// For AddShip, the condition's P1 value is read as the ship type to
							// look for.
							intent.SetParam(ShipHangarUITask.ParamKey_WantedShipType, (ShipType)cond.P1);
						}
						// -1 is passed as the ship index to select in the hangar.
						intent.SetParam(ShipHangarUITask.ParamKey_SelectHangarShipIndex, -1);
						UITaskBase task = UIManager.Instance.StartUITask(intent, true, false, null, null);
						if (task == null)
						{
							Debug.LogError("ShipHangarUITask start fail");
						}
					});
				}, false, false);
			}
		}

		/// <summary>
		/// The panel closes with animation skipped. If the trade entry task reports failure, the UI
		/// returns to the task described by the return intent.
		/// </summary>
		protected void GoToPersonalTrade()
		{
			if (__Hotfix_GoToPersonalTrade != null)
			{
				__Hotfix_GoToPersonalTrade.__Gen_Delegate_Imp1(this);
			}
			else if (!ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_Trade))
			{
				CloseExplorePanel(delegate
				{
					RequestSwitchTask(delegate(UIIntent returnIntent)
					{
						TradeEntryPanelUITask.StartTradeEntryPanelUITask(returnIntent, delegate(bool res)
						{
							if (!res)
							{
								UIManager.Instance.ReturnUITask(returnIntent, null);
							}
						}, null, true, m_backgroundManager);
					});
				}, true, false);
			}
		}

		protected void GotoSpaceSignal()
		{
			if (__Hotfix_GotoSpaceSignal != null)
			{
				__Hotfix_GotoSpaceSignal.__Gen_Delegate_Imp1(this);
				return;
			}
			// A non-negative index means a usable ship with scan equipment was found. In space,
			// the scan guide runs on the open SolarSystemUITask, if there is one. At a station,
			// the leave-station event carries the hangar index.
			int shipWithScanEquipHangarIndex = GetShipWithScanEquipHangarIndex();
			if (shipWithScanEquipHangarIndex >= 0)
			{
				if (PlayerCtx.GetLBCharacter().IsInSpace())
				{
					SolarSystemUITask solarSystemUITask = UIManager.Instance.FindUITaskWithName("SolarSystemUITask", false) as SolarSystemUITask;
					if (solarSystemUITask != null)
					{
						solarSystemUITask.StartSpaceScanRepeatableUserGuide();
					}
				}
				else if (m_eventOnLeaveStationWithFixedShip != null)
				{
					m_eventOnLeaveStationWithFixedShip(shipWithScanEquipHangarIndex);
				}
				return;
			}
			// With no such ship, a player at the mothership is sent to the hangar to fit a
			// scanner; anywhere else a tip says a scanner is needed.
			if (PlayerCtx.GetLBCharacter().IsStayWithMotherShip())
			{
				GotoShipHangar(ShipHangarRepeatableUserGuideType.SpaceSignalScanSet, null);
			}
			else
			{
				TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_ScenSpaceSignalNeedSpaceSignalScanner, new object[0]);
			}
		}

		/// <summary>
		/// Returns -1 when no ship qualifies. At the mothership, every hangar ship is checked, and
		/// a ship qualifies when it is not destroyed (state 0), has enough CPU and power to take
		/// off, has its driving license held and carries scan equipment; the last match in list
		/// order wins. Elsewhere only the current ship is checked, for destroyed state and
		/// equipment.
		/// </summary>
		private int GetShipWithScanEquipHangarIndex()
		{
			if (__Hotfix_GetShipWithScanEquipHangarIndex != null)
			{
				return __Hotfix_GetShipWithScanEquipHangarIndex.__Gen_Delegate_Imp69(this);
			}
			int hangarIndex = -1;
			if (PlayerCtx.GetLBCharacter().IsStayWithMotherShip())
			{
				foreach (ILBStaticPlayerShip ship in PlayerCtx.GetLBShipHangars().GetShipHangarList())
				{
					if (ship != null && ship.GetLBStaticBasicCtx().GetShipDestroyState() == 0)
					{
						LogicBlockShipCompStaticBasicCtxClient basicCtx = (LogicBlockShipCompStaticBasicCtxClient)ship.GetLBStaticBasicCtx();
						if (!basicCtx.IsCPUEnough4TackOff() || !basicCtx.IsPowerEnough4TackOff())
						{
							continue;
						}
						if (PlayerCtx.GetLBDrivingLicense().GetDrivingLicense(basicCtx.GetDrivingLicenseId()) == null)
						{
							continue;
						}
						if (ChechShipHasSpaceSignalScanEquip(ship))
						{
							hangarIndex = ship.GetHangarIndex();
						}
					}
				}
			}
			else
			{
				ILBStaticPlayerShip currShip = PlayerCtx.GetLBCharacter().GetCurrShip();
				if (currShip != null && currShip.GetLBStaticBasicCtx().GetShipDestroyState() == 0 && ChechShipHasSpaceSignalScanEquip(currShip))
				{
					hangarIndex = currShip.GetHangarIndex();
				}
			}
			return hangarIndex;
		}

		private bool ChechShipHasSpaceSignalScanEquip(ILBStaticPlayerShip currShip)
		{
			if (__Hotfix_ChechShipHasSpaceSignalScanEquip != null)
			{
				return __Hotfix_ChechShipHasSpaceSignalScanEquip.__Gen_Delegate_Imp16(this, currShip);
			}
			// A ship counts as having scan equipment when any non-empty middle slot group's
			// equipment type maps to a non-zero signal type.
			foreach (LBStaticWeaponEquipSlotGroup middleSlotGroup in currShip.GetLBWeaponEquip().GetMiddleSlotGroups())
			{
				if (middleSlotGroup == null || middleSlotGroup.IsGroupEmpty())
				{
					continue;
				}
				SignalType signalType = PlayerCtx.GetLBSpaceSignal().MapEquipTypeToSignalType(middleSlotGroup.GetEquipType());
				if (signalType != 0)
				{
					return true;
				}
			}
			return false;
		}

		protected void OnUseItemTaskClose(Task task)
		{
			if (__Hotfix_OnUseItemTaskClose != null)
			{
				__Hotfix_OnUseItemTaskClose.__Gen_Delegate_Imp5(this, task);
				return;
			}
			CommonItemUseUITask commonItemUseUITask = task as CommonItemUseUITask;
			if (commonItemUseUITask == null)
			{
				return;
			}
			// Removes itself from the task's pause event, so it runs once per subscription, then
			// opens the quest tab on the last puzzle-game quest with the task's repeatable-guide
			// flag.
			commonItemUseUITask.EventOnPause -= OnUseItemTaskClose;
			RequestSwitchTab(ActionPlanTabType.Quest, PlayerCtx.GetLBQuest().GetlastPuzzleGameQuestInstanceId(), commonItemUseUITask.IsRepeatableUserGuide, null);
		}

		protected void ShowItemSimpleInfoPanel(ItemInfo itemInfo, Vector3 pos, ItemSimpleInfoUITask.PositionType type)
		{
			if (__Hotfix_ShowItemSimpleInfoPanel != null)
			{
				__Hotfix_ShowItemSimpleInfoPanel.__Gen_Delegate_Imp4110(this, itemInfo, pos, type);
				return;
			}
			// A null item opens nothing. The item is wrapped in a FakeLBStoreItem, and its popup
			// mode is "OnlyDetail" when the item has detail info and "NoButton" otherwise.
			if (itemInfo != null)
			{
				FakeLBStoreItem item = new FakeLBStoreItem(itemInfo);
				string mode = "OnlyDetail";
				if (!ClientStoreItemBaseHelper.IsItemHasDetailInfo(item))
				{
					mode = "NoButton";
				}
				// The popup starts inside the switch-task callback. Its existing event handlers
				// are cleared before this task's enter-another-task handler is added, so only that
				// handler reacts.
				RequestSwitchTask(delegate(UIIntent returnIntent)
				{
					m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(item, returnIntent, true, pos, mode, type, false, null, m_backgroundManager, true, true, true);
					if (m_itemSimpleInfoUITask != null)
					{
						m_itemSimpleInfoUITask.UnregisterAllEvent();
						m_itemSimpleInfoUITask.EventOnEnterAnotherTask += OnItemSimpleInfoUITaskEnterAnotherUITask;
					}
				});
			}
		}

		protected void CloseItemSimpleInfoPanel()
		{
			if (__Hotfix_CloseItemSimpleInfoPanel != null)
			{
				__Hotfix_CloseItemSimpleInfoPanel.__Gen_Delegate_Imp1(this);
			}
			else
			{
				// Only the reference is dropped, so the next click on any item opens a fresh
				// popup.
				m_itemSimpleInfoUITask = null;
			}
		}

		protected void RegisterUIEvent()
		{
			if (__Hotfix_RegisterUIEvent != null)
			{
				__Hotfix_RegisterUIEvent.__Gen_Delegate_Imp1(this);
				return;
			}
			// The six handlers added here must match the six removed in UnRegisterUIEvent.
			m_mainCtrl.ActivityListCtrl.EventOnActivityToggleSelected += OnActivityToggleItemSelected;
			m_mainCtrl.ActivityVitalityPanelCtrl.EventOnRewardNodeButtonClick += OnVitalityRewardNodeButtonClick;
			m_mainCtrl.ActivityDetailInfoCtrl.EventOnDropItemClick += OnDropItemClick;
			m_mainCtrl.ActivityDetailInfoCtrl.EventOnGoImmediatelyButtonClick += OnGoButtonClick;
			m_mainCtrl.EventOnDailyExpExplainButtonClick += OnDailyExpExplainButtonClick;
			m_mainCtrl.EventOnBackGroundClick += OnBackGroundClick;
		}

		protected void UnRegisterUIEvent()
		{
			if (__Hotfix_UnRegisterUIEvent != null)
			{
				__Hotfix_UnRegisterUIEvent.__Gen_Delegate_Imp1(this);
				return;
			}
			m_mainCtrl.ActivityListCtrl.EventOnActivityToggleSelected -= OnActivityToggleItemSelected;
			m_mainCtrl.ActivityVitalityPanelCtrl.EventOnRewardNodeButtonClick -= OnVitalityRewardNodeButtonClick;
			m_mainCtrl.ActivityDetailInfoCtrl.EventOnDropItemClick -= OnDropItemClick;
			m_mainCtrl.ActivityDetailInfoCtrl.EventOnGoImmediatelyButtonClick -= OnGoButtonClick;
			m_mainCtrl.EventOnDailyExpExplainButtonClick -= OnDailyExpExplainButtonClick;
			m_mainCtrl.EventOnBackGroundClick -= OnBackGroundClick;
		}

		protected void RegisterNetWorkEvent()
		{
			if (__Hotfix_RegisterNetWorkEvent != null)
			{
				__Hotfix_RegisterNetWorkEvent.__Gen_Delegate_Imp1(this);
				return;
			}
			// Added during controller setup and on resume, and removed on pause and on stop, so
			// notifications restart pipelines only while the task is active.
			PlayerCtx.EventOnActivityInfoNtf += OnActivityInfoNtf;
			PlayerCtx.EventOnPlayerActivityInfoNtf += OnPlayerActivityInfoNtf;
		}

		protected void UnRegisterNetWorkEvent()
		{
			if (__Hotfix_UnRegisterNetWorkEvent != null)
			{
				__Hotfix_UnRegisterNetWorkEvent.__Gen_Delegate_Imp1(this);
				return;
			}
			PlayerCtx.EventOnActivityInfoNtf -= OnActivityInfoNtf;
			PlayerCtx.EventOnPlayerActivityInfoNtf -= OnPlayerActivityInfoNtf;
		}

		protected void OnItemSimpleInfoUITaskEnterAnotherUITask(string taskName)
		{
			if (__Hotfix_OnItemSimpleInfoUITaskEnterAnotherUITask != null)
			{
				__Hotfix_OnItemSimpleInfoUITaskEnterAnotherUITask.__Gen_Delegate_Imp5(this, taskName);
			}
			else
			{
				// When the popup moves on to another task, the explore panel closes without
				// animation and the popup is forgotten.
				CloseExplorePanel(null, true, false);
				m_itemSimpleInfoUITask = null;
			}
		}

		/// <summary>
		/// Returns true when the function is not open and the tip has been shown, so callers
		/// continue only on false.
		/// </summary>
		protected bool ShowSystemFunctionNotOpenTipWindow(SystemFuncType funcType)
		{
			if (__Hotfix_ShowSystemFunctionNotOpenTipWindow != null)
			{
				return __Hotfix_ShowSystemFunctionNotOpenTipWindow.__Gen_Delegate_Imp2277(this, funcType);
			}
			if (!PlayerCtx.GetLBFunctionOpenState().IsFunctionOpen(funcType))
			{
				TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(funcType);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Only raises the close event; any closing and the call to evntAfterPause depend on the
		/// subscriber.
		/// </summary>
		protected void CloseExplorePanel(Action evntAfterPause, bool isIgnoreAnim = false, bool isReapeatableUserGuide = false)
		{
			if (__Hotfix_CloseExplorePanel != null)
			{
				__Hotfix_CloseExplorePanel.__Gen_Delegate_Imp207(this, evntAfterPause, isIgnoreAnim, isReapeatableUserGuide);
			}
			else if (m_eventOnRequestExploreUIClose != null)
			{
				m_eventOnRequestExploreUIClose(evntAfterPause, isIgnoreAnim, isReapeatableUserGuide);
			}
		}

		/// <summary>
		/// Without a subscriber the request is dropped and onRequestEndAction never runs, so the
		/// Goto routes stop silently.
		/// </summary>
		protected void RequestSwitchTask(Action<UIIntent> onRequestEndAction)
		{
			if (__Hotfix_RequestSwitchTask != null)
			{
				__Hotfix_RequestSwitchTask.__Gen_Delegate_Imp5(this, onRequestEndAction);
			}
			else if (m_eventOnRequestSwitchTask != null)
			{
				m_eventOnRequestSwitchTask(onRequestEndAction);
			}
		}

		/// <summary>
		/// Reorders the arguments to match the event's signature of (tab, guide flag, param, extra
		/// object).
		/// </summary>
		protected void RequestSwitchTab(ActionPlanTabType type, int param, bool isReaptableUserGuide = true, object param2 = null)
		{
			if (__Hotfix_RequestSwitchTab != null)
			{
				__Hotfix_RequestSwitchTab.__Gen_Delegate_Imp4111(this, type, param, isReaptableUserGuide, param2);
			}
			else if (m_eventOnRequestSwitchTab != null)
			{
				m_eventOnRequestSwitchTab(type, isReaptableUserGuide, param, param2);
			}
		}

		private void LeaveCurrBackground()
		{
			if (__Hotfix_LeaveCurrBackground != null)
			{
				__Hotfix_LeaveCurrBackground.__Gen_Delegate_Imp1(this);
			}
			else if (m_backgroundManager != null)
			{
				// Reports this task's name as the background it is leaving, before another task
				// starts.
				m_backgroundManager.OnLeaveBackground(TaskName);
			}
		}

		public Camera GetLayerCamera()
		{
			if (__Hotfix_GetLayerCamera != null)
			{
				return __Hotfix_GetLayerCamera.__Gen_Delegate_Imp2(this);
			}
			return MainLayer.LayerCamera;
		}

		/// <summary>
		/// Finds the first wormhole or rare wormhole entry in the sorted list. It moves the list's
		/// scroll content 80 units up the y axis, then returns that entry's toggle transform. The
		/// shift happens on each call, so repeated calls add 80 each time. Returns null when no
		/// wormhole entry exists.
		/// </summary>
		public RectTransform GetWormHoleActivityRect()
		{
			if (__Hotfix_GetWormHoleActivityRect != null)
			{
				return __Hotfix_GetWormHoleActivityRect.__Gen_Delegate_Imp257(this);
			}
			for (int i = 0; i < m_allActivityList.Count; i++)
			{
				ActivityInfo info = m_allActivityList[i];
				if (info.m_type != ActivityType.ActivityType_Wormhole && info.m_type != ActivityType.ActivityType_RareWormhole)
				{
					continue;
				}
				RectTransform content = m_mainCtrl.ActivityListCtrl.GetComponent<ScrollRect>().content;
				content.anchoredPosition = new Vector2(content.anchoredPosition.x, content.anchoredPosition.y + 80f);
				return m_mainCtrl.ActivityListCtrl.GetActivityTransformByIndex(i);
			}
			return null;
		}

		/// <summary>
		/// Each add and remove accessor forwards straight to the backing delegate field declared at
		/// the top of the class.
		/// </summary>
		public event Action<Action, bool, bool> EventOnRequestExploreUIClose
		{
			add
			{
				if (__Hotfix_add_EventOnRequestExploreUIClose != null)
				{
					__Hotfix_add_EventOnRequestExploreUIClose.__Gen_Delegate_Imp5(this, value);
					return;
				}
				m_eventOnRequestExploreUIClose += value;
			}
			remove
			{
				if (__Hotfix_remove_EventOnRequestExploreUIClose != null)
				{
					__Hotfix_remove_EventOnRequestExploreUIClose.__Gen_Delegate_Imp5(this, value);
					return;
				}
				m_eventOnRequestExploreUIClose -= value;
			}
		}

		public event Action<Action<UIIntent>> EventOnRequestSwitchTask
		{
			add
			{
				if (__Hotfix_add_EventOnRequestSwitchTask != null)
				{
					__Hotfix_add_EventOnRequestSwitchTask.__Gen_Delegate_Imp5(this, value);
					return;
				}
				m_eventOnRequestSwitchTask += value;
			}
			remove
			{
				if (__Hotfix_remove_EventOnRequestSwitchTask != null)
				{
					__Hotfix_remove_EventOnRequestSwitchTask.__Gen_Delegate_Imp5(this, value);
					return;
				}
				m_eventOnRequestSwitchTask -= value;
			}
		}

		public event Action<ActionPlanTabType, bool, int, object> EventOnRequestSwitchTab
		{
			add
			{
				if (__Hotfix_add_EventOnRequestSwitchTab != null)
				{
					__Hotfix_add_EventOnRequestSwitchTab.__Gen_Delegate_Imp5(this, value);
					return;
				}
				m_eventOnRequestSwitchTab += value;
			}
			remove
			{
				if (__Hotfix_remove_EventOnRequestSwitchTab != null)
				{
					__Hotfix_remove_EventOnRequestSwitchTab.__Gen_Delegate_Imp5(this, value);
					return;
				}
				m_eventOnRequestSwitchTab -= value;
			}
		}

		public event Action<int> EventOnLeaveStationWithFixedShip
		{
			add
			{
				if (__Hotfix_add_EventOnLeaveStationWithFixedShip != null)
				{
					__Hotfix_add_EventOnLeaveStationWithFixedShip.__Gen_Delegate_Imp5(this, value);
					return;
				}
				m_eventOnLeaveStationWithFixedShip += value;
			}
			remove
			{
				if (__Hotfix_remove_EventOnLeaveStationWithFixedShip != null)
				{
					__Hotfix_remove_EventOnLeaveStationWithFixedShip.__Gen_Delegate_Imp5(this, value);
					return;
				}
				m_eventOnLeaveStationWithFixedShip -= value;
			}
		}

		private LogicBlockActivityClient m_lbActivity
		{
			get
			{
				if (__Hotfix_get_m_lbActivity != null)
				{
					return __Hotfix_get_m_lbActivity.__Gen_Delegate_Imp4112(this);
				}
				// Read from the game manager on every access instead of being cached.
				return (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBActivity() as LogicBlockActivityClient;
			}
		}

		public List<int> WaitForCompleteSubQuestList
		{
			get
			{
				if (__Hotfix_get_WaitForCompleteSubQuestList != null)
				{
					return __Hotfix_get_WaitForCompleteSubQuestList.__Gen_Delegate_Imp983(this);
				}
				return m_waitForCompleteSubQuestList;
			}
		}

		public int CurrStoryQuest
		{
			get
			{
				if (__Hotfix_get_CurrStoryQuest != null)
				{
					return __Hotfix_get_CurrStoryQuest.__Gen_Delegate_Imp69(this);
				}
				return m_currStoryQuest;
			}
		}

		private ProjectXPlayerContext PlayerCtx
		{
			get
			{
				if (__Hotfix_get_PlayerCtx != null)
				{
					return __Hotfix_get_PlayerCtx.__Gen_Delegate_Imp1306(this);
				}
				// Looked up on every access. The as cast gives null when the player context is not
				// a ProjectXPlayerContext.
				return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			}
		}

		protected override LayerDesc[] LayerDescArray
		{
			get
			{
				if (__Hotfix_get_LayerDescArray != null)
				{
					return __Hotfix_get_LayerDescArray.__Gen_Delegate_Imp309(this);
				}
				return m_layerDescArray;
			}
		}

		protected override UIControllerDesc[] UICtrlDescArray
		{
			get
			{
				if (__Hotfix_get_UICtrlDescArray != null)
				{
					return __Hotfix_get_UICtrlDescArray.__Gen_Delegate_Imp310(this);
				}
				return m_uiCtrlDescArray;
			}
		}

		/// <summary>
		/// Names the update-mask numbers. The class passes these numbers as integer literals, not
		/// through the enum, so changing a value here does not change behaviour.
		/// </summary>
		public enum PipeLineMask
		{
			Init = 1,
			Resume = 2,
			Refresh = 3,
			ModeChage = 4,
			OnlyRefreshDetailInfo = 5,
			OnlyRefreshVitalityInfo = 6,
			ActivityChange = 7,
			PlayActivityChange = 8
		}
	}
}
