/*
 * Drives a quantity dialog for buying or selling one shop item. It shows the item's name,
 * description, icon and currency, and keeps one clamped count in step across a slider, a text
 * field, plus and minus buttons, and a total price. Callers run InitItemInfo first, because it
 * sets the mode and unit price, and then SetItemCountInfo, which sets the bounds and first count
 * and redraws the total from that price. The count is only ever assigned inside SetCurrentValue.
 * Confirm and background clicks are passed on as events, and the caller reads the chosen item and
 * count through GetCurrBuyOrSellItemInfo.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common.Client;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    ///     商店购买和出售界面控制器
    /// </summary>
    public class NpcShopBuyOrSellWndUIController : UIControllerBase
    {
        /// <summary>
        ///     确认按钮点击事件   
        /// </summary>
        public event Action EventOnConfirmButtonClick;

        /// <summary>
        ///     背景按钮点击事件
        /// </summary>
        public event Action EventOnBGButtonClick;

        /// <summary>
        /// Root state controller that CreatNpcShopBuyOrSellWndUIProcess switches between "Show" and
        /// "Close".
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;
        [AutoBind("./DetailPanel/ItemNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_itemNameText;
        [AutoBind("./DetailPanel/ItemDescText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_itemDescText;
        [AutoBind("./DetailPanel/ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_itemIconDummy;
        [AutoBind("./DetailPanel/SubPointButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_subButton;
        [AutoBind("./DetailPanel/AddPointButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_addButton;
        [AutoBind("./DetailPanel/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_confirmButton;
        /// <summary>
        /// Bound to the same object as m_confirmButton; InitItemInfo sets it to the "Buy" or "Sell"
        /// state.
        /// </summary>
        [AutoBind("./DetailPanel/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_confirmButtonStateCtrl;
        [AutoBind("./DetailPanel/CountSlider", AutoBindAttribute.InitState.NotInit, false)]
        public Slider m_itemCountSlider;
        [AutoBind("./DetailPanel/ItemCountInputField", AutoBindAttribute.InitState.NotInit, false)]
        public InputField m_itemCountInputField;
        [AutoBind("./DetailPanel/PriceGroup/MoneyImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_moneyIconImage;
        [AutoBind("./DetailPanel/PriceGroup/MoneyText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_moneyNumText;
        [AutoBind("./BlackBGImage", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_bgButton;

        /// <summary>
        /// Set by InitItemInfo and handed back unchanged by GetCurrBuyOrSellItemInfo.
        /// </summary>
        public NpcShopMainUITask.NpcShopItemUIInfo m_shopItemInfo;

        CommonItemIconUIController m_itemIconUICtrl;

        /// <summary>
        /// Unit price, taken from the shop config when present, otherwise from the item info.
        /// </summary>
        private float m_priceForOneSellOrBuy;
        /// <summary>
        /// Count bounds from SetItemCountInfo; SetCurrentValue clamps every count into them.
        /// </summary>
        private int m_minValue;
        private int m_maxValue;
        private int m_currentValue;
        /// <summary>
        /// Shown by the add button when the count is already at the maximum in buy mode.
        /// </summary>
        private int m_errorCode;

        /// <summary>
        /// Re-entry guard: while false, SetCurrentValue ignores calls, so the widget change events
        /// fired by its own redraw do nothing.
        /// </summary>
        private bool m_isNeedSyncFromInputFieldToSlider = true;
        private bool m_isBuyMode; 

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            // 初始化 itemIcon
            GameObject commonItemUIPrefab = GetAssetInContainer<GameObject>("CommonItemUIPrefab");
            var commonItemDummy = GameObject.Instantiate(commonItemUIPrefab);
            // Passing false keeps the prefab's local layout relative to the dummy instead of its
            // world position.
            commonItemDummy.transform.SetParent(m_itemIconDummy, false);

            // Runs before GetComponent below reads CommonItemIconUIController from the new
            // instance.
            PrefabControllerCreater.CreateAllControllers(commonItemDummy);
            commonItemDummy.SetActive(true);
            m_itemIconUICtrl = commonItemDummy.GetComponent<CommonItemIconUIController>();

            // 绑定按钮事件
            SetButtonClickListener("m_addButton", OnAddButtonClick);
            SetButtonLongPressingListener("m_addButton", OnAddButtonLongPressing);
            SetButtonClickListener("m_subButton", OnSubButtonClick);
            SetButtonLongPressingListener("m_subButton", OnSubButtonLongPressing);
            SetButtonClickListener("m_confirmButton", OnConfirmButtonClick);
            SetButtonClickListener("m_bgButton", OnBGButtonClick);
            // Both widget callbacks route into SetCurrentValue, which writes back to these same
            // widgets; the guard flag stops that loop.
            m_itemCountSlider.onValueChanged.AddListener(OnItemCountSliderValueChanged);
            m_itemCountInputField.onValueChanged.AddListener(OnItemInputFieldValueChanged);
        }
        /// <summary>
        /// 初始化面板信息
        /// </summary>
        /// <param name="shopItemInfo">商店物品信息</param>
        /// <param name="resDict">资源字典(存储所有资源)</param>
        public void InitItemInfo(NpcShopMainUITask.NpcShopItemUIInfo shopItemInfo, bool isBuyMode, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_isBuyMode = isBuyMode;
            m_confirmButtonStateCtrl.SetToUIStateExtra(isBuyMode ? "Buy" : "Sell");

            // The config data is used only for the icon update further down.
            var itemConfigData = ClientStoreItemBaseHelper.GetItemConfigData(shopItemInfo.m_itemType, shopItemInfo.m_itemConfigId);
            m_shopItemInfo = shopItemInfo;
            
            //1.面板的名称文本
            var itemNameKey = ClientStoreItemBaseHelper.GetItemNameStringKey(shopItemInfo.m_itemType,
                shopItemInfo.m_itemConfigId);
            string itemNameText =
                GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(itemNameKey);
            m_itemNameText.text = itemNameText;

            //2.面板的描述文本
            if (isBuyMode)
            {
                // Read without a null check, so in buy mode m_shopItemConfigData must be set. When
                // the key is empty, the description text is cleared.
                string desc = shopItemInfo.m_shopItemConfigData.DescStrKey;
                if (!string.IsNullOrEmpty(desc))
                {
                    string itemDescText =
                        GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(desc);
                    m_itemDescText.text = itemDescText;
                }
                else
                {
                    m_itemDescText.text = string.Empty;
                }
            }
            else
            {
                // Sell mode always shows an empty description.
                m_itemDescText.text = string.Empty;
            }

            //3.道具的图标
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(shopItemInfo.m_itemType, itemConfigData, shopItemInfo.m_itemIsBind, false,
                m_itemIconUICtrl, resDict);

            //4.金钱数量
            if (shopItemInfo.m_shopItemConfigData != null)
            {
                string moneyIconPath =
                    ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Currency,
                        (int) shopItemInfo.m_shopItemConfigData.CurrencyType);
                m_moneyIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, moneyIconPath);
                m_priceForOneSellOrBuy = shopItemInfo.m_shopItemConfigData.Price;
            }
            else
            {
                string moneyIconPath =
                    ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Currency,
                        (int) shopItemInfo.m_currencyType);
                m_moneyIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, moneyIconPath);
                m_priceForOneSellOrBuy = shopItemInfo.m_price;
            }
        }

        /// <summary>
        /// The slider is normalized to 0..1 and shows current/max, while the real bounds live in
        /// the fields. The initial count is clamped and drawn at once using the price InitItemInfo
        /// stored.
        /// </summary>
        public void SetItemCountInfo(int minValue, int maxValue, int initValue, int errorCode)
        {
            m_minValue = minValue;
            m_maxValue = maxValue;
            m_itemCountSlider.minValue = 0;                         // slider是0到1的。
            m_itemCountSlider.maxValue = 1;
            SetCurrentValue(initValue);                             // 会刷新UI

            // Stored after the redraw, since only the add-button handler reads it.
            m_errorCode = errorCode;
        }

        /// <summary>
        /// Returns the last clamped count, not raw field text.
        /// </summary>
        public void GetCurrBuyOrSellItemInfo(out NpcShopMainUITask.NpcShopItemUIInfo itemInfo, out int count)
        {
            itemInfo = m_shopItemInfo;
            count = m_currentValue;
        }

        public UIProcess CreatNpcShopBuyOrSellWndUIProcess(bool isShow, bool isImmediateComplete, bool allowToRefreshSameState)
        {
            // Runs a parallel state-effect process on the root state controller.
            var process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo(m_stateCtrl, isShow ? "Show" : "Close", isImmediateComplete, allowToRefreshSameState));
            return process;
        }

        /// <summary>
        /// Clamps, stores and redraws. Max is applied after Min, so if minValue exceeds maxValue
        /// the result is minValue. Example: min 1, max 10, value 15 gives 10.
        /// </summary>
        private void SetCurrentValue(int value)
        {
            if (!m_isNeedSyncFromInputFieldToSlider)
            {
                return;
            }

            m_isNeedSyncFromInputFieldToSlider = false;

            value = Math.Min(value, m_maxValue);        // 限制为不超过可购买的最大数量
            value = Math.Max(value, m_minValue);        // 限制为不小于最小购买数量

            m_currentValue = value;                     // 此时 操作数 小于等于 可购买的最大数量，大于等于 最小购买数量
            UpdateViewOnCurrentValue();                  // 更新到界面上

            m_isNeedSyncFromInputFieldToSlider = true;
        }

        private void UpdateViewOnCurrentValue()
        {
            // 更新
            m_itemCountSlider.value = m_maxValue > 0 ? (float)m_currentValue / m_maxValue : 0;
            m_itemCountInputField.text = m_currentValue.ToString();
            // The float product is truncated by the ulong cast; price 2.5 with count 3 shows 7.
            m_moneyNumText.text = StringFormatUtil.ConvertCountToUnitString((ulong)(m_priceForOneSellOrBuy * m_currentValue), DigitFormatUtil.DigitFormatType.Abbreviation);
        }

        private void OnSubButtonClick(UIControllerBase ctrl)
        {
            // At the minimum this clamps back to the same value, with no tip.
            SetCurrentValue(m_currentValue - 1);
        }

        private void OnSubButtonLongPressing(UIControllerBase ctrl)
        {
            SetCurrentValue(m_currentValue - 1);
        }

        private void OnAddButtonClick(UIControllerBase ctrl)
        {
            // At the cap the count is not changed; a tip explains why. In buy mode, codes -1037
            // and -1038 show the currency-not-enough text named after
            // m_shopItemInfo.m_currencyType, and any other code is shown as stored. Sell mode
            // always uses -732.
            if (m_currentValue == m_maxValue)    // 代表最大可购买的数量
            {
                if (m_isBuyMode)
                {
                    if (m_errorCode == -1037 || m_errorCode == -1038)
                    {
                        TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_CurrencyNotEnough,
                            StringFormatUtil.GetCurrencyTypeName(m_shopItemInfo.m_currencyType));
                    }
                    else
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(m_errorCode);
                    }
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(-732);
                }
                
                return;
            }

            SetCurrentValue(m_currentValue + 1);
        }

        private void OnAddButtonLongPressing(UIControllerBase ctrl)
        {
            // Long pressing at the cap clamps silently and never shows the tip.
            SetCurrentValue(m_currentValue + 1);
        }

        private void OnConfirmButtonClick(UIControllerBase ctrl)
        {
            if (EventOnConfirmButtonClick != null)
            {
                EventOnConfirmButtonClick();
            }
        }

        private void OnItemCountSliderValueChanged(float value)
        {
            // Truncates toward zero: 0.55 with max 10 gives 5. The redraw then snaps the slider to
            // 0.5; its nested change event is dropped by the guard.
            SetCurrentValue((int)(value * m_maxValue));
        }

        private void OnItemInputFieldValueChanged(string str)
        {
            // Empty text, non-numeric text and numbers beyond int range all fail to parse and fall
            // back to the minimum without a tip.
            if (!int.TryParse(str, out var value))
            {
                value = m_minValue;
            }

            // Out-of-range input shows a tip, then is clamped, and the field text is rewritten to
            // the clamped value.
            if (value > m_maxValue)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_GuildTradeCreateOrderInvalidAmount);
            }
            else if (value < m_minValue)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_GuildTradeCreateOrderInvalidAmount);
            }
            
            SetCurrentValue(value);
        }

        private void OnBGButtonClick(UIControllerBase ctrl)
        {
            // Nothing happens unless a listener is subscribed.
            if (EventOnBGButtonClick != null)
            {
                EventOnBGButtonClick();
            }
        }
    }
}
