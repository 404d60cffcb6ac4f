/*
 * Shows one reward row inside a ship gift package entry: an item icon, a name with count, and a
 * description, plus a click that reports the shown item. The reward is turned into a fake store
 * item that drives both the text and the shared item icon controller. The icon prefab is created
 * under ItemDummy once binding completes. The click handler is a single replaceable callback that
 * the parent controller sets.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
	public sealed class SpecialGiftPackageShipRewardItemUIController : UIControllerBase
	{
		private CommonItemIconUIController m_itemCtrl;

		/// <summary>
		/// The converted item from the last successful UpdateRewardItem; it is also the value
		/// passed to the click callback.
		/// </summary>
		private FakeLBStoreItem m_fakeItem;

		private Action<ILBStoreItemClient> ActionOnButtonClick;

		[AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
		public ButtonEx ItemClickButton;

		[AutoBind("./ItemNameText", AutoBindAttribute.InitState.NotInit, false)]
		public Text ItemNameText;

		[AutoBind("./DescText", AutoBindAttribute.InitState.NotInit, false)]
		public Text DescText;

		[AutoBind("./ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
		public RectTransform ItemDummyRoot;

		public SpecialGiftPackageShipRewardItemUIController()
		{
		}

		/// <summary>
		/// Converts the reward, fills the description and "name X count" text, and redraws the icon
		/// from the asset cache.
		/// </summary>
		public void UpdateRewardItem(QuestRewardInfo rewardInfo, string descStr, Dictionary<string, UnityEngine.Object> assetDict)
		{
			m_fakeItem = BlackMarkUIHelper.ConvertQuestRewardInfo2FakeLBStoreItem(rewardInfo);
			// If the reward cannot be converted, the call returns and the row keeps its previous
			// texts and icon.
			if (m_fakeItem == null)
			{
				return;
			}
			DescText.text = descStr;
			string empty = string.Empty;
			// Currency and guild trade money use abbreviated unit formatting of the count; other
			// items show the raw number.
			empty = ((rewardInfo.RewardType == QuestRewardType.QuestRewardType_Currency || rewardInfo.RewardType == QuestRewardType.QuestRewardType_GuildTradeMoney) ? StringFormatUtil.ConvertCountToUnitString(m_fakeItem.GetItemCount(), DigitFormatUtil.DigitFormatType.Abbreviation) : m_fakeItem.GetItemCount().ToString());
			ItemNameText.text = $"{ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(ClientStoreItemBaseHelper.GetItemNameStringKey(m_fakeItem))} X {empty}";
			CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(m_fakeItem, m_itemCtrl, assetDict, false, false);
		}

		/// <summary>
		/// Assigns the callback instead of combining it, so repeated registration replaces the
		/// previous one rather than stacking calls.
		/// </summary>
		public void RegisterClickEvent(Action<ILBStoreItemClient> onClick)
		{
			ActionOnButtonClick = onClick;
		}

		protected override void OnBindFiledsCompleted()
		{
			base.OnBindFiledsCompleted();
			// The icon controller exists only if the container holds this prefab; otherwise
			// m_itemCtrl stays null.
			GameObject assetInContainer = GetAssetInContainer<GameObject>("CommonItemUIPrefab");
			if (assetInContainer != null)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(assetInContainer);
				gameObject.transform.SetParent(ItemDummyRoot, false);
				PrefabControllerCreater.CreateAllControllers(gameObject);
				m_itemCtrl = gameObject.GetComponent<CommonItemIconUIController>();
				m_itemCtrl.Init(false);
			}
			SetButtonClickListener("ItemClickButton", OnClickButtonClicked);
		}

		/// <summary>
		/// Sends the current fake item to the registered callback, if one is set.
		/// </summary>
		private void OnClickButtonClicked(UIControllerBase ctrl)
		{
			if (ActionOnButtonClick != null)
			{
				ActionOnButtonClick(m_fakeItem);
			}
		}
	}
}
