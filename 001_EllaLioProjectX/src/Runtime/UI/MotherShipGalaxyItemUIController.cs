/*
 * Displays one guild building's deploy, upgrade or recycle progress as a name label, a countdown
 * and a fill bar. UpdateProduceLineItemSimpleInfo stores the building, writes the name once and
 * arms the per-frame refresh. Update then recomputes the remaining time and fill from the server
 * clock each frame. It pads both values by ten seconds and hides the item whenever the helper
 * reports that the building is not processing.
 */
using System;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.Utils;
using UnityEngine.Events;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.Prefab;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 星空UI建造项物件
    /// </summary>
    public class MotherShipGalaxyItemUIController : UIControllerBase
    {
        /// <summary>
        /// 当前帮会建筑
        /// </summary>
        GuildBuildingInfo m_curGuildBuilding;
        // Set once a building is bound; Update refreshes the item from then on.
        private bool dtq;
        /// <summary>
        /// 名称
        /// </summary>
        [AutoBind("./NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text NameText;
        /// <summary>
        /// 剩余时间
        /// </summary>
        [AutoBind("./ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TimeText;
        /// <summary>
        /// 进度条
        /// </summary>
        [AutoBind("./ProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image Progressbar;
        private void Update()
        {
            // Until a building is bound, or while the bound building is null, Update leaves the
            // item's visibility and texts unchanged.
            if (dtq)
            {
                if (m_curGuildBuilding!=null)
                {
                    if (GuildUIHelper.IsGuildBuildingInProcessing(m_curGuildBuilding, null, null,
                     10))//发协议的延时
                    {
                        UnityUtil.SetGameObjectActive(gameObject,true);
                        // Example: if the status ends 50 s from now and the process takes 100 s in
                        // total, leftTime is 60 s and totalSeconds is 110, so the fill is 1 -
                        // 60/110 ≈ 0.45.
                        TimeSpan leftTime = m_curGuildBuilding.m_currStatusEndTime -
                                                  PlayerCtx.GetCurrServerTime() +
                                                  new TimeSpan(0, 0,10);
                        // Clamping at zero keeps the countdown from going negative and caps the
                        // fill at 1.
                        leftTime = leftTime > TimeSpan.Zero ? leftTime : TimeSpan.Zero;
                        int totalSeconds = GuildUIHelper.GetGuildBuildingProcessTimeTotal(m_curGuildBuilding,
                            null, null, true) + 10;
                        Progressbar.fillAmount = 1 - ((float) leftTime.TotalSeconds/totalSeconds);
                        TimeText.text = StringFormatUtil.ConvertTimpSpanToString(leftTime);
                    }
                    else
                    {
                        UnityUtil.SetGameObjectActive(gameObject, false);
                    }
                  
                }
            }
        }
        /// <summary>
        /// 更新帮会建筑数据
        /// </summary>
        /// <param name="guildBuildingInfo"></param>
        public void UpdateProduceLineItemSimpleInfo(GuildBuildingInfo guildBuildingInfo)
        {
            // Arms the Update refresh. The name is written only here, so a later status or level
            // change needs another call.
            dtq = true;
            m_curGuildBuilding = guildBuildingInfo;
            string buildName = GuildUIHelper.GetGuildBuildingName(guildBuildingInfo.m_buildingType);
            //level
            string levelName = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Level), guildBuildingInfo.m_level);
            // Builds the label as the status prefix, then the building name, then the formatted
            // level.
            NameText.text = GetBuildingInfoStateName(guildBuildingInfo) + buildName + levelName;
        }

        /// <summary>
        /// 获取当前建筑的建造状态
        /// </summary>
        /// <param name="buildingInfo"></param>
        /// <returns></returns>
        private string GetBuildingInfoStateName(GuildBuildingInfo buildingInfo)
        {
            // Deploying at level 0 counts as first deployment, while Deploying at a higher level
            // is shown as an upgrade. Statuses other than Deploying and Recycling get no prefix.
            switch (buildingInfo.m_status)
            {
                case GuildBuildingStatus.Deploying:
                    if (buildingInfo.m_level == 0)
                    {
                        return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildBuildingStatsDeploy);
                    }
                    return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildBuildingStatsUpgrade);

                case GuildBuildingStatus.Recycling:
                    return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildBuildingStatsRecycl);
                default:
                    return string.Empty;
            }
        }

        private ProjectXPlayerContext PlayerCtx
        {
            // The "as" cast yields null when the context is some other type.
            get { return GameManager.Instance.PlayerContext as ProjectXPlayerContext; }
        }
    }
}
