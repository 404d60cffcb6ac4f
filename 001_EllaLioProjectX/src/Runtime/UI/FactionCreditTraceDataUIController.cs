using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The scan window of a faction credit trace quest: the quest and what it asks to scan (a
    /// star, a planet or the whole solar system), the record button that starts a scan, the
    /// scan's progress wave and its result, and the detail tip of the quest.
    /// </summary>
    public class FactionCreditTraceDataUIController : UIControllerBase
    {
        private const string StateNormal = "Normal";
        private const string StateScanning = "Scanning";
        private const string StateSuccess = "Success";
        private const string StateFail = "Fail";

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_mainStateCtrl;
        [AutoBind("./ScanTypeGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ScanTypeUIState;
        [AutoBind("./QuestNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text QuestNameText;
        [AutoBind("./QuestCondText", AutoBindAttribute.InitState.NotInit, false)]
        public Text QuestCondText;
        [AutoBind("./ScanGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ScanResultUIState;
        [AutoBind("./ScanGroup/WaveImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image WaveImage;
        [AutoBind("./ScanGroup/RecordButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button RecordButton;
        [AutoBind("./ButtonGroup/YesButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button YesButton;
        [AutoBind("./CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button CloseButton;
        [AutoBind("./IconImageButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button IconImageButton;
        [AutoBind("./DetailInfoPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController DetailInfoPanelUIState;
        [AutoBind("./DetailInfoPanel/CloseTipButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button CloseTipButton;
        [AutoBind("./DetailInfoPanel/DescText", AutoBindAttribute.InitState.NotInit, false)]
        public Text DetailDescText;

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
        }

        /// <summary>
        /// The window before a scan: the scan type's state (Fixed, Planet or Galaxy), the quest's
        /// name, its first completion condition and description, the wave empty and the record
        /// button ready.
        /// </summary>
        public void UpdateViewScan(string scanTypeState, bool checkResult, QuestCompleteCondInfo completeCond, ConfigDataQuestInfo questInfo)
        {
            if (!string.IsNullOrEmpty(scanTypeState))
            {
                ScanTypeUIState.SetToUIStateExtra(scanTypeState, false, true);
            }
            QuestNameText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(questInfo.NameStrKey);
            QuestCondText.text = QuestUIHelper.GetQuestCompleteCondString(questInfo);
            DetailDescText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(questInfo.DescStrKey);
            ScanResultUIState.SetToUIStateExtra(StateNormal, false, true);
            SetCurStateImage(0f, checkResult);
            RecordButton.gameObject.SetActive(true);
        }

        /// <summary>
        /// The scan under way: the wave filled to progress (0 to 1).
        /// </summary>
        public void SetCurStateImage(float progress, bool checkResult)
        {
            if (progress > 0f)
            {
                ScanResultUIState.SetToUIStateExtra(StateScanning, false, false);
            }
            WaveImage.fillAmount = Mathf.Clamp01(progress);
        }

        /// <summary>
        /// The scan's end: its result shown, the wave full and the record button back.
        /// </summary>
        public void UpdateViewCheckEnd(bool checkResult)
        {
            WaveImage.fillAmount = 1f;
            ScanResultUIState.SetToUIStateExtra(checkResult ? StateSuccess : StateFail, false, true);
            RecordButton.gameObject.SetActive(true);
        }
    }
}
