/*
 * Drives a single rescue-signal button that shows one signal type at a time, plus a count. Three
 * per-type counters are kept, and the current type decides the button's UI state.
 * UpdateRescueButton updates a counter, decides whether the shown type should switch, and then
 * syncs visibility, state name and count text. Its decision helpers compare incoming values
 * against the stored counters, so they run before the new count is stored. InitRescueSignalCount
 * seeds counters without touching the display, and clicks are forwarded through
 * EventOnRescueButtonClick.
 */
using EllaLio.ZendaNex.Runtime.UI;
using System;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.Prefab;


namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class RescueSignalButtonUIControllerBase : UIControllerBase
    {
        /// <summary>
        /// State names passed to RescueButtonStateCtrl; GetUIStateNameByRescueSignalType maps each
        /// signal type to one of them, with "Close" for None or unknown types.
        /// </summary>
        private const string UIStateEmergency = "Emergency";
        private const string UIStateSelfRescue = "Self";
        private const string UIStateGuildRescue = "Alliance";
        private const string UIStateNone = "Close";

        [AutoBind("./",AutoBindAttribute.InitState.NotInit,false)]
        public ButtonEx RescueButton;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController RescueButtonStateCtrl;

        [AutoBind("./NumberBG/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text RescueCountText;

        /// <summary>
        /// Signal type currently shown on the button; the counters below may be non-zero for types
        /// that are not shown.
        /// </summary>
        private RescueSignalType m_curRescueSignalType;
        private int m_emergencyCount;
        private int m_selfRescueCount;
        private int m_guildRescueCount;

        /// <summary>
        /// Optional looping effect object; when set, it is activated and deactivated together with
        /// the button.
        /// </summary>
        protected GameObject m_notifyLoopEffectGo;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            SetButtonClickListener("RescueButton", OnRescueButtonClick);
        }

        /// <summary>
        /// Worked example: with shown type T holding count 2, a T update with count 3 switches
        /// state (3 &gt; 2) and writes "3"; a T update with count 1 keeps the state but writes "1".
        /// An update for a type with a lower enum value than T, with force false, changes neither,
        /// though its counter is still stored.
        /// </summary>
        public void UpdateRescueButton(RescueSignalType rescueSignalType, int count, bool forceChangeToLowerState = false)
        {
            //forceChangeToLowerState 这个参数决定了假设我当前的信号状态是求救，而收到的是紧急创业，
            //forceChangeToLowerState为true的时候，我会出发紧急创业的状态同步和数量

            bool needChangeRescueButtonState = false;
            bool needApplyRescueButtonCountChange = false;
            bool needAutoHideButton = false;
            // None resets the shown type without touching any counter, which hides the button
            // below.
            if (rescueSignalType == RescueSignalType.None)
            {
                needChangeRescueButtonState = true;
            }
            else if (count == 0)
            {
                // The counter is cleared first so GetCurrExistRescueSignalType below no longer
                // sees this type.
                SetRescueSignalCount(rescueSignalType, count);

                // 如果这时需要消除的信号比当前正在显示的信号等级更低，那么
                // 它可能是被旁路掉未显示出来的，此时应该保持不动，不需要调整
                if (rescueSignalType < m_curRescueSignalType)
                {
                    return;
                }

                // Falls back to a remaining type with a non-zero count; if none remain the type
                // becomes None, the count 0, and the button hides.
                rescueSignalType = GetCurrExistRescueSignalType();
                count = GetRescueSignalCount(rescueSignalType);
                needChangeRescueButtonState = true;
                needApplyRescueButtonCountChange = true;
                needAutoHideButton = false;
            }
            else
            {
                // Both checks read the previously stored count, so they must run before
                // SetRescueSignalCount below; a state change also forces the count text to
                // refresh.
                needChangeRescueButtonState = IsNeedChangeRescueButtonState(rescueSignalType, count, forceChangeToLowerState);
                needApplyRescueButtonCountChange = IsNeedApplyRescueButtonCountChange(rescueSignalType, count) || needChangeRescueButtonState;
                needAutoHideButton = needApplyRescueButtonCountChange;
            }

            if (needChangeRescueButtonState)
            {
                m_curRescueSignalType = rescueSignalType;
            }

            // Stores the count for whichever type ended up selected; for None this does nothing.
            SetRescueSignalCount(rescueSignalType, count);

            // The button shows only when a type is current and at least one counter is above zero.
            bool btnActiveResult = !(m_curRescueSignalType == RescueSignalType.None ||
                                     (m_selfRescueCount == 0 && m_emergencyCount == 0 && m_guildRescueCount == 0));

            // Visibility is toggled only on change, and the effect object follows the button.
            if (btnActiveResult != RescueButton.gameObject.activeSelf)
            {
                RescueButton.gameObject.SetActive(btnActiveResult);
                if (m_notifyLoopEffectGo != null)
                {
                    m_notifyLoopEffectGo.SetActive(btnActiveResult);
                }
            }

            if (btnActiveResult && needChangeRescueButtonState)
            {
                string uiStateName = GetUIStateNameByRescueSignalType(m_curRescueSignalType);
                // The two flags are always opposites: the zero-count path passes (true, false) and
                // the normal update path passes (false, true), since a state change there always
                // applies a count change.
                RescueButtonStateCtrl.SetToUIStateExtra(uiStateName, !needAutoHideButton, needAutoHideButton);
            }

            if (btnActiveResult && needApplyRescueButtonCountChange)
            {
                // In the zero-count path this is the recomputed count of the fallback type, not
                // the zero that came in.
                RescueCountText.text = count.ToString();
            }
        }

        /// <summary>
        /// Seeds a counter without changing the shown type or any UI; negative values are clamped
        /// to zero.
        /// </summary>
        public void InitRescueSignalCount(RescueSignalType rescueSignalType, int count)
        {
            SetRescueSignalCount(rescueSignalType, count);
        }

        /// <summary>
        /// Priority here is by presence in a fixed order (SelfRescue, then GuildRescue, then
        /// Emergency), not by comparing enum values.
        /// </summary>
        RescueSignalType GetCurrExistRescueSignalType()
        {
            if (m_selfRescueCount > 0)
            {
                return RescueSignalType.SelfRescue;
            }
            if (m_guildRescueCount > 0)
            {
                return RescueSignalType.GuildRescue;
            }
            if (m_emergencyCount > 0)
            {
                return RescueSignalType.Emergency;
            }
            return RescueSignalType.None;
        }

        /// <summary>
        /// Switches when the incoming type has a higher enum value than the shown one, when the
        /// same type's count grows, or when forced to a different type; a same-type count that
        /// shrinks or stays equal keeps the state.
        /// </summary>
        bool IsNeedChangeRescueButtonState(RescueSignalType rescueSignalType, int count, bool forceChangeToLowerState)
        {
            if (m_curRescueSignalType < rescueSignalType)
            {
                return true;
            }
            if (m_curRescueSignalType == rescueSignalType && count > GetRescueSignalCount(rescueSignalType))
            {
                return true;
            }
            if (forceChangeToLowerState && m_curRescueSignalType != rescueSignalType)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The same type applies only when its count differs; a lower-valued type stays hidden
        /// behind the current one; a higher-valued type always applies.
        /// </summary>
        bool IsNeedApplyRescueButtonCountChange(RescueSignalType rescueSignalType, int count)
        {
            if (m_curRescueSignalType == rescueSignalType)
            {
                if (count != GetRescueSignalCount(rescueSignalType))
                {
                    return true;
                }
                return false;
            }
            if (rescueSignalType < m_curRescueSignalType)
            {
                return false;
            }
            return true;
        }

        int GetRescueSignalCount(RescueSignalType type)
        {
            switch (type)
            {
                case RescueSignalType.Emergency:
                    return m_emergencyCount;

                case RescueSignalType.GuildRescue:
                    return m_guildRescueCount;

                case RescueSignalType.SelfRescue:
                    return m_selfRescueCount;

                default:
                    return 0;
            }
        }

        void SetRescueSignalCount(RescueSignalType type, int count)
        {
            // Negative counts become zero; None and unknown types fall to the default case and are
            // ignored.
            count = count < 0 ? 0 : count;
            switch (type)
            {
                case RescueSignalType.Emergency:
                    m_emergencyCount = count;
                    break;

                case RescueSignalType.GuildRescue:
                    m_guildRescueCount = count;
                    break;

                case RescueSignalType.SelfRescue:
                    m_selfRescueCount = count;
                    break;

                default:
                    break;
            }
        }

        string GetUIStateNameByRescueSignalType(RescueSignalType type)
        {
            switch (type)
            {
                case RescueSignalType.Emergency:
                    return UIStateEmergency;

                case RescueSignalType.GuildRescue:
                    return UIStateGuildRescue;

                case RescueSignalType.SelfRescue:
                    return UIStateSelfRescue;

                default:
                    return UIStateNone;
            }
        }

        void OnRescueButtonClick(UIControllerBase ctrl)
        {
            if (EventOnRescueButtonClick != null)
            {
                EventOnRescueButtonClick();
            }
        }

        public event Action EventOnRescueButtonClick;

        public RescueSignalType CurRescueSignalType => m_curRescueSignalType;
    }
}
