/*
 * Drives the star map's solar system detail window. It holds the selected solar system record,
 * fills the window's text fields from values the caller passes in, and builds the show/close
 * effect process. SetSolarSystemInfo has to be called before SetSecurityLevelInfo, because the
 * security level colour is looked up through the stored record's Id. Most setters copy their
 * argument straight into one bound Text; only the security level and distance setters transform
 * their input. The buttons are public fields, and no click handling is set up in this class.
 */
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class StarMapSSDetailInfoWndUIController : UIControllerBase
    {
        #region binding
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;

        [AutoBind("./BgButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_backgroundButton;

        [AutoBind("./WatchStarMapButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_watchStarMapButton;

        [AutoBind("./JumpButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_jumpButton;

        [AutoBind("./SendToChatButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_sendChatLinkMsgButton;

        [AutoBind("./TitleText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_solarSystemNameText;

        [AutoBind("./SolarSystemInfoTexts/FactionInfo/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_solarSystemFactionText;

        [AutoBind("./SolarSystemInfoTexts/StarfieldInfo/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_belowStarfieldNameText;

        [AutoBind("./SolarSystemInfoTexts/StargroupInfo/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_belowStargroupNameText;

        [AutoBind("./SolarSystemInfoTexts/SecurityLevelInfo/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_securityLevelText;

        [AutoBind("./SolarSystemInfoTexts/SignalLevelInfo/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_signalLevelText;

        [AutoBind("./SolarSystemInfoTexts/DistanceInfo/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_distanceText;
        #endregion

        /// <summary>
        /// Written only by SetSolarSystemInfo; read by GetSolarSystemInfo and dereferenced by
        /// SetSecurityLevelInfo.
        /// </summary>
        private GDBSolarSystemInfo m_currSolarSystemInfo;

        protected override void OnBindFiledsCompleted()
        {
            // Set before base.OnBindFiledsCompleted runs, so the flag is already true during the
            // base call.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
        }

        public void SetSolarSystemInfo(GDBSolarSystemInfo solarSystemInfo)
        {
            m_currSolarSystemInfo = solarSystemInfo;
        }

        public GDBSolarSystemInfo GetSolarSystemInfo()
        {
            return m_currSolarSystemInfo;
        }

        public void SetSolarSystemName(string name)
        {
            m_solarSystemNameText.text = name;
        }

        public void SetSolarSystemFaction(string faction)
        {
            m_solarSystemFactionText.text = faction;
        }

        public void SetBelowStarfieldName(string name)
        {
            m_belowStarfieldNameText.text = name;
        }

        public void SetBelowStargroupName(string name)
        {
            m_belowStargroupNameText.text = name;
        }

        public void SetSecurityLevelInfo(float level)
        {
            // The int cast truncates the float level before the config lookup: 2.7 becomes 2 and
            // -0.4 becomes 0.
            ConfigDataSecurityLevelInfo configInfo =
                ConfigDataHelper.ConfigDataLoader.GetConfigDataSecurityLevelInfo((int) level);
            m_securityLevelText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(configInfo.NameStrKey);

            // The name comes from the passed level, but the colour comes from the stored system's
            // simple info. Text and colour therefore match only when the stored system is the one
            // whose level was passed.
            GDBSolarSystemSimpleInfo simpleInfoData =
                ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(m_currSolarSystemInfo.Id);
            m_securityLevelText.color = StarMapUIHelper.GetColorBySolarSystemBrushInfo(
                GEBrushType.GEBrushType_SecurityLevel, simpleInfoData);
        }

        public void SetSignalLevel(int val)
        {
            m_signalLevelText.text = val.ToString();
        }

        public void SetDistanceInfo(int jumpCount)
        {
            // Zero and positive counts show as, for example, "3 Jump"; any negative count shows
            // "--". The " Jump" suffix is a fixed string and is not taken from the string table.
            if (jumpCount >= 0)
            {
                m_distanceText.text = jumpCount.ToString() + " Jump";
            }
            else
            {
                m_distanceText.text = "--";
            }
        }

        public UIProcess CreateSSDetailWindowProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState,
            UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            // Maps isShow to the "Show" or "Close" state and wraps it in a common UI state effect
            // process for m_stateCtrl. Mode defaults to Parallel when omitted.
            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode,
                new UIPlayingEffectInfo(this.m_stateCtrl, isShow ? "Show" : "Close", immediateComplete,
                    allowToRefreshSameState));
        }
    }
}
