/*
 * Drives a confirmation panel that shows a real-money cost. Its text, confirm button, cancel
 * button and state controller are bound by path, and it builds the process that plays the panel's
 * Show or Close state.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class TechUpgradeSpeedUpWithRealMoneyUIController : UIControllerBase
    {
        [AutoBind("./TextGroup/HintText02/CostMoneyText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_moneyCostValue;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;

        [AutoBind("./Buttons/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_confirmButton;

        [AutoBind("./Buttons/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_cancelButton;

        protected override void OnBindFiledsCompleted()
        {
            // The flag is set before the base call so that the base completion step sees it.
            AutoInitLocalizedString = true;

            base.OnBindFiledsCompleted();
        }

        public void UpdatePanelInfo(int cost)
        {
            m_moneyCostValue.text = cost.ToString();
        }

        public UIProcess GetMainUIProcess(bool isShow)
        {
            // isShow picks the "Show" state, otherwise "Close", on the root state controller; the
            // effect process runs in parallel mode.
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo(m_stateCtrl, isShow ? "Show" : "Close", false, false));
        }
    }
}
