/*
 * Level-2 menu item for one ship config. After binding it wires its button to the base click
 * handling and starts in "UnSelect". When filled, it labels itself with the config's ship name,
 * plus the template count when that is nonzero. It switches the button between "Select" and
 * "UnSelect" as it expands and collapses.
 */
#pragma warning disable 1591

namespace EllaLio.ProjectX.Runtime.UI
{
	using System;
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
	public class ShipTemplateShipLevelMenuItemUIController : CommonMenuItemUIController
	{
		[AutoBind("./ShipLevelButton", AutoBindAttribute.InitState.NotInit, false)]
		public EllaLio.ZendaNex.Runtime.UI.ButtonEx ShipLevelButton;
		[AutoBind("./ShipLevelButton/NameGroup/TypeNameText", AutoBindAttribute.InitState.NotInit, false)]
		public UnityEngine.UI.Text ShipLevelText;
		[AutoBind("./ShipLevelButton", AutoBindAttribute.InitState.NotInit, false)]
		public EllaLio.ZendaNex.Runtime.UI.CommonUIStateController ButtonStateCtrl;
		private static DelegateBridge __Hotfix_OnBindFiledsCompleted;
		private static DelegateBridge __Hotfix_OnButtonClick;
		private static DelegateBridge __Hotfix_OnMenuItemFill;
		private static DelegateBridge __Hotfix_SwitchMenuItemExpandImp;
		private static DelegateBridge __Hotfix_OnFreeToUnusedPool;
		public ShipTemplateShipLevelMenuItemUIController()
		{
		}
		
		protected override void OnBindFiledsCompleted()
		{
			var bridge = __Hotfix_OnBindFiledsCompleted;
			if(bridge != null)
			{
				bridge.__Gen_Delegate_Imp1(this);
				return;
			}
			base.OnBindFiledsCompleted();
			// Button clicks are forwarded to the base OnMenuItemClick.
			this.ShipLevelButton.onClick.AddListener(this.OnButtonClick);
			// Every item starts collapsed-looking until an expansion switches it.
			this.ButtonStateCtrl.SetToUIStateExtra("UnSelect", false, true, null);
		}
		
		protected void OnButtonClick()
		{
			var bridge = __Hotfix_OnButtonClick;
			if(bridge != null)
			{
				bridge.__Gen_Delegate_Imp1(this);
				return;
			}
			this.OnMenuItemClick();
		}
		
		protected override void OnMenuItemFill(System.Object data, System.Collections.Generic.Dictionary<System.String,UnityEngine.Object> assetDict)
		{
			var bridge = __Hotfix_OnMenuItemFill;
			if(bridge != null)
			{
				bridge.__Gen_Delegate_Imp26(this, data, assetDict);
				return;
			}
			base.OnMenuItemFill(data, assetDict);
			// The data must be a ShipLevelMenuItemData: the as-cast gives null for any other
			// object, and the next line would then throw.
			ShipLevelMenuItemData shipLevelMenuItemData = data as ShipLevelMenuItemData;
			// A config named N with 2 templates shows "N(2)"; with a count of 0, the label shows
			// only the name.
			if (shipLevelMenuItemData.m_childCount != 0)
			{
				this.ShipLevelText.text = string.Format("{0}({1})", StoreItemUIHelper.GetShipConfName(shipLevelMenuItemData.m_shipConfigId), shipLevelMenuItemData.m_childCount);
			}
			else
			{
				this.ShipLevelText.text = StoreItemUIHelper.GetShipConfName(shipLevelMenuItemData.m_shipConfigId);
			}
		}
		
		protected override void SwitchMenuItemExpandImp()
		{
			var bridge = __Hotfix_SwitchMenuItemExpandImp;
			if(bridge != null)
			{
				bridge.__Gen_Delegate_Imp1(this);
				return;
			}
			// The button state follows m_isExpand: expanded shows "Select" and collapsed shows
			// "UnSelect".
			if (this.m_isExpand)
			{
				this.ButtonStateCtrl.SetToUIStateExtra("Select", false, true, null);
			}
			else
			{
				this.ButtonStateCtrl.SetToUIStateExtra("UnSelect", false, true, null);
			}
		}
		
		/// <summary>
		/// Adds nothing beyond the base behaviour when the item is freed.
		/// </summary>
		protected override void OnFreeToUnusedPool()
		{
			var bridge = __Hotfix_OnFreeToUnusedPool;
			if(bridge != null)
			{
				bridge.__Gen_Delegate_Imp1(this);
				return;
			}
			base.OnFreeToUnusedPool();
		}
	}
}
