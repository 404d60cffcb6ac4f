/*
 * Drives a purchase panel that lists the ship components a player still lacks, with their total
 * price. After binding, OnBindFiledsCompleted groups the three bound slots into ItemSlotInfo
 * records, puts an item icon instance in each and forces the panel closed.
 * UpdateShipConfComponentBuyPanel then fills the slots from a component list, shows the price and
 * grays the confirm button when it should not be used. CreateBuyWindowProcess builds the open or
 * close state transition and records the requested visibility for IsShow.
 */
#pragma warning disable 0410,0169,0414

namespace EllaLio.ProjectX.Runtime.UI {
	using EllaLio.ZendaNex.Runtime.UI;
	using EllaLio.ZendaNex.Runtime;
	using EllaLio.ProjectX.Runtime;
	using EllaLio.ProjectX.Common;
	using EllaLio.ProjectX.Common.Client;
	using EllaLio.ZendaNex.Runtime.Resource;
	using EllaLio.ProjectX.PlayerContext;
	using EllaLio.ZendaNex.Runtime.Prefab;
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.UI;
	using EllaLio.ConfigData;
	using IL;
	using Object = UnityEngine.Object;

	[AddComponentMenu("UIController/Lobby/CaptainShipUnLockAndRepairItemBuyPanelUIController", 17)]
	public class CaptainShipUnLockAndRepairItemBuyPanelUIController : UIControllerBase
	{
		/// <summary>
		/// This must run before UpdateShipConfComponentBuyPanel, which indexes m_itemSlotInfoList
		/// and uses each slot's m_itemCtrl created here.
		/// </summary>
		protected override void OnBindFiledsCompleted()
		{
			if ((null != EllaLio.ProjectX.Runtime.UI.CaptainShipUnLockAndRepairItemBuyPanelUIController.__Hotfix_OnBindFiledsCompleted)) { EllaLio.ProjectX.Runtime.UI.CaptainShipUnLockAndRepairItemBuyPanelUIController.__Hotfix_OnBindFiledsCompleted.__Gen_Delegate_Imp1(this); return; }

			base.OnBindFiledsCompleted();
			// The asset name matches ItemAssetName.
			GameObject objItemPrefab = base.GetAssetInContainer("CommonItemUIPrefab") as GameObject;
			EllaLio.ProjectX.Runtime.UI.CaptainShipUnLockAndRepairItemBuyPanelUIController.ItemSlotInfo itemSlotInfo = new EllaLio.ProjectX.Runtime.UI.CaptainShipUnLockAndRepairItemBuyPanelUIController.ItemSlotInfo();
			itemSlotInfo.m_slotRoot = this.m_itemSlot1Root;
			itemSlotInfo.m_itemDummy = this.m_slot1ItemDummy;
			itemSlotInfo.m_itemName = this.m_slot1ItemNameText;
			// The order Slot1, Slot2, Slot3 is the order that compList indices map onto.
			this.m_itemSlotInfoList.Add(itemSlotInfo);
			itemSlotInfo = new EllaLio.ProjectX.Runtime.UI.CaptainShipUnLockAndRepairItemBuyPanelUIController.ItemSlotInfo();
			itemSlotInfo.m_slotRoot = this.m_itemSlot2Root;
			itemSlotInfo.m_itemDummy = this.m_slot2ItemDummy;
			itemSlotInfo.m_itemName = this.m_slot2ItemNameText;
			this.m_itemSlotInfoList.Add(itemSlotInfo);
			itemSlotInfo = new EllaLio.ProjectX.Runtime.UI.CaptainShipUnLockAndRepairItemBuyPanelUIController.ItemSlotInfo();
			itemSlotInfo.m_slotRoot = this.m_itemSlot3Root;
			itemSlotInfo.m_itemDummy = this.m_slot3ItemDummy;
			itemSlotInfo.m_itemName = this.m_slot3ItemNameText;
			this.m_itemSlotInfoList.Add(itemSlotInfo);
			foreach (EllaLio.ProjectX.Runtime.UI.CaptainShipUnLockAndRepairItemBuyPanelUIController.ItemSlotInfo it in this.m_itemSlotInfoList)
			{
				GameObject obj = Object.Instantiate<GameObject>(objItemPrefab);
				// Controllers are created on the clone before GetComponent fetches its icon
				// controller. SetParent with false keeps the clone's local layout under the dummy
				// instead of its world position.
				PrefabControllerCreater.CreateAllControllers(obj);
				obj.transform.SetParent(it.m_itemDummy, false);
				it.m_itemCtrl = obj.GetComponent<CommonItemIconUIController>();
				it.m_itemCtrl.Init(false);
			}
			// The panel starts closed, matching m_isShow's default of false.
			this.m_buyPanelStateCtrl.SetToUIStateExtra("PanelClose", true, true, null);
		}

