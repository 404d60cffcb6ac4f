/*
 * Shows a low-precision notice for one space signal with confirm and cancel buttons. It keeps that
 * signal so it can be read back after the panel has been filled.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;

using UnityEngine;
using UnityEngine.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class SpaceSignalLowPrecisenessUIController : UIControllerBase
    {
        /// <summary>
        /// State names on m_stateCtrl that the panel process switches between.
        /// </summary>
        const string StateOpen = "Show";
        const string StateClose = "Close";
        private SignalInfo m_spaceSignal;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;
        
        [AutoBind("./ContentGroup/Dismiss/TextGroup/HintText01", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_detailText;
        
        [AutoBind("./ContentGroup/Buttons/YesButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_confirmButton;
        
        [AutoBind("./ContentGroup/Buttons/NoButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_cancelButton;


        /// <summary>
        /// Returns a parallel process, for the caller to run, that plays the Show or Close state.
        /// immediateComplete and allowToRefreshSameState pass straight into the effect info.
        /// </summary>
        public UIProcess GetSpaceSignalLowPrecisenessPanelUIProcess(bool isShow, bool immediateComplete = false, bool allowToRefreshSameState = false)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(m_stateCtrl, isShow ? StateOpen : StateClose, immediateComplete,
                    allowToRefreshSameState));
        }

        /// <summary>
        /// Stores the signal, then fills the hint text from a string table entry formatted with
        /// signal.m_params[1], so the signal needs at least two params.
        /// </summary>
        public void UpdateSpaceSignalLowPrecisenessUI(SignalInfo signal)
        {
            m_spaceSignal = signal;
            m_detailText.text = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SpaceSignalLowPrecisenessDesc,
                    signal.m_params[1]);
        }

        /// <summary>
        /// Returns the signal stored by the most recent UpdateSpaceSignalLowPrecisenessUI call.
        /// </summary>
        public SignalInfo GetSpaceSignal()
        {
            return m_spaceSignal;
        }
    }
}
