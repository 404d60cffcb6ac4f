/*
 * Drives the development manager panel header. It sets the two currency texts, and builds
 * state-effect processes on the panel's root state controller. Fields are bound from the prefab
 * paths given in their attributes.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using UnityEngine;
    using UnityEngine.UI;

    public sealed class DevelopmentManagerUIController : UIControllerBase
    {
        [AutoBind("./TitleBGImage/MoneyGroup/SMoneyGroup/AddButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_tradeMoneyAddButton;
        [AutoBind("./TitleBGImage/MoneyGroup/SMoneyGroup/MoneyNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_tradeMoneyText;
        [AutoBind("./TitleBGImage/MoneyGroup/CMoneyGroup/AddButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_bindMoneyAddButton;
        [AutoBind("./TitleBGImage/MoneyGroup/CMoneyGroup/MoneyNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_bindMoneyText;
        [AutoBind("./TitleBGImage/BackButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_backButton;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_managerStateCtrl;

        [AutoBind("./TitleBGImage/TitleText/HelpIconButton", AutoBindAttribute.InitState.NotInit, false)]
        public SystemDescriptionController m_systemDescriptionCtrl;

        public UIProcess CreateDevelopmentManagerPanelProcess(string stateName, bool immediateComplete, bool allowToRefreshSameState = true)
        {
            // Plays the named state on the root state controller in parallel mode.
            // immediateComplete and allowToRefreshSameState are passed into the effect info
            // unchanged.
            var process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo(m_managerStateCtrl, stateName, immediateComplete, allowToRefreshSameState));
            return process;
        }

        /// <summary>
        /// The arguments are value parameters, so passing them by ref to the formatter cannot
        /// change the caller's values. Both use the zero-precision number format.
        /// </summary>
        public void SetCurrencyValues(ulong bindMoneyValue, ulong tradeMoneyValue)
        {
            m_bindMoneyText.text = StringFormatUtil.ConvertCurrencyToString(DigitFormatUtil.DigitFormatType.NumberWithZeroPrecision, ref bindMoneyValue);
            m_tradeMoneyText.text = StringFormatUtil.ConvertCurrencyToString(DigitFormatUtil.DigitFormatType.NumberWithZeroPrecision, ref tradeMoneyValue);
        }

        protected override void OnBindFiledsCompleted()
        {
            // The flag is set before the base method runs, so it is already true during the base
            // completion step.
            this.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
        }
    }
}
