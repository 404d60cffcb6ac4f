/*
 * Drives the tech upgrade cancel panel. UpdateCancelInfo caches the upgrade info for a tech id and
 * writes the resource return text, after which Update refreshes the remaining time every frame
 * while the panel is active. Button clicks are not handled here but passed out as events, so the
 * owning task decides what confirm, cancel and background clicks do. Until UpdateCancelInfo has
 * stored non-null upgrade info, Update does nothing.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.PlayerContext;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class TechUpgradeCancelUIController : UIControllerBase
    {
        /// <summary>
        /// Set by UpdateCancelInfo and read by Update for its end time.
        /// </summary>
        protected TechUpgradeInfo m_upgradeInfo;

        [AutoBind(".", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_commonUIStateCtrl;

        [AutoBind("./DetailInfo/TimeTemainingText", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit)]
        public Text RestTimeText;

        [AutoBind("./DetailInfo/ResourceBackNumberText", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit)]
        public Text ReturnResText;

        [AutoBind("./DetailInfo/ConfirmButton", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit)]
        public ButtonEx ConfirmButton;

        [AutoBind("./DetailInfo/CancelButton", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit)]
        public ButtonEx CancelButton;

        [AutoBind("./BlackBGImage", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit)]
        public ButtonEx BGButton;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            this.SetButtonClickListener("ConfirmButton", this.OnConfirmButtonClick);
            this.SetButtonClickListener("CancelButton", this.OnCancelButtonClick);
            this.SetButtonClickListener("BGButton", this.OnBGButtonClick);
        }

        public void Update()
        {
            if (m_upgradeInfo == null || !gameObject.activeInHierarchy)
                return;

            // Starts at zero, so once the server time reaches m_endTime the text shows zero
            // instead of a negative span; e.g. end 10:05:00 and server time 10:03:30 give 1 min 30
            // s.
            TimeSpan restTime = default(TimeSpan);
            var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (m_upgradeInfo.m_endTime > ctx.GetCurrServerTime())
            {
                restTime = m_upgradeInfo.m_endTime.Subtract(ctx.GetCurrServerTime());
            }

            RestTimeText.text = StringFormatUtil.ConvertTimpSpanToString(restTime);
        }

        public void UpdateCancelInfo(int techId)
        {
            var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // May be null if the tech has no upgrade info, which leaves Update idle while the
            // return text is still written.
            m_upgradeInfo = ctx.GetLBTech().GetUpgradeInfo(techId);

            // The configured percent is put into the table string as argument {0}, e.g. a value of
            // 50 fills the placeholder with 50.
            int value = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_TechUpgradeCancelCostReturnPercent).Value;
            ReturnResText.text = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_TechUpgrade_CancelReturnResShow), value);
        }

        private void OnConfirmButtonClick(UIControllerBase uCtrl)
        {
            // With no subscriber the click does nothing.
            if (EventOnConfirmButtonClick != null)
                EventOnConfirmButtonClick();
        }

        private void OnCancelButtonClick(UIControllerBase uCtrl)
        {
            if (EventOnCancelButtonClick != null)
                EventOnCancelButtonClick();
        }

        private void OnBGButtonClick(UIControllerBase uCtrl)
        {
            if (EventOnBGButtonClick != null)
                EventOnBGButtonClick();
        }

        public event Action EventOnConfirmButtonClick;
        public event Action EventOnCancelButtonClick;
        public event Action EventOnBGButtonClick;
    }
}