		public bool IsShow()
		{
			if ((null != EllaLio.ProjectX.Runtime.UI.CaptainShipUnLockAndRepairItemBuyPanelUIController.__Hotfix_IsShow)) { return EllaLio.ProjectX.Runtime.UI.CaptainShipUnLockAndRepairItemBuyPanelUIController.__Hotfix_IsShow.__Gen_Delegate_Imp9(this); }

			// Reports the last visibility requested through CreateBuyWindowProcess, not whether
			// the transition has finished playing.
			return this.m_isShow;
		}

		public UIProcess CreateBuyWindowProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
		{
			if ((null != EllaLio.ProjectX.Runtime.UI.CaptainShipUnLockAndRepairItemBuyPanelUIController.__Hotfix_CreateBuyWindowProcess)) { return EllaLio.ProjectX.Runtime.UI.CaptainShipUnLockAndRepairItemBuyPanelUIController.__Hotfix_CreateBuyWindowProcess.__Gen_Delegate_Imp4302(this, isShow, immediateComplete, allowToRefreshSameState, mode); }

			// The flag is set when the process is created, before it runs, so IsShow changes even
			// if the returned process is never started.
			this.m_isShow = isShow;
			return UIProcessFactory.CreateCommonUIStateEffectProcess(mode, new UIPlayingEffectInfo[]
			{
				new UIPlayingEffectInfo(this.m_buyPanelStateCtrl, isShow ? "PanelOpen" : "PanelClose", immediateComplete, allowToRefreshSameState)
			});
		}

		public void UpdateShipConfComponentBuyPanel(List<ShipCompListConfInfo> compList, ulong buyPrice, Dictionary<string, Object> dynamicResCacheDict)
		{
			if ((null != EllaLio.ProjectX.Runtime.UI.CaptainShipUnLockAndRepairItemBuyPanelUIController.__Hotfix_UpdateShipConfComponentBuyPanel)) { EllaLio.ProjectX.Runtime.UI.CaptainShipUnLockAndRepairItemBuyPanelUIController.__Hotfix_UpdateShipConfComponentBuyPanel.__Gen_Delegate_Imp4303(this, compList, buyPrice, dynamicResCacheDict); return; }

			// At most three components are shown; entries past the slot count are ignored. Slots
			// past compList's end are hidden, so a two-entry list hides Slot3.
			for (int i = 0; i < this.m_itemSlotInfoList.Count; i++)
			{
				EllaLio.ProjectX.Runtime.UI.CaptainShipUnLockAndRepairItemBuyPanelUIController.ItemSlotInfo item = this.m_itemSlotInfoList[i];
				if (compList.Count <= i)
				{
					item.m_slotRoot.SetActive(false);
				}
				else
				{
					ShipCompListConfInfo comp = compList[i];
					ConfigDataNormalItemInfo itemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(comp.shipCompId);
					if (itemInfo == null || itemInfo.BindMoneyBuyPrice <= 0f)
					{
						item.m_slotRoot.SetActive(false);
					}
					else
					{
						// Only the shortfall is shown: Num 5 with 2 already in the store gives 3
						// on the icon, while owning 5 or more hides the slot.
						int needBuyCount = comp.Num - StoreItemUIHelper.GetCurrentItemCountInItemStore(StoreItemType.StoreItemType_Normal, comp.shipCompId);
						if (needBuyCount <= 0)
						{
							item.m_slotRoot.SetActive(false);
						}
						else
						{
							item.m_slotRoot.SetActive(true);
							int itemId = comp.shipCompId;
							StoreItemType itemType = StoreItemType.StoreItemType_Normal;
							object itemConf = ClientStoreItemBaseHelper.GetItemConfigData(itemType, itemId);
							item.m_itemName.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(ClientStoreItemBaseHelper.GetItemNameStringKey(itemType, itemConf));
							CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(itemType, itemConf, false, false, item.m_itemCtrl, dynamicResCacheDict, needBuyCount, false);
						}
					}
				}
			}
			// The price is shown as passed in and is not recomputed from the visible slots.
			this.m_buyPriceText.text = buyPrice.ToString();
			ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			if (playerContext != null)
			{
				bool isInGame = !playerContext.GetLBCharacter().IsStayWithMotherShip();
				bool notEnoughMoney = playerContext.GetLBCharacter().GetBindMoney() < buyPrice;
				// The button turns Gray when the character is not staying with the mother ship or
				// has less bind money than the price. If the player context is not a
				// ProjectXPlayerContext, the button state is left as it was.
				this.m_confirmButtonStateCtrl.SetToUIStateExtra(isInGame || notEnoughMoney ? "Gray" : "Normal", false, true, null);
			}
		}

