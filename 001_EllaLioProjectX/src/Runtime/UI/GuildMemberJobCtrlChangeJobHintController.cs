/*
 * Shows a confirmation popup for appointing a guild member to a job or removing them from one.
 * UpdateView stores the member, the job and the mode, and fills the texts and icon. Show picks its
 * root state from the mode stored last. Confirm raises EventOnConfirmClick with those stored
 * values and leaves any action, including hiding the popup, to the listener. Cancel only closes
 * the popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using EllaLio.ProjectX.Common;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildMemberJobCtrlChangeJobHintController : UIControllerBase
    {
        /// <summary>
        /// Raised only by the confirm button, with the values stored by the last UpdateView.
        /// </summary>
        public event Action<GuildMemberInfo, GuildJobType, bool> EventOnConfirmClick;

        [AutoBind("./ContentGroup/TextGroup/MemberName", AutoBindAttribute.InitState.NotInit, false)]
        public Text PrefixText;
        [AutoBind("./ContentGroup/TextGroup/JobText", AutoBindAttribute.InitState.NotInit, false)]
        public Text PostfixText;
        [AutoBind("./ContentGroup/TextGroup/JobIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image JobIcon;

        [AutoBind("./ContentGroup/Buttons/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button ConfirmButton;
        [AutoBind("./ContentGroup/Buttons/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button CancelButton;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController RootState;
        [AutoBind("./BlackBGImage", AutoBindAttribute.InitState.NotInit, false)]
        public Button BkgButton;

        private GuildJobType m_job;
        private GuildMemberInfo m_memberInfo;
        /// <summary>
        /// Defaults to appoint, so calling Show before any UpdateView uses "AppointShow".
        /// </summary>
        private bool m_isAppoint = true;

        public void Show(bool show, bool immediate = false)
        {
            string state = string.Empty;
            if(show)
            {
                // Reads the mode stored by UpdateView, so call UpdateView first or the popup can
                // open in the wrong mode.
                state = m_isAppoint == true? "AppointShow" : "RemoveShow";
            }
            else
            {
                state = "Close";
            }
            this.RootState.SetToUIStateExtra(state, false, true, null);
        }

        public void UpdateView(bool isAppoint, GuildJobType job, GuildMemberInfo memberInfo, Dictionary<string, UnityEngine.Object> resData)
        {
            m_isAppoint = isAppoint;
            m_memberInfo = memberInfo;
            m_job = job;
            string tip = string.Empty;
            if(isAppoint)
            {
                tip = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_AppointJobMsgBoxTip);
            }
            else
            {
                tip = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_RemoveOfficeMsgBoxTip);
            }
            // The tip from the string table is used as a format string, and the member's name
            // replaces its {0} placeholder.
            this.PrefixText.text = string.Format(tip, memberInfo.m_runtimeInfo.m_name);
            var jobIconPath = GuildUIHelper.GetGuildJobResPathByJob(job);
            this.JobIcon.sprite = CommonUIUtil.GetSpriteFromCache(resData, jobIconPath, true);
            // The job enum value, cast to int, is used as the config id to look up the job's name
            // key.
            var jobInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildJobInfo((int)job);
            this.PostfixText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(jobInfo.NameStrKey);
        }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // Listeners are attached by button name, and these names match the bound button
            // fields.
            this.SetButtonClickListener("ConfirmButton", new Action<UIControllerBase>(OnConfirmButtonClick));
            this.SetButtonClickListener("CancelButton", new Action<UIControllerBase>(OnCancelButtonClick));
        }

        private void OnConfirmButtonClick(UIControllerBase ctrl)
        {
            // With no subscribers, confirming does nothing and the popup stays open.
            if (this.EventOnConfirmClick != null)
            {
                this.EventOnConfirmClick.Invoke(m_memberInfo, m_job, m_isAppoint);
            }
        }

        private void OnCancelButtonClick(UIControllerBase ctrl)
        {
            // Cancelling always goes to the "Close" state, whatever the mode.
            this.Show(false, false);
        }

    }
}
