using System;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The panel for donating trade money to the guild wallet: what the player gave today out of
    /// the daily cap, the amount to give now (typed in, or stepped with the add and remove
    /// buttons, never past what the player may still give today) and the player's money.
    /// </summary>
    public class DonateTradeMoneyPanelUIController : UIControllerBase
    {
        private const string StateShow = "Show";
        private const string StateClose = "Close";
        /// <summary>
        /// The amount one press of the add or remove button changes the donation by.
        /// </summary>
        private const int DonateCountStep = 1000;

        private int m_donateCount;
        private int m_donateCountMax;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_panelStateCtrl;
        [AutoBind("./DonateGroup/TodayText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TodayDonateText;
        [AutoBind("./DonateGroup/CountInputField", AutoBindAttribute.InitState.NotInit, false)]
        public InputField DonateCountInputField;
        [AutoBind("./DonateGroup/AddButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button AddButton;
        [AutoBind("./DonateGroup/RemoveButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button RemoveButton;
        [AutoBind("./MoneyGroup/BindMoneyText", AutoBindAttribute.InitState.NotInit, false)]
        public Text BindMoneyText;
        [AutoBind("./MoneyGroup/TradeMoneyText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TradeMoneyText;
        [AutoBind("./MoneyGroup/RealMoneyText", AutoBindAttribute.InitState.NotInit, false)]
        public Text RealMoneyText;
        [AutoBind("./ButtonGroup/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button CancelButton;
        [AutoBind("./ButtonGroup/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button ConfirmButton;

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            DonateCountInputField.onEndEdit.AddListener(OnDonateCountInputEnd);
        }

        public UIProcess GetGuildWalletUIProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(m_panelStateCtrl, isShow ? StateShow : StateClose, immediateComplete, allowToRefreshSameState));
        }

        /// <summary>
        /// donatedToday of the daily cap; reachableTotal is the most today's total may come to
        /// (the cap, or less when the player holds less trade money), so the amount to give now
        /// runs from 0 to reachableTotal - donatedToday. The amount starts at 0.
        /// </summary>
        public void UpdateDonateTradeMoneyPanelUI(int donatedToday, int donateCountCap, int reachableTotal)
        {
            TodayDonateText.text = string.Format("{0}/{1}", donatedToday, donateCountCap);
            m_donateCountMax = Math.Max(0, reachableTotal - donatedToday);
            SetDonateCount(0);
        }

        public void UpdatePlayerMoneyUI(ulong bindMoney, ulong tradeMoney, ulong realMoney)
        {
            BindMoneyText.text = StringFormatUtil.ConvertCountToUnitString(bindMoney);
            TradeMoneyText.text = StringFormatUtil.ConvertCountToUnitString(tradeMoney);
            RealMoneyText.text = StringFormatUtil.ConvertCountToUnitString(realMoney);
        }

        public int GetNeedDonateCount()
        {
            return m_donateCount;
        }

        /// <summary>
        /// One step up or down, kept within 0 and what may still be given today.
        /// </summary>
        public void ChangeDonateCountByButton(bool isAdd)
        {
            long count = (long)m_donateCount + (isAdd ? DonateCountStep : -DonateCountStep);
            SetDonateCount((int)Math.Max(0L, Math.Min(count, m_donateCountMax)));
        }

        private void OnDonateCountInputEnd(string text)
        {
            long count;
            if (!long.TryParse(text, out count))
            {
                count = 0;
            }
            SetDonateCount((int)Math.Max(0L, Math.Min(count, m_donateCountMax)));
        }

        private void SetDonateCount(int count)
        {
            m_donateCount = count;
            DonateCountInputField.text = count.ToString();
            AddButton.interactable = count < m_donateCountMax;
            RemoveButton.interactable = count > 0;
            ConfirmButton.interactable = count > 0;
        }
    }
}
