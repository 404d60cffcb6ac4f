/*
 * Builds and drives a three-level ship template menu, with ship types at level 1, ship config ids
 * at level 2 and template entries at level 3. Each update call clears the cached grouping and
 * passes every template through UpdateMenuCacheDataByShipTemplateInfo. That fills a deduplicated
 * type list, a type-to-config-id dictionary and a config-id-to-template dictionary, and then only
 * the sorted level-1 items are created. Deeper items are created when an item expands, using those
 * dictionaries and the asset dictionary saved by the last update. Clicks are routed by menu level:
 * a template click records the selected item and raises an event, and expanding a level item
 * raises a second event.
 */
#pragma warning disable 1591

namespace EllaLio.ProjectX.Runtime.UI
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.Playables;
	using UnityEngine.EventSystems;
	using UnityEngine.UI;
	using UnityEngine.SceneManagement;
	using UnityEngine.Timeline;
	using EllaLio.ZendaNex.Runtime;
	using EllaLio.ZendaNex.Runtime.UI;
	using Runtime;
	using EllaLio.ProjectX.Common;
	using EllaLio.ProjectX.Runtime;
	using EllaLio.ZendaNex.Runtime.Prefab;
	using EllaLio.ConfigData;
	using IL;
	public class ShipTemplateMenuTreeRootUIController : CommonMenuRootUIController
	{
		protected System.Collections.Generic.Dictionary<System.String,UnityEngine.Object> m_assetDict;
		/// <summary>
		/// Raised with the clicked item's data when a level-3 item is clicked; it stays null while
		/// nobody is subscribed.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private System.Action<EllaLio.ProjectX.Common.ShipCustomTemplateInfo> m_eventOnShipTemplateInfoMenuItemClick;
		/// <summary>
		/// Raised after a level item has expanded and its template children have been created.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private System.Action<EllaLio.ProjectX.Runtime.UI.CommonMenuItemUIController> m_eventOnMenuItemShipLevelExpand;
		/// <summary>
		/// Last level-3 item clicked; CheckLastSelectedItem switches its toggle off and clears it
		/// once it stops matching the selected info.
		/// </summary>
		private EllaLio.ProjectX.Runtime.UI.ShipTemplateInfoMenuItemUIController m_selectedItem;
		/// <summary>
		/// Item put into the "CurrTemplete" state by ExpandMenuItemToShipTemplateItem;
		/// CheckLastSelectedItem resets it to "Normal" when the current template changes.
		/// </summary>
		private EllaLio.ProjectX.Runtime.UI.ShipTemplateInfoMenuItemUIController m_savedTempItem;
		/// <summary>
		/// Passed as the first argument to InitRootInfo in SetToggles.
		/// </summary>
		[AutoBind("./UnusedMenuItemRoot", AutoBindAttribute.InitState.NotInit, false)]
		public UnityEngine.Transform m_unusedMenuItemRoot;
		/// <summary>
		/// Toggle group handed to InitRootInfo together with leaf level 3.
		/// </summary>
		public UnityEngine.UI.ToggleGroup m_menuLeafItemToggleGroup;
		/// <summary>
		/// OnMenuItemClick and SetToggles use the literals 3, 2 and 1, which equal these constants,
		/// so changing a constant does not change the routing.
		/// </summary>
		protected const System.Int32 MenuRootLevel = 0;
		protected const System.Int32 MenuShipTypeLevel = 1;
		protected const System.Int32 MenuShipLevelLevel = 2;
		protected const System.Int32 MenuShipTemplateItemLevel = 3;
		/// <summary>
		/// Distinct ship types in the current template set, sorted after each update; this is the
		/// data list for the level-1 items.
		/// </summary>
		protected System.Collections.Generic.List<EllaLio.ConfigData.ShipType> m_shipTypeList;
		/// <summary>
		/// Each ship type mapped to its distinct config ids in first-seen order, keyed with
		/// ShipTypeComparer; these ids become the level-2 items.
		/// </summary>
		protected System.Collections.Generic.Dictionary<EllaLio.ConfigData.ShipType,System.Collections.Generic.List<System.Int32>> m_shipLevelDict;
		/// <summary>
		/// Each config id mapped to its templates; these lists become the level-3 items, and their
		/// counts feed the level labels.
		/// </summary>
		protected System.Collections.Generic.Dictionary<System.Int32,System.Collections.Generic.List<EllaLio.ProjectX.Common.ShipCustomTemplateInfo>> m_shipTemplateInfoDict;
		/// <summary>
		/// When one of these static bridges is assigned, the matching method or accessor forwards
		/// its arguments to it and returns without running its own body.
		/// </summary>
		private static DelegateBridge __Hotfix_UpdateAllShipTemplateMenuTree;
		private static DelegateBridge __Hotfix_UpdateOneShipLevelTree;
		private static DelegateBridge __Hotfix_ExpandMenuItemToShipTemplateItem;
		private static DelegateBridge __Hotfix_CheckLastSelectedItem;
		private static DelegateBridge __Hotfix_SetCurrTemplateInfoUnderShipLevelMenuItem;
		private static DelegateBridge __Hotfix_SetToggles;
		private static DelegateBridge __Hotfix_ClearCacheData;
		private static DelegateBridge __Hotfix_UpdateMenuCacheDataByShipTemplateInfo;
		private static DelegateBridge __Hotfix_UpdateShipTypeList;
		private static DelegateBridge __Hotfix_UpdateShipLevelDict;
		private static DelegateBridge __Hotfix_UpdateShipTemplateInfoDict;
		private static DelegateBridge __Hotfix_GenerateMenuTree;
		private static DelegateBridge __Hotfix_OnMenuItemClick;
		private static DelegateBridge __Hotfix_OnMenuItemShipTemplateClick;
		private static DelegateBridge __Hotfix_OnMenuItemShipLevelClick;
		private static DelegateBridge __Hotfix_OnMenuItemShipTypeClick;
		private static DelegateBridge __Hotfix_add_EventOnShipTemplateInfoMenuItemClick;
		private static DelegateBridge __Hotfix_remove_EventOnShipTemplateInfoMenuItemClick;
		private static DelegateBridge __Hotfix_add_EventOnMenuItemShipLevelExpand;
		private static DelegateBridge __Hotfix_remove_EventOnMenuItemShipLevelExpand;
		/// <summary>
		/// The collections are created here so they are non-null before the first update;
		/// ClearCacheData later swaps in new instances.
		/// </summary>
		public ShipTemplateMenuTreeRootUIController()
		{
			this.m_shipTypeList = new System.Collections.Generic.List<EllaLio.ConfigData.ShipType>();
			this.m_shipLevelDict = new System.Collections.Generic.Dictionary<EllaLio.ConfigData.ShipType,System.Collections.Generic.List<System.Int32>>(default(EllaLio.ProjectX.Runtime.UI.CommonEnumComparerUtil.ShipTypeComparer));
			this.m_shipTemplateInfoDict = new System.Collections.Generic.Dictionary<System.Int32,System.Collections.Generic.List<EllaLio.ProjectX.Common.ShipCustomTemplateInfo>>();
		}
		/// <summary>
		/// Rebuilds the whole tree from preset templates plus a custom list. The dictionary keys
		/// are ignored, because grouping comes from each template's own config id. Presets are
		/// added first, so they precede custom templates within each config id. Null dictionary
		/// values and a null custom list are skipped, but preCustomTemplateDict itself must not be
		/// null.
		/// </summary>
		public void UpdateAllShipTemplateMenuTree(System.Collections.Generic.Dictionary<System.Int32,System.Collections.Generic.List<EllaLio.ProjectX.Common.ShipCustomTemplateInfo>> preCustomTemplateDict, System.Collections.Generic.List<EllaLio.ProjectX.Common.ShipCustomTemplateInfo> customTemplateList, System.Collections.Generic.Dictionary<System.String,UnityEngine.Object> assetDict)
		{
			
			
			var bridge = __Hotfix_UpdateAllShipTemplateMenuTree;
			if(bridge != null)
			{
				bridge.__Gen_Delegate_Imp37(this, preCustomTemplateDict, customTemplateList, assetDict);
				return;
			}
			// Clearing first discards the old grouping and frees the child items, so the new data
			// is not merged into stale entries.
			this.ClearCacheData();
			this.m_assetDict = assetDict;
			// These locals must be read after ClearCacheData, because it replaces the field
			// instances they alias.
			System.Collections.Generic.List<EllaLio.ConfigData.ShipType> shipTypeList = this.m_shipTypeList;
			System.Collections.Generic.Dictionary<EllaLio.ConfigData.ShipType,System.Collections.Generic.List<System.Int32>> shipLevelDict = this.m_shipLevelDict;
			System.Collections.Generic.Dictionary<System.Int32,System.Collections.Generic.List<EllaLio.ProjectX.Common.ShipCustomTemplateInfo>> shipTemplateInfoDict = this.m_shipTemplateInfoDict;
			foreach(var item in preCustomTemplateDict)
			{
				if (item.Value != null)
				{
					foreach(var shipTemplateInfo in item.Value)
					{
						
						this.UpdateMenuCacheDataByShipTemplateInfo(shipTemplateInfo, shipTypeList, shipLevelDict, shipTemplateInfoDict);
					}
				}
			}
			if (customTemplateList != null)
			{
				foreach (var item in customTemplateList)
				{
					
					this.UpdateMenuCacheDataByShipTemplateInfo(item, shipTypeList, shipLevelDict, shipTemplateInfoDict);
				}
			}
			// Only the type order is sorted, by the enum's underlying value: types met as a
			// value-3 type and then a value-1 type end up in the order 1, 3. Config ids and
			// templates keep insertion order.
			this.m_shipTypeList.Sort();
			// Only level-1 items are created here; level 2 and level 3 appear when their parent
			// expands.
			this.GenerateMenuTree(assetDict);
		}
		/// <summary>
		/// Same rebuild from two flat lists. preCustomTemplateList may be null, but
		/// customTemplateList is iterated without a check. The cache holds only these lists
		/// afterwards, so templates of other ship levels drop out of the tree.
		/// </summary>
		public void UpdateOneShipLevelTree(System.Collections.Generic.List<EllaLio.ProjectX.Common.ShipCustomTemplateInfo> preCustomTemplateList, System.Collections.Generic.List<EllaLio.ProjectX.Common.ShipCustomTemplateInfo> customTemplateList, System.Collections.Generic.Dictionary<System.String,UnityEngine.Object> assetDict)
		{
			
			
			var bridge = __Hotfix_UpdateOneShipLevelTree;
			if(bridge != null)
			{
				bridge.__Gen_Delegate_Imp37(this, preCustomTemplateList, customTemplateList, assetDict);
				return;
			}
			this.ClearCacheData();
			this.m_assetDict = assetDict;
			if (preCustomTemplateList != null)
			{
				System.Collections.Generic.List<EllaLio.ConfigData.ShipType> shipTypeList = this.m_shipTypeList;
				System.Collections.Generic.Dictionary<EllaLio.ConfigData.ShipType,System.Collections.Generic.List<System.Int32>> shipLevelDict = this.m_shipLevelDict;
				System.Collections.Generic.Dictionary<System.Int32,System.Collections.Generic.List<EllaLio.ProjectX.Common.ShipCustomTemplateInfo>> shipTemplateInfoDict = this.m_shipTemplateInfoDict;
				foreach (var item in preCustomTemplateList)
				{
					this.UpdateMenuCacheDataByShipTemplateInfo(item, shipTypeList, shipLevelDict, shipTemplateInfoDict);
				}
			}
			foreach (var item in customTemplateList)
			{
				this.UpdateMenuCacheDataByShipTemplateInfo(item, this.m_shipTypeList, this.m_shipLevelDict, this.m_shipTemplateInfoDict);
			}
			this.m_shipTypeList.Sort();
			this.GenerateMenuTree(assetDict);
		}
		
		/// <summary>
		/// Opens the type item and the level item on the path to templateInfo. Among that level's
		/// children, it marks the one equal to currtemplateInfo as "CurrTemplete", resets the
		/// others to "Normal", and selects the one matching templateInfo. It returns quietly at any
		/// missing step: a null info, an unknown config id, or no matching type or level item. With
		/// isSetSelected false, only the expansion happens.
		/// </summary>
		public void ExpandMenuItemToShipTemplateItem(EllaLio.ProjectX.Common.ShipCustomTemplateInfo templateInfo, EllaLio.ProjectX.Common.ShipCustomTemplateInfo currtemplateInfo, System.Collections.Generic.Dictionary<System.String,UnityEngine.Object> assetDict, System.Boolean isSetSelected = true)
		{
			
            
			var bridge = __Hotfix_ExpandMenuItemToShipTemplateItem;
			if(bridge != null)
			{
				bridge.__Gen_Delegate_Imp125(this, templateInfo, currtemplateInfo, assetDict, isSetSelected);
				return;
			}
			if (templateInfo == null)
			{
				return;
			}
			EllaLio.ConfigData.ConfigDataSpaceShipInfo configDataSpaceShipInfo = EllaLio.ProjectX.Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(templateInfo.m_shipConfId);
			if (configDataSpaceShipInfo == null)
			{
				return;
			}
			EllaLio.ProjectX.Runtime.UI.ShipTemplateShipTypeMenuItemUIController shipTypeMenuItemUICtrl = null;
			// Level-1 item data are the ShipType values from m_shipTypeList, so each is cast back
			// and compared with the config's type.
			foreach (var item in this.m_childs)
			{
				// configDataSpaceShipInfo has been checked above, so it can be dereferenced here.
				if ((EllaLio.ConfigData.ShipType)item.MenuItemData == configDataSpaceShipInfo.Type)
				{
					shipTypeMenuItemUICtrl = (item as EllaLio.ProjectX.Runtime.UI.ShipTemplateShipTypeMenuItemUIController);
					break;
				}
			}
			if (shipTypeMenuItemUICtrl == null)
			{
				return;
			}
			// The click handlers toggle the item, so they are called only on collapsed items;
			// calling one on an open item would close it.
			if (!shipTypeMenuItemUICtrl.IsExpand)
			{
				this.OnMenuItemShipTypeClick(shipTypeMenuItemUICtrl);
			}
			ShipTemplateShipLevelMenuItemUIController shipLevelMenuItemUICtrl = null;
			// Level-2 children carry the ShipLevelMenuItemData built in OnMenuItemShipTypeClick.
			foreach (var item in shipTypeMenuItemUICtrl.GetChilds())
			{
				if (((ShipLevelMenuItemData)item.MenuItemData).m_shipConfigId == templateInfo.m_shipConfId)
				{
					shipLevelMenuItemUICtrl = (item as ShipTemplateShipLevelMenuItemUIController);
					break;
				}
			}
			if (shipLevelMenuItemUICtrl == null)
			{
				return;
			}
			if (!shipLevelMenuItemUICtrl.IsExpand)
			{
				this.OnMenuItemShipLevelClick(shipLevelMenuItemUICtrl);
			}
			if (!isSetSelected)
			{
				return;
			}
			
			ShipTemplateInfoMenuItemUIController selectTemplateInfoMenuItemUICtrl = null;
			foreach (var item in shipLevelMenuItemUICtrl.GetChilds())
			{
				// The match uses m_canBeDelete and m_index, not the object reference. The null
				// check keeps the first match, so a later child with the same pair does not
				// replace it.
				if (selectTemplateInfoMenuItemUICtrl == null && ((EllaLio.ProjectX.Common.ShipCustomTemplateInfo)item.MenuItemData).m_canBeDelete == templateInfo.m_canBeDelete && ((EllaLio.ProjectX.Common.ShipCustomTemplateInfo)item.MenuItemData).m_index == templateInfo.m_index)
				{
					selectTemplateInfoMenuItemUICtrl = (item as ShipTemplateInfoMenuItemUIController);
				}
				// Every child is compared with currtemplateInfo. If none matches, m_savedTempItem
				// keeps whatever it held before.
				if (CommonUIUtil.IsTheSameShipTeplateInfo(item.MenuItemData as EllaLio.ProjectX.Common.ShipCustomTemplateInfo, currtemplateInfo))
				{
					
					this.m_savedTempItem = (ShipTemplateInfoMenuItemUIController)item;
					this.m_savedTempItem.m_stateCtrl.SetToUIStateExtra("CurrTemplete", false, false, null);
				}
				else
				{
					
					((ShipTemplateInfoMenuItemUIController)item).m_stateCtrl.SetToUIStateExtra("Normal", false, false, null);
				}
			}
			// No child matched templateInfo, so nothing is selected, although the states above
			// have already been set.
			if (selectTemplateInfoMenuItemUICtrl == null)
			{
				return;
			}
			selectTemplateInfoMenuItemUICtrl.SetSelect(true);
		}
		
		/// <summary>
		/// Forgets remembered items that no longer match the given infos. The current-template item
		/// goes back to "Normal", and the selected item's toggle is turned off. Items that still
		/// match are left as they are.
		/// </summary>
		public void CheckLastSelectedItem(EllaLio.ProjectX.Common.ShipCustomTemplateInfo currTemplateInfo, EllaLio.ProjectX.Common.ShipCustomTemplateInfo currSelectedInfo)
		{
			var bridge = __Hotfix_CheckLastSelectedItem;
			if(bridge != null)
			{
				bridge.__Gen_Delegate_Imp26(this, currTemplateInfo, currSelectedInfo);
				return;
			}
			
			if (this.m_savedTempItem != null && !CommonUIUtil.IsTheSameShipTeplateInfo(this.m_savedTempItem.MenuItemData as EllaLio.ProjectX.Common.ShipCustomTemplateInfo, currTemplateInfo))
			{
				this.m_savedTempItem.m_stateCtrl.SetToUIStateExtra("Normal", false, false, null);
				this.m_savedTempItem = null;
			}
			if (this.m_selectedItem != null && !CommonUIUtil.IsTheSameShipTeplateInfo(this.m_selectedItem.MenuItemData as EllaLio.ProjectX.Common.ShipCustomTemplateInfo, currSelectedInfo))
			{
				this.m_selectedItem.m_shipTemplateMenuItemToggle.isOn = false;
				this.m_selectedItem = null;
			}
		}
		
		/// <summary>
		/// For each child of the given level item, sets the state from a comparison with
		/// currTemplateInfo and the toggle from a comparison with currSelectedInfo. It does not
		/// update m_savedTempItem or m_selectedItem. Every child must be a
		/// ShipTemplateInfoMenuItemUIController, or the cast throws.
		/// </summary>
		public void SetCurrTemplateInfoUnderShipLevelMenuItem(EllaLio.ProjectX.Runtime.UI.CommonMenuItemUIController menuItemCtrl, EllaLio.ProjectX.Common.ShipCustomTemplateInfo currTemplateInfo, EllaLio.ProjectX.Common.ShipCustomTemplateInfo currSelectedInfo)
		{
			var bridge = __Hotfix_SetCurrTemplateInfoUnderShipLevelMenuItem;
			if(bridge != null)
			{
				bridge.__Gen_Delegate_Imp37(this, menuItemCtrl, currTemplateInfo, currSelectedInfo);
				return;
			}
			foreach (var item in menuItemCtrl.GetChilds())
			{
				((ShipTemplateInfoMenuItemUIController)item).m_stateCtrl.SetToUIStateExtra(CommonUIUtil.IsTheSameShipTeplateInfo(item.MenuItemData as EllaLio.ProjectX.Common.ShipCustomTemplateInfo, currTemplateInfo) ? "CurrTemplete" : "Normal", false, false, null);
				((ShipTemplateInfoMenuItemUIController)item).m_shipTemplateMenuItemToggle.isOn= CommonUIUtil.IsTheSameShipTeplateInfo(item.MenuItemData as EllaLio.ProjectX.Common.ShipCustomTemplateInfo, currSelectedInfo);
			}
		}
		
		/// <summary>
		/// OnMenuItemClick is handed to the base as the click callback only here, with level 3 as
		/// the leaf level using the toggle group, so level routing depends on this call.
		/// </summary>
		public void SetToggles()
		{
			var bridge = __Hotfix_SetToggles;
			if(bridge != null)
			{
				bridge.__Gen_Delegate_Imp1(this);
				return;
			}
			this.InitRootInfo(this.m_unusedMenuItemRoot, 3, this.m_menuLeafItemToggleGroup, new System.Action<EllaLio.ProjectX.Runtime.UI.CommonMenuItemUIController>(this.OnMenuItemClick));
		}
		/// <summary>
		/// Swaps in new collection instances instead of clearing the old ones, then frees every
		/// child menu item; anything still holding an old collection keeps its old contents.
		/// </summary>
		protected void ClearCacheData()
		{
			var bridge = __Hotfix_ClearCacheData;
			if(bridge != null)
			{
				bridge.__Gen_Delegate_Imp1(this);
				return;
			}
			this.m_shipTypeList = new System.Collections.Generic.List<EllaLio.ConfigData.ShipType>();
			this.m_shipLevelDict = new System.Collections.Generic.Dictionary<EllaLio.ConfigData.ShipType,System.Collections.Generic.List<System.Int32>>(default(EllaLio.ProjectX.Runtime.UI.CommonEnumComparerUtil.ShipTypeComparer));
			this.m_shipTemplateInfoDict = new System.Collections.Generic.Dictionary<System.Int32,System.Collections.Generic.List<EllaLio.ProjectX.Common.ShipCustomTemplateInfo>>();
			this.FreeAllChildMenuItem();
		}
		/// <summary>
		/// Adds one template to the three caches passed in. A template whose config id has no
		/// config entry is skipped entirely, and shipTemplateInfo must not be null.
		/// </summary>
		protected void UpdateMenuCacheDataByShipTemplateInfo(EllaLio.ProjectX.Common.ShipCustomTemplateInfo shipTemplateInfo, System.Collections.Generic.List<EllaLio.ConfigData.ShipType> shipTypeList, System.Collections.Generic.Dictionary<EllaLio.ConfigData.ShipType,System.Collections.Generic.List<System.Int32>> shipLevelDict, System.Collections.Generic.Dictionary<System.Int32,System.Collections.Generic.List<EllaLio.ProjectX.Common.ShipCustomTemplateInfo>> shipTempalteInfoDict)
		{
			var bridge = __Hotfix_UpdateMenuCacheDataByShipTemplateInfo;
			if(bridge != null)
			{
				bridge.__Gen_Delegate_Imp2254(this, shipTemplateInfo, shipTypeList, shipLevelDict, shipTempalteInfoDict);
				return;
			}
			EllaLio.ConfigData.ConfigDataSpaceShipInfo configDataSpaceShipInfo = EllaLio.ProjectX.Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(shipTemplateInfo.m_shipConfId);
			if (configDataSpaceShipInfo == null)
			{
				return;
			}
			// All three caches are filled in the same call. So every type in the list has an entry
			// in shipLevelDict, and every config id there has a template list. The indexers in
			// OnMenuItemShipTypeClick rely on this.
			this.UpdateShipTypeList(configDataSpaceShipInfo.Type, shipTypeList);
			this.UpdateShipLevelDict(configDataSpaceShipInfo.Type, shipTemplateInfo.m_shipConfId, shipLevelDict);
			this.UpdateShipTemplateInfoDict(shipTemplateInfo.m_shipConfId, shipTemplateInfo, shipTempalteInfoDict);
		}
		protected void UpdateShipTypeList(EllaLio.ConfigData.ShipType shipType, System.Collections.Generic.List<EllaLio.ConfigData.ShipType> shipTypeList)
		{
			var bridge = __Hotfix_UpdateShipTypeList;
			if(bridge != null)
			{
				bridge.__Gen_Delegate_Imp4516(this, shipType, shipTypeList);
				return;
			}
			// Linear scan; a type already present is not added again, so each type gives one
			// level-1 item.
			if (shipTypeList.Exists((EllaLio.ConfigData.ShipType e) =>
			{
				return e == shipType;
			}))
			{
				return;
			}
			shipTypeList.Add(shipType);
		}
		protected void UpdateShipLevelDict(EllaLio.ConfigData.ShipType shipType, System.Int32 shipConfId, System.Collections.Generic.Dictionary<EllaLio.ConfigData.ShipType,System.Collections.Generic.List<System.Int32>> shipLevelDict)
		{
			var bridge = __Hotfix_UpdateShipLevelDict;
			if(bridge != null)
			{
				bridge.__Gen_Delegate_Imp4517(this, shipType, shipConfId, shipLevelDict);
				return;
			}
			System.Collections.Generic.List<System.Int32> shipConfIdList;
			// The list is created the first time a type is seen, and ids are appended once each:
			// ids 101, 102, 101 of one type give [101, 102].
			if (shipLevelDict.ContainsKey(shipType))
			{
				shipConfIdList = shipLevelDict[shipType];
			}
			else
			{
				
				shipConfIdList = new System.Collections.Generic.List<System.Int32>();
				shipLevelDict[shipType] = shipConfIdList;
			}
			if (!shipConfIdList.Contains(shipConfId))
			{
				shipConfIdList.Add(shipConfId);
			}
		}
		protected void UpdateShipTemplateInfoDict(System.Int32 shipConfId, EllaLio.ProjectX.Common.ShipCustomTemplateInfo shipTemplateInfo, System.Collections.Generic.Dictionary<System.Int32,System.Collections.Generic.List<EllaLio.ProjectX.Common.ShipCustomTemplateInfo>> shipTempalteInfoDict)
		{
			var bridge = __Hotfix_UpdateShipTemplateInfoDict;
			if(bridge != null)
			{
				bridge.__Gen_Delegate_Imp247(this, shipConfId, shipTemplateInfo, shipTempalteInfoDict);
				return;
			}
			System.Collections.Generic.List<EllaLio.ProjectX.Common.ShipCustomTemplateInfo> templateInfoList;
			if (shipTempalteInfoDict.ContainsKey(shipConfId))
			{
				templateInfoList = shipTempalteInfoDict[shipConfId];
			}
			else
			{
				
				templateInfoList = new System.Collections.Generic.List<EllaLio.ProjectX.Common.ShipCustomTemplateInfo>();
				shipTempalteInfoDict[shipConfId] = templateInfoList;
			}
			// Contains judges duplicates with the template type's Equals, so a template already in
			// the list by that test is not added again.
			if (!templateInfoList.Contains(shipTemplateInfo))
			{
				templateInfoList.Add(shipTemplateInfo);
			}
		}
		
		/// <summary>
		/// Wraps the sorted type list through GenerateDataList and creates the level-1 children
		/// from it.
		/// </summary>
		protected void GenerateMenuTree(System.Collections.Generic.Dictionary<System.String,UnityEngine.Object> assetDict)
		{
			var bridge = __Hotfix_GenerateMenuTree;
			if(bridge != null)
			{
				bridge.__Gen_Delegate_Imp5(this, assetDict);
				return;
			}
			this.CreateChildMenuItems(this.GenerateDataList(this.m_shipTypeList), assetDict);
		}
		
		/// <summary>
		/// Level 3 selects a template, level 2 expands or collapses a ship level, and level 1
		/// expands or collapses a ship type; clicks at any other level are ignored.
		/// </summary>
		protected void OnMenuItemClick(EllaLio.ProjectX.Runtime.UI.CommonMenuItemUIController menuCtrl)
		{
			var bridge = __Hotfix_OnMenuItemClick;
			if(bridge != null)
			{
				bridge.__Gen_Delegate_Imp5(this, menuCtrl);
				return;
			}
			if (menuCtrl.MenuItemKey.m_menuLevel == 3)
			{
				this.OnMenuItemShipTemplateClick(menuCtrl);
			}
			else if (menuCtrl.MenuItemKey.m_menuLevel == 2)
			{
				this.OnMenuItemShipLevelClick(menuCtrl);
			}
			else if (menuCtrl.MenuItemKey.m_menuLevel == 1)
			{
				this.OnMenuItemShipTypeClick(menuCtrl);
			}
		}
		
		protected void OnMenuItemShipTemplateClick(EllaLio.ProjectX.Runtime.UI.CommonMenuItemUIController menuCtrl)
		{
			var bridge = __Hotfix_OnMenuItemShipTemplateClick;
			if(bridge != null)
			{
				bridge.__Gen_Delegate_Imp5(this, menuCtrl);
				return;
			}
			// The cast assumes every level-3 item is a ShipTemplateInfoMenuItemUIController, and
			// the item is recorded even when no one handles the event.
			this.m_selectedItem = (ShipTemplateInfoMenuItemUIController)menuCtrl;
			if (this.m_eventOnShipTemplateInfoMenuItemClick != null)
			{
				this.m_eventOnShipTemplateInfoMenuItemClick(menuCtrl.MenuItemData as EllaLio.ProjectX.Common.ShipCustomTemplateInfo);
			}
		}
		
		protected void OnMenuItemShipLevelClick(EllaLio.ProjectX.Runtime.UI.CommonMenuItemUIController menuCtrl)
		{
			var bridge = __Hotfix_OnMenuItemShipLevelClick;
			if(bridge != null)
			{
				bridge.__Gen_Delegate_Imp5(this, menuCtrl);
				return;
			}
			// Children are created only when the toggle leaves the item expanded; collapsing does
			// nothing further here.
			menuCtrl.SwitchMenuItemExpand();
			if (menuCtrl.IsExpand)
			{
				System.Int32 shipConfigId = ((ShipLevelMenuItemData)menuCtrl.MenuItemData).m_shipConfigId;
				
				// A config id with no template list gets no children, yet the expand event is
				// still raised.
				if (this.m_shipTemplateInfoDict.ContainsKey(shipConfigId))
				{
					// Uses the asset dictionary saved by the last update call.
					menuCtrl.CreateChildMenuItems(this.GenerateDataList(this.m_shipTemplateInfoDict[shipConfigId]), this.m_assetDict);
				}
				if (this.m_eventOnMenuItemShipLevelExpand != null)
				{
					this.m_eventOnMenuItemShipLevelExpand(menuCtrl);
				}
			}
		}
		
		protected void OnMenuItemShipTypeClick(EllaLio.ProjectX.Runtime.UI.CommonMenuItemUIController menuCtrl)
		{
			var bridge = __Hotfix_OnMenuItemShipTypeClick;
			if(bridge != null)
			{
				bridge.__Gen_Delegate_Imp5(this, menuCtrl);
				return;
			}
			menuCtrl.SwitchMenuItemExpand();
			if (menuCtrl.IsExpand)
			{
				EllaLio.ConfigData.ShipType shipType = (EllaLio.ConfigData.ShipType)menuCtrl.MenuItemData;
				// The indexer throws if the type has no entry; entries exist for every listed type
				// because the caches are filled together.
				System.Collections.Generic.List<System.Int32> shipConfIdList = this.m_shipLevelDict[shipType];
				System.Collections.Generic.List<ShipLevelMenuItemData> levelItemDataList = new System.Collections.Generic.List<EllaLio.ProjectX.Runtime.UI.ShipLevelMenuItemData>();
				foreach (var item in shipConfIdList)
				{
					ShipLevelMenuItemData shipLevelMenuItemData = new EllaLio.ProjectX.Runtime.UI.ShipLevelMenuItemData()
					{
						m_shipConfigId = item,
					};
					// The template count is stored in the item data so the level label can show
					// it; this indexer needs the config id to be present, which the shared filling
					// in UpdateMenuCacheDataByShipTemplateInfo provides.
					shipLevelMenuItemData.m_childCount = this.m_shipTemplateInfoDict[shipLevelMenuItemData.m_shipConfigId].Count;
					levelItemDataList.Add(shipLevelMenuItemData);
				}
				menuCtrl.CreateChildMenuItems(this.GenerateDataList(levelItemDataList), this.m_assetDict);
			}
		}
		/// <summary>
		/// Each accessor combines or removes the handler against a snapshot of the field.
		/// Interlocked.CompareExchange stores the result only if the field still holds that
		/// snapshot, and the loop retries otherwise, so concurrent subscriptions are not lost.
		/// </summary>
		public event System.Action<EllaLio.ProjectX.Common.ShipCustomTemplateInfo> EventOnShipTemplateInfoMenuItemClick
		{
		    add
		    {
		        var bridge = __Hotfix_add_EventOnShipTemplateInfoMenuItemClick;
				if(bridge != null)
				{
					bridge.__Gen_Delegate_Imp5(this, value);
					return;
				}
		        System.Action<EllaLio.ProjectX.Common.ShipCustomTemplateInfo> action;
                System.Action<EllaLio.ProjectX.Common.ShipCustomTemplateInfo> action2 = this.m_eventOnShipTemplateInfoMenuItemClick;
                do
                {
                    action = action2;
                    System.Action<EllaLio.ProjectX.Common.ShipCustomTemplateInfo> value2 = (System.Action<EllaLio.ProjectX.Common.ShipCustomTemplateInfo>)System.Delegate.Combine(action, value);
                    action2 = System.Threading.Interlocked.CompareExchange<System.Action<EllaLio.ProjectX.Common.ShipCustomTemplateInfo>>(ref this.m_eventOnShipTemplateInfoMenuItemClick, value2, action);
                }
                while (action2 != action);
		    }
		    remove
		    {
		        var bridge = __Hotfix_remove_EventOnShipTemplateInfoMenuItemClick;
				if(bridge != null)
				{
					bridge.__Gen_Delegate_Imp5(this, value);
					return;
				}
		        System.Action<EllaLio.ProjectX.Common.ShipCustomTemplateInfo> action;
                System.Action<EllaLio.ProjectX.Common.ShipCustomTemplateInfo> action2 = this.m_eventOnShipTemplateInfoMenuItemClick;
                do
                {
                    action = action2;
                    System.Action<EllaLio.ProjectX.Common.ShipCustomTemplateInfo> value2 = (System.Action<EllaLio.ProjectX.Common.ShipCustomTemplateInfo>)System.Delegate.Remove(action, value);
                    action2 = System.Threading.Interlocked.CompareExchange<System.Action<EllaLio.ProjectX.Common.ShipCustomTemplateInfo>>(ref this.m_eventOnShipTemplateInfoMenuItemClick, value2, action);
                }
                while (action2 != action);
		    }
		}
		/// <summary>
		/// Same compare-exchange subscription loop as the event above, for level expansion.
		/// </summary>
		public event System.Action<EllaLio.ProjectX.Runtime.UI.CommonMenuItemUIController> EventOnMenuItemShipLevelExpand
		{
		    add
		    {
		        var bridge = __Hotfix_add_EventOnMenuItemShipLevelExpand;
				if(bridge != null)
				{
					bridge.__Gen_Delegate_Imp5(this, value);
					return;
				}
		        System.Action<EllaLio.ProjectX.Runtime.UI.CommonMenuItemUIController> action;
                System.Action<EllaLio.ProjectX.Runtime.UI.CommonMenuItemUIController> action2 = this.m_eventOnMenuItemShipLevelExpand;
                do
                {
                    action = action2;
                    System.Action<EllaLio.ProjectX.Runtime.UI.CommonMenuItemUIController> value2 = (System.Action<EllaLio.ProjectX.Runtime.UI.CommonMenuItemUIController>)System.Delegate.Combine(action, value);
                    action2 = System.Threading.Interlocked.CompareExchange<System.Action<EllaLio.ProjectX.Runtime.UI.CommonMenuItemUIController>>(ref this.m_eventOnMenuItemShipLevelExpand, value2, action);
                }
                while (action2 != action);
		    }
		    remove
		    {
		        var bridge = __Hotfix_remove_EventOnMenuItemShipLevelExpand;
				if(bridge != null)
				{
					bridge.__Gen_Delegate_Imp5(this, value);
					return;
				}
		        System.Action<EllaLio.ProjectX.Runtime.UI.CommonMenuItemUIController> action;
                System.Action<EllaLio.ProjectX.Runtime.UI.CommonMenuItemUIController> action2 = this.m_eventOnMenuItemShipLevelExpand;
                do
                {
                    action = action2;
                    System.Action<EllaLio.ProjectX.Runtime.UI.CommonMenuItemUIController> value2 = (System.Action<EllaLio.ProjectX.Runtime.UI.CommonMenuItemUIController>)System.Delegate.Remove(action, value);
                    action2 = System.Threading.Interlocked.CompareExchange<System.Action<EllaLio.ProjectX.Runtime.UI.CommonMenuItemUIController>>(ref this.m_eventOnMenuItemShipLevelExpand, value2, action);
                }
                while (action2 != action);
		    }
		}
	}

    /// <summary>
    /// Data for one level-2 item: the ship config id it stands for and how many templates it holds.
    /// </summary>
    public class ShipLevelMenuItemData
	{
		public int m_shipConfigId;
		public int m_childCount;
		private static DelegateBridge _c__Hotfix_ctor;
		public ShipLevelMenuItemData()
		{
			var bridge = _c__Hotfix_ctor;
			if(bridge != null)
			{
				bridge.__Gen_Delegate_Imp1(this);
				return;
			}
		}
	}
}
