/*
 * Drives one row of the trade item list. Filling the row writes its name, then UpdateMenuItem
 * refreshes the owned count, the faction credit hint and whether the row can be picked. A row with
 * a nonzero m_factionCreditLevel outside the IlLegalInfo tab gets a disabled toggle and an active
 * button that shows a tip. Other rows pass selection through the toggle to OnMenuItemClick.
 * Returning the row to the pool clears its selection.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class TradeItemMenuItemUIController : CommonMenuItemUIController
    {
        /// <summary>
        /// Bound to the row's own root object, so the whole row acts as the toggle.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx ItemToggle;

        [AutoBind("./ClickImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image ClickImage;

        [AutoBind("./ClickButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ItemButton;

        [AutoBind("./NameText", AutoBindAttribute.InitState.NotInit, false)]
        private Text ItemNameText;
        [AutoBind("./NumberGroup/MumberText", AutoBindAttribute.InitState.NotInit, false)]
        private Text NumberText;
        [AutoBind("./NumberGroup", AutoBindAttribute.InitState.NotInit, false)]
        private CommonUIStateController m_numStateUICtrl;

        [AutoBind("./FactionCreditGroup", AutoBindAttribute.InitState.NotInit, false)]
        private CommonUIStateController FactionCreditGroupCtrl;
        [AutoBind("./FactionCreditGroup/TextGroup/HintText", AutoBindAttribute.InitState.NotInit, false)]
        private Text FactionCreditLevelText;

        /// <summary>
        /// Returns null if the filled data is not a TradeItemMenuItemData.
        /// </summary>
        public TradeItemMenuItemData GetItemData()
        {
            return MenuItemData as TradeItemMenuItemData;
        }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            ItemToggle.onValueChanged.AddListener(OnToggleClick);
            ItemButton.onClick.AddListener(OnButtonClick);
        }

        protected void OnToggleClick(bool isOn)
        {
            // Only switching the toggle on counts as a click; switching it off reports nothing.
            if (isOn)
            {
                OnMenuItemClick();
            }
        }

        private void OnButtonClick()
        {
            var itemData = MenuItemData as TradeItemMenuItemData;
            // This is the level test from UpdateClickState without the tab check; a zero level
            // leaves this method with nothing to do.
            if (itemData.m_factionCreditLevel != 0)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_TradePurchaseFactionCreditLevelNotEnough);
                return;
            }

        }

        protected override void OnSelectImp()
        {
            ItemToggle.isOn = m_isSelect;
        }

        protected override void OnMenuItemFill(object data, Dictionary<string, UnityEngine.Object> assetDict)
        {
            base.OnMenuItemFill(data, assetDict);
            // Because of the as-cast, data of any other type skips the update and the previous
            // labels stay.
            var itemData = data as TradeItemMenuItemData;
            if (itemData != null)
            {
                // The name is written only here; UpdateMenuItem refreshes everything else and can
                // be called again without refilling the row.
                ItemNameText.text = itemData.m_str;
                UpdateMenuItem(itemData);
            }
        }

        protected override void SwitchMenuItemExpandImp()
        {
            
        }

        public void UpdateMenuItem(TradeItemMenuItemData itemData)
        {
            UpdateOwnNum(itemData);
            UpdateFactionCredit(itemData);
            UpdateClickState(itemData);
        }
        
        protected override void OnFreeToUnusedPool()
        {
            base.OnFreeToUnusedPool();
            // Clearing both the toggle and m_isSelect stops a reused pooled row from coming back
            // selected.
            ItemToggle.isOn = false;
            m_isSelect = false;
        }

        public void OnPoolObjectReturnPool()
        {
            OnFreeToUnusedPool();
        }

        private void UpdateOwnNum(TradeItemMenuItemData itemData)
        {
            var count = itemData.m_ownAmount;
            // A count of 0 or less closes the number group, but the text is still written, so it
            // is already current when the group shows again.
            m_numStateUICtrl.SetToUIStateExtra(count > 0 ? "Show" : "Close");
            NumberText.text = StringFormatUtil.ConvertCountToUnitString(count);
        }

        private void UpdateFactionCredit(TradeItemMenuItemData itemData)
        {
            // Non-personal items never show the credit hint.
            if (!itemData.m_isPersonal)
            {
                FactionCreditGroupCtrl.SetToUIStateExtra("Close", false);
                return;
            }

            //商船不需要判断信誉度
            if (itemData.m_curTab == TradeUITaskTabType.IlLegalInfo)
            {
                FactionCreditGroupCtrl.SetToUIStateExtra("Close", false);
                return;
            }

            // Zero hides the hint; any other value is cast to FactionCreditLevel, looked up in
            // config, and its localized name is placed into the purchase hint string.
            if (itemData.m_factionCreditLevel == 0)
            {
                FactionCreditGroupCtrl.SetToUIStateExtra("Close", false);
            }
            else
            {
                FactionCreditGroupCtrl.SetToUIStateExtra("Show", false);
                var creditLevel = (FactionCreditLevel)itemData.m_factionCreditLevel;
                ConfigDataFactionCreditLevelInfo info = TradeUIHelper.GetFactionCreditLevelInfoFromCreditLevel(creditLevel);
                string levelName = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(info.NameStrKey);
                FactionCreditLevelText.text = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_FactionCreditLevelForTradePurchase, levelName);
            }
        }

        private void UpdateClickState(TradeItemMenuItemData itemData)
        {
            // 个人商船如果不满足信誉度，禁止交互且点击赋予一个按钮
            if (itemData.m_curTab != TradeUITaskTabType.IlLegalInfo && itemData.m_factionCreditLevel != 0)
            {
                ItemToggle.interactable = false;
                UnityUtil.SetGameObjectActive(ItemButton.gameObject, true);
            }
            else
            {
                UnityUtil.SetGameObjectActive(ItemButton.gameObject, false);
                ItemToggle.interactable = true;
            }
        }
    }
}
