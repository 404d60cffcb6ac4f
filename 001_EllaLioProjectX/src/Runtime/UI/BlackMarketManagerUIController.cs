/*
 * Shows the black market's tab strip, money bar and back button, all driven by the owning task.
 * The task passes in the offered mode strings through SetAvailableList or SelectByMode, which copy
 * them into m_availableModeList, and the current mode, kept in m_currMode. Every change redraws
 * all seven tabs through UpdateBlackMarkManager: a tab is shown only when its mode string is in
 * the list, and it takes its "Select" look when that string equals the current mode. The money bar
 * is handled apart from the tabs: UpdateMoneyType picks which currency group is visible, and
 * UpdateMoney fills all four amounts.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The frame of the black market: a tab button for each of the task's modes (only the modes
    /// the task offers are shown, the current one chosen), the player's money with the
    /// currencies the current shop takes, and the back button.
    /// </summary>
    public class BlackMarketManagerUIController : UIControllerBase
    {
        /// <summary>
        /// Root state controller; its "Show" and "Close" states are the ones GetShowOrHideUIProcess
        /// plays.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;
        [AutoBind("./BackButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BackButton;
        [AutoBind("./TabGroup/ResourcesShopButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ResourcesShopButton;
        [AutoBind("./TabGroup/FunctionalItemsButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx FunctionalItemsButton;
        [AutoBind("./TabGroup/RechargeButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx RechargeButton;
        [AutoBind("./TabGroup/WeeklyGiftPackButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx WeeklyGiftPackButton;
        [AutoBind("./TabGroup/DailyGiftPackgeButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx DailyGiftPackgeButton;
        [AutoBind("./TabGroup/GiftPackageButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx GiftPackageButton;
        [AutoBind("./TabGroup/MonthCardButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx MonthCardButton;
        /// <summary>
        /// One state controller for the whole money group; UpdateMoneyType switches it between the
        /// "GuildTrade", "PersonalTrade" and "IrMoney" states, which decide which amounts are
        /// visible.
        /// </summary>
        [AutoBind("./MoneyGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController MoneyGroupStateCtrl;
        [AutoBind("./MoneyGroup/BindMoney/MoneyText", AutoBindAttribute.InitState.NotInit, false)]
        public Text BindMoneyText;
        [AutoBind("./MoneyGroup/BindMoney/AddButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BindMoneyAddButton;
        [AutoBind("./MoneyGroup/PersonalTradeMoney/MoneyText", AutoBindAttribute.InitState.NotInit, false)]
        public Text PersonalTradeMoneyText;
        [AutoBind("./MoneyGroup/PersonalTradeMoney/AddButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx PersonalTradeMoneyAddButton;
        [AutoBind("./MoneyGroup/GuildTradeMoney/MoneyText", AutoBindAttribute.InitState.NotInit, false)]
        public Text GuildTradeMoneyText;
        [AutoBind("./MoneyGroup/GuildTradeMoney/AddButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx GuildTradeMoneyAddButton;
        [AutoBind("./MoneyGroup/IrMoney/MoneyText", AutoBindAttribute.InitState.NotInit, false)]
        public Text IrMoneyText;
        [AutoBind("./MoneyGroup/IrMoney/AddButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx IrMoneyAddButton;

        /// <summary>
        /// Used both for the resource shop tab and in UpdateMoneyType, so the tab and the currency
        /// choice always test the same mode string.
        /// </summary>
        private const string ModeResourceShop = "ResourceShop";
        /// <summary>
        /// Holds a copy of the task's offered modes rather than the caller's list, so later changes
        /// to that list have no effect until it is passed in again.
        /// </summary>
        private readonly List<string> m_availableModeList = new List<string>();
        /// <summary>
        /// Null until SelectByMode runs; while it is null, no tab is in its "Select" state.
        /// </summary>
        private string m_currMode;

        /// <summary>
        /// Shows the tab buttons of the given modes and hides the others.
        /// </summary>
        public void SetAvailableList(List<string> modeList)
        {
            // The list is cleared first, so a null argument leaves no mode offered and hides every
            // tab.
            m_availableModeList.Clear();
            if (modeList != null)
            {
                m_availableModeList.AddRange(modeList);
            }
            UpdateBlackMarkManager();
        }

        /// <summary>
        /// Chooses the tab of the mode; the modes are the ones the task offers.
        /// </summary>
        public void SelectByMode(string mode, List<string> modeList)
        {
            // Unlike SetAvailableList, a null list here keeps the modes already stored, so the
            // task can change only the selection.
            m_currMode = mode;
            if (modeList != null)
            {
                m_availableModeList.Clear();
                m_availableModeList.AddRange(modeList);
            }
            UpdateBlackMarkManager();
        }

        /// <summary>
        /// Draws the tab buttons again: shown for the offered modes, chosen for the current one.
        /// </summary>
        public void UpdateBlackMarkManager()
        {
            // Each tab is tied to one fixed mode string. A mode the task offers that is not among
            // these strings gets no button, and a tab whose string is never offered stays hidden.
            UpdateTabButton(ResourcesShopButton, ModeResourceShop);
            UpdateTabButton(FunctionalItemsButton, "IrShop");
            UpdateTabButton(RechargeButton, "Recharge");
            UpdateTabButton(WeeklyGiftPackButton, "WeeklyGiftPackage");
            UpdateTabButton(DailyGiftPackgeButton, "DailyGiftPackage");
            UpdateTabButton(GiftPackageButton, "GiftPackage");
            UpdateTabButton(MonthCardButton, "MonthCard");
        }

        /// <summary>
        /// The currencies shown: the resource shop takes the guild's or the player's trade money
        /// by its category; the other shops take IR money.
        /// </summary>
        public void UpdateMoneyType(string mode, ResourceShopItemCategory resourceShopCategory)
        {
            string state;
            // Example: mode "ResourceShop" with the guild shop category gives "GuildTrade", and
            // with any other category "PersonalTrade"; every other mode, such as "IrShop", gives
            // "IrMoney".
            if (mode == ModeResourceShop)
            {
                state = resourceShopCategory == ResourceShopItemCategory.ResourceShopItemCategory_GuildShop ? "GuildTrade" : "PersonalTrade";
            }
            else
            {
                state = "IrMoney";
            }
            MoneyGroupStateCtrl.SetToUIStateExtra(state, true, true, null);
        }

        /// <summary>
        /// Fills every amount whichever currency group is visible, so switching the group later
        /// needs no new call.
        /// </summary>
        public void UpdateMoney(ulong bindMoney, ulong tradeMoney, ulong irMoney, ulong guildTradeMoney)
        {
            // N0 gives a whole number with the current culture's group separator; for example,
            // 1234567 shows as 1,234,567 under an English culture.
            BindMoneyText.text = bindMoney.ToString("N0");
            PersonalTradeMoneyText.text = tradeMoney.ToString("N0");
            IrMoneyText.text = irMoney.ToString("N0");
            GuildTradeMoneyText.text = guildTradeMoney.ToString("N0");
        }

        /// <summary>
        /// Can only narrow what the mode list allows: the gift package tab appears only when it is
        /// both enabled and offered. A later UpdateBlackMarkManager resets the tab to match the
        /// list alone, so this has to be called again after it.
        /// </summary>
        public void EnableSpecialGiftPackageButton(bool isEnable)
        {
            GiftPackageButton.gameObject.SetActive(isEnable && m_availableModeList.Contains("GiftPackage"));
        }

        /// <summary>
        /// Plays the root controller's "Show" or "Close" state as one parallel UI process that the
        /// task runs.
        /// </summary>
        public UIProcess GetShowOrHideUIProcess(bool isShow, bool immediateComplete = false, bool allowToRefreshSameState = true)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(m_stateCtrl, isShow ? "Show" : "Close", immediateComplete, allowToRefreshSameState));
        }

        /// <summary>
        /// Step shared by every tab in the redraw. The tab's active state follows the list, and the
        /// look is set only on shown tabs that carry a CommonUIStateController; a tab without one
        /// appears with no selected look.
        /// </summary>
        private void UpdateTabButton(ButtonEx button, string mode)
        {
            bool isAvailable = m_availableModeList.Contains(mode);
            button.gameObject.SetActive(isAvailable);
            if (isAvailable)
            {
                var stateCtrl = button.GetComponent<CommonUIStateController>();
                if (stateCtrl != null)
                {
                    stateCtrl.SetToUIStateExtra(mode == m_currMode ? "Select" : "Normal", true, true, null);
                }
            }
        }
    }
}
