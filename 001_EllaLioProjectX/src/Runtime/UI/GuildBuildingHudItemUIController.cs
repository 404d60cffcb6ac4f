/*
 * Shows one guild building's name and, while the building is processing, a fill image and a
 * percentage text. UpdateBuildingHudItem stores the building, extra and battle info, picks the
 * "Processing" or "Normal" UI state and fixes the total time. Update then recomputes the progress
 * every frame until the time left reaches zero. The group controller also uses this item to
 * measure how far apart buildings are.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class GuildBuildingHudItemUIController : UIControllerBase
    {
        /// <summary>
        /// Set by UpdateBuildingHudItem and cleared by Update once the time left reaches 0. After
        /// that, Update does nothing until the next UpdateBuildingHudItem call.
        /// </summary>
        private bool m_isProcessing;
        private GuildBuildingInfo m_guildBuildingInfo;
        private ProGuildBuildingExInfo m_guildBuildingExInfo;
        private ProGuildBattleClientSyncInfo m_battleInfo;
        /// <summary>
        /// Denominator of the progress fill. It is only recalculated when the building is
        /// processing; otherwise it keeps its older value.
        /// </summary>
        private double m_currProcessTimeTotal;

        [AutoBind("./TextGroup/NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text NameText;

        [AutoBind("./TextGroup/ProcessValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ProcessValueText;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController GuildBuildingHudItemStateCtrl;

        [AutoBind("./ProcessImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image ProcessImage;

        public ulong BuildingInstanceId
        {
            get
            {
                if (this.m_guildBuildingInfo == null)
                    return 0;
                return this.m_guildBuildingInfo.m_instanceId;
            }
        }

        public void UpdateBuildingHudItem(GuildBuildingInfo buildingInfo, ProGuildBuildingExInfo buildingExInfo, ProGuildBattleClientSyncInfo battleInfo)
        {
            this.m_guildBuildingInfo = buildingInfo;
            this.m_guildBuildingExInfo = buildingExInfo;
            this.m_battleInfo = battleInfo;
            this.NameText.text = GuildUIHelper.GetGuildBuildingName(buildingInfo.m_buildingType);
            this.m_isProcessing = GuildUIHelper.IsGuildBuildingInProcessing(buildingInfo, buildingExInfo, battleInfo, 10);
            if (this.m_isProcessing)
            {
                // The same 10.0 is added to the time left in Update, so both sides of the ratio
                // are shifted alike.
                this.m_currProcessTimeTotal = GuildUIHelper.GetGuildBuildingProcessTimeTotal(buildingInfo, buildingExInfo, battleInfo, true) + 10.0;
                this.GuildBuildingHudItemStateCtrl.SetToUIStateExtra("Processing", false, false, (object)null);
            }
            else
                this.GuildBuildingHudItemStateCtrl.SetToUIStateExtra("Normal", false, false, (object)null);
        }

        public double CalculateDictancePowBetweenBuildings(GuildBuildingInfo buildingInfo)
        {
            // double.MaxValue means the buildings cannot be compared, which makes
            // IsHudItemMergeable2Group reject the building.
            if (this.m_guildBuildingInfo == null || buildingInfo == null || (this.m_guildBuildingInfo.m_instanceId == 0UL || buildingInfo.m_instanceId == 0UL))
                return double.MaxValue;
            return Dest.Math.Vector3D.DistancePow(this.m_guildBuildingInfo.m_sceneLocation, buildingInfo.m_sceneLocation);
        }

        private void Update()
        {
            // Runs every frame, but exits early when there is no building, the instance id is 0,
            // or the building is not processing.
            if (this.m_guildBuildingInfo == null || this.m_guildBuildingInfo.m_instanceId == 0UL || !this.m_isProcessing)
                return;
            // Example: a helper total of 90 gives m_currProcessTimeTotal 100. A helper time left
            // of 40 gives timeLeft 50, so the fill is 1 - 50/100 = 0.5.
            double timeLeft = GuildUIHelper.GetGuildBuildingProcessTimeLeft(this.m_guildBuildingInfo, this.m_guildBuildingExInfo, this.m_battleInfo) + 10.0;
            // Negative time left is clamped to 0 so the fill never goes above 1.
            double clampedTimeLeft = timeLeft <= 0.0 ? 0.0 : timeLeft;
            this.ProcessImage.fillAmount = (float)(1.0 - clampedTimeLeft / this.m_currProcessTimeTotal);
            this.ProcessValueText.text = StringFormatUtil.ConvertFloatToPercentageString(this.ProcessImage.fillAmount);
            if (!this.m_isProcessing || clampedTimeLeft > 0.0)
                return;
            // Example: a helper value of -15 gives timeLeft -5, which is clamped to 0 for a fill
            // of 1. Processing then ends, so later frames return early.
            this.m_isProcessing = false;
        }
    }
}
