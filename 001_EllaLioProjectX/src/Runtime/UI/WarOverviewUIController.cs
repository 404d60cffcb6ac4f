/*
 * Fills a war-report overview panel from one GuildBattleReportInfo and turns its button and
 * child-controller callbacks into public Action events for the owner to handle. When binding
 * completes, it creates child controllers under the title, stage-chart and tip roots and keeps
 * references to them, so that binding step has to run before any update or tip call.
 * UpdateWarOverviewPanelInfo then fills the title, the result badge, the statistics column and a
 * progress area, in that order. An m_endTime equal to DateTime.MinValue marks a battle still in
 * progress, and each step uses it to pick which widgets and state names to show. The tip panel
 * belongs to the child tip controller, and this class only positions, shows and hides it.
 */
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using System;
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class WarOverviewUIController : UIControllerBase
    {
        // 事件
        public Action EventOnBattleStatusEnd;
        /// <summary>
        /// Raised after the tip panel has been moved to the anchor for the clicked stage, with the
        /// stage from the stage-chart child controller.
        /// </summary>
        public Action<GuildBattleStatus> EventOnGuildBattleStatusItemClick;
        public Action EventOnWarSolarSystemNameButtonClick;
        public Action EventOnTipBGButtonClick;
        public Action EventOnShareButtonClick;
        /// <summary>
        /// Raised with true from the left guild button and false from the right one.
        /// </summary>
        public Action<bool> EventOnGuildNameClick;

        /// <summary>
        /// State names on m_winStateCtrl, chosen by reportInfo.m_isAttackerWin once the battle has
        /// an end time.
        /// </summary>
        private const string SovergignSideWin = "LeftWin";
        private const string AttackSideWin = "RightWin";

        /// <summary>
        /// Child controllers taken from TitleGroup, BattleStatusGroup and DetailInfoRoot in
        /// OnBindFiledsCompleted; they stay null until then.
        /// </summary>
        private WarReportBattleStatusUIController m_battleStateCtrl;
        private WarBothSidesInfoUIController m_bothSidesInfoUICtrl;
        private WarStatusTipUIControoler m_tipCtrl;

        /// <summary>
        /// State names set on both platform sort groups: Stage1 for a building battle with one bar
        /// pair per side, Stage3 for a sovereign battle with three bar pairs per side.
        /// </summary>
        private const string SovergignBattleState = "Stage3";
        private const string BuildingBattleState = "Stage1";

        #region cache ui fields

        /// <summary>
        /// The left side of the panel stands for the defender and the right side for the attacker,
        /// both here and in the chart and end groups below.
        /// </summary>
        [AutoBind("./ProgressOfABattleGroup/TitleGroup/LeftSovereigntyGroup", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx LeftGuildButton;
        [AutoBind("./ProgressOfABattleGroup/TitleGroup/RightSovereigntyGroup", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx RightGuildButton;
        [AutoBind("./ProgressOfABattleGroup/DetailInfoPanel", AutoBindAttribute.InitState.NotInit)]
        public GameObject DetailInfoRoot;
        [AutoBind("./ProgressOfABattleGroup/ShareButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx ShareButton;
        [AutoBind("./ProgressOfABattleGroup/TitleGroup", AutoBindAttribute.InitState.NotInit)]
        public GameObject TitleGroup;
        [AutoBind("./ProgressOfABattleGroup/TitleGroup/WinAndFailingGroup", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_winStateCtrl;
        [AutoBind(".", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController PanelStateCtrl;
        /// <summary>
        /// WarSolarSystemNameButton is bound to this same node, so the text and the click target
        /// are one object.
        /// </summary>
        [AutoBind("./ProgressOfABattleGroup/PandectGroup/LeftRecordItemGroup/GalaxyGroup/GalaxyNameText", AutoBindAttribute.InitState.NotInit)]
        public Text WarSolarSystemNameText;
        [AutoBind("./ProgressOfABattleGroup/PandectGroup/LeftRecordItemGroup/GalaxyGroup/GalaxyNameText", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx WarSolarSystemNameButton;
        [AutoBind("./ProgressOfABattleGroup/PandectGroup/LeftRecordItemGroup/OffensiveGroup/OffensiveNumberText", AutoBindAttribute.InitState.NotInit)]
        public Text DestInfoText;
        [AutoBind("./ProgressOfABattleGroup/PandectGroup/LeftRecordItemGroup/TimeGroup/WarStartTimeText", AutoBindAttribute.InitState.NotInit)]
        public Text WarStartTimeText;
        [AutoBind("./ProgressOfABattleGroup/PandectGroup/LeftRecordItemGroup/NextGroup/NextFightingText", AutoBindAttribute.InitState.NotInit)]
        public Text NextFightingTimeText;
        [AutoBind("./ProgressOfABattleGroup/PandectGroup/LeftRecordItemGroup/EndTimeGroup/EndTimeText", AutoBindAttribute.InitState.NotInit)]
        public Text EndTimeText;
        [AutoBind("./ProgressOfABattleGroup/PandectGroup/LeftRecordItemGroup/DestroyGroup/DestroyNumberText", AutoBindAttribute.InitState.NotInit)]
        public Text DestroyShipNumText;
        [AutoBind("./ProgressOfABattleGroup/PandectGroup/LeftRecordItemGroup/LossGroup/LossValueText", AutoBindAttribute.InitState.NotInit)]
        public Text LossValueText;
        [AutoBind("./ProgressOfABattleGroup/PandectGroup/LeftRecordItemGroup/CrashGroup/KillKingNameText", AutoBindAttribute.InitState.NotInit)]
        public Text KillingKingNameText;
        /// <summary>
        /// Switches the statistics column between an "EndTime" row and a "NextTime" row.
        /// </summary>
        [AutoBind("./ProgressOfABattleGroup/PandectGroup/LeftRecordItemGroup", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController NextFightingTimeStateCtrl;
        /// <summary>
        /// These three state controllers switch between "Normal" and "Empty"; every one of them is
        /// "Empty" when the defender is an NPC guild.
        /// </summary>
        [AutoBind("./ProgressOfABattleGroup/PandectGroup/LeftRecordItemGroup/DestroyGroup", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController LossShipStateCtrl;
        [AutoBind("./ProgressOfABattleGroup/PandectGroup/LeftRecordItemGroup/LossGroup", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController LossValueStateCtrl;
        [AutoBind("./ProgressOfABattleGroup/PandectGroup/LeftRecordItemGroup/CrashGroup", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController KillingKingStateCtrl;
        /// <summary>
        /// Root of the stage chart; its WarReportBattleStatusUIController reports stage icon
        /// clicks.
        /// </summary>
        [AutoBind("./ProgressOfABattleGroup/ChartGroup/StageGroup", AutoBindAttribute.InitState.NotInit)]
        public GameObject BattleStatusGroup;
        [AutoBind("./ProgressOfABattleGroup/ChartGroup/LeftPlatformSortGroup", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController LeftBattleTypeBuildingStateCtrl;
        [AutoBind("./ProgressOfABattleGroup/ChartGroup/RightPlatformSortGroup", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController RightBattleTypeBuildingStateCtrl;
        /// <summary>
        /// Armor (middle image) and shield (top image) bars for the three sovereign-battle
        /// platforms A, B and C, filled by building type in UpdateWarProcessInfo.
        /// </summary>
        [AutoBind("./ProgressOfABattleGroup/ChartGroup/LeftPlatformSortGroup/LeftPlatformGroupA/PlatformBarMiddleImage", AutoBindAttribute.InitState.NotInit)]
        public Image LeftBuildingAArmorProgressBar;
        [AutoBind("./ProgressOfABattleGroup/ChartGroup/LeftPlatformSortGroup/LeftPlatformGroupA/PlatformBarTopImage", AutoBindAttribute.InitState.NotInit)]
        public Image LeftBuildingAShieldProgressBar;
        [AutoBind("./ProgressOfABattleGroup/ChartGroup/LeftPlatformSortGroup/LeftPlatformGroupB/PlatformBarMiddleImage", AutoBindAttribute.InitState.NotInit)]
        public Image LeftBuildingBArmorProgressBar;
        [AutoBind("./ProgressOfABattleGroup/ChartGroup/LeftPlatformSortGroup/LeftPlatformGroupB/PlatformBarTopImage", AutoBindAttribute.InitState.NotInit)]
        public Image LeftBuildingBShieldProgressBar;
        [AutoBind("./ProgressOfABattleGroup/ChartGroup/LeftPlatformSortGroup/LeftPlatformGroupC/PlatformBarMiddleImage", AutoBindAttribute.InitState.NotInit)]
        public Image LeftBuildingCArmorProgressBar;
        [AutoBind("./ProgressOfABattleGroup/ChartGroup/LeftPlatformSortGroup/LeftPlatformGroupC/PlatformBarTopImage", AutoBindAttribute.InitState.NotInit)]
        public Image LeftBuildingCShieldProgressBar;
        [AutoBind("./ProgressOfABattleGroup/ChartGroup/RightPlatformSortGroup/RightPlatformGroupA/PlatformBarMiddleImage", AutoBindAttribute.InitState.NotInit)]
        public Image RightBuildingAArmorProgressBar;
        [AutoBind("./ProgressOfABattleGroup/ChartGroup/RightPlatformSortGroup/RightPlatformGroupA/PlatformBarTopImage", AutoBindAttribute.InitState.NotInit)]
        public Image RightBuildingAShieldProgressBar;
        [AutoBind("./ProgressOfABattleGroup/ChartGroup/RightPlatformSortGroup/RightPlatformGroupB/PlatformBarMiddleImage", AutoBindAttribute.InitState.NotInit)]
        public Image RightBuildingBArmorProgressBar;
        [AutoBind("./ProgressOfABattleGroup/ChartGroup/RightPlatformSortGroup/RightPlatformGroupB/PlatformBarTopImage", AutoBindAttribute.InitState.NotInit)]
        public Image RightBuildingBShieldProgressBar;
        [AutoBind("./ProgressOfABattleGroup/ChartGroup/RightPlatformSortGroup/RightPlatformGroupC/PlatformBarMiddleImage", AutoBindAttribute.InitState.NotInit)]
        public Image RightBuildingCArmorProgressBar;
        [AutoBind("./ProgressOfABattleGroup/ChartGroup/RightPlatformSortGroup/RightPlatformGroupC/PlatformBarTopImage", AutoBindAttribute.InitState.NotInit)]
        public Image RightBuildingCShieldProgressBar;
        /// <summary>
        /// Single armor and shield bar pair per side, used for a building battle and filled from
        /// the first building in the report.
        /// </summary>
        [AutoBind("./ProgressOfABattleGroup/ChartGroup/LeftPlatformSortGroup/LeftPlatformGroup/PlatformBarMiddleImage", AutoBindAttribute.InitState.NotInit)]
        public Image LeftBuildingArmorProgressBar;
        [AutoBind("./ProgressOfABattleGroup/ChartGroup/LeftPlatformSortGroup/LeftPlatformGroup/PlatformBarTopImage", AutoBindAttribute.InitState.NotInit)]
        public Image LeftBuildingShieldProgressBar;
        [AutoBind("./ProgressOfABattleGroup/ChartGroup/RightPlatformSortGroup/RightPlatformGroup/PlatformBarMiddleImage", AutoBindAttribute.InitState.NotInit)]
        public Image RightBuildingArmorProgressBar;
        [AutoBind("./ProgressOfABattleGroup/ChartGroup/RightPlatformSortGroup/RightPlatformGroup/PlatformBarTopImage", AutoBindAttribute.InitState.NotInit)]
        public Image RightBuildingShieldProgressBar;
        [AutoBind("./ProgressOfABattleGroup/ChartGroup/LeftPlatformNameText", AutoBindAttribute.InitState.NotInit)]
        public Text LeftPlatformNameText;
        [AutoBind("./ProgressOfABattleGroup/ChartGroup/RightPlatformNameText", AutoBindAttribute.InitState.NotInit)]
        public Text RightPlatformNameText;
        /// <summary>
        /// End-of-battle comparison: red bars hold the attacker's share and the texts hold each
        /// side's absolute value.
        /// </summary>
        [AutoBind("./ProgressOfABattleGroup/EndGroup/LeftRecordItemGroup/GraphGroup/RedBarImage", AutoBindAttribute.InitState.NotInit)]
        public Image KillValueProgressBar;
        [AutoBind("./ProgressOfABattleGroup/EndGroup/LeftRecordItemGroup/KillNumberText", AutoBindAttribute.InitState.NotInit)]
        public Text SovereignSideKillValueText;
        [AutoBind("./ProgressOfABattleGroup/EndGroup/LeftRecordItemGroup/AttackKillNumberText", AutoBindAttribute.InitState.NotInit)]
        public Text AttackSideKillValueText;
        [AutoBind("./ProgressOfABattleGroup/EndGroup/RightRecordItemGroup/GraphGroup/RedBarImage", AutoBindAttribute.InitState.NotInit)]
        public Image LossShipProgressBar;
        [AutoBind("./ProgressOfABattleGroup/EndGroup/RightRecordItemGroup/LossNumberText", AutoBindAttribute.InitState.NotInit)]
        public Text SovereignSideLossShipText;
        [AutoBind("./ProgressOfABattleGroup/EndGroup/RightRecordItemGroup/AttackLossNumberText", AutoBindAttribute.InitState.NotInit)]
        public Text AttackSideLossShipText;
        /// <summary>
        /// Exactly one of these three roots is active after UpdateWarProcessInfoState: the chart
        /// while the battle runs, the end group for a finished battle with a player defender, the
        /// empty group for a finished battle with an NPC defender.
        /// </summary>
        [AutoBind("./ProgressOfABattleGroup/ChartGroup", AutoBindAttribute.InitState.NotInit)]
        public GameObject InBattleStateRoot;
        [AutoBind("./ProgressOfABattleGroup/EndGroup", AutoBindAttribute.InitState.NotInit)]
        public GameObject BattleEndStateRoot;
        [AutoBind("./ProgressOfABattleGroup/EmptyGroup", AutoBindAttribute.InitState.NotInit)]
        public GameObject NpcBattleStateRoot;
        /// <summary>
        /// Position anchors for the tip panel, one per battle stage, read in
        /// OnGuildBattleStatusItemClick.
        /// </summary>
        [AutoBind("./ProgressOfABattleGroup/ChartGroup/DetailInfoPanelDummy01", AutoBindAttribute.InitState.NotInit)]
        public GameObject StatusDummy1;
        [AutoBind("./ProgressOfABattleGroup/ChartGroup/DetailInfoPanelDummy02", AutoBindAttribute.InitState.NotInit)]
        public GameObject StatusDummy2;
        [AutoBind("./ProgressOfABattleGroup/ChartGroup/DetailInfoPanelDummy03", AutoBindAttribute.InitState.NotInit)]
        public GameObject StatusDummy3;
        [AutoBind("./ProgressOfABattleGroup/ChartGroup/DetailInfoPanelDummy04", AutoBindAttribute.InitState.NotInit)]
        public GameObject StatusDummy4;
        [AutoBind("./ProgressOfABattleGroup/ChartGroup/DetailInfoPanelDummy05", AutoBindAttribute.InitState.NotInit)]
        public GameObject StatusDummy5;
        #endregion

        #region Framework
        protected override void OnBindFiledsCompleted()
        {
            // Assigned ahead of base.OnBindFiledsCompleted(), so the value is already set whenever
            // the base implementation runs.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            // The string arguments match the names of the bound button fields declared above.
            SetButtonClickListener("ShareButton", OnShareButtonClick);
            SetButtonClickListener("WarSolarSystemNameButton", OnWarSolarSystemNameButtonClick);
            SetButtonClickListener("LeftGuildButton", OnLeftGuildNameClick);
            SetButtonClickListener("RightGuildButton", OnRightGuildNameClick);

            // The GetComponent calls below look for controllers on these same three roots, so the
            // controllers are created before they are fetched.
            PrefabControllerCreater.CreateAllControllers(TitleGroup);
            PrefabControllerCreater.CreateAllControllers(BattleStatusGroup);
            PrefabControllerCreater.CreateAllControllers(DetailInfoRoot);

            m_bothSidesInfoUICtrl = TitleGroup.GetComponent<WarBothSidesInfoUIController>();
            m_battleStateCtrl = BattleStatusGroup.GetComponent<WarReportBattleStatusUIController>();
            m_tipCtrl = DetailInfoRoot.GetComponent<WarStatusTipUIControoler>();

            // Forwards child events to this class's own handlers; the stage click also repositions
            // the tip panel before it is relayed.
            m_battleStateCtrl.EventOnGuildBattleStatusIconClick += OnGuildBattleStatusItemClick;
            m_tipCtrl.EventOnBGButtonClick += OnTipBGButtonClick;

            m_tipCtrl.EventOnBattleStatusEnd += OnBattleStatusEnd;
        }

        /// <summary>
        /// Entry point for refreshing the whole panel; each part reads the same report, and the
        /// end-time sentinel decides which widgets each part fills.
        /// </summary>
        public void UpdateWarOverviewPanelInfo(GuildBattleReportInfo reportInfo,
            Dictionary<string, UnityEngine.Object> resDict)
        {
            m_bothSidesInfoUICtrl.UpdateWarBothSidesInfo(reportInfo, resDict);

            // Shows or hides the win badge from the end time alone, independent of the other
            // sections.
            UpdateWarResult(reportInfo);

            UpdateWarSituationStatisticsInfo(reportInfo, resDict);

            // Runs last, and first decides which of the chart, end and empty roots is visible.
            UpdateWarProcessInfo(reportInfo, resDict);
        }

        /// <summary>
        /// Passes both the clicked stage and the current stage, plus a start and end time, straight
        /// to the tip controller, which does all the display work.
        /// </summary>
        public void ShowGuildBattleTipPanel(GuildBattleStatus clickStatus, GuildBattleStatus currStatus, DateTime startTime, DateTime endTime)
        {
            m_tipCtrl.ShowTipPanel(clickStatus, currStatus, startTime, endTime);
        }

        public void HideGuildBattleTipPanel()
        {
            m_tipCtrl.HideTipPanel();
        }

        /// <summary>
        /// Builds a process with one entry that moves PanelStateCtrl to "Show" or "Close";
        /// isImmediately is handed through unchanged, and Parallel mode has only this single effect
        /// to run.
        /// </summary>
        public CommonUIStateEffectProcess GetPanelShowOrHideProcess(bool isShow, bool isImmediately)
        {
            var playInfo = new UIPlayingEffectInfo(
                PanelStateCtrl,
                isShow ? "Show" : "Close",
                isImmediately,
                true);

            return UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[] { playInfo });
        }

        /// <summary>
        /// Moves the panel in world space through the transform position, not as a local or
        /// anchored offset.
        /// </summary>
        public void SetPanelPosition(Vector3 position)
        {
            gameObject.transform.position = position;
        }
        #endregion

        /// <summary>
        /// A finished battle shows the badge in "RightWin" when the attacker won and in "LeftWin"
        /// otherwise; a running battle hides the badge, so nothing from an earlier report is left
        /// visible.
        /// </summary>
        private void UpdateWarResult(GuildBattleReportInfo reportInfo)
        {
            if (reportInfo.m_endTime != DateTime.MinValue)
            {
                UnityUtil.SetGameObjectActive(m_winStateCtrl.gameObject, true);
                m_winStateCtrl.SetToUIStateExtra(
                    reportInfo.m_isAttackerWin ? AttackSideWin : SovergignSideWin,
                    false, true);
            }
            else
            {
                UnityUtil.SetGameObjectActive(m_winStateCtrl.gameObject, false);
            }

        }

        /// <summary>
        /// Fills the left record column: solar system name, target text, start time, next-stage or
        /// end time, and three statistics rows that only a player defender gets.
        /// </summary>
        private void UpdateWarSituationStatisticsInfo(
            GuildBattleReportInfo reportInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            var solarSystemInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(reportInfo.m_solarSystemId);
            // An id missing from the solar system data gives an empty name rather than leaving the
            // previous report's text.
            if (solarSystemInfo != null)
            {
                WarSolarSystemNameText.text = StarMapUIHelper.GetSolarSystemName(solarSystemInfo);
            }
            else
            {
                WarSolarSystemNameText.text = string.Empty;
            }

            // Only the first building in the list sets the target text; a null or empty list gives
            // GuildBuildingType_None.
            var type = GuildBuildingType.GuildBuildingType_None;
            if (reportInfo.m_guildBuildingSimpleInfoList != null &&
                reportInfo.m_guildBuildingSimpleInfoList.Count != 0)
            {
                type = reportInfo.m_guildBuildingSimpleInfoList[0].m_buildingType;
            }

            DestInfoText.text = GuildUIHelper.GetWarDestStr(reportInfo.m_type, type);
            // Start and end times share the pattern year.month.day then 24-hour
            // hour:minute:second, four-digit year, all other fields two digits.
            WarStartTimeText.text = reportInfo.m_startTime.ToString("yyyy.MM.dd HH:mm:ss");

            // With an end time, the row switches to "EndTime" and NextFightingTimeText is not
            // written.
            if (reportInfo.m_endTime != DateTime.MinValue)
            {
                NextFightingTimeStateCtrl.SetToUIStateExtra("EndTime");
                EndTimeText.text = reportInfo.m_endTime.ToString("yyyy.MM.dd HH:mm:ss");
            }
            else
            {
                NextFightingTimeStateCtrl.SetToUIStateExtra("NextTime");
                // Waiting stages (Prepare, Reinforcement, Declaration) show when the current stage
                // ends; fighting stages (FirstHalf, SecondHalf) show the in-battle string from the
                // string table. A status not listed here leaves the previous text in place.
                switch (reportInfo.m_status)
                {
                    case GuildBattleStatus.Prepare:
                        NextFightingTimeText.text = reportInfo.m_currStatusEndTime.ToString("yyyy.MM.dd HH:mm:ss");
                        break;
                    case GuildBattleStatus.FirstHalf:
                        NextFightingTimeText.text = StringFormatUtil.GetStringInStringTableWithId(
                            StringTableId.StringTableId_InGuildBattle);
                        break;
                    case GuildBattleStatus.Reinforcement:
                        NextFightingTimeText.text = reportInfo.m_currStatusEndTime.ToString("yyyy.MM.dd HH:mm:ss");
                        break;
                    case GuildBattleStatus.SecondHalf:
                        NextFightingTimeText.text = StringFormatUtil.GetStringInStringTableWithId(
                            StringTableId.StringTableId_InGuildBattle);
                        break;
                    case GuildBattleStatus.Declaration:
                        NextFightingTimeText.text = reportInfo.m_currStatusEndTime.ToString("yyyy.MM.dd HH:mm:ss");
                        break;
                }
            }

            // The three statistics rows are filled only when the defender is not an NPC guild.
            if (!GuildUIHelper.IsNpcDefender(reportInfo))
            {
                LossShipStateCtrl.SetToUIStateExtra("Normal");
                // The destroyed-ships row shows the total across both sides,
                // m_totalSelfLostShipCount, not one side's count.
                DestroyShipNumText.text = reportInfo.m_totalSelfLostShipCount.ToString();

                LossValueStateCtrl.SetToUIStateExtra("Normal");
                // The total loss value is cast to ulong and shown in abbreviated unit form.
                LossValueText.text = StringFormatUtil.ConvertCountToUnitString(
                    (ulong)reportInfo.m_totalKillingLostBindMoney,
                    DigitFormatUtil.DigitFormatType.Abbreviation);

                // Only the first entry of m_playerKillLostStatInfoList is shown; a null or empty
                // list switches the row to "Empty".
                if (reportInfo.m_playerKillLostStatInfoList != null &&
                    reportInfo.m_playerKillLostStatInfoList.Count != 0)
                {
                    KillingKingStateCtrl.SetToUIStateExtra("Normal");
                    var info = reportInfo.m_playerKillLostStatInfoList[0].m_playerInfo;
                    // A guild code name is put in brackets before the player name, so code "ABC"
                    // and name "Zed" give "[ABC]Zed"; with a null or empty code only "Zed" is
                    // shown.
                    KillingKingNameText.text = string.IsNullOrEmpty(info.m_guildCodeName) ?
                        info.m_name : string.Format("[{0}]{1}", info.m_guildCodeName, info.m_name);
                }
                else
                {
                    KillingKingStateCtrl.SetToUIStateExtra("Empty");
                }
            }
            else
            {
                LossShipStateCtrl.SetToUIStateExtra("Empty");
                LossValueStateCtrl.SetToUIStateExtra("Empty");
                KillingKingStateCtrl.SetToUIStateExtra("Empty");
            }
        }

        /// <summary>
        /// Picks the visible root first, then fills the chart while the battle runs or the end
        /// comparison once it has an end time.
        /// </summary>
        private void UpdateWarProcessInfo(GuildBattleReportInfo reportInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            UpdateWarProcessInfoState(reportInfo);

            if (reportInfo.m_endTime == DateTime.MinValue)
            {
                // Same first-building rule as the statistics column; the chosen type goes to the
                // stage chart.
                var type = GuildBuildingType.GuildBuildingType_None;
                if (reportInfo.m_guildBuildingSimpleInfoList != null &&
                    reportInfo.m_guildBuildingSimpleInfoList.Count != 0)
                {
                    type = reportInfo.m_guildBuildingSimpleInfoList[0].m_buildingType;
                }

                // The stage chart gets the battle type, current stage and that stage's time
                // window.
                m_battleStateCtrl.UpdateGuildBattleInfo(
                    reportInfo.m_type, reportInfo.m_status, reportInfo.m_currStatusStartTime,
                    reportInfo.m_currStatusEndTime, type);

                // Battle types other than these two change nothing in the chart beyond the stage
                // chart update above.
                switch (reportInfo.m_type)
                {
                    case GuildBattleType.BuildingBattle:
                        LeftBattleTypeBuildingStateCtrl.SetToUIStateExtra(BuildingBattleState);
                        RightBattleTypeBuildingStateCtrl.SetToUIStateExtra(BuildingBattleState);
                        // With a null or empty building list, the Stage1 state is still set, but
                        // the bars and platform names keep the values they had before.
                        if (reportInfo.m_guildBuildingSimpleInfoList != null &&
                            reportInfo.m_guildBuildingSimpleInfoList.Count != 0)
                        {
                            var buildingInfo = reportInfo.m_guildBuildingSimpleInfoList[0];
                            // Each side has its own armor and shield fractions for the same
                            // building; the defender's go on the left bars and the attacker's on
                            // the right.
                            LeftBuildingArmorProgressBar.fillAmount = buildingInfo.m_defenderBuildingArmorPercentCurr;
                            LeftBuildingShieldProgressBar.fillAmount = buildingInfo.m_defenderBuildingShieldPercentCurr;
                            RightBuildingArmorProgressBar.fillAmount = buildingInfo.m_attackerBuildingArmorPercentCurr;
                            RightBuildingShieldProgressBar.fillAmount = buildingInfo.m_attackerBuildingShieldPercentCurr;

                            // The left label is "[guild code]building name".
                            var name = GuildUIHelper.GetGuildBuildingName(buildingInfo.m_buildingType);
                            if (!GuildUIHelper.IsNpcDefender(reportInfo))
                            {
                                LeftPlatformNameText.text = string.Format(
                                    "[{0}]{1}", reportInfo.m_defenderGuildInfo.m_codeName, name);
                            }
                            else
                            {
                                // An NPC defender takes its code name from NPC guild config
                                // through m_npcGuildConfigId; when that entry is not found, the
                                // left label is left unchanged.
                                var npcGuildData = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcGuildInfo(reportInfo.m_npcGuildConfigId);
                                if (npcGuildData != null)
                                {
                                    LeftPlatformNameText.text = string.Format(
                                   "[{0}]{1}", npcGuildData.CodeName, name);
                                }
                            }


                            // The right label always uses the attacker guild's code name together
                            // with a fixed string-table name.
                            var defenderName = StringFormatUtil.GetStringInStringTableWithId(
                                StringTableId.StringTableId_BuildingShieldDisturber);
                            RightPlatformNameText.text = string.Format(
                                "[{0}]{1}", reportInfo.m_attackerGuildInfo.m_codeName, defenderName);
                        }
                        break;
                    case GuildBattleType.SovereignBattle:
                        LeftBattleTypeBuildingStateCtrl.SetToUIStateExtra(SovergignBattleState);
                        RightBattleTypeBuildingStateCtrl.SetToUIStateExtra(SovergignBattleState);
                        // Bars are written only when the list holds at least three entries; with
                        // fewer, Stage3 is set but bars and names keep their old values.
                        if (reportInfo.m_guildBuildingSimpleInfoList != null &&
                            reportInfo.m_guildBuildingSimpleInfoList.Count >= 3)
                        {
                            // Entries are matched by building type, not by position: stabiliser 1
                            // fills the A bars, 2 fills B and 3 fills C. Other types are skipped,
                            // and if a type repeats, the later entry overwrites the earlier one.
                            foreach (var buildingInfo in reportInfo.m_guildBuildingSimpleInfoList)
                            {
                                if (buildingInfo.m_buildingType == GuildBuildingType.GuildBuildingType_ControllShieldStabiliser1)
                                {
                                    LeftBuildingAArmorProgressBar.fillAmount = buildingInfo.m_defenderBuildingArmorPercentCurr;
                                    LeftBuildingAShieldProgressBar.fillAmount = buildingInfo.m_defenderBuildingShieldPercentCurr;
                                    RightBuildingAArmorProgressBar.fillAmount = buildingInfo.m_attackerBuildingArmorPercentCurr;
                                    RightBuildingAShieldProgressBar.fillAmount = buildingInfo.m_attackerBuildingShieldPercentCurr;
                                }
                                else if (buildingInfo.m_buildingType == GuildBuildingType.GuildBuildingType_ControllShieldStabiliser2)
                                {
                                    LeftBuildingBArmorProgressBar.fillAmount = buildingInfo.m_defenderBuildingArmorPercentCurr;
                                    LeftBuildingBShieldProgressBar.fillAmount = buildingInfo.m_defenderBuildingShieldPercentCurr;
                                    RightBuildingBArmorProgressBar.fillAmount = buildingInfo.m_attackerBuildingArmorPercentCurr;
                                    RightBuildingBShieldProgressBar.fillAmount = buildingInfo.m_attackerBuildingShieldPercentCurr;
                                }
                                else if (buildingInfo.m_buildingType == GuildBuildingType.GuildBuildingType_ControllShieldStabiliser3)
                                {
                                    LeftBuildingCArmorProgressBar.fillAmount = buildingInfo.m_defenderBuildingArmorPercentCurr;
                                    LeftBuildingCShieldProgressBar.fillAmount = buildingInfo.m_defenderBuildingShieldPercentCurr;
                                    RightBuildingCArmorProgressBar.fillAmount = buildingInfo.m_attackerBuildingArmorPercentCurr;
                                    RightBuildingCShieldProgressBar.fillAmount = buildingInfo.m_attackerBuildingShieldPercentCurr;
                                }
                            }

                            // All three platforms share one left label built from the stabiliser
                            // string, with the defender's code name, or the NPC config code name,
                            // in brackets.
                            var name = StringFormatUtil.GetStringInStringTableWithId(
                                StringTableId.StringTableId_ControllShieldStabiliser);
                            if (!GuildUIHelper.IsNpcDefender(reportInfo))
                            {
                                LeftPlatformNameText.text = string.Format(
                                    "[{0}]{1}", reportInfo.m_defenderGuildInfo.m_codeName, name);
                            }
                            else
                            {
                                var npcGuildData = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcGuildInfo(reportInfo.m_npcGuildConfigId);
                                if (npcGuildData != null)
                                {
                                    LeftPlatformNameText.text = string.Format(
                                   "[{0}]{1}", npcGuildData.CodeName, name);
                                }
                            }

                            // Same right-label rule as the building battle, using a different
                            // string-table entry.
                            var defenderName = StringFormatUtil.GetStringInStringTableWithId(
                                StringTableId.StringTableId_StabilizerTowerDisturber);
                            RightPlatformNameText.text = string.Format(
                                "[{0}]{1}", reportInfo.m_attackerGuildInfo.m_codeName, defenderName);
                        }
                        break;
                }
            }
            else
            {
                // Once the battle has ended, an NPC defender gets no comparison values here;
                // UpdateWarProcessInfoState has already shown the empty group in that case.
                if (!GuildUIHelper.IsNpcDefender(reportInfo))
                {
                    // The kill bar holds the attacker's part of the total killing-loss value,
                    // while the two texts show each side's own abbreviated value.
                    KillValueProgressBar.fillAmount = (float)(reportInfo.m_attackerKillingLostBindMoney / reportInfo.m_totalKillingLostBindMoney);
                    SovereignSideKillValueText.text = StringFormatUtil.ConvertCountToUnitString(
                        (ulong)reportInfo.m_defenderKillingLostBindMoney,
                        DigitFormatUtil.DigitFormatType.Abbreviation);
                    AttackSideKillValueText.text = StringFormatUtil.ConvertCountToUnitString(
                        (ulong)reportInfo.m_attackerKillingLostBindMoney,
                        DigitFormatUtil.DigitFormatType.Abbreviation);
                    // The denominator is cast to float before dividing, so the bar gets a
                    // fractional share: an attacker loss of 30 ships in a total of 120 fills 30 /
                    // 120 = 0.25 of it.
                    LossShipProgressBar.fillAmount = reportInfo.m_attackerSelfLostShipCount / (float)reportInfo.m_totalSelfLostShipCount;
                    SovereignSideLossShipText.text = reportInfo.m_defenderSelfLostShipCount.ToString();
                    AttackSideLossShipText.text = reportInfo.m_attackerSelfLostShipCount.ToString();
                }
            }
        }

        /// <summary>
        /// Every branch sets all three roots, activating one and deactivating the other two, so no
        /// root stays visible from an earlier report.
        /// </summary>
        private void UpdateWarProcessInfoState(GuildBattleReportInfo reportInfo)
        {
            if (reportInfo.m_endTime != DateTime.MinValue)
            {
                // A finished battle with a player defender shows the end comparison; one with an
                // NPC defender shows the empty group.
                if (!GuildUIHelper.IsNpcDefender(reportInfo))
                {
                    UnityUtil.SetGameObjectActive(BattleEndStateRoot, true);
                    UnityUtil.SetGameObjectActive(NpcBattleStateRoot, false);
                    UnityUtil.SetGameObjectActive(InBattleStateRoot, false);
                }
                else
                {
                    UnityUtil.SetGameObjectActive(NpcBattleStateRoot, true);
                    UnityUtil.SetGameObjectActive(BattleEndStateRoot, false);
                    UnityUtil.SetGameObjectActive(InBattleStateRoot, false);
                }
            }
            else
            {
                UnityUtil.SetGameObjectActive(InBattleStateRoot, true);
                UnityUtil.SetGameObjectActive(BattleEndStateRoot, false);
                UnityUtil.SetGameObjectActive(NpcBattleStateRoot, false);
            }
        }

        /// <summary>
        /// The click handlers below check for a subscriber before invoking, so a click with no
        /// listener does nothing.
        /// </summary>
        private void OnShareButtonClick(UIControllerBase ctrl)
        {
            if (EventOnShareButtonClick != null)
            {
                EventOnShareButtonClick();
            }
        }

        /// <summary>
        /// Relays the tip controller's background click; whether the tip then hides is up to the
        /// subscriber.
        /// </summary>
        private void OnTipBGButtonClick()
        {
            if (EventOnTipBGButtonClick != null)
            {
                EventOnTipBGButtonClick();
            }
        }

        private void OnWarSolarSystemNameButtonClick(UIControllerBase ctrl)
        {
            if (EventOnWarSolarSystemNameButtonClick != null)
            {
                EventOnWarSolarSystemNameButtonClick();
            }
        }

        /// <summary>
        /// Relays the tip controller's EventOnBattleStatusEnd to the owner unchanged.
        /// </summary>
        private void OnBattleStatusEnd()
        {
            if (EventOnBattleStatusEnd != null)
            {
                EventOnBattleStatusEnd();
            }
        }

        /// <summary>
        /// Maps each stage to its dummy anchor; a status outside these five leaves the position at
        /// Vector3.zero.
        /// </summary>
        private void OnGuildBattleStatusItemClick(GuildBattleStatus status)
        {
            var position = Vector3.zero;
            switch (status)
            {
                case GuildBattleStatus.Prepare:
                    position = StatusDummy1.transform.position;
                    break;
                case GuildBattleStatus.FirstHalf:
                    position = StatusDummy2.transform.position;
                    break;
                case GuildBattleStatus.Reinforcement:
                    position = StatusDummy3.transform.position;
                    break;
                case GuildBattleStatus.SecondHalf:
                    position = StatusDummy4.transform.position;
                    break;
                case GuildBattleStatus.Declaration:
                    position = StatusDummy5.transform.position;
                    break;
                default:
                    break;
            }

            // The tip is moved before the event is raised, so a subscriber that calls
            // ShowGuildBattleTipPanel finds it already at the right anchor.
            m_tipCtrl.SetPosition(position);

            if (EventOnGuildBattleStatusItemClick != null)
            {
                EventOnGuildBattleStatusItemClick(status);
            }
        }

        /// <summary>
        /// Both guild buttons share one event, and the bool tells the sides apart: true for left,
        /// false for right.
        /// </summary>
        private void OnLeftGuildNameClick(UIControllerBase ctrl)
        {
            if (EventOnGuildNameClick != null)
            {
                EventOnGuildNameClick(true);
            }
        }

        private void OnRightGuildNameClick(UIControllerBase ctrl)
        {
            if (EventOnGuildNameClick != null)
            {
                EventOnGuildNameClick(false);
            }
        }
    }
}
