/*
 * Fills one row of a guild building list and keeps its progress bar moving. UpdateBuildingItemInfo
 * sends guild buildings and control hub buildings down separate paths. The guild path stores the
 * building info, the optional extra info and the battle sync info, then picks a visual state, an
 * icon, a level, a name and a status text from them. Update then counts the bar down each frame
 * and raises the processing-end event once the time left reaches zero. An anti-teleport station in
 * Normal status takes its timing and text from the effect info instead. That status is checked
 * again every frame so the row can switch between working and cooling down.
 */
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class GuildBuildingItemUIController : UIControllerBase
    {
        /// <summary>
        /// Each visual state except Empty, Deploying and Loss maps to a named state of
        /// BuildingItemInfoStateCtrl in UpdateBuildingItemByItemState; Empty, Deploying and Loss
        /// map there too, under the names "Empty", "Deploying" and "Lost".
        /// </summary>
        private enum BuildingItemState
        {
            Empty,
            Normal,
            Deploying,
            Processing,
            ProcessingWithOutBar,
            SecretProcessing,
            Loss
        }

        /// <summary>
        /// Derived by GetStatus from the effect end time and the cooldown end time against current
        /// server time.
        /// </summary>
        private enum AntiTeleportStatus
        {
            None,
            Working,
            CoolingDown
        }

        /// <summary>
        /// Both events pass ItemIndex, so a listener can tell which row raised them.
        /// </summary>
        public event Action<int> EventOnGuildBuildingItemClicked;

        public event Action<int> EventOnGuildBuildingItemProcessingEnd;


        private int m_itemIndex;
        /// <summary>
        /// True while the bar should count down; Update reads it every frame, and it is cleared
        /// once the time left reaches zero.
        /// </summary>
        private bool m_isProcessing;
        private GuildBuildingInfo m_guildBuildingInfo;
        private ProGuildBuildingExInfo m_guildBuildingExInfo;
        private ProGuildBattleClientSyncInfo m_battleInfo;
        /// <summary>
        /// Set only through SetAntiTeleportStatus, and only while the stored building is an
        /// anti-teleport station in Normal status.
        /// </summary>
        private GuildAntiTeleportEffectInfo m_antiTeleportInfo;
        /// <summary>
        /// The last status applied to the row; Update compares it with a fresh GetStatus result to
        /// detect a change.
        /// </summary>
        private AntiTeleportStatus m_antiTeleportStatus;
        /// <summary>
        /// Denominator for the bar fill, captured only when processing starts, so a late refresh of
        /// the building info leaves it as it was.
        /// </summary>
        private double m_currProcessTimeTotal;

        [AutoBind("./BuildingInfoGroup/BuildingProcessImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image BuildingProcessImage;
        [AutoBind("./BuildingInfoGroup/BuildingProcessTimeText", AutoBindAttribute.InitState.NotInit, false)]
        public FrequentChangeText BuildingProcessTimeText;
        [AutoBind("./BuildingInfoGroup/BuildingProcessStateNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text BuildingProcessStateNameText;
        [AutoBind("./BuildingInfoGroup/BuildingNormalStateNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text BuildingNormalStateNameText;
        [AutoBind("./BuildingInfoGroup/BuildingStateText", AutoBindAttribute.InitState.NotInit, false)]
        public Text BuildingStateText;        
        [AutoBind("./BuildingInfoGroup/BuildingLevelText", AutoBindAttribute.InitState.NotInit, false)]
        public Text BuildingLevelText;
        [AutoBind("./BuildingInfoGroup/BuildingIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image BuildingIconImage;
        [AutoBind("./BuildingInfoGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController BuildingItemInfoStateCtrl;
        [AutoBind("./BuildingInfoGroup", AutoBindAttribute.InitState.NotInit, false)]
        public Button BuildingItemButton;

        public const float ItemHeight = 104f;

        /// <summary>
        /// Buildings that are neither guild buildings nor control hub buildings change nothing
        /// here. Only the guild path stores the building info that Update and GetInfoId read.
        /// </summary>
        public void UpdateBuildingItemInfo(GuildBuildingInfo buildingInfo, ProGuildBuildingExInfo buildingExInfo, ProGuildBattleClientSyncInfo battleInfo, Dictionary<string, Object> resDict)
        {
            if (GuildUIHelper.IsGuildBuilding(buildingInfo.m_buildingType))
            {
                UpdateGuildBuildingItemInfo(buildingInfo, buildingExInfo, battleInfo, resDict);

                // The generic refresh just overwrote the state text and visual state, so the
                // stored effect info is applied again to restore the anti-teleport display.
                if (m_guildBuildingInfo.m_buildingType == GuildBuildingType.GuildBuildingType_GuildAntiTeleportStation)
                {
                    SetAntiTeleportStatus(m_antiTeleportInfo);
                }
            }
            else if (GuildUIHelper.IsControlHudBuilding(buildingInfo.m_buildingType))
            {
                UpdateControlHubBuildingItemInfo(buildingInfo, resDict);
            }
        }

        private void UpdateGuildBuildingItemInfo(GuildBuildingInfo buildingInfo, ProGuildBuildingExInfo buildingExInfo, ProGuildBattleClientSyncInfo battleInfo, Dictionary<string, Object> resDict)
        {
            m_guildBuildingInfo = buildingInfo;
            m_guildBuildingExInfo = buildingExInfo;
            m_battleInfo = battleInfo;

            // The visual state is chosen before the text fields are written; all of them come from
            // the same three inputs.
            BuildingItemState buildingItemState = GetBuildingItemState(buildingInfo, buildingExInfo, battleInfo);
            UpdateBuildingItemByItemState(buildingItemState);

            // An instance id of 0 marks an empty slot, which keeps whatever sprite it had.
            if (buildingInfo.m_instanceId != 0)
            {
                // The icon path is requested with level at least 1, while the level text below
                // shows the raw m_level. A level-0 building therefore shows "0" next to the
                // level-1 icon.
                int level = (buildingInfo.m_level == 0 ? 1 : buildingInfo.m_level);
                BuildingIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, GuildUIHelper.GetGuildBuildingSpriteResPath(buildingInfo.m_buildingType, level), true);
            }
            string levelText = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Level);
            BuildingLevelText.text = string.Format(levelText, buildingInfo.m_level);

            string normalStateName = GuildUIHelper.GetGuildBuildingName(buildingInfo.m_buildingType);
            BuildingNormalStateNameText.text = normalStateName;
            BuildingProcessStateNameText.text = normalStateName;

            BuildingStateText.text = GetBuildingStateName(buildingInfo, buildingExInfo, battleInfo);

            // Both the processing check here and the time left in Update carry the same offset of
            // 10. For example, a helper total of 60 becomes 70, and the bar stays full-width
            // consistent with the time left.
            m_isProcessing = GuildUIHelper.IsGuildBuildingInProcessing(buildingInfo, buildingExInfo, battleInfo, 10);
            if (m_isProcessing == true)
            {
                m_currProcessTimeTotal = GuildUIHelper.GetGuildBuildingProcessTimeTotal(buildingInfo, buildingExInfo, battleInfo, true) + 10;
            }
        }

        /// <summary>
        /// Control hub rows use one fixed state and show only name and icon. The building info is
        /// not stored here, so the progress logic in Update does not run for this path.
        /// </summary>
        private void UpdateControlHubBuildingItemInfo(GuildBuildingInfo buildingInfo, Dictionary<string, Object> resDict)
        {
            BuildingItemInfoStateCtrl.SetToUIStateExtra("Normal_Sovereignty", false, true);
            
            string normalStateName = GuildUIHelper.GetGuildBuildingName(buildingInfo.m_buildingType);
            BuildingNormalStateNameText.text = normalStateName;

            if (buildingInfo.m_instanceId != 0)
            {
                BuildingIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, GuildUIHelper.GetGuildBuildingSpriteResPath(buildingInfo.m_buildingType, buildingInfo.m_level), true);
            }
        }

        public void SetSelected(bool isSelect)
        {
        }        

        private void Update()
        {
            // Nothing is shown as progressing until a guild building with a nonzero instance id
            // has been stored.
            if (m_guildBuildingInfo == null || m_guildBuildingInfo.m_instanceId == 0)
            {
                return;
            }

            if (m_isProcessing == true)
            {
                double leftTime = 0;
                // An anti-teleport station in Normal status counts down the effect or cooldown
                // with no offset. Every other building adds 10, matching the total set in
                // UpdateGuildBuildingItemInfo.
                if (m_guildBuildingInfo.m_buildingType == GuildBuildingType.GuildBuildingType_GuildAntiTeleportStation &&
                     m_guildBuildingInfo.m_status == GuildBuildingStatus.Normal)
                {
                    leftTime = GuildUIHelper.GetGuildBuildingProcessTimeLeft(m_guildBuildingInfo, m_antiTeleportInfo);
                }
                else
                {
                    leftTime = GuildUIHelper.GetGuildBuildingProcessTimeLeft(m_guildBuildingInfo, m_guildBuildingExInfo, m_battleInfo) + 10;
                }

                // Negative time left is clamped so the fill never exceeds 1 and the text never
                // shows a negative number.
                leftTime = leftTime > 0 ? leftTime : 0;
                // Example: total 70 and helper time left 30 give a leftTime of 40, so the fill is
                // 1 - 40/70, about 0.43.
                BuildingProcessImage.fillAmount = (float)(1 - leftTime / m_currProcessTimeTotal);
                BuildingProcessTimeText.SetNumber(leftTime, null, 2);

                // When the effect runs out and the cooldown starts, or the cooldown ends, the
                // status differs from the stored one. SetAntiTeleportStatus then resets the text,
                // the visual state and the bar total for the new phase.
                bool needRefreshAntiTeleportStatus = m_guildBuildingInfo.m_buildingType == GuildBuildingType.GuildBuildingType_GuildAntiTeleportStation &&
                                                     m_guildBuildingInfo.m_status == GuildBuildingStatus.Normal &&
                                                     m_antiTeleportInfo != null &&
                                                     m_antiTeleportStatus != GetStatus(m_antiTeleportInfo);
                if (needRefreshAntiTeleportStatus == true)
                {
                    m_antiTeleportStatus = GetStatus(m_antiTeleportInfo);
                    SetAntiTeleportStatus(m_antiTeleportInfo);
                }

                // Because of the +10 offset, a non-anti-teleport building ends only once the
                // helper's time left drops to -10. The event fires once per processing run because
                // m_isProcessing is cleared first.
                if (m_isProcessing && leftTime <= 0)
                {
                    m_isProcessing = false;
                    if (EventOnGuildBuildingItemProcessingEnd != null)
                    {
                        EventOnGuildBuildingItemProcessingEnd(ItemIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Returns 0 both when nothing is stored and when the stored slot is empty.
        /// </summary>
        public ulong GetInfoId()
        {
            return m_guildBuildingInfo == null ? 0 : m_guildBuildingInfo.m_instanceId;
        }

        /// <summary>
        /// Does nothing unless the stored building is an anti-teleport station in Normal status, so
        /// it can be called with any info. A null info leaves m_isProcessing false and shows the
        /// bar-less state.
        /// </summary>
        public void SetAntiTeleportStatus(GuildAntiTeleportEffectInfo antiTeleportInfo)
        {
            if (m_guildBuildingInfo == null ||
                m_guildBuildingInfo.m_buildingType != GuildBuildingType.GuildBuildingType_GuildAntiTeleportStation ||
                m_guildBuildingInfo.m_status != GuildBuildingStatus.Normal)
            {
                return;
            }

            m_antiTeleportInfo = antiTeleportInfo;
            m_isProcessing = antiTeleportInfo != null && GuildUIHelper.IsGuildBuildingInProcessing(m_guildBuildingInfo, antiTeleportInfo);
            if (m_isProcessing == true)
            {
                m_currProcessTimeTotal = GuildUIHelper.GetGuildBuildingProcessTimeTotal(m_guildBuildingInfo, antiTeleportInfo);
            }

            BuildingStateText.text = GetBuildingStateName(m_guildBuildingInfo, antiTeleportInfo);

            // Processing shows the bar; otherwise the row switches to the bar-less state, with the
            // status text set above.
            BuildingItemState state = m_isProcessing ? BuildingItemState.Processing : BuildingItemState.ProcessingWithOutBar;
            UpdateBuildingItemByItemState(state);

            // Recording the status here lets Update react only to later changes.
            m_antiTeleportStatus = GetStatus(antiTeleportInfo);
        }

        /// <summary>
        /// Working takes priority. Example: if the effect ends in 5 s and the cooldown in 65 s, the
        /// status is Working; after 5 s it becomes CoolingDown; after 65 s it becomes None. Null
        /// info gives None.
        /// </summary>
        private AntiTeleportStatus GetStatus(GuildAntiTeleportEffectInfo antiTeleportInfo)
        {
            if (antiTeleportInfo != null)
            {
                DateTime currTime = GameManager.Instance.PlayerContext.GetCurrServerTime();
                if (antiTeleportInfo.m_antiTeleportEffectEndTime > currTime)
                {
                    return AntiTeleportStatus.Working;
                }
                else if (antiTeleportInfo.m_antiTeleportEffectCDEndTime > currTime)
                {
                    return AntiTeleportStatus.CoolingDown;
                }
            }
            return AntiTeleportStatus.None;
        }

        protected override void OnBindFiledsCompleted()
        {
            // Listener registration needs the AutoBind fields bound first, so the base call runs
            // before it.
            base.OnBindFiledsCompleted();
            SetButtonClickListener("BuildingItemButton", OnBuildingItemClick);
        }

        private void OnBuildingItemClick(UIControllerBase ctrl)
        {
            if (EventOnGuildBuildingItemClicked != null)
            {
                EventOnGuildBuildingItemClicked(ItemIndex);
            }
        }

        /// <summary>
        /// Checks are ordered: empty slot, then hidden details, then battle status, then building
        /// status. Battle statuses not listed in the switch fall through to the building status.
        /// </summary>
        private BuildingItemState GetBuildingItemState(GuildBuildingInfo buildingInfo, ProGuildBuildingExInfo buildingExInfo, ProGuildBattleClientSyncInfo battleInfo)
        {
            if (buildingInfo.m_instanceId == 0)
            {
                return BuildingItemState.Empty;
            }

            if (buildingExInfo != null && !buildingExInfo.ShowBuildingDetailInfo)
            {
                return BuildingItemState.SecretProcessing;
            }

            if (battleInfo != null)
            {
                switch ((GuildBattleStatus)battleInfo.Status)
                {
                    case GuildBattleStatus.Reinforcement:
                        return BuildingItemState.Processing;
                    case GuildBattleStatus.FirstHalf:
                    case GuildBattleStatus.SecondHalf:
                        return BuildingItemState.ProcessingWithOutBar;
                    case GuildBattleStatus.Prepare:
                        return BuildingItemState.Processing;
                }
            }

            switch (buildingInfo.m_status)
            {
                case GuildBuildingStatus.Deploying:
                    // Deploying at level 0 is a first build and gets its own state; at a higher
                    // level it is an upgrade and shows as Processing.
                    if (buildingInfo.m_level == 0)
                    {
                        return BuildingItemState.Deploying;
                    }
                    else
                    {
                        return BuildingItemState.Processing;
                    }
                case GuildBuildingStatus.Recycling:
                    return BuildingItemState.Processing;
                case GuildBuildingStatus.Offline:
                    return BuildingItemState.Loss;
                default:
                    // In the default case, an active mining phase or an active production, marked
                    // by a nonzero start time, counts as processing.
                    if (buildingExInfo != null)
                    {
                        if (buildingExInfo.MineralInfo != null && buildingExInfo.MineralInfo.CurrStatusStartTime != 0)
                        {
                            return BuildingItemState.Processing;
                        }
                        if (buildingExInfo.ProduceInfo != null && buildingExInfo.ProduceInfo.ProduceStartTime != 0)
                        {
                            return BuildingItemState.Processing;
                        }
                    }
                    return BuildingItemState.Normal;
            }
        }

        /// <summary>
        /// The strings must match state names defined on BuildingItemInfoStateCtrl.
        /// </summary>
        private void UpdateBuildingItemByItemState(BuildingItemState buildingItemState)
        {
            switch (buildingItemState)
            {
                case BuildingItemState.Empty:
                    BuildingItemInfoStateCtrl.SetToUIStateExtra("Empty", false, true);
                    break;
                case BuildingItemState.Deploying:
                    BuildingItemInfoStateCtrl.SetToUIStateExtra("Deploying", false, true);
                    break;
                case BuildingItemState.Processing:
                    BuildingItemInfoStateCtrl.SetToUIStateExtra("Processing", false, true);
                    break;
                case BuildingItemState.Normal:
                    BuildingItemInfoStateCtrl.SetToUIStateExtra("Normal_Guild", false, true);
                    break;
                case BuildingItemState.ProcessingWithOutBar:
                    BuildingItemInfoStateCtrl.SetToUIStateExtra("ProcessingWithOutBar", false, true);
                    break;
                case BuildingItemState.SecretProcessing:
                    BuildingItemInfoStateCtrl.SetToUIStateExtra("SecretProcess", false, true);
                    break;
                case BuildingItemState.Loss:
                    BuildingItemInfoStateCtrl.SetToUIStateExtra("Lost", false, true);
                    break;
            }
        }

        /// <summary>
        /// Uses the same order of checks as GetBuildingItemState but has no empty-slot check. A
        /// status with no matching text returns an empty string.
        /// </summary>
        private string GetBuildingStateName(GuildBuildingInfo buildingInfo, ProGuildBuildingExInfo buildingExInfo, ProGuildBattleClientSyncInfo battleInfo)
        {
            if (buildingExInfo != null && !buildingExInfo.ShowBuildingDetailInfo)
            {
                return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildBuildingStatsUnDetected);
            }

            if (battleInfo != null)
            {
                switch ((GuildBattleStatus)battleInfo.Status)
                {
                    case GuildBattleStatus.Reinforcement:
                        return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildBuildingStatsReinforcement);
                    case GuildBattleStatus.FirstHalf:
                    case GuildBattleStatus.SecondHalf:
                        return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildBuildingStatsBeAttacked);
                    case GuildBattleStatus.Prepare:
                        return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildBuildingStatsBeDisturb);
                }
            }
            
            switch (buildingInfo.m_status)
            {
                case GuildBuildingStatus.Deploying:
                    if (buildingInfo.m_level == 0)
                    {
                        return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildBuildingStatsDeploying);
                    }
                    else
                    {
                        return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildBuildingStatsUpgradeing);
                    }                    
                case GuildBuildingStatus.Recycling:
                    return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildBuildingStatsRecycling);
                case GuildBuildingStatus.Offline:
                    return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildBuildingStatsOffline);
                default:
                    if (buildingExInfo != null)
                    {
                        if (buildingExInfo.MineralInfo != null)
                        {
                            // A mining status other than Mining or Unload falls through to the
                            // production check.
                            if (buildingExInfo.MineralInfo.MiningStatus == (int)GuildBuildingMiningStatus.Mining)
                            {
                                return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildBuildingStatsGain);
                            }
                            if (buildingExInfo.MineralInfo.MiningStatus == (int)GuildBuildingMiningStatus.Unload)
                            {
                                return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildBuildingStatsUpload);
                            }
                        }
                        if (buildingExInfo.ProduceInfo != null)
                        {
                            return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildBuildingStatsProduct);
                        }
                    }
                    return string.Empty;
            }
        }
        /// <summary>
        /// Used for anti-teleport stations and compares the same two end times as GetStatus, in the
        /// same order, so the text and the tracked status agree.
        /// </summary>
        private string GetBuildingStateName(GuildBuildingInfo buildingInfo, GuildAntiTeleportEffectInfo antiTeleportInfo)
        {
            if (antiTeleportInfo != null)
            {
                DateTime currTime = GameManager.Instance.PlayerContext.GetCurrServerTime();
                if (antiTeleportInfo.m_antiTeleportEffectEndTime > currTime)
                {
                    return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildBuildingStatsWorking);
                }
                else if (antiTeleportInfo.m_antiTeleportEffectCDEndTime > currTime)
                {
                    return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildBuildingStatsCoolingDown);
                }
            }
            return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildBuildingStatsUnactivated);
        }

        public int ItemIndex
        {
            get { return m_itemIndex; }
            set { m_itemIndex = value; }
        }

        public GuildBuildingItemUIController()
        {
        }
    }
}
