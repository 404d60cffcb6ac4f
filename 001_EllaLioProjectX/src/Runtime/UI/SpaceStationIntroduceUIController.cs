/*
 * Drives a space station's introduction panel: it shows the station name and description, opens
 * and closes a detail sub-panel, and toggles notification buttons (battle pass, month card, gift
 * package, operating activity, investigate). SetStationInfo stores the solar system and station
 * ids that the two read-only properties expose. The detail panel's active state is the shared
 * state read by ChangeDetailState and ShowOrHideDetail, and both switch the battle pass effect to
 * the opposite of the detail panel's new state.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Runtime.SDK;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SpaceStationIntroduceUIController : UIControllerBase
    {
        private int m_solarSystemID;
        private int m_spaceStationId;
        /// <summary>
        /// Bound with NotInit on the root node; ShowShowPanelAnimation plays its "Show" state.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController IntroducePanelStateCtrl;
        [AutoBind("./DescriptionButton")]
        public Button DescriptionButton;
        [AutoBind("./BackGroundButton")]
        public Button BackGroundButton;

        [AutoBind("./DescriptionImage")]
        public CommonUIStateController DetailPanelStateCtrl;
        [AutoBind("./DescriptionImage/FrameImage/BGImage/DetailInfo/TitleGroup01/NameText01")]
        public Text StationName;
        [AutoBind("./DescriptionButton/NameText")]
        public Text StationNameInDetail;
        [AutoBind("./DescriptionImage/FrameImage/BGImage/DetailInfo/DescriptionText")]
        public Text StationDescText;

        [AutoBind("./RechargeNotifyRoot/InvestigateButton")]
        public ButtonEx InvestigateButton;

        #region 充值通知按钮
        [AutoBind("./RechargeNotifyRoot/ReportButton")]
        public ButtonEx m_reportButton;

        // 战令
        [AutoBind("./RechargeNotifyRoot/BattlePassButton")]
        public GameObject BattlePassGo;
        /// <summary>
        /// Bound to the same node as BattlePassGo: one reference is for visibility, the other for
        /// the button component. MonthCard, GiftPackage and OperatingActivity pair up the same way.
        /// </summary>
        [AutoBind("./RechargeNotifyRoot/BattlePassButton")]
        public ButtonEx BattlePassButton;
        [AutoBind("./RechargeNotifyRoot/BattlePassButton/RedImage")]
        public GameObject BattlePassButtonRedImage;
        [AutoBind("./RechargeNotifyRoot/BattlePassButton/FX_UI_SpaceStationMedal")]
        public CommonUIStateController BattlePassEffectStateCtrl;

        // 月卡
        [AutoBind("./RechargeNotifyRoot/MonthCardButton")]
        public GameObject MonthCardGo;
        [AutoBind("./RechargeNotifyRoot/MonthCardButton")]
        public ButtonEx MonthCardButton;

        // 礼包
        [AutoBind("./RechargeNotifyRoot/GiftPackageButton")]
        public GameObject GiftPackageGo;
        [AutoBind("./RechargeNotifyRoot/GiftPackageButton")]
        public ButtonEx GiftPackageButton;

        // 运营活动 暂叫棒棒糖
        [AutoBind("./RechargeNotifyRoot/SignButton")]
        public GameObject OperatingActivityGo;
        [AutoBind("./RechargeNotifyRoot/SignButton")]
        public ButtonEx OperatingActivityButton;
        #endregion

        protected override void OnBindFiledsCompleted()
        {
            // Set before the base call so the flag is already in place while the base completes
            // binding.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            BackGroundButton.gameObject.SetActive(false);
        }

        public void SetStationInfo(int solarsyatemId,int spaceStationId, string name, string desc)
        {
            m_solarSystemID = solarsyatemId;
            m_spaceStationId = spaceStationId;
            // The same name is written to both the detail panel title and the description button
            // label.
            StationName.text = name;
            StationNameInDetail.text = name;
            StationDescText.text = desc;
           
        }

        public void ShowOrHideIntroducePanel(bool show)
        {
            this.gameObject.SetActive(show);
        }

        public void ShowShowPanelAnimation()
        {
            // The detail panel is switched off directly, not through its state controller, so the
            // next ChangeDetailState reads it as closed and plays "PanelOpen".
            IntroducePanelStateCtrl.SetToUIStateExtra("Show");
            BackGroundButton.gameObject.SetActive(false);
            DetailPanelStateCtrl.gameObject.SetActive(false);
        }


        public void ChangeDetailState()
        {
            // activeInHierarchy is also false when a parent is inactive, so a hidden introduce
            // panel counts as a closed detail panel. Example: if the detail is active, isOpen is
            // true, "PanelClose" plays and the effect is enabled.
            var isOpen = DetailPanelStateCtrl.gameObject.activeInHierarchy;
            DetailPanelStateCtrl.SetToUIStateExtra(isOpen ? "PanelClose" : "PanelOpen");
            EnableBattlePassEffect(isOpen);//详情面板开启时禁用战令动效
        }

        public void ShowOrHideDetail(bool show)
        {
            // Returns early when the detail panel is already in the requested state, so no state
            // is replayed and the effect is left as it is.
            if (show == DetailPanelStateCtrl.gameObject.activeInHierarchy)
            {
                return;
            }
            DetailPanelStateCtrl.SetToUIStateExtra(show ? "PanelOpen" : "PanelClose", false, false, null);
            EnableBattlePassEffect(!show);//详情面板开启时禁用战令动效
        }


        public void EnableGiftPackageNotify(bool enable)
        {
            UnityUtil.SetGameObjectActive(this.GiftPackageGo, enable);
        }

        public int SolarystemID => m_solarSystemID;

        public int SpaceStationId => m_spaceStationId;

        public void EnableMonthCardNotify(bool enable)
        {
            UnityUtil.SetGameObjectActive(this.MonthCardGo, enable);
        }
        
        public void EnableOperatingActivityButton(bool enable)
        {
            // The button stays hidden whenever SDKHelper.IsIosReview is set, whatever the caller
            // passes.
            UnityUtil.SetGameObjectActive(this.OperatingActivityGo, enable && !SDKHelper.IsIosReview);
        }
        
        public void UpdateInvestigateButtonState(bool isShow)
        {
            // Same rule as the operating activity button: it is visible only if isShow is true and
            // IsIosReview is false.
            InvestigateButton.gameObject.SetActive(isShow && !SDKHelper.IsIosReview);
        }

        public void EnableBattlePassEffect(bool enable)
        {
            BattlePassEffectStateCtrl.SetToUIStateExtra(enable ? "Show" : "Close");
        }
    }
}