        #region Assets

        private const string ItemAssetName = "CommonItemUIPrefab";


		#endregion

        #region Res Referances

        protected const string PanelStateOpen = "PanelOpen";

        protected const string PanelStateClose = "PanelClose";

		/// <summary>
		/// AutoBind paths are relative to this panel. Each slot's root, icon dummy and name text
		/// are bound separately and regrouped into ItemSlotInfo on bind.
		/// </summary>
		[AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController m_buyPanelStateCtrl;

		[AutoBind("./DetailPanel/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
		public ButtonEx m_buyPanelConfirmButton;

		[AutoBind("./DetailPanel/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
		public ButtonEx m_buyPanelCancelButton;

		[AutoBind("./DetailPanel/ItemGroup/Slot1", AutoBindAttribute.InitState.NotInit, false)]
		public GameObject m_itemSlot1Root;

		[AutoBind("./DetailPanel/ItemGroup/Slot1/ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
		public Transform m_slot1ItemDummy;

		[AutoBind("./DetailPanel/ItemGroup/Slot1/ItemNameText", AutoBindAttribute.InitState.NotInit, false)]
		public Text m_slot1ItemNameText;

		[AutoBind("./DetailPanel/ItemGroup/Slot2", AutoBindAttribute.InitState.NotInit, false)]
		public GameObject m_itemSlot2Root;

		[AutoBind("./DetailPanel/ItemGroup/Slot2/ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
		public Transform m_slot2ItemDummy;

		[AutoBind("./DetailPanel/ItemGroup/Slot2/ItemNameText", AutoBindAttribute.InitState.NotInit, false)]
		public Text m_slot2ItemNameText;

		[AutoBind("./DetailPanel/ItemGroup/Slot3", AutoBindAttribute.InitState.NotInit, false)]
		public GameObject m_itemSlot3Root;

		[AutoBind("./DetailPanel/ItemGroup/Slot3/ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
		public Transform m_slot3ItemDummy;

		[AutoBind("./DetailPanel/ItemGroup/Slot3/ItemNameText", AutoBindAttribute.InitState.NotInit, false)]
		public Text m_slot3ItemNameText;

		/// <summary>
		/// The price text sits inside the confirm button.
		/// </summary>
		[AutoBind("./DetailPanel/ConfirmButton/Text", AutoBindAttribute.InitState.NotInit, false)]
		public Text m_buyPriceText;

		/// <summary>
		/// This is the same object as m_buyPanelConfirmButton, bound as its state controller so
		/// UpdateShipConfComponentBuyPanel can switch it between Normal and Gray.
		/// </summary>
		[AutoBind("./DetailPanel/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController m_confirmButtonStateCtrl;



		#endregion

		private bool m_isShow;

		protected List<CaptainShipUnLockAndRepairItemBuyPanelUIController.ItemSlotInfo> m_itemSlotInfoList = new List<CaptainShipUnLockAndRepairItemBuyPanelUIController.ItemSlotInfo>();

		/// <summary>
		/// Groups one slot's bound UI pieces with the icon controller created for it at bind time.
		/// </summary>
		protected class ItemSlotInfo
		{
			public ItemSlotInfo()
			{
				if ((null != EllaLio.ProjectX.Runtime.UI.CaptainShipUnLockAndRepairItemBuyPanelUIController.ItemSlotInfo._c__Hotfix_ctor)) EllaLio.ProjectX.Runtime.UI.CaptainShipUnLockAndRepairItemBuyPanelUIController.ItemSlotInfo._c__Hotfix_ctor.__Gen_Delegate_Imp1(this);
			}

			public GameObject m_slotRoot;

			public Transform m_itemDummy;

			/// <summary>
			/// Stays null until OnBindFiledsCompleted instantiates the icon prefab under
			/// m_itemDummy.
			/// </summary>
			public CommonItemIconUIController m_itemCtrl;

			public Text m_itemName;

			static DelegateBridge _c__Hotfix_ctor;
		}

		static DelegateBridge __Hotfix_OnBindFiledsCompleted;
		static DelegateBridge __Hotfix_IsShow;
		static DelegateBridge __Hotfix_CreateBuyWindowProcess;
		static DelegateBridge __Hotfix_UpdateShipConfComponentBuyPanel;
	}
}
