/*
 * Shows one donation log row: the caller passes the row's parity and a GuildCurrencyLogInfo, and
 * the row sets its background state, time, operator name and signed amount. The scroll item
 * component is found once bindings complete, and the fill action is handed to its
 * EventOnUIItemNeedFill.
 */
using System;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// A row of the guild wallet's short donation log: when, who and how much, on an alternating
    /// background. It sits on a loop scroll list cell, which asks for its fill.
    /// </summary>
    public class DonateTradeMoneySimpleLogItemUIController : UIControllerBase
    {
        public ScrollItemBaseUIController m_scrollCtrl;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController BgStateCtrl;
        [AutoBind("./TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TimeText;
        [AutoBind("./NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text NameText;
        [AutoBind("./CountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CountText;

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // Found on the same GameObject after binding, so Init, RegisterItemNeedFillEvent and
            // GetItemIndex work only after this step.
            m_scrollCtrl = gameObject.GetComponent<ScrollItemBaseUIController>();
        }

        public void Init(bool careItemClick)
        {
            m_scrollCtrl.Init(this, careItemClick);
        }

        public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            // Handlers add up with +=, so registering the same action twice makes it run twice per
            // fill.
            m_scrollCtrl.EventOnUIItemNeedFill += action;
        }

        public int GetItemIndex()
        {
            return m_scrollCtrl.ItemIndex;
        }

        public void UpdateSimpleLogItem(bool isEvenRow, GuildCurrencyLogInfo logInfo)
        {
            BgStateCtrl.SetToUIStateExtra(isEvenRow ? "Bg" : "NoBg", false, false);
            TimeText.text = StringFormatUtil.GetDateStringFromDateTime(logInfo.m_time);
            NameText.text = logInfo.m_operatorName;
            // Positive amounts get an explicit plus, e.g. 500 shows "+500"; zero shows "0" and
            // negatives keep their minus.
            CountText.text = logInfo.m_changeCount > 0 ? "+" + logInfo.m_changeCount : logInfo.m_changeCount.ToString();
        }
    }
}
