/*
 * Controls a confirmation dialog for issuing a guild action. UpdateView fills in the expiry text
 * and the cost, and Show refreshes the guild's current information points each time the dialog
 * opens. Confirm and cancel both hide the dialog, and only confirm raises EventOnConfirmClick for
 * the caller.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuidActionIssueHintUIController : UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_state;

        [AutoBind("./ContentGroup/HintText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_hintText;

        [AutoBind("./ContentGroup/GuildItemCountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_ownMoneyCount;

        [AutoBind("./ContentGroup/IssueItemCountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_needMoneyCount;

        [AutoBind("./ContentGroup/Buttons/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_confirmBtn;

        [AutoBind("./ContentGroup/Buttons/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_cancelBtn;           

        /// <summary>
        /// Shows or hides by switching the root state controller between its "Show" and "Close"
        /// states; the owned amount is refreshed only when showing.
        /// </summary>
        public void Show(bool show)
        {
            if (show)
            {
                UpdateOwnMoney();
                m_state.SetToUIStateExtra("Show", false, true, null);
            }
            else 
            {
                m_state.SetToUIStateExtra("Close", false, true, null);
            }
        }

        /// <summary>
        /// Formats the warning string with the action's expiry time and shows the cost. At one day
        /// or more the time is given as whole hours, for example 172800 seconds gives 48 plus the
        /// hour unit, and 90000 seconds gives 25. The cast drops any part of an hour.
        /// </summary>
        public void UpdateView(ConfigDataGuildActionInfo data, UInt64 cost)
        {
            var text = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildActionIssueWarning);
            var timeSpan = TimeSpan.FromSeconds(data.ExpiryTime);
            var timeText = StringFormatUtil.GetTimeSpanMaxUnitString(timeSpan);
            if (timeSpan.TotalDays >= 1)
            {
                timeText = (int)timeSpan.TotalHours + StringFormatUtil.GetUnitHourString();
            }
            m_hintText.text = string.Format(text, timeText);
            m_needMoneyCount.text = cost.ToString();
        }

        /// <summary>
        /// AutoInitLocalizedString is set before base.OnBindFiledsCompleted runs; the button
        /// listeners are attached after it.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            SetButtonClickListener("m_confirmBtn", OnConfirmClick);
            SetButtonClickListener("m_cancelBtn", OnCancelClick);
        }

        /// <summary>
        /// Clears the text first, so when the player has no guild the field shows nothing rather
        /// than an old value.
        /// </summary>
        private void UpdateOwnMoney() 
        {
            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var guild = ctx.GetLBGuild();
            var party = guild.GetSelfGuild();
            m_ownMoneyCount.text = string.Empty;
            if (party != null)
            {
                UInt64 broadcastValue = party.GetCurrencyInfo().m_informationPoint;
                m_ownMoneyCount.text = broadcastValue.ToString();
            }
        }

        /// <summary>
        /// Hides before raising the event; with no subscribers the null-conditional call does
        /// nothing.
        /// </summary>
        private void OnConfirmClick(UIControllerBase ctrl)
        {
            Show(false);
            EventOnConfirmClick?.Invoke();
        }

        private void OnCancelClick(UIControllerBase ctrl)
        {
            Show(false);
        }

        public event Action EventOnConfirmClick;
    }
}
