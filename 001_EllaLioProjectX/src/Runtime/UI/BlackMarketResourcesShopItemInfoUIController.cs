/*
 * Shows one black-market shop item and lets the player choose how many to buy, from 0 up to a
 * caller-given maximum. UpdateSelectItemInfo fills in the name, description, icon and prices from
 * config, then sets the starting count. Later changes from the add and sub buttons, their long
 * presses, the slider or the input field all go through SetCurrentValue, which clamps the count
 * and redraws every view. A guard flag stops the slider and input-field writes made during that
 * redraw from feeding back in. Confirm raises EventOnConfirmButtonClick only for a positive count,
 * and GetCurrBuyItemCount returns that count.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
	public sealed class BlackMarketResourcesShopItemInfoUIController : UIControllerBase
	{
		public ConfigDataBlackMarketShopItemInfo m_shopItemInfo;

		private CommonItemIconUIController m_itemIconUICtrl;
		/// <summary>
		/// Price per one buy and units delivered per buy, copied from the config item; the totals
		/// shown are these times m_currentValue.
		/// </summary>
		private int m_priceForOneBuy;
		private int m_orderCountForOneBuy;
		private int m_minValue;
		private int m_maxValue;
		/// <summary>
		/// The chosen count, kept between m_minValue (always 0) and m_maxValue by SetCurrentValue.
		/// </summary>
		private int m_currentValue;
		[AutoBind("./PriceText/MoneyIconBgImage/MoneyIconImage", AutoBindAttribute.InitState.NotInit, false)]
		public Image MoneyIconImage;
		[AutoBind("./DetailPanel/ConfirmButtonGroup/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
		public ButtonEx ConfirmButton;
		[AutoBind("./SumText", AutoBindAttribute.InitState.NotInit, false)]
		public Text SumText;
		[AutoBind("./PriceText", AutoBindAttribute.InitState.NotInit, false)]
		public Text PriceText;
		[AutoBind("./NumberText", AutoBindAttribute.InitState.NotInit, false)]
		public Text NumberText;
		[AutoBind("./DetailPanel/ItemCountInputField", AutoBindAttribute.InitState.NotInit, false)]
		public InputField m_itemCountInputField;
		[AutoBind("./DetailPanel/CountSlider", AutoBindAttribute.InitState.NotInit, false)]
		public Slider m_itemCountSlider;
		[AutoBind("./DetailPanel/AddPointButton", AutoBindAttribute.InitState.NotInit, false)]
		public ButtonEx m_addButton;
		[AutoBind("./DetailPanel/SubPointButton", AutoBindAttribute.InitState.NotInit, false)]
		public ButtonEx m_subButton;
		[AutoBind("./DetailPanel/ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
		public GameObject m_itemIconDummy;
		[AutoBind("./DetailPanel/ItemDescText", AutoBindAttribute.InitState.NotInit, false)]
		public Text m_itemDescText;
		[AutoBind("./DetailPanel/ItemNameText", AutoBindAttribute.InitState.NotInit, false)]
		public Text m_itemNameText;
		[AutoBind("./DetailPanel/ConfirmButtonGroup/ConfirmButton/MoneyText", AutoBindAttribute.InitState.NotInit, false)]
		public Text m_moneyNumText;
		[AutoBind("./DetailPanel/ConfirmButtonGroup/ConfirmButton/MoneyText/MoneyIconBgImage/MoneyImage", AutoBindAttribute.InitState.NotInit, false)]
		public Image m_moneyIconImage;
		[AutoBind("./DetailPanel/ConfirmButtonGroup", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController m_confirmButtonStateCtrl;

		/// <summary>
		/// False only while SetCurrentValue is running, so value-changed callbacks fired by its own
		/// view updates are ignored.
		/// </summary>
		private bool m_isNeedSyncFromInputFieldToSlider = true;
		/// <summary>
		/// Counts long-press ticks since the press started; the step size grows with it.
		/// </summary>
		private int m_longPressingEventInvokeCount = 1;

		public event Action EventOnConfirmButtonClick;

		/// <summary>
		/// Needs OnBindFiledsCompleted to have run first, because it uses m_itemIconUICtrl created
		/// there. The description text is only replaced when the item has a description key;
		/// otherwise the previous text stays.
		/// </summary>
		public void UpdateSelectItemInfo(ConfigDataBlackMarketShopItemInfo shopItemInfo, Dictionary<string, UnityEngine.Object> resDict, int maxValue, int defaultValue = 0)
		{
			m_shopItemInfo = shopItemInfo;
			m_priceForOneBuy = shopItemInfo.Price;
			m_orderCountForOneBuy = shopItemInfo.DefaultOrderCount;
			m_minValue = 0;
			m_maxValue = maxValue;
			var configDataNormalItemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(shopItemInfo.NormalItemID);
			var nameStrKey = configDataNormalItemInfo.NameStrKey;
			var stringInDefaultStringTable = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(nameStrKey);
			m_itemNameText.text = stringInDefaultStringTable;
			var descStrKey = configDataNormalItemInfo.DescStrKey;
			if (!string.IsNullOrEmpty(descStrKey))
			{
				var stringInDefaultStringTable2 = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(descStrKey);
				m_itemDescText.text = stringInDefaultStringTable2;
			}
			CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(StoreItemType.StoreItemType_Normal, configDataNormalItemInfo, false, false, m_itemIconUICtrl, resDict, -1, false);
			NumberText.text = m_orderCountForOneBuy.ToString();
			PriceText.text = m_priceForOneBuy.ToString();
			var blackMarketShopPayIconResFullPath = StoreItemUIHelper.GetBlackMarketShopPayIconResFullPath(shopItemInfo.PayType);
			var spriteFromCache = CommonUIUtil.GetSpriteFromCache(resDict, blackMarketShopPayIconResFullPath, true);
			m_moneyIconImage.sprite = spriteFromCache;
			MoneyIconImage.sprite = spriteFromCache;
			// The slider works on a 0..1 scale: its position is count / max, so max 50 and count
			// 10 gives 0.2.
			m_itemCountSlider.minValue = 0;
			m_itemCountSlider.maxValue = 1;
			SetCurrentValue(defaultValue);
		}

		public int GetCurrBuyItemCount()
		{
			return m_currentValue;
		}

		protected override void OnBindFiledsCompleted()
		{
			base.OnBindFiledsCompleted();
			// The item icon prefab is created once, under the dummy, when the fields are bound;
			// later item updates reuse the same controller.
			var assetInContainer = GetAssetInContainer<GameObject>("CommonItemUIPrefab");
			var gameObject = Instantiate(assetInContainer);
			gameObject.transform.SetParent(m_itemIconDummy.transform, false);
			PrefabControllerCreater.CreateAllControllers(gameObject);
			gameObject.SetActive(true);
			m_itemIconUICtrl = gameObject.GetComponent<CommonItemIconUIController>();
			m_itemIconUICtrl.Init(false);
			SetButtonClickListener("m_addButton", OnAddButtonClick);
			SetButtonLongPressStartListener("m_addButton", OnAddButtonLongPressStart);
			SetButtonLongPressingListener("m_addButton", OnAddButtonLongPressing);
			SetButtonLongPressEndListener("m_addButton", OnAddButtonLongPressEnd);
			SetButtonClickListener("m_subButton", OnSubButtonClick);
			SetButtonLongPressStartListener("m_subButton", OnSubButtonLongPressStart);
			SetButtonLongPressingListener("m_subButton", OnSubButtonLongPressing);
			SetButtonLongPressEndListener("m_subButton", OnSubButtonLongPressEnd);
			SetButtonClickListener("ConfirmButton", OnConfirmButtonClick);
			// These listeners fire when the value is set from code too, which is why
			// SetCurrentValue guards against re-entry.
			m_itemCountSlider.onValueChanged.AddListener(OnItemCountSliderValueChanged);
			m_itemCountInputField.onValueChanged.AddListener(OnItemInputFieldValueChanged);
		}

		private void SetCurrentValue(int value)
		{
			// This early return is hit when the slider or input field changes during
			// UpdateViewOnCurrentValue, which stops a second clamp-and-redraw loop.
			if (!m_isNeedSyncFromInputFieldToSlider)
			{
				return;
			}
			m_isNeedSyncFromInputFieldToSlider = false;
			// The upper clamp runs before the lower one: with max 20, 25 becomes 20 and -3 becomes
			// 0; a negative max also ends at 0.
			value = Math.Min(value, m_maxValue);
			value = Math.Max(value, m_minValue);
			m_currentValue = value;
			UpdateViewOnCurrentValue();
			m_isNeedSyncFromInputFieldToSlider = true;
		}

		private void UpdateViewOnCurrentValue()
		{
			// The total cost is price × count, for example 150 × 4 = 600, formatted as a unit
			// string.
			m_moneyNumText.text = StringFormatUtil.ConvertCountToUnitString(
				m_priceForOneBuy * m_currentValue, DigitFormatUtil.DigitFormatType.None);
			// Shows the total units received: units per buy × count.
			SumText.text = StringFormatUtil.ConvertCountToUnitString(
				m_orderCountForOneBuy * m_currentValue, DigitFormatUtil.DigitFormatType.None);
			// The confirm group is shown in the "Black" state while nothing is chosen, matching
			// the count > 0 check in OnConfirmButtonClick.
			m_confirmButtonStateCtrl.SetToUIStateExtra(m_currentValue > 0 ? "Normal" : "Black", false, false, null);
			m_addButton.interactable = m_currentValue < m_maxValue;
			m_subButton.interactable = m_currentValue > m_minValue;
			// A count of 0 leaves the field empty rather than showing "0".
			m_itemCountInputField.text = m_currentValue > 0 ? m_currentValue.ToString() : string.Empty;
			// A max of 0 pins the slider at 0 instead of dividing by zero.
			m_itemCountSlider.value = m_maxValue > 0 ? m_currentValue / (float) m_maxValue : 0;
		}

		private void OnConfirmButtonClick(UIControllerBase ctrl)
		{
			if (m_currentValue <= 0)
			{
				return;
			}
			var eventOnConfirmButtonClick = EventOnConfirmButtonClick;
			if (eventOnConfirmButtonClick != null)
			{
				eventOnConfirmButtonClick();
			}
		}

		private void OnAddButtonClick(UIControllerBase ctrl)
		{
			// Pressing add at the maximum shows a tip for error code -732; the following
			// SetCurrentValue clamps back to the max, so the count stays the same.
			if (m_currentValue == m_maxValue)
			{
				TipWindowUITask.ShowTipWindowWithErrorCode(-732, true);
			}
			SetCurrentValue(m_currentValue + 1);
		}

		private void OnAddButtonLongPressStart(UIControllerBase ctrl)
		{
			// Starting from 0 means the first pressing tick counts as 1 and steps by 1.
			m_longPressingEventInvokeCount = 0;
		}

		private void OnAddButtonLongPressing(UIControllerBase ctrl)
		{
			// Each tick raises the counter, so holding the button speeds up the change; see
			// GetChangeCountByLongPressingEventInvokeCount.
			m_longPressingEventInvokeCount++;
			var changeCountByLongPressingEventInvokeCount =
				GetChangeCountByLongPressingEventInvokeCount(m_longPressingEventInvokeCount);
			SetCurrentValue(m_currentValue + changeCountByLongPressingEventInvokeCount);
		}

		private void OnAddButtonLongPressEnd(UIControllerBase ctrl)
		{
			m_longPressingEventInvokeCount = 0;
		}

		private void OnSubButtonClick(UIControllerBase ctrl)
		{
			// Unlike add, going below the minimum shows no tip; the clamp simply keeps the count
			// at 0.
			SetCurrentValue(m_currentValue - 1);
		}

		private void OnSubButtonLongPressStart(UIControllerBase ctrl)
		{
			m_longPressingEventInvokeCount = 0;
		}

		private void OnSubButtonLongPressing(UIControllerBase ctrl)
		{
			m_longPressingEventInvokeCount++;
			var changeCountByLongPressingEventInvokeCount =
				GetChangeCountByLongPressingEventInvokeCount(m_longPressingEventInvokeCount);
			SetCurrentValue(m_currentValue - changeCountByLongPressingEventInvokeCount);
		}

		private void OnSubButtonLongPressEnd(UIControllerBase ctrl)
		{
			m_longPressingEventInvokeCount = 0;
		}

		private void OnItemCountSliderValueChanged(float value)
		{
			// The slider value is turned back into a count and cut down to a whole number: max 30
			// at 0.55 gives 16, and the redraw then snaps the slider to 16/30.
			SetCurrentValue((int) (value * m_maxValue));
		}

		private void OnItemInputFieldValueChanged(string str)
		{
			int value;
			// Empty or non-numeric text, such as a cleared field, counts as the minimum (0);
			// numbers above the max are clamped in SetCurrentValue.
			if (!int.TryParse(str, out value))
			{
				value = m_minValue;
			}
			SetCurrentValue(value);
		}

		/// <summary>
		/// Step size by long-press tick: ticks 1–20 step by 1, 21–40 by 10, 41–60 by 100, and
		/// beyond 60 by 1000.
		/// </summary>
		private static int GetChangeCountByLongPressingEventInvokeCount(int count)
		{
			if (count > 60)
			{
				return 1000;
			}
			if (count > 40)
			{
				return 100;
			}
			if (count > 20)
			{
				return 10;
			}
			return 1;
		}
	}
}
