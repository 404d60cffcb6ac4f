/*
 * Shows a tip panel for one guild battle phase and counts down the time left for the announce,
 * truce and declaration phases. ShowTipPanel records the phase with its start and end times,
 * compares the shown phase with the current one to mark it ended or not started, and sets the
 * panel layout and the phase's sub-state. HideTipPanel hides the button and closes the panel.
 * Update, at most every 0.2 seconds of server time, redraws the countdown of a live timed phase
 * through CalcBattleStatusRestTime and turns it red within an hour of the end. When time runs out,
 * that method marks the phase ended and raises EventOnBattleStatusEnd, after which Update draws
 * nothing more.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using System;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class WarStatusTipUIControoler : UIControllerBase
    {
        #region 事件
        /// <summary>
        /// These are public delegate fields rather than events, so assigning with = replaces every
        /// listener already attached.
        /// </summary>
        public Action EventOnBGButtonClick;
        /// <summary>
        /// Raised only from CalcBattleStatusRestTime, which Update calls just for the three timed
        /// phases, so the two halves never raise it. It fires once per ShowTipPanel, because the
        /// ended flag it sets stops further ticks.
        /// </summary>
        public Action EventOnBattleStatusEnd;
        #endregion

        #region 备用UI状态
        /// <summary>
        /// State names passed to SetToUIStateExtra. The first five pick the panel layout for a
        /// phase, Close is used by HideTipPanel, the next four pick a phase's detail sub-state, and
        /// Red and Normal colour the countdown.
        /// </summary>
        private const string PrepareState = "Announce"; // 准备期UI
        private const string FirstHalfState = "Fight"; // 上半场UI
        private const string ReinforcementState = "Truce"; // 休战UI
        private const string SecondHalfState = "DecisiveBattle"; // 下半场UI
        private const string DeclarationState = "Declare"; // 宣战UI
        private const string CloseState = "Close"; // 关闭状态
        private const string UnderwayState = "Underway"; // 正在进行
        private const string TimeState = "Time"; // 倒计时
        private const string NotStartedState = "NoStarted"; // 还未开始
        private const string EndState = "End"; // 快要结束了
        private const string RedState = "Red"; // red状态
        private const string NormalState = "Normal"; // 普通状态
        #endregion

        #region 属性
        /// <summary>
        /// 需要显示的战争状态
        /// </summary>
        private GuildBattleStatus m_showBattleStatus = GuildBattleStatus.BattleEnd;
        /// <summary>
        /// 是否战斗结束
        /// </summary>
        private bool m_isEnd = false;
        /// <summary>
        /// 是否战斗没开始
        /// </summary>
        private bool m_isNotStart = false;
        /// <summary>
        /// 上次战斗结束时间
        /// </summary>
        private DateTime m_lastFightingEndTime;
        /// <summary>
        /// 下次战斗开始时间
        /// </summary>
        private DateTime m_nextFightingTime;
        /// <summary>
        /// 下次刷新时间
        /// </summary>
        private DateTime m_nextTickTime;

        /// <summary>
        /// Its GameObject is shown by ShowTipPanel and hidden by HideTipPanel.
        /// </summary>
        [AutoBind("./BgButtonImage", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BGButton; // 界面

        /// <summary>
        /// 准备期倒计时的状态管理控制器
        /// </summary>
        [AutoBind("./FrameImage/BGImage/AnnounceDetailInfo/TimeText/TimeNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController PrepareTimeStateCtrl;

        /// <summary>
        /// 休战期倒计时的状态管理控制器
        /// </summary>
        [AutoBind("./FrameImage/BGImage/TruceDetailInfo/TimeText/TimeNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ReinforcementTimeStateCtrl;

        /// <summary>
        /// 宣战期倒计时的状态管理控制器
        /// </summary>
        [AutoBind("./FrameImage/BGImage/DeclareDetailInfo/TimeText/TimeNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController DeclarationTimeStateCtrl;

        /// <summary>
        /// 准备期倒计时UI
        /// </summary>
        [AutoBind("./FrameImage/BGImage/AnnounceDetailInfo/TimeText/TimeNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text PrepareTimeText;
        /// <summary>
        /// 休战期倒计时UI
        /// </summary>
        [AutoBind("./FrameImage/BGImage/TruceDetailInfo/TimeText/TimeNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ReinforcementTimeText;
        /// <summary>
        /// 宣战期倒计时UI
        /// </summary>
        [AutoBind("./FrameImage/BGImage/DeclareDetailInfo/TimeText/TimeNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text DeclarationTimeText;

        /// <summary>
        /// 准备期UI状态管理控制器
        /// </summary>
        [AutoBind("./FrameImage/BGImage/AnnounceDetailInfo", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController PrepareStateCtrl;
        /// <summary>
        /// 上半场UI状态管理控制器
        /// </summary>
        [AutoBind("./FrameImage/BGImage/FightDetailInfo", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController FirstHalfStateCtrl;
        /// <summary>
        /// 休战期UI状态管理控制器
        /// </summary>
        [AutoBind("./FrameImage/BGImage/TruceDetailInfo", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ReinforcementStateCtrl;
        /// <summary>
        /// 下半场UI状态管理控制器
        /// </summary>
        [AutoBind("./FrameImage/BGImage/DecisiveBattleDetailInfo", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController SecondHalfStateCtrl;
        /// <summary>
        /// 宣战期UI状态管理控制器
        /// </summary>
        [AutoBind("./FrameImage/BGImage/DeclareDetailInfo", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController DeclarationStateCtrl;
        /// <summary>
        /// UI状态管理控制器
        /// </summary>
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController PanelStateCtrl;

        /// <summary>
        /// 红状态显示时间界限
        /// </summary>
        private const UInt32 RedStateShowLimitTime = 1 * 60 * 60 * 1000;
        #endregion

        #region 方法
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            // The string matches the BGButton field's name; clicks land in OnBGButtonClick.
            SetButtonClickListener("BGButton", OnBGButtonClick);
        }
        /// <summary>
        /// 显示提示面板
        /// </summary>
        /// <param name="showStatus">需要显示的战争状态</param>
        /// <param name="currStatus">当前战争状态</param>
        /// <param name="startTime">状态开始时间</param>
        /// <param name="endTime">状态结束时间</param>
        public void ShowTipPanel(GuildBattleStatus showStatus, GuildBattleStatus currStatus, DateTime startTime, DateTime endTime)
        {
            m_showBattleStatus = showStatus;
            // CalcBattleStatusRestTime reads these two fields as the phase's start and end.
            m_lastFightingEndTime = startTime;
            m_nextFightingTime = endTime;
            // Both flags come from comparing GuildBattleStatus values, so the phase order must
            // follow that enum's order. Equal values leave both false, which marks the phase live.
            m_isEnd = currStatus > showStatus;
            m_isNotStart = currStatus < showStatus;

            switch (m_showBattleStatus)
            {
                case GuildBattleStatus.Prepare:
                    PanelStateCtrl.SetToUIStateExtra(PrepareState, false, true);
                    // Ended shows End, not yet started shows NoStarted, and a live timed phase
                    // shows Time so the countdown appears.
                    PrepareStateCtrl.SetToUIStateExtra(m_isEnd ? EndState : (m_isNotStart ? NotStartedState : TimeState), false, true);
                    break;
                case GuildBattleStatus.FirstHalf:
                    PanelStateCtrl.SetToUIStateExtra(FirstHalfState, false, true);
                    // The halves use Underway instead of Time because Update draws no countdown
                    // for them.
                    FirstHalfStateCtrl.SetToUIStateExtra(m_isEnd ? EndState : (m_isNotStart ? NotStartedState : UnderwayState), false, true);
                    break;
                case GuildBattleStatus.Reinforcement:
                    PanelStateCtrl.SetToUIStateExtra(ReinforcementState, false, true);
                    ReinforcementStateCtrl.SetToUIStateExtra(m_isEnd ? EndState : (m_isNotStart ? NotStartedState : TimeState), false, true);
                    break;
                case GuildBattleStatus.SecondHalf:
                    PanelStateCtrl.SetToUIStateExtra(SecondHalfState, false, true);
                    SecondHalfStateCtrl.SetToUIStateExtra(m_isEnd ? EndState : (m_isNotStart ? NotStartedState : UnderwayState), false, true);
                    break;
                case GuildBattleStatus.Declaration:
                    PanelStateCtrl.SetToUIStateExtra(DeclarationState, false, true);
                    DeclarationStateCtrl.SetToUIStateExtra(m_isEnd ? EndState : (m_isNotStart ? NotStartedState : TimeState), false, true);
                    break;
            }

            // Showing any phase, including one that matches no case, makes the background button
            // visible.
            UnityUtil.SetGameObjectActive(BGButton.gameObject, true);
        }

        public void HideTipPanel()
        {
            // Hiding disables the button and closes the panel state, which hides the panel (its
            // Update stops with it) until a phase is shown again.
            UnityUtil.SetGameObjectActive(BGButton.gameObject, false);
            // Only the layout state changes; the stored phase and flags stay as they were for the
            // next ShowTipPanel.
            PanelStateCtrl.SetToUIStateExtra(CloseState, false, true);
        }

        public void SetPosition(UnityEngine.Vector3 position)
        {
            this.transform.position = position;
        }

        /// <summary>
        /// m_nextTickTime starts at DateTime's default minimum, so the first frame after activation
        /// always ticks.
        /// </summary>
        void Update()
        {
            if (m_nextTickTime < PlayerCtx.GetCurrServerTime())
            {
                // This returns before the next tick time is moved on, so for an ended or
                // not-started phase the check repeats every frame and the countdown text stays as
                // last drawn.
                if (m_isEnd || m_isNotStart)
                {
                    return;
                }

                switch (m_showBattleStatus)
                {
                    case GuildBattleStatus.Prepare:
                        var prepareRestTimeSpan = CalcBattleStatusRestTime();
                        PrepareTimeText.text = StringFormatUtil.ConvertTimpSpanToString(prepareRestTimeSpan);
                        // The limit is one hour in milliseconds (3,600,000). With 45 minutes left
                        // (2,700,000) the countdown turns Red; with 2 hours left it stays Normal.
                        PrepareTimeStateCtrl.SetToUIStateExtra((int)prepareRestTimeSpan.TotalMilliseconds <= RedStateShowLimitTime ? RedState : NormalState, false, true);
                        break;
                    case GuildBattleStatus.Reinforcement:
                        var reinforcementRestTimeSpan = CalcBattleStatusRestTime();
                        ReinforcementTimeText.text = StringFormatUtil.ConvertTimpSpanToString(reinforcementRestTimeSpan);
                        ReinforcementTimeStateCtrl.SetToUIStateExtra((int)reinforcementRestTimeSpan.TotalMilliseconds <= RedStateShowLimitTime ? RedState : NormalState, false, true);
                        break;
                    case GuildBattleStatus.Declaration:
                        var declarationRestTimeSpan = CalcBattleStatusRestTime();
                        DeclarationTimeText.text = StringFormatUtil.ConvertTimpSpanToString(declarationRestTimeSpan);
                        DeclarationTimeStateCtrl.SetToUIStateExtra((int)declarationRestTimeSpan.TotalMilliseconds <= RedStateShowLimitTime ? RedState : NormalState, false, true);
                        break;
                    // FirstHalf, SecondHalf and any other status get no countdown, but the tick
                    // time still advances.
                    default:
                        break;
                }

                // Moving the next tick 0.2 seconds ahead limits redraws to about five per second
                // of server time.
                m_nextTickTime = PlayerCtx.GetCurrServerTime().AddSeconds(0.2);
            }
        }

        #region 事件响应
        private void OnBGButtonClick(UIControllerBase ctrl)
        {
            if (EventOnBGButtonClick != null)
            {
                // Sends no arguments; listeners cannot tell which phase was showing.
                EventOnBGButtonClick();
            }
        }
        #endregion
        #endregion
        /// <summary>
        /// 计算当前状态还剩多久时间
        /// </summary>
        /// <returns></returns>
        private TimeSpan CalcBattleStatusRestTime()
        {
            // Phase length in seconds, left at 0 when the end is not after the start.
            var totalStatusTime = 0.0f;
            if(m_nextFightingTime > m_lastFightingEndTime)
            {
                var timeSpan = m_nextFightingTime - m_lastFightingEndTime;
                totalStatusTime = (float)timeSpan.TotalSeconds;
            }
            // 当前时间
            var currTime = PlayerCtx.GetCurrServerTime();
            // 上次战斗开始相隔时间
            var waitTimeBeforeStart = 0.0f;
            if (currTime > m_lastFightingEndTime)
            {
                var timeSpan = currTime - m_lastFightingEndTime;
                waitTimeBeforeStart = (float)timeSpan.TotalSeconds;
            }
            else
            {
                waitTimeBeforeStart = totalStatusTime;
            }
            // 剩余时间
            var restTime = m_nextFightingTime - currTime;
            // Remaining time is end minus now. With the end at 12:00:00 and now at 11:59:59.9, 0.1
            // seconds are left; once now passes the end the span turns negative and this branch
            // runs.
            if(restTime <= TimeSpan.Zero)
            {
                // Setting the flag before raising the event means Update returns early from the
                // next tick on, so the text stays at zero and the event is not raised again.
                m_isEnd = true;
                if(EventOnBattleStatusEnd != null)
                {
                    EventOnBattleStatusEnd();
                }
                // Clamped so the caller formats zero instead of a negative span.
                restTime = TimeSpan.Zero;
            }
            return restTime;
        }

        private ProjectX.PlayerContext.ProjectXPlayerContext PlayerCtx
        {
            get
            {
                // The `as` cast yields null when the context is another type, so Update and the
                // countdown need a ProjectXPlayerContext to read the server time.
                return GameManager.Instance.PlayerContext as ProjectX.PlayerContext.ProjectXPlayerContext;
            }
        }
    }
}
