/*
 * Fills and animates the month-card subscription panel for MonthCardSubscriptionTask. The task
 * asks it for Show and Close state processes, calls UpdateContent to fill price, currency and
 * description from the recharge goods data, and asks it for the agreement and privacy URLs when a
 * link is clicked. The platform decides which section is used: Android reads and writes the Google
 * Play section, while iOS and every other platform use the iOS section. This matches the state
 * that OnBindFiledsCompleted picks for the tip panel.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    ///     月卡订阅控制器
    /// </summary>
    public sealed class MonthCardSubscriptionUIController : UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;

        [AutoBind("./BGImages/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CloseBtn;

        [AutoBind("./BGImages/BgButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BGBtn;

        [AutoBind("./PrivilegeDescTipPanel/ConfirmButtonGroup/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BuyBtn;

        /// <summary>
        /// Each link button and its Text share one path, so the URL is the text shown on that
        /// button, and GetAgreementUrl and GetPrivicyUrl return these texts.
        /// </summary>
        [AutoBind("./PrivilegeDescTipPanel/Scroll View/Viewport/Content/IOSDetailInfo/URLGroup/URLButton01",
            AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx UserAgreementLinkButtonIOS;

        [AutoBind("./PrivilegeDescTipPanel/Scroll View/Viewport/Content/IOSDetailInfo/URLGroup/URLButton01",
            AutoBindAttribute.InitState.NotInit, false)]
        public Text UserAgreementLinkTextIOS;

        [AutoBind("./PrivilegeDescTipPanel/Scroll View/Viewport/Content/IOSDetailInfo/URLGroup/URLButton02",
            AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx UserPrivacyLinkButtonIOS;

        [AutoBind("./PrivilegeDescTipPanel/Scroll View/Viewport/Content/IOSDetailInfo/URLGroup/URLButton02",
            AutoBindAttribute.InitState.NotInit, false)]
        public Text UserPrivacyLinkTextIOS;

        [AutoBind("./PrivilegeDescTipPanel/Scroll View/Viewport/Content/GoogleplayDetailInfo/URLGroup/URLButton01",
            AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx UserAgreementLinkButtonGP;

        [AutoBind("./PrivilegeDescTipPanel/Scroll View/Viewport/Content/GoogleplayDetailInfo/URLGroup/URLButton01",
            AutoBindAttribute.InitState.NotInit, false)]
        public Text UserAgreementLinkTextGP;

        [AutoBind("./PrivilegeDescTipPanel/Scroll View/Viewport/Content/GoogleplayDetailInfo/URLGroup/URLButton02",
            AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx UserPrivacyLinkButtonGP;

        [AutoBind("./PrivilegeDescTipPanel/Scroll View/Viewport/Content/GoogleplayDetailInfo/URLGroup/URLButton02",
            AutoBindAttribute.InitState.NotInit, false)]
        public Text UserPrivacyLinkTextGP;

        [AutoBind("./PrivilegeDescTipPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController PrivilegeDescTipUIStateCtrl;

        [AutoBind("./PrivilegeDescTipPanel/Scroll View/Viewport/Content/IOSDetailInfo/IOSDescText",
            AutoBindAttribute.InitState.NotInit, false)]
        public Text IOSDescText;

        [AutoBind("./PrivilegeDescTipPanel/Scroll View/Viewport/Content/GoogleplayDetailInfo/DescText",
            AutoBindAttribute.InitState.NotInit, false)]
        public Text GPDescText;

        [AutoBind("./PrivilegeDescTipPanel/ConfirmButtonGroup/ConfirmButton/CostGroup/CostText",
            AutoBindAttribute.InitState.NotInit, false)]
        public Text CostText;

        [AutoBind("./PrivilegeDescTipPanel/ConfirmButtonGroup/ConfirmButton/CostGroup/CostIconText",
            AutoBindAttribute.InitState.NotInit, false)]
        public Text CostCurrency;

        /// <summary>
        /// Drives the root state controller: isShow picks the "Show" or "Close" state and immediate
        /// is passed through. So the task's close call with (false, true) jumps straight to
        /// "Close".
        /// </summary>
        public UIProcess GetSubscriptionUIProcess(bool isShow, bool immediate)
        {
            UIPlayingEffectInfo playingEffectInfo = new UIPlayingEffectInfo(this.m_stateCtrl,
                isShow ? "Show" : "Close", immediate, false);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo[]
                {
                    playingEffectInfo
                });
        }

        /// <summary>
        /// Android returns the Google Play text; iPhone and any other platform, such as the editor,
        /// get the iOS text.
        /// </summary>
        public string GetAgreementUrl()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                return this.UserAgreementLinkTextGP.text;
            }

            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return this.UserAgreementLinkTextIOS.text;
            }

            return this.UserAgreementLinkTextIOS.text;
        }

        /// <summary>
        /// Follows the same platform rule as GetAgreementUrl, for the privacy link.
        /// </summary>
        public string GetPrivicyUrl()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                return this.UserPrivacyLinkTextGP.text;
            }

            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return this.UserPrivacyLinkTextIOS.text;
            }

            return this.UserPrivacyLinkTextIOS.text;
        }

        public void UpdateContent(LBRechargeMonthlyCard cardInfo)
        {
            // The price comes from the SDK's recharge goods entry for this card's id, not from the
            // card itself. If the SDK has no entry for it, nothing on the panel changes and
            // earlier texts stay.
            ProjectXPlayerContext playerCtx =
                EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockClientSdkInterface lbsdkInterface = playerCtx.GetLBSdkInterface();
            RechargeGoodsInfo rechargeGoodsInfo = lbsdkInterface.GetRechargeGoodsInfo(RechargeGoodsType.MonthlyCard,
                cardInfo.m_readonlyInfo.m_id);
            if (rechargeGoodsInfo != null)
            {
                // The display price is cast to float and formatted. CostText then joins it with
                // the month unit string as "{price}/{unit}"; for example, price text P and unit U
                // give "P/U".
                string text = StringFormatUtil.ConvertFloatToRemain2BehindPointString(
                    (float) rechargeGoodsInfo.m_displayPrice);
                this.CostText.text = string.Format("{0}/{1}", text,
                    StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_UnitMonthString, new object[0]));
                this.CostCurrency.text = rechargeGoodsInfo.m_displayCurrency;
                string stringInDefaultStringTable =
                    StringTableProvider.GetStringInDefaultStringTable(cardInfo.m_confInfo.NameStrKey);
                // The description template gets three arguments in this order: the card's
                // localized name, the display currency and the formatted price text.
                string text2 = StringFormatUtil.GetStringInStringTableWithId(
                    StringTableId.StringTableId_MonthCardSubscriptionDesc,
                    new object[]
                        {stringInDefaultStringTable, rechargeGoodsInfo.m_displayCurrency, text});
                // Only the section for the running platform gets the text. Platforms other than
                // Android and iPhone write the iOS section, in line with the tip panel state.
                if (Application.platform == RuntimePlatform.Android)
                {
                    this.GPDescText.text = text2;
                }
                else if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    this.IOSDescText.text = text2;
                }
                else
                {
                    this.IOSDescText.text = text2;
                }
            }
        }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // Switches the tip panel to the Android or Ios extra state right after binding, so the
            // visible section matches the one used by GetAgreementUrl, GetPrivicyUrl and
            // UpdateContent. Changing the platform rule in one place needs the same change in the
            // others.
            this.PrivilegeDescTipUIStateCtrl.SetToUIStateExtra(
                Application.platform == RuntimePlatform.Android ? "Googlepaly" : "Ios", true, true, null);
        }
    }
}
