/*
 * A clock-style hour and minute picker that also switches its root and detail panels between
 * mining, war and closed visual states. OnBindFiledsCompleted wires click and long-press handlers
 * onto the four up and down buttons. Each handler passes a signed hour or minute delta to
 * OnValueChanged, which wraps the result and hands it to SetTime to store and display. The four
 * buttons share two long-press counters, which each press start and end resets, and
 * GetChangeCountByLongPressingEventInvokeCount turns those counters into accelerating steps.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ZendaNex.Runtime.Prefab;
    using UnityEngine.UI;

    public sealed class GuildMiningAndWarBoxUIController : UIControllerBase
    { // class GuildMiningAndWarBoxUIController

        /// <summary>
        /// Counts long-press ticks since the current press started, shared by all four buttons; it
        /// decides which speed tier GetChangeCountByLongPressingEventInvokeCount uses.
        /// </summary>
        private int m_longPressingEventInvokeCount;
        /// <summary>
        /// Counts ticks that produced no step inside the current speed tier, and is reset whenever
        /// a step is emitted.
        /// </summary>
        private int m_eventInvokeCount;
        /// <summary>
        /// Current shown hour and minute; SetTime keeps them equal to the two number texts, and
        /// OnValueChanged applies deltas to them.
        /// </summary>
        public int m_hour;
        public int m_minute;

        [AutoBind("./MinuteGroup/NumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text MinuteNumberText;

        [AutoBind("./HourGroup/NumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text HourNumberText;

        [AutoBind("./DetailInfoPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController DetailInfoPanelCommonUIStateController;

        [AutoBind("./DetailInfoPanel/DetailInfoPanelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CloseDetailInfoPanelButton;

        [AutoBind("./MinuteGroup/DownButtonImage", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx MinuteDownButton;

        [AutoBind("./MinuteGroup/UpButtonImage", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx MinuteUpButton;

        [AutoBind("./HourGroup/DownButtonImage", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx HourDownButton;

        [AutoBind("./HourGroup/UpButtonImage", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx HourUpButton;

        [AutoBind("./ExplainButtonImage", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx OpenDetailInfoPanelButton;

        [AutoBind("./ContentGroup/Buttons/YesButton",AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx YesButton;

        [AutoBind("./ContentGroup/Buttons/NoButton",AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx NoButton;

        /// <summary>
        /// Bound to the prefab root itself, this state controller drives the whole box's
        /// MiningShow, WarShow and Close states.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController MiningAndWarBoxUIPrefabCommonUIStateController;


        /// <summary>
        /// Returns a one-effect parallel process on the root state controller: isShow true with
        /// mode true picks "MiningShow", isShow true with mode false picks "WarShow", and isShow
        /// false picks "Close" whatever mode is. The caller decides when to run it.
        /// </summary>
        public UIProcess GetMainUIProcess(bool isShow, bool mode, bool isImmediateComplete = false,
            bool allowToRefreshSameState = false)
        { // GetMainUIProcess
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,new[]
            {
                new UIPlayingEffectInfo(MiningAndWarBoxUIPrefabCommonUIStateController, 
                    isShow ? mode?"MiningShow":"WarShow" : "Close", isImmediateComplete,allowToRefreshSameState)
            });
        } // GetMainUIProcess

        /// <summary>
        /// Same pattern for the detail panel: "MiningOpen" or "WarOpen" when shown, chosen by mode,
        /// and "PanelClose" when hidden.
        /// </summary>
        public UIProcess GetDetailInfoUIProcess(bool isShow, bool mode, bool isImmediateComplete = false,
            bool allowToRefreshSameState = false)
        { // GetDetailInfoUIProcess
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,new[]
            {
                new UIPlayingEffectInfo(DetailInfoPanelCommonUIStateController, 
                isShow ? mode?"MiningOpen":"WarOpen" : "PanelClose", isImmediateComplete,allowToRefreshSameState)
            });
        } // GetDetailInfoUIProcess

        /// <summary>
        /// Values are stored and shown as given, so callers should pass hour 0–23 and minute 0–59;
        /// the single-step wrapping in OnValueChanged assumes the stored values are already in
        /// those ranges.
        /// </summary>
        public void SetTime(int hour, int minute)
        {
            m_hour = hour;
            m_minute = minute;
            HourNumberText.text = hour.ToString();
            MinuteNumberText.text = minute.ToString();
        }

        protected override void OnBindFiledsCompleted()
        { // OnBindFiledsCompleted
            // Set ahead of the base call so the flag is already true while the base implementation
            // runs.
            this.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            // The string keys match the ButtonEx field names, so renaming a field means changing
            // these strings too; each button gets a click handler plus long-press start, pressing
            // and end handlers.
            SetButtonClickListener("HourUpButton", OnHourAddButtonClick);
            SetButtonLongPressStartListener("HourUpButton", OnHourAddButtonLongPressStart);
            SetButtonLongPressingListener("HourUpButton", OnHourAddButtonLongPressing);
            SetButtonLongPressEndListener("HourUpButton", OnHourAddButtonLongPressEnd);
            SetButtonClickListener("HourDownButton", OnHourSubButtonClick);
            SetButtonLongPressStartListener("HourDownButton", OnHourSubButtonLongPressStart);
            SetButtonLongPressingListener("HourDownButton", OnHourSubButtonLongPressing);
            SetButtonLongPressEndListener("HourDownButton", OnHourSubButtonLongPressEnd);
            
            SetButtonClickListener("MinuteUpButton", OnMinuteAddButtonClick);
            SetButtonLongPressStartListener("MinuteUpButton", OnMinuteAddButtonLongPressStart);
            SetButtonLongPressingListener("MinuteUpButton", OnMinuteAddButtonLongPressing);
            SetButtonLongPressEndListener("MinuteUpButton", OnMinuteAddButtonLongPressEnd);
            SetButtonClickListener("MinuteDownButton", OnMinuteSubButtonClick);
            SetButtonLongPressStartListener("MinuteDownButton", OnMinuteSubButtonLongPressStart);
            SetButtonLongPressingListener("MinuteDownButton", OnMinuteSubButtonLongPressing);
            SetButtonLongPressEndListener("MinuteDownButton", OnMinuteSubButtonLongPressEnd);
        } // OnBindFiledsCompleted

        private void OnHourAddButtonClick(UIControllerBase ctrl)
        { // OnHourAddButtonClick
            OnValueChanged(1, 0);
        } // OnHourAddButtonClick

        private void OnHourAddButtonLongPressStart(UIControllerBase ctrl)
        { // OnHourAddButtonLongPressStart
            // Clearing both counters at press start makes every long press begin in the slowest
            // tier, whatever an earlier press left behind.
            m_eventInvokeCount = 0;
            m_longPressingEventInvokeCount = 0;
        } // OnHourAddButtonLongPressStart

        private void OnHourAddButtonLongPressing(UIControllerBase ctrl)
        { // OnHourAddButtonLongPressing
            // Incremented before use, so the first tick passes 1 and falls into the slow tier.
            m_longPressingEventInvokeCount++;
            var changeCount = GetChangeCountByLongPressingEventInvokeCount(m_longPressingEventInvokeCount);
            OnValueChanged(changeCount, 0);
        } // OnHourAddButtonLongPressing

        private void OnHourAddButtonLongPressEnd(UIControllerBase ctrl)
        { // OnHourAddButtonLongPressEnd
            // Cleared on release so the counters never carry into the next press.
            m_eventInvokeCount = 0;
            m_longPressingEventInvokeCount = 0;
        } // OnHourAddButtonLongPressEnd
        
        private void OnHourSubButtonClick(UIControllerBase ctrl)
        { // OnHourSubButtonClick
            OnValueChanged(-1, 0);
        } // OnHourSubButtonClick

        private void OnHourSubButtonLongPressStart(UIControllerBase ctrl)
        { // OnHourSubButtonLongPressStart
            m_eventInvokeCount = 0;
            m_longPressingEventInvokeCount = 0;
        } // OnHourSubButtonLongPressStart

        private void OnHourSubButtonLongPressing(UIControllerBase ctrl)
        { // OnHourSubButtonLongPressing
            m_longPressingEventInvokeCount++;
            var changeCount = GetChangeCountByLongPressingEventInvokeCount(m_longPressingEventInvokeCount);
            // The step is negated because this handler counts down; a zero step leaves the time
            // unchanged.
            OnValueChanged(-changeCount, 0);
        } // OnHourSubButtonLongPressing

        private void OnHourSubButtonLongPressEnd(UIControllerBase ctrl)
        { // OnHourSubButtonLongPressEnd
            m_eventInvokeCount = 0;
            m_longPressingEventInvokeCount = 0;
        } // OnHourSubButtonLongPressEnd

        private void OnMinuteAddButtonClick(UIControllerBase ctrl)
        { // OnMinuteAddButtonClick
            OnValueChanged(0, 1);
        } // OnMinuteAddButtonClick

        private void OnMinuteAddButtonLongPressStart(UIControllerBase ctrl)
        { // OnMinuteAddButtonLongPressStart
            m_eventInvokeCount = 0;
            m_longPressingEventInvokeCount = 0;
        } // OnMinuteAddButtonLongPressStart

        private void OnMinuteAddButtonLongPressing(UIControllerBase ctrl)
        { // OnMinuteAddButtonLongPressing
            m_longPressingEventInvokeCount++;
            var changeCount = GetChangeCountByLongPressingEventInvokeCount(m_longPressingEventInvokeCount);
            // Same acceleration as the hour buttons, applied to the minute delta instead.
            OnValueChanged(0, changeCount);
        } // OnMinuteAddButtonLongPressing

        private void OnMinuteAddButtonLongPressEnd(UIControllerBase ctrl)
        { // OnMinuteAddButtonLongPressEnd
            m_eventInvokeCount = 0;
            m_longPressingEventInvokeCount = 0;
        } // OnMinuteAddButtonLongPressEnd

        private void OnMinuteSubButtonClick(UIControllerBase ctrl)
        { // OnMinuteSubButtonClick
            OnValueChanged(0, -1);
        } // OnMinuteSubButtonClick

        private void OnMinuteSubButtonLongPressStart(UIControllerBase ctrl)
        { // OnMinuteSubButtonLongPressStart
            m_eventInvokeCount = 0;
            m_longPressingEventInvokeCount = 0;
        } // OnMinuteSubButtonLongPressStart

        private void OnMinuteSubButtonLongPressing(UIControllerBase ctrl)
        { // OnMinuteSubButtonLongPressing
            m_longPressingEventInvokeCount++;
            var changeCount = GetChangeCountByLongPressingEventInvokeCount(m_longPressingEventInvokeCount);
            OnValueChanged(0, -changeCount);
        } // OnMinuteSubButtonLongPressing

        private void OnMinuteSubButtonLongPressEnd(UIControllerBase ctrl)
        { // OnMinuteSubButtonLongPressEnd
            m_eventInvokeCount = 0;
            m_longPressingEventInvokeCount = 0;
        } // OnMinuteSubButtonLongPressEnd

        /// <summary>
        /// Adds the deltas and wraps each field once, with no carry between them. Examples: 23 + 1
        /// gives 24, which becomes 0; 0 − 1 gives −1, which becomes 23; 10:59 plus one minute gives
        /// 10:00 with the hour unchanged. One correction is enough because every caller passes a
        /// delta of −1, 0 or 1.
        /// </summary>
        private void OnValueChanged(int hour, int minute)
        { // OnValueChanged
            var tempHour = m_hour + hour;
            var tempMinute = m_minute + minute;

            if (tempHour < 0)
            {
                tempHour = 24 + tempHour;
            }

            if (tempHour > 23)
            {
                tempHour -= 24;
            }

            if (tempMinute < 0)
            {
                tempMinute = 60 + tempMinute;
            }

            if (tempMinute > 59)
            {
                tempMinute -= 60;
            }

            SetTime(tempHour, tempMinute);
        } // OnValueChanged

        /// <summary>
        /// Turns the running tick count into a step of 0 or 1, so the value speeds up the longer
        /// the button is held.
        /// </summary>
        private int GetChangeCountByLongPressingEventInvokeCount(int count)
        {
            // After 40 ticks every tick moves one step, and m_eventInvokeCount is left alone.
            if (count > 40)
            {
                return 1;
            }

            // From tick 21 to tick 40, one tick in three moves. The tier change does not reset
            // m_eventInvokeCount: if tick 20 leaves it at 2, tick 21 steps at once.
            if (count > 20)
            {
                if (m_eventInvokeCount < 2)
                {
                    m_eventInvokeCount++;
                    return 0;
                }
                else
                {
                    m_eventInvokeCount = 0;
                    return 1;
                }
            }

            // For ticks 1 to 20, five silent ticks come before each step. Steps land on ticks 6,
            // 12 and 18, and ticks 19 and 20 leave the counter at 2.
            if (m_eventInvokeCount < 5)
            {
                m_eventInvokeCount++;
                return 0;
            }
            else
            {
                m_eventInvokeCount = 0;
                return 1;
            }
        }

    } // class GuildMiningAndWarBoxUIController
}
