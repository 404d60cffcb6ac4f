/*
 * Binds a target-selection window with buttons for commander, mother ship and guild base positions
 * plus a cancel button. It also builds a process that plays the window's show or close state, and
 * it can switch the guild base button's interactability.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class StarMapOrientedTargetSelectWndUIController : UIControllerBase
    {
        #region UIBindField

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;

        [AutoBind("./CommanderPositionButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_commanderButton;

        [AutoBind("./MotherShipPositionButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_motherShipButton;

        [AutoBind("./GuildBasePositionButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_guildBaseButton;

        [AutoBind("./CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_cancelButton;

        #endregion

        protected override void OnBindFiledsCompleted()
        {
            // Set before the base call so the flag is already on while base binding completes.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
        }


        /// <summary>
        /// The returned process plays the "Show" state when isShow is true and "Close" otherwise on
        /// m_stateCtrl. immediateComplete and allowToRefreshSameState are passed through unchanged,
        /// and the mode defaults to Parallel.
        /// </summary>
        public UIProcess CreateOrientedTargetSelectWndUIProcess(bool isShow, bool immediateComplete,
        bool allowToRefreshSameState, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode, new UIPlayingEffectInfo(m_stateCtrl,isShow ? "Show" :"Close",
                immediateComplete, allowToRefreshSameState));
        }

        public void EnableGuildBaseButton(bool enable)
        {
            // Only the interactable flag changes; the button stays visible either way.
            m_guildBaseButton.interactable = enable;
        }
    }
}
