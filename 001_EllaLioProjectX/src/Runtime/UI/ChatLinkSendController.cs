/*
 * Drives a chat link-sending panel with an issue button, a cancel button and seven channel
 * toggles. Once fields are bound, each button and toggle is wired by name to a private handler,
 * and each handler raises a parameterless public event for the owner to subscribe to. Toggle
 * events fire only when a toggle turns on. Owners therefore read the full channel selection
 * through the Is…ChannelCheck methods and change it with the Set…ToggleState methods or
 * ClearToggleSelectedState. Show and hide animation is built as a UI process on the root state
 * controller.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.Utils;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ChatLinkSendController : UIControllerBase
    {
        #region Event
        /// <summary>
        /// Runs when binding of the fields below has completed. The localized-string flag is set
        /// before the base call, and listeners are attached after it, once the base work is done.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            // Assigned before base.OnBindFiledsCompleted, so that any use of this flag inside the
            // base call sees true.
            this.AutoInitLocalizedString = true;

            base.OnBindFiledsCompleted();

            // The name strings passed here match the AutoBind field names declared at the end of
            // the class, such as IssueButton and CancelButton.
            this.SetButtonClickListener("IssueButton", this.OnIssueButtonClick);
            this.SetButtonClickListener("CancelButton", this.OnCancelButtonClick);

            // The seven toggle listeners all share one pattern: a private handler that raises its
            // own public event only for a true value.
            this.SetToggleValueChangedListener("StarFieldToggle", this.OnStarFieldToggleChanged);
            this.SetToggleValueChangedListener("SolarSystemToggle", this.OnSolarSystemToggleChanged);
            this.SetToggleValueChangedListener("GuildToggle", this.OnGuildToggleChanged);
            this.SetToggleValueChangedListener("AllianceToggle", this.OnAllianceToggleChanged);
            this.SetToggleValueChangedListener("LocalToggle", this.OnLocalToggleChanged);
            this.SetToggleValueChangedListener("WisperToggle", this.OnWisperToggleChanged);
            this.SetToggleValueChangedListener("TeamToggle", this.OnTeamToggleChanged);
        }
        #endregion

        #region Method
        /// <summary>
        /// Each Is…ChannelCheck method reads a toggle's live isOn value, so the answer reflects the
        /// panel as it is now, with no cached copy.
        /// </summary>
        public bool IsStarFieldChannelCheck()
        {
            return StarFieldToggle.isOn;
        }

        public bool IsSolarSystemChannelCheck()
        {
            return SolarSystemToggle.isOn;
        }

        public bool IsGuildChannelCheck()
        {
            return GuildToggle.isOn;
        }

        /// <summary>
        /// Turns all seven channel toggles off. Any value-changed callback this triggers carries
        /// false, and the handlers below ignore false, so clearing raises no channel event.
        /// </summary>
        public void ClearToggleSelectedState()
        {
            StarFieldToggle.isOn = false;
            SolarSystemToggle.isOn = false;
            LocalToggle.isOn = false;
            GuildToggle.isOn = false;
            AllianceToggle.isOn = false;
            TeamToggle.isOn = false;
            WisperToggle.isOn = false;
        }

        public bool IsAllianceChannelCheck()
        {
            return AllianceToggle.isOn;
        }

        public bool IsLocalChannelCheck()
        {
            return LocalToggle.isOn;
        }

        public bool IsWisperChannelCheck()
        {
            return WisperToggle.isOn;
        }

        public bool IsTeamChannelCheck()
        {
            return TeamToggle.isOn;
        }

        /// <summary>
        /// Writing isOn directly can trigger the toggle's value-changed listener. Passing true may
        /// then raise the matching channel event, while passing false raises none.
        /// </summary>
        public void SetStarFieldToggleState(bool value)
        {
            StarFieldToggle.isOn = value;
        }
        public void SetSolarSystemToggleState(bool value)
        {
            SolarSystemToggle.isOn = value;
        }

        public void SetGuildToggleState(bool value)
        {
            GuildToggle.isOn = value;
        }

        public void SetAllianceToggleState(bool value)
        {
            AllianceToggle.isOn = value;
        }

        public void SetLocalToggleState(bool value)
        {
            LocalToggle.isOn = value;
        }

        public void SetWisperToggleState(bool value)
        {
            WisperToggle.isOn = value;
        }

        public void SetTeamToggleState(bool value)
        {
            TeamToggle.isOn = value;
        }
        #endregion

        #region Event
        /// <summary>
        /// Every event starts as null with no subscribers. Each handler checks for null before
        /// invoking, so raising an event with no subscribers is skipped rather than failing.
        /// </summary>
        public event Action EventOnIssueButtonClick = null;
        public event Action EventOnCancelButtonClick = null;
        public event Action EventOnStarFieldToggleChanged = null;
        public event Action EventOnSolarSystemToggleChanged = null;
        public event Action EventOnGuildToggleChanged = null;
        public event Action EventOnAllianceToggleChanged = null;
        public event Action EventOnLocalToggleChanged = null;
        public event Action EventOnWisperToggleChanged = null;
        public event Action EventOnTeamToggleChanged = null;

        /// <summary>
        /// The uCtrl argument is supplied by the listener registration and is not used; the click
        /// is simply forwarded to subscribers.
        /// </summary>
        private void OnIssueButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnIssueButtonClick != null)
            {
                this.EventOnIssueButtonClick();
            }
        }

        private void OnCancelButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnCancelButtonClick != null)
            {
                this.EventOnCancelButtonClick();
            }
        }


        /// <summary>
        /// The event is raised only when the toggle becomes on. For example, turning
        /// StarFieldToggle off passes currValue false, and nothing is raised, so subscribers never
        /// hear about deselection directly.
        /// </summary>
        private void OnStarFieldToggleChanged(UIControllerBase uCtrl, bool currValue)
        {
            if (currValue == true)
            {
                if (this.EventOnStarFieldToggleChanged != null)
                {
                    this.EventOnStarFieldToggleChanged();
                }
            }
        }


        private void OnSolarSystemToggleChanged(UIControllerBase uCtrl, bool currValue)
        {
            if (currValue == true)
            {
                if (this.EventOnSolarSystemToggleChanged != null)
                {
                    this.EventOnSolarSystemToggleChanged();
                }
            }
        }

        private void OnGuildToggleChanged(UIControllerBase uCtrl, bool currValue)
        {
            if (currValue == true)
            {
                if (this.EventOnGuildToggleChanged != null)
                {
                    this.EventOnGuildToggleChanged();
                }
            }
        }

        private void OnAllianceToggleChanged(UIControllerBase uCtrl, bool currValue)
        {
            if (currValue == true)
            {
                if (this.EventOnAllianceToggleChanged != null)
                {
                    this.EventOnAllianceToggleChanged();
                }
            }
        }

        private void OnLocalToggleChanged(UIControllerBase uCtrl, bool currValue)
        {
            if (currValue == true)
            {
                if (this.EventOnLocalToggleChanged != null)
                {
                    this.EventOnLocalToggleChanged();
                }
            }
        }

        private void OnWisperToggleChanged(UIControllerBase uCtrl, bool currValue)
        {
            if (currValue == true)
            {
                if (this.EventOnWisperToggleChanged != null)
                {
                    this.EventOnWisperToggleChanged();
                }
            }
        }

        /// <summary>
        /// This handler follows the same on-only rule as the other channel handlers, so a team
        /// deselection is visible only through IsTeamChannelCheck.
        /// </summary>
        private void OnTeamToggleChanged(UIControllerBase uCtrl, bool currValue)
        {
            if (currValue == true)
            {
                if (this.EventOnTeamToggleChanged != null)
                {
                    this.EventOnTeamToggleChanged();
                }
            }
        }
        #endregion

        /// <summary>
        /// Wraps one effect on CommonUIStateCtrl into a parallel-mode process. isShow true selects
        /// the "Show" state and false selects "Close". For example, calling it with (false, true)
        /// yields a single immediate "Close" effect. The process is returned to the caller rather
        /// than being run here.
        /// </summary>
        public CommonUIStateEffectProcess GetChatLinkSendShowOrHideProcess(bool isShow, bool isImmediate = false)
        {
            UIPlayingEffectInfo uiPlayingEffectInfo = new UIPlayingEffectInfo(this.CommonUIStateCtrl, isShow ? "Show" : "Close", isImmediate, true);
            CommonUIStateEffectProcess uiProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[] { uiPlayingEffectInfo });
            return uiProcess;
        }

        #region UI Components
        /// <summary>
        /// Bound to the panel's own root path ".", this controller is the target of the show and
        /// close states used above.
        /// </summary>
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController CommonUIStateCtrl;
        [AutoBind("./DetailPanel/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CancelButton;
        [AutoBind("./DetailPanel/IssueButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx IssueButton;
        /// <summary>
        /// Each channel toggle is bound to the ToggleBGImage child under its own channel node in
        /// DetailPanel/ChannelGroup. The toggle fields are declared in an order that differs from
        /// the order of the channel methods above.
        /// </summary>
        [AutoBind("./DetailPanel/ChannelGroup/StarFieldChannel/ToggleBGImage", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx StarFieldToggle;
        [AutoBind("./DetailPanel/ChannelGroup/SolarSystemChannel/ToggleBGImage", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx SolarSystemToggle;
        [AutoBind("./DetailPanel/ChannelGroup/LocalChannel/ToggleBGImage", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx LocalToggle;
        [AutoBind("./DetailPanel/ChannelGroup/GuildChannel/ToggleBGImage", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx GuildToggle;
        [AutoBind("./DetailPanel/ChannelGroup/AllianceChannel/ToggleBGImage", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx AllianceToggle;
        [AutoBind("./DetailPanel/ChannelGroup/TeamChannel/ToggleBGImage", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx TeamToggle;
        [AutoBind("./DetailPanel/ChannelGroup/WisperChannel/ToggleBGImage", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx WisperToggle;
        #endregion
    }
}
