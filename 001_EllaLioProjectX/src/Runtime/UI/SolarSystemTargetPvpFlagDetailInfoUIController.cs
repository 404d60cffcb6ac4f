/*
 * Shows the crime, PvP, star-gate restriction and smuggling details for a selected target in a
 * panel, and counts down their remaining times. UpdateTargetPvpFlagInfo takes a snapshot of the
 * target's state, sets which sections are visible and stores the end times. Tick then refreshes
 * the countdown texts every half second from those stored times and the timer's current time. When
 * the PvP or star-gate countdown reaches zero, Tick raises the matching timeout event.
 * ClearOnPause resets the stored state so that a later Tick redraws nothing until new info
 * arrives. In each method, if the matching static bridge field is set, the whole call goes to it
 * instead of the body.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using IL;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using UnityEngine;
    using UnityEngine.UI;

    public class SolarSystemTargetPvpFlagDetailInfoUIController : UIControllerBase
    {
        /// <summary>
        /// Crime state from the last update. Tick compares it against the state constants to decide
        /// whether the crime countdown is shown.
        /// </summary>
        protected string m_currCrimeState = string.Empty;
        /// <summary>
        /// Gates all of Tick's PvP and star-gate countdown work. When false, the stored PvP and
        /// star-gate times are never read.
        /// </summary>
        protected bool m_isPvp;
        /// <summary>
        /// Backing delegate for EventOnPvpStateCoolDownTimeOut. Tick invokes it directly.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Action m_eventOnPvpStateCoolDownTimeOut;
        /// <summary>
        /// Backing delegate for EventOnLimitUseStarGateStateCoolDownTimeOut. Tick invokes it
        /// directly.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Action m_eventOnLimitUseStarGateStateCoolDownTimeOut;
        /// <summary>
        /// Absolute end times; null means no countdown. Each is subtracted from the timer's current
        /// time to get the remaining span.
        /// </summary>
        protected DateTime? m_crimeStateOutTime;
        protected DateTime? m_pvpStateOutTime;
        protected DateTime? m_limitUseStarGateOutTime;
        /// <summary>
        /// Seconds left until Tick's next refresh. Setting it to 0 forces a refresh on the very
        /// next Tick.
        /// </summary>
        protected float m_updateDelayLeftTime;
        /// <summary>
        /// Refresh interval in seconds. Tick reloads its own literal 0.5f rather than this
        /// constant.
        /// </summary>
        protected const float UpdateDelayTime = 0.5f;
        /// <summary>
        /// Bound with an empty path, so it targets the controller's own object.
        /// CreateMainWindownEffectInfo uses it for the Show and Close transitions.
        /// </summary>
        [AutoBind("", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_windowStateCtrl;
        [AutoBind("./BGButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button BackGroundButton;
        [AutoBind("./InfoPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject InfoPanelRoot;
        [AutoBind("./InfoPanel/FrameImage/CrimeState", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CrimeStateItemRoot;
        /// <summary>
        /// Shares its path with CrimeStateItemRoot: one node is toggled as a GameObject and also
        /// driven as a state controller.
        /// </summary>
        [AutoBind("./InfoPanel/FrameImage/CrimeState", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController CrimeStateUIStateCtrl;
        [AutoBind("./InfoPanel/FrameImage/CrimeState/Title/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text CrimeStateTitleText;
        [AutoBind("./InfoPanel/FrameImage/CrimeState/Desc", AutoBindAttribute.InitState.NotInit, false)]
        public Text CrimeStateDescText;
        [AutoBind("./InfoPanel/FrameImage/CrimeState/Title/OutTime/TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CrimeStateOutTimeText;
        [AutoBind("./InfoPanel/FrameImage/CrimeState/CrimeFlag/Image", AutoBindAttribute.InitState.NotInit, false)]
        public Image CrimeStateFlagIconImage;
        [AutoBind("./InfoPanel/FrameImage/LimitUseStarGate", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject LimitUseStarGateRoot;
        [AutoBind("./InfoPanel/FrameImage/LimitUseStarGate/Title/OutTime/TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text LimitUseStarGateOutTimeText;
        [AutoBind("./InfoPanel/FrameImage/LimitLeavePvpState", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject PVPStateItemRoot;
        [AutoBind("./InfoPanel/FrameImage/LimitLeavePvpState/Title/OutTime/TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text PVPOutTimeText;
        /// <summary>
        /// Shown or hidden purely from the isSmuggler flag passed to UpdateTargetPvpFlagInfo.
        /// </summary>
        [AutoBind("./InfoPanel/FrameImage/TransportationState", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_smuggleInfoGo;
        private static DelegateBridge __Hotfix_OnBindFiledsCompleted;
        private static DelegateBridge __Hotfix_Tick;
        private static DelegateBridge __Hotfix_SetPanelPos;
        private static DelegateBridge __Hotfix_UpdateTargetPvpFlagInfo;
        private static DelegateBridge __Hotfix_ClearOnPause;
        private static DelegateBridge __Hotfix_CreateMainWindownEffectInfo;
        private static DelegateBridge __Hotfix_GetCrimeTitleByCrimeState;
        private static DelegateBridge __Hotfix_GetCrimeDescByCrimeState;
        private static DelegateBridge __Hotfix_GetCrimeIconPathByCrimeState;
        private static DelegateBridge __Hotfix_FormatCoolDownTimeString;
        private static DelegateBridge __Hotfix_add_EventOnPvpStateCoolDownTimeOut;
        private static DelegateBridge __Hotfix_remove_EventOnPvpStateCoolDownTimeOut;
        private static DelegateBridge __Hotfix_add_EventOnLimitUseStarGateStateCoolDownTimeOut;
        private static DelegateBridge __Hotfix_remove_EventOnLimitUseStarGateStateCoolDownTimeOut;

        /// <summary>
        /// Event raised when the star-gate restriction countdown is at or below zero during a Tick
        /// refresh.
        /// </summary>
        public event Action EventOnLimitUseStarGateStateCoolDownTimeOut
        {
            add
            {
                DelegateBridge bridge = __Hotfix_add_EventOnLimitUseStarGateStateCoolDownTimeOut;
                if (bridge == null)
                {
                    // Lock-free subscribe: read the current delegate, build the combined one, and
                    // swap it in only if the field still holds what was read. Otherwise the loop
                    // retries with the newer value, so concurrent adds are not lost.
                    Action action = this.m_eventOnLimitUseStarGateStateCoolDownTimeOut;
                    Action a;
                    do
                    {
                        a = action;
                        action = System.Threading.Interlocked.CompareExchange<Action>(ref this.m_eventOnLimitUseStarGateStateCoolDownTimeOut, (Action) Delegate.Combine(a, value), a);
                    }
                    while (!ReferenceEquals(action, a));
                }
                else
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                }
            }
            remove
            {
                DelegateBridge bridge = __Hotfix_remove_EventOnLimitUseStarGateStateCoolDownTimeOut;
                if (bridge == null)
                {
                    // Same compare-and-swap loop as add, but with Delegate.Remove. Removing a
                    // handler that was never added leaves the list unchanged.
                    Action action = this.m_eventOnLimitUseStarGateStateCoolDownTimeOut;
                    Action source;
                    do
                    {
                        source = action;
                        action = System.Threading.Interlocked.CompareExchange<Action>(ref this.m_eventOnLimitUseStarGateStateCoolDownTimeOut, (Action) Delegate.Remove(source, value), source);
                    }
                    while (!ReferenceEquals(action, source));
                }
                else
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                }
            }
        }

        /// <summary>
        /// Event raised when the PvP countdown is at or below zero during a Tick refresh. It fires
        /// again on every half-second refresh while the time stays expired and m_isPvp is true.
        /// </summary>
        public event Action EventOnPvpStateCoolDownTimeOut
        {
            add
            {
                DelegateBridge bridge = __Hotfix_add_EventOnPvpStateCoolDownTimeOut;
                if (bridge == null)
                {
                    Action action = this.m_eventOnPvpStateCoolDownTimeOut;
                    Action a;
                    do
                    {
                        a = action;
                        action = System.Threading.Interlocked.CompareExchange<Action>(ref this.m_eventOnPvpStateCoolDownTimeOut, (Action) Delegate.Combine(a, value), a);
                    }
                    while (!ReferenceEquals(action, a));
                }
                else
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                }
            }
            remove
            {
                DelegateBridge bridge = __Hotfix_remove_EventOnPvpStateCoolDownTimeOut;
                if (bridge == null)
                {
                    Action action = this.m_eventOnPvpStateCoolDownTimeOut;
                    Action source;
                    do
                    {
                        source = action;
                        action = System.Threading.Interlocked.CompareExchange<Action>(ref this.m_eventOnPvpStateCoolDownTimeOut, (Action) Delegate.Remove(source, value), source);
                    }
                    while (!ReferenceEquals(action, source));
                }
                else
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                }
            }
        }

        protected override void OnBindFiledsCompleted()
        {
            DelegateBridge bridge = __Hotfix_OnBindFiledsCompleted;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp1(this);
            }
            else
            {
                // Must be set before the base call so the base setup sees it during its own
                // binding work.
                base.AutoInitLocalizedString = true;
                base.OnBindFiledsCompleted();
            }
        }

        /// <summary>
        /// Builds the effect info for the window's state controller. The "Show" state is used when
        /// isShow is true, otherwise "Close".
        /// </summary>
        public UIPlayingEffectInfo CreateMainWindownEffectInfo(bool isShow = true)
        {
            DelegateBridge bridge = __Hotfix_CreateMainWindownEffectInfo;
            return ((bridge == null) ? new UIPlayingEffectInfo(this.m_windowStateCtrl, isShow ? "Show" : "Close", false, false) : bridge.__Gen_Delegate_Imp4220(this, isShow));
        }

        /// <summary>
        /// Renders the remaining time using only the largest non-zero unit and below. For example,
        /// 1 h 2 m 5 s gives "1:2:05", 0 h 3 m 7 s gives "3:07", and 9 s gives "09"; only seconds
        /// get the leading zero.
        /// </summary>
        protected string FormatCoolDownTimeString(TimeSpan time)
        {
            DelegateBridge bridge = __Hotfix_FormatCoolDownTimeString;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp4222(this, time);
            }
            // Hours, Minutes and Seconds are the span's components, not totals. A 1-day-2-hour
            // span therefore shows as 2 hours, because days are not included.
            int hours = time.Hours;
            int minutes = time.Minutes;
            int seconds = time.Seconds;
            if (hours > 0)
            {
                return $"{hours}:{minutes}:{seconds:0#.}";
            }
            if (minutes > 0)
            {
                return $"{minutes}:{seconds:0#.}";
            }
            if (seconds > 0)
            {
                return $"{seconds:0#.}";
            }
            // Reached for zero, sub-second and negative spans: a negative span has no positive
            // component. An expired countdown therefore shows an empty text.
            return string.Empty;
        }

        /// <summary>
        /// Maps a crime state to its localized description. Normal, empty and unknown states fall
        /// through to an empty string.
        /// </summary>
        protected string GetCrimeDescByCrimeState(string state)
        {
            DelegateBridge bridge = __Hotfix_GetCrimeDescByCrimeState;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp44(this, state);
            }
            string desc = string.Empty;
            if (state == UICrimeStateDefine.Crime)
            {
                return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CrimeState_CrimeDesc, new object[0]);
            }
            if (state == UICrimeStateDefine.JustCrime)
            {
                return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CrimeState_JustCrimeDesc, new object[0]);
            }
            if (state == UICrimeStateDefine.Suspect)
            {
                return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CrimeState_SuspectDesc, new object[0]);
            }
            if (state == UICrimeStateDefine.CriminalHunter)
            {
                desc = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CrimeState_CrimeHunterDesc, new object[0]);
            }
            return desc;
        }

        /// <summary>
        /// Maps a crime state to the sprite path that UpdateTargetPvpFlagInfo looks up in its
        /// resource dictionary. Crime and JustCrime share one icon. Any other state yields an empty
        /// path.
        /// </summary>
        protected string GetCrimeIconPathByCrimeState(string state)
        {
            DelegateBridge bridge = __Hotfix_GetCrimeIconPathByCrimeState;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp44(this, state);
            }
            string iconPath = string.Empty;
            if (state == UICrimeStateDefine.Crime)
            {
                return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Battle/Group02_ABS/Tips_criminal_icon.png@Tips_criminal_icon";
            }
            if (state == UICrimeStateDefine.JustCrime)
            {
                return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Battle/Group02_ABS/Tips_criminal_icon.png@Tips_criminal_icon";
            }
            if (state == UICrimeStateDefine.Suspect)
            {
                return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Battle/Group02_ABS/Tips_suspect_icon.png@Tips_suspect_icon";
            }
            if (state == UICrimeStateDefine.CriminalHunter)
            {
                iconPath = "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Battle/Group02_ABS/Tips_samaritan_icon.png@Tips_samaritan_icon";
            }
            return iconPath;
        }

        /// <summary>
        /// Localized title lookup that follows the same state order as the description lookup.
        /// Unmatched states return an empty string.
        /// </summary>
        protected string GetCrimeTitleByCrimeState(string state)
        {
            DelegateBridge bridge = __Hotfix_GetCrimeTitleByCrimeState;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp44(this, state);
            }
            string title = string.Empty;
            if (state == UICrimeStateDefine.Crime)
            {
                return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CrimeState_CrimeTitle, new object[0]);
            }
            if (state == UICrimeStateDefine.JustCrime)
            {
                return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CrimeState_JustCrimeTitle, new object[0]);
            }
            if (state == UICrimeStateDefine.Suspect)
            {
                return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CrimeState_SuspectTitle, new object[0]);
            }
            if (state == UICrimeStateDefine.CriminalHunter)
            {
                title = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CrimeState_CrimeHunterTitle, new object[0]);
            }
            return title;
        }

        /// <summary>
        /// Moves the info panel root, not the whole controller. The background button therefore
        /// stays where it is.
        /// </summary>
        public void SetPanelPos(Vector3 pos)
        {
            DelegateBridge bridge = __Hotfix_SetPanelPos;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp3616(this, pos);
            }
            else
            {
                // Assigns world position, so the caller must pass a world-space point rather than
                // a local offset.
                this.InfoPanelRoot.transform.position = pos;
            }
        }

        /// <summary>
        /// Must be called every frame by its owner. It accumulates frame time and only does work
        /// when the half-second delay runs out.
        /// </summary>
        public void Tick()
        {
            DelegateBridge bridge = __Hotfix_Tick;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp1(this);
            }
            else
            {
                // Example: at 60 fps, deltaTime is about 0.0167, so roughly 30 ticks pass between
                // refreshes. A large frame gap still yields a single refresh, because the delay is
                // reset rather than carried over.
                this.m_updateDelayLeftTime -= Time.deltaTime;
                if (this.m_updateDelayLeftTime <= 0f)
                {
                    DateTime? nullable;
                    this.m_updateDelayLeftTime = 0.5f;
                    string mCurrCrimeState = this.m_currCrimeState;
                    // Only JustCrime and CriminalHunter show a crime countdown. For other states
                    // the text keeps whatever it last held, and a stale m_crimeStateOutTime is
                    // ignored.
                    if ((mCurrCrimeState == UICrimeStateDefine.JustCrime) || (mCurrCrimeState == UICrimeStateDefine.CriminalHunter))
                    {
                        nullable = this.m_crimeStateOutTime;
                        if (nullable != null)
                        {
                            nullable = this.m_crimeStateOutTime;
                            // The cast is safe only because of the null check above. Lifted
                            // subtraction on a null DateTime? would produce a null that cannot be
                            // cast to TimeSpan.
                            this.CrimeStateOutTimeText.text = this.FormatCoolDownTimeString((TimeSpan) (nullable - Timer.m_currTime));
                        }
                    }
                    // The star-gate countdown is nested inside this check, so it is skipped
                    // whenever the target is not in PvP, even if a star-gate time was stored.
                    if (this.m_isPvp)
                    {
                        nullable = this.m_pvpStateOutTime;
                        if (nullable != null)
                        {
                            TimeSpan span = (TimeSpan) (nullable - Timer.m_currTime);
                            this.PVPOutTimeText.text = this.FormatCoolDownTimeString(span);
                            // TotalSeconds is checked instead of the formatted text, so fractional
                            // remainders under a second still count as not yet expired.
                            if ((span.TotalSeconds <= 0.0) && (this.m_eventOnPvpStateCoolDownTimeOut != null))
                            {
                                this.m_eventOnPvpStateCoolDownTimeOut();
                            }
                        }
                        nullable = this.m_limitUseStarGateOutTime;
                        if (nullable != null)
                        {
                            TimeSpan span2 = (TimeSpan) (nullable - Timer.m_currTime);
                            this.LimitUseStarGateOutTimeText.text = this.FormatCoolDownTimeString(span2);
                            if ((span2.TotalSeconds <= 0.0) && (this.m_eventOnLimitUseStarGateStateCoolDownTimeOut != null))
                            {
                                this.m_eventOnLimitUseStarGateStateCoolDownTimeOut();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies a full state snapshot for the target. It should be called whenever that state
        /// changes; Tick only animates the times stored here.
        /// </summary>
        public void UpdateTargetPvpFlagInfo(string crimeState, DateTime? crimeOutTime, bool isPvp, DateTime? pvpOutTime, DateTime? limitUseStarGateOutTime, bool isSmuggler, Dictionary<string, UnityEngine.Object> resDict)
        {
            DelegateBridge bridge = __Hotfix_UpdateTargetPvpFlagInfo;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp5222(this, crimeState, crimeOutTime, isPvp, pvpOutTime, limitUseStarGateOutTime, isSmuggler, resDict);
            }
            else
            {
                this.m_currCrimeState = crimeState;
                this.m_isPvp = isPvp;
                // Zeroing the delay makes the next Tick refresh the countdowns at once instead of
                // waiting up to half a second.
                this.m_updateDelayLeftTime = 0f;
                // Normal hides the crime section and leaves m_crimeStateOutTime untouched. Tick
                // ignores it because Normal is not a countdown state.
                if (crimeState == UICrimeStateDefine.Normal)
                {
                    UnityUtil.SetGameObjectActive(this.CrimeStateItemRoot, false);
                }
                else
                {
                    UnityUtil.SetGameObjectActive(this.CrimeStateItemRoot, true);
                    // The crime state string doubles as the name of the UI state. The controller
                    // therefore needs a state matching each non-Normal crime state.
                    this.CrimeStateUIStateCtrl.SetToUIStateExtra(crimeState, false, true, null);
                    this.CrimeStateTitleText.text = this.GetCrimeTitleByCrimeState(crimeState);
                    this.CrimeStateDescText.text = this.GetCrimeDescByCrimeState(crimeState);
                    // resDict must already hold the sprite for this path. For an unmatched state,
                    // the icon path passed is empty.
                    this.CrimeStateFlagIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, this.GetCrimeIconPathByCrimeState(crimeState), true);
                    this.m_crimeStateOutTime = crimeOutTime;
                }
                if (isPvp)
                {
                    UnityUtil.SetGameObjectActive(this.PVPStateItemRoot, true);
                    // The star-gate section is shown only when an end time exists. Its countdown
                    // then runs under the PvP branch of Tick.
                    UnityUtil.SetGameObjectActive(this.LimitUseStarGateRoot, limitUseStarGateOutTime != null);
                    this.m_pvpStateOutTime = pvpOutTime;
                    this.m_limitUseStarGateOutTime = limitUseStarGateOutTime;
                }
                else
                {
                    // When not in PvP, both sections are hidden, but the previously stored PvP and
                    // star-gate times are kept. Tick stops reading them because m_isPvp is now
                    // false.
                    UnityUtil.SetGameObjectActive(this.PVPStateItemRoot, false);
                    UnityUtil.SetGameObjectActive(this.LimitUseStarGateRoot, false);
                }
                UnityUtil.SetGameObjectActive(this.m_smuggleInfoGo, isSmuggler);
            }
        }

        /// <summary>
        /// Resets the countdown state so that ticks after a pause do nothing until the next
        /// UpdateTargetPvpFlagInfo. Visible sections and texts are left as they are.
        /// </summary>
        public void ClearOnPause()
        {
            DelegateBridge bridge = __Hotfix_ClearOnPause;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp1(this);
            }
            else
            {
                this.m_currCrimeState = string.Empty;
                this.m_isPvp = false;
                this.m_crimeStateOutTime = null;
                this.m_pvpStateOutTime = null;
                // m_limitUseStarGateOutTime is not cleared here. With m_isPvp false, Tick does not
                // read it.
                this.m_updateDelayLeftTime = 0f;
            }
        }
    }
}
