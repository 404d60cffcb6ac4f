/*
 * Drives a guild battle status strip of up to five stage groups. UpdateGuildBattleInfo stores the
 * battle type, status and time window, picks a four-stage or five-stage layout, and sets each
 * group's visual state. Once a type has been stored, Update reads server time about every 0.2
 * seconds. It then fills the ring of the current countdown stage (Prepare, Reinforcement or
 * Declaration) with the elapsed share of the window and rotates that group's marker to match.
 * Clicking a stage group raises EventOnGuildBattleStatusIconClick with the status fixed to that
 * group, whatever the current status is.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class WarReportBattleStatusUIController : UIControllerBase
    {
        /// <summary>
        /// Raised by the five click handlers, each passing the status tied to its own group rather
        /// than m_currBattleStatus; while it is null, clicks do nothing.
        /// </summary>
        public Action<GuildBattleStatus> EventOnGuildBattleStatusIconClick;
        /// <summary>
        /// Starts at BattleEnd, but Update does not read it until m_currBattleType has a value, so
        /// no ring moves before the first UpdateGuildBattleInfo call.
        /// </summary>
        private GuildBattleStatus m_currBattleStatus = GuildBattleStatus.BattleEnd;
        /// <summary>
        /// Nullable so Update can tell "never set" apart from a real type. Nothing here clears it
        /// once it is set, so ticking also continues for types that the layout switch ignores.
        /// </summary>
        private GuildBattleType? m_currBattleType;
        /// <summary>
        /// Start of the window the active ring measures; elapsed seconds are counted from here.
        /// </summary>
        private DateTime m_lastFightingEndTime;
        /// <summary>
        /// End of that window; the ring's span is the seconds from m_lastFightingEndTime to this
        /// time.
        /// </summary>
        private DateTime m_nextFightingTime;
        /// <summary>
        /// Starts at the default DateTime, which is earlier than any server time, so the first
        /// Update after a type is stored ticks at once.
        /// </summary>
        private DateTime m_nextTickTime;

        /// <summary>
        /// The same five StageGroup objects are bound again below as state controllers and as
        /// parents of ring and marker images. In order, group 1 to 5 stand for Prepare, FirstHalf,
        /// Reinforcement, SecondHalf and Declaration.
        /// </summary>
        [AutoBind("./StageGroup01", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx PrepareStatusButton;
        [AutoBind("./StageGroup02", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx FirstHalfStatusButton;
        [AutoBind("./StageGroup03", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ReinforcementStatusButton;
        [AutoBind("./StageGroup04", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx SecondHalfStatusButton;
        [AutoBind("./StageGroup05", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx DeclarationStatusButton;

        /// <summary>
        /// Ring images; Update changes only rings 1, 3 and 5, the three countdown stages.
        /// </summary>
        [AutoBind("./StageGroup01/UnderwayIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image ProgressBar1;
        [AutoBind("./StageGroup02/UnderwayIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image ProgressBar2;
        [AutoBind("./StageGroup03/UnderwayIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image ProgressBar3;
        [AutoBind("./StageGroup04/UnderwayIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image ProgressBar4;
        [AutoBind("./StageGroup05/UnderwayIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image ProgressBar5;

        /// <summary>
        /// Markers rotated from the fill of the ring in the same group; groups 2 and 4 have none
        /// because their rings never change after binding.
        /// </summary>
        [AutoBind("./StageGroup01/BeginImage", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform BeginImage1;
        [AutoBind("./StageGroup03/BeginImage", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform BeginImage3;
        [AutoBind("./StageGroup05/BeginImage", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform BeginImage5;

        /// <summary>
        /// Per-group controllers that switch each stage between the Underway, Cd, NotStarted and
        /// End states.
        /// </summary>
        [AutoBind("./StageGroup01", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController BattleStage1ItemStateCtrl;
        [AutoBind("./StageGroup02", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController BattleStage2ItemStateCtrl;
        [AutoBind("./StageGroup03", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController BattleStage3ItemStateCtrl;
        [AutoBind("./StageGroup04", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController BattleStage4ItemStateCtrl;
        [AutoBind("./StageGroup05", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController BattleStage5ItemStateCtrl;

        /// <summary>
        /// Bound on the root; switches between the Stage4 and Stage5 layouts chosen by battle type.
        /// </summary>
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController BattleTypeStateCtrl;

        /// <summary>
        /// Stage state names as used below: Underway for an active fighting half, Cd for a stage
        /// counting down, NotStarted for a later stage, End for a past one.
        /// </summary>
        private const string WarState = "Underway";
        private const string CdState = "Cd";
        private const string NormalState = "NotStarted";
        private const string EndState = "End";
        /// <summary>
        /// Layout state names for BattleTypeStateCtrl: building battles use four groups, sovereign
        /// battles use five.
        /// </summary>
        private const string BuildingBattleState = "Stage4";
        private const string SovereignBattleState = "Stage5";

        protected override void OnBindFiledsCompleted()
        {
            // Base binding runs first, so the fields used below are assigned before they are
            // touched.
            base.OnBindFiledsCompleted();

            // The fighting halves always show a full ring; Update never writes these two, so this
            // is their only fill.
            ProgressBar2.fillAmount = 1;
            ProgressBar4.fillAmount = 1;

            // Listeners are looked up by the button field's name as a string, so these strings
            // must stay in step with the field names above.
            SetButtonClickListener("PrepareStatusButton", OnPrepareStatusButtonClick);
            SetButtonClickListener("FirstHalfStatusButton", OnFirstHalfStatusButtonClick);
            SetButtonClickListener("ReinforcementStatusButton", OnReinforcementStatusButtonClick);
            SetButtonClickListener("SecondHalfStatusButton", OnSecondHalfStatusButtonClick);
            SetButtonClickListener("DeclarationStatusButton", OnDeclarationStatusButtonClick);
        }

        /// <summary>
        /// Call this whenever the battle status changes. It redraws the stage groups at once and
        /// stores the window that Update animates. For example, Reinforcement with a window from
        /// 12:00:00 to 12:10:00 gives ring 3 a span of 600 seconds.
        /// </summary>
        public void UpdateGuildBattleInfo(GuildBattleType battleType, GuildBattleStatus status, DateTime lastStatusEndTime, DateTime nextStatusStartTime,GuildBuildingType buildType)
        {
            m_currBattleType = battleType;
            m_currBattleStatus = status;
            m_lastFightingEndTime = lastStatusEndTime;
            m_nextFightingTime = nextStatusStartTime;
            // For a type other than these two, the layout and stage states are left as they were,
            // but the stored fields still drive Update.
            switch (battleType)
            {
                case GuildBattleType.BuildingBattle:
                    SetState4BuildingBattle(status);
                    break;
                case GuildBattleType.SovereignBattle:
                    SetState4SovereignBattle(status);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Sets only groups 1 to 4, so group 5 keeps whatever state it last had. Stages before the
        /// current one are End. The current stage is Cd if it is a countdown or Underway if it is a
        /// fighting half. Stages after it are NotStarted.
        /// </summary>
        private void SetState4BuildingBattle(GuildBattleStatus status)
        {
            BattleTypeStateCtrl.SetToUIStateExtra(BuildingBattleState, false, true, null);
            switch (status)
            {
                case GuildBattleStatus.Prepare:
                    BattleStage1ItemStateCtrl.SetToUIStateExtra(CdState, false, true, null);
                    BattleStage2ItemStateCtrl.SetToUIStateExtra(NormalState, false, true, null);
                    BattleStage3ItemStateCtrl.SetToUIStateExtra(NormalState, false, true, null);
                    BattleStage4ItemStateCtrl.SetToUIStateExtra(NormalState, false, true, null);
                    break;
                case GuildBattleStatus.FirstHalf:
                    BattleStage1ItemStateCtrl.SetToUIStateExtra(EndState, false, true, null);
                    BattleStage2ItemStateCtrl.SetToUIStateExtra(WarState, false, true, null);
                    BattleStage3ItemStateCtrl.SetToUIStateExtra(NormalState, false, true, null);
                    BattleStage4ItemStateCtrl.SetToUIStateExtra(NormalState, false, true, null);
                    break;
                case GuildBattleStatus.Reinforcement:
                    BattleStage1ItemStateCtrl.SetToUIStateExtra(EndState, false, true, null);
                    BattleStage2ItemStateCtrl.SetToUIStateExtra(EndState, false, true, null);
                    BattleStage3ItemStateCtrl.SetToUIStateExtra(CdState, false, true, null);
                    BattleStage4ItemStateCtrl.SetToUIStateExtra(NormalState, false, true, null);
                    break;
                case GuildBattleStatus.SecondHalf:
                    BattleStage1ItemStateCtrl.SetToUIStateExtra(EndState, false, true, null);
                    BattleStage2ItemStateCtrl.SetToUIStateExtra(EndState, false, true, null);
                    BattleStage3ItemStateCtrl.SetToUIStateExtra(EndState, false, true, null);
                    BattleStage4ItemStateCtrl.SetToUIStateExtra(WarState, false, true, null);
                    break;
                // Any other status, including Declaration and BattleEnd, marks all four groups
                // End.
                default:
                    BattleStage1ItemStateCtrl.SetToUIStateExtra(EndState, false, true, null);
                    BattleStage2ItemStateCtrl.SetToUIStateExtra(EndState, false, true, null);
                    BattleStage3ItemStateCtrl.SetToUIStateExtra(EndState, false, true, null);
                    BattleStage4ItemStateCtrl.SetToUIStateExtra(EndState, false, true, null);
                    break;
            }
        }

        /// <summary>
        /// Same pattern across five groups, with Declaration added as a countdown stage after
        /// SecondHalf.
        /// </summary>
        private void SetState4SovereignBattle(GuildBattleStatus status)
        {
            BattleTypeStateCtrl.SetToUIStateExtra(SovereignBattleState, false, true, null);
            switch (status)
            {
                case GuildBattleStatus.Prepare:
                    BattleStage1ItemStateCtrl.SetToUIStateExtra(CdState, false, true, null);
                    BattleStage2ItemStateCtrl.SetToUIStateExtra(NormalState, false, true, null);
                    BattleStage3ItemStateCtrl.SetToUIStateExtra(NormalState, false, true, null);
                    BattleStage4ItemStateCtrl.SetToUIStateExtra(NormalState, false, true, null);
                    BattleStage5ItemStateCtrl.SetToUIStateExtra(NormalState, false, true, null);
                    break;
                case GuildBattleStatus.FirstHalf:
                    BattleStage1ItemStateCtrl.SetToUIStateExtra(EndState, false, true, null);
                    BattleStage2ItemStateCtrl.SetToUIStateExtra(WarState, false, true, null);
                    BattleStage3ItemStateCtrl.SetToUIStateExtra(NormalState, false, true, null);
                    BattleStage4ItemStateCtrl.SetToUIStateExtra(NormalState, false, true, null);
                    BattleStage5ItemStateCtrl.SetToUIStateExtra(NormalState, false, true, null);
                    break;
                case GuildBattleStatus.Reinforcement:
                    BattleStage1ItemStateCtrl.SetToUIStateExtra(EndState, false, true, null);
                    BattleStage2ItemStateCtrl.SetToUIStateExtra(EndState, false, true, null);
                    BattleStage3ItemStateCtrl.SetToUIStateExtra(CdState, false, true, null);
                    BattleStage4ItemStateCtrl.SetToUIStateExtra(NormalState, false, true, null);
                    BattleStage5ItemStateCtrl.SetToUIStateExtra(NormalState, false, true, null);
                    break;
                case GuildBattleStatus.SecondHalf:
                    BattleStage1ItemStateCtrl.SetToUIStateExtra(EndState, false, true, null);
                    BattleStage2ItemStateCtrl.SetToUIStateExtra(EndState, false, true, null);
                    BattleStage3ItemStateCtrl.SetToUIStateExtra(EndState, false, true, null);
                    BattleStage4ItemStateCtrl.SetToUIStateExtra(WarState, false, true, null);
                    // During SecondHalf the Declaration stage is still ahead, so it stays
                    // NotStarted rather than End.
                    BattleStage5ItemStateCtrl.SetToUIStateExtra(NormalState, false, true, null);

                    break;
                case GuildBattleStatus.Declaration:
                    BattleStage1ItemStateCtrl.SetToUIStateExtra(EndState, false, true, null);
                    BattleStage2ItemStateCtrl.SetToUIStateExtra(EndState, false, true, null);
                    BattleStage3ItemStateCtrl.SetToUIStateExtra(EndState, false, true, null);
                    BattleStage4ItemStateCtrl.SetToUIStateExtra(EndState, false, true, null);
                    BattleStage5ItemStateCtrl.SetToUIStateExtra(CdState, false, true, null);
                    break;
                // Statuses not listed above, such as BattleEnd, mark all five groups End.
                default:
                    BattleStage1ItemStateCtrl.SetToUIStateExtra(EndState, false, true, null);
                    BattleStage2ItemStateCtrl.SetToUIStateExtra(EndState, false, true, null);
                    BattleStage3ItemStateCtrl.SetToUIStateExtra(EndState, false, true, null);
                    BattleStage4ItemStateCtrl.SetToUIStateExtra(EndState, false, true, null);
                    BattleStage5ItemStateCtrl.SetToUIStateExtra(EndState, false, true, null);
                    break;
            }
        }

        private void Update()
        {
            if (m_currBattleType.HasValue)
            {
                // Limits ring updates to about five per second instead of every frame.
                if (m_nextTickTime < PlayerCtx.GetCurrServerTime())
                {
                    float maxTime=0;
                    // If the window is empty or reversed, maxTime stays 0 and the fill below
                    // becomes 0, which avoids dividing by zero.
                    if (m_nextFightingTime>m_lastFightingEndTime)
                    {
                        maxTime = (float)(m_nextFightingTime - m_lastFightingEndTime).TotalSeconds;
                    }
                    DateTime dateTime = PlayerCtx.GetCurrServerTime();
                    float currTime = 0;
                    // Before the window starts, currTime is set to maxTime, so the ring shows
                    // full. Inside the window, a current time of 12:04 in a 12:00–12:10 window
                    // gives 240 / 600 = 0.4.
                    if (dateTime>m_lastFightingEndTime)
                    {
                        currTime = (float)(dateTime - m_lastFightingEndTime).TotalSeconds;
                    }
                    else
                    {
                        currTime = maxTime;
                    }
                    // After the window ends, currTime / maxTime goes above 1, and Image.fillAmount
                    // clamps it to 1.
                    switch (m_currBattleStatus)
                    {
                        case GuildBattleStatus.Prepare:
                            ProgressBar1.fillAmount = maxTime == 0 ? 0 : currTime / maxTime;
                            // The marker is driven by the clamped fill value read back from the
                            // bar, so marker and ring move together.
                            CommonUIUtil.SetRectTransformRotationByNormalizationNum(BeginImage1, ProgressBar1.fillAmount, 90.0f, 0);
                            break;
                        case GuildBattleStatus.Reinforcement:
                            ProgressBar3.fillAmount = maxTime == 0 ? 0 : currTime / maxTime;
                            CommonUIUtil.SetRectTransformRotationByNormalizationNum(BeginImage3, ProgressBar3.fillAmount, 90.0f, 0);
                            break;
                        case GuildBattleStatus.Declaration:
                            ProgressBar5.fillAmount = maxTime == 0 ? 0 : currTime / maxTime;
                            CommonUIUtil.SetRectTransformRotationByNormalizationNum(BeginImage5, ProgressBar5.fillAmount, 90.0f, 0);
                            break;
                        // FirstHalf, SecondHalf and any other status leave every ring unchanged.
                        default:
                            break;
                    }
                    // The next tick is scheduled from a fresh server-time read, not from the value
                    // held in dateTime.
                    m_nextTickTime = PlayerCtx.GetCurrServerTime().AddSeconds(0.2);
                }
            }
        }

        /// <summary>
        /// The clicked controller argument is ignored; each handler forwards only its fixed status.
        /// The four handlers below follow the same pattern.
        /// </summary>
        private void OnPrepareStatusButtonClick(UIControllerBase ctrl)
        {
            if (EventOnGuildBattleStatusIconClick != null)
            {
                EventOnGuildBattleStatusIconClick(GuildBattleStatus.Prepare);
            }
        }

        private void OnFirstHalfStatusButtonClick(UIControllerBase ctrl)
        {
            if (EventOnGuildBattleStatusIconClick != null)
            {
                EventOnGuildBattleStatusIconClick(GuildBattleStatus.FirstHalf);
            }
        }

        private void OnReinforcementStatusButtonClick(UIControllerBase ctrl)
        {
            if (EventOnGuildBattleStatusIconClick != null)
            {
                EventOnGuildBattleStatusIconClick(GuildBattleStatus.Reinforcement);
            }
        }

        private void OnSecondHalfStatusButtonClick(UIControllerBase ctrl)
        {
            if (EventOnGuildBattleStatusIconClick != null)
            {
                EventOnGuildBattleStatusIconClick(GuildBattleStatus.SecondHalf);
            }
        }

        private void OnDeclarationStatusButtonClick(UIControllerBase ctrl)
        {
            if (EventOnGuildBattleStatusIconClick != null)
            {
                EventOnGuildBattleStatusIconClick(GuildBattleStatus.Declaration);
            }
        }

        /// <summary>
        /// Resolved through the global GameManager on every access rather than cached, so one tick
        /// reads server time three times.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }
    }
}
