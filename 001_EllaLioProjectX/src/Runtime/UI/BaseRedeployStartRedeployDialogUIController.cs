/*
 * Confirmation dialog for starting a redeploy toward a chosen solar system and station.
 * SetRedeployBaseInfo looks up the destination in the GDB and config tables. It fills the
 * starfield, system, station, security, owner and distance texts, records the destination ids for
 * readers of DestSolarSystemId and DestSpaceStationId, and shows the charging time computed from
 * the jump distance. The time text is set once and is not ticked afterwards.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class BaseRedeployStartRedeployDialogUIController : BaseRedeployDialogUIControllerBase
    {
        [AutoBind("./CancelButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_cancelButton;
        [AutoBind("./ConfirmButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_confirmButton;
        [AutoBind("./DestinationInfoGroup/StarfieldsNameText", AutoBindAttribute.InitState.NotInit)]
        public Text m_starfieldsNameText;
        [AutoBind("./DestinationInfoGroup/GalaxyNameText", AutoBindAttribute.InitState.NotInit)]
        public Text m_solarSystemNameText;
        [AutoBind("./DestinationInfoGroup/StationNameText", AutoBindAttribute.InitState.NotInit)]
        public Text m_stationNameText;
        [AutoBind("./DestinationInfoGroup/SafeValueText", AutoBindAttribute.InitState.NotInit)]
        public Text m_securityLevelText;
        [AutoBind("./DestinationInfoGroup/FactionNameText", AutoBindAttribute.InitState.NotInit)]
        public Text m_factionNameText;
        [AutoBind("./DestinationInfoGroup/DistanceValueText", AutoBindAttribute.InitState.NotInit)]
        public Text m_distanceValueText;
        [AutoBind("./Time/TimeText", AutoBindAttribute.InitState.NotInit)]
        public Text m_redeployRemainingTimeText;

        /// <summary>
        /// Stays 0 until SetRedeployBaseInfo runs; the private setter means only this class changes
        /// it.
        /// </summary>
        private int m_destSolarSystemId;
        public int DestSolarSystemId
        {
            get { return m_destSolarSystemId; }
            private set { m_destSolarSystemId = value; }
        }

        private int m_destSpaceStationId;
        public int DestSpaceStationId
        {
            get { return m_destSpaceStationId; }
            private set { m_destSpaceStationId = value; }
        }

        public void SetRedeployBaseInfo(GDBSolarSystemInfo solarSystemInfo, int stationId)
        {
            // The starfield is resolved from the system id, since only the system record is passed
            // in.
            var starfieldsInfo = ConfigDataHelper.GDBDataLoader.GetOwnerStarfieldBySolarSystemId(solarSystemInfo.Id);
            m_starfieldsNameText.text = StarMapUIHelper.GetStarfieldName(starfieldsInfo);
            m_solarSystemNameText.text = StarMapUIHelper.GetSolarSystemName(solarSystemInfo);
            DestSolarSystemId = solarSystemInfo.Id;

            var spaceStationInfo = ConfigDataHelper.GDBDataLoader.GetGDBSpaceStationInfo(solarSystemInfo, stationId);
            m_stationNameText.text = CommonLogicUtil.GetSpaceStationName(solarSystemInfo, stationId);
            // Taken from the looked-up station record's Id rather than copied from the stationId
            // argument.
            DestSpaceStationId = spaceStationInfo.Id;

            // The security level enum is cast to int to key the config table. Its name string
            // becomes the text, while the colour comes from the security-level brush applied to
            // the system's simple info.
            int solarSystemSecurityType = (int)solarSystemInfo.EditorChannelInfo.SecurityLevel;
            var securityLevelInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSecurityLevelInfo(solarSystemSecurityType);
            m_securityLevelText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(securityLevelInfo.NameStrKey);
            var infoCenterGridInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(solarSystemInfo.Id);
            m_securityLevelText.color = StarMapUIHelper.GetColorBySolarSystemBrushInfo(GEBrushType.GEBrushType_SecurityLevel, infoCenterGridInfo);

            m_factionNameText.text = StarMapUIHelper.GetSolarSystemOccupyOwnerName(solarSystemInfo.Id);

            // Distance is counted in jumps from the mothership's current solar system to the
            // destination, then joined with the jump unit string through a string-table pattern.
            int distance = PlayerCtx.GetGDBHelper().CalcSolarSystemJumpDistance(PlayerCtx.GetLBMotherShipBasic().GetSolarSystemId(), solarSystemInfo.Id);
            string distaceTip = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DistanceUnitJump);
            m_distanceValueText.text = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_PreModificationNounJointString, distance, distaceTip);

            // The mothership's charging time is treated as seconds, hence TimeSpan.FromSeconds
            // before formatting.
            int redployChargingTime = PlayerCtx.GetLBMotherShipBasic().CalcRedployChargingTime(distance);
            string timeInfo = StringFormatUtil.ConvertTimpSpanToString(TimeSpan.FromSeconds(redployChargingTime));
            SetRedeployTimeInfoForUI(timeInfo);
        }

        protected override string CancelButtonName { get { return "m_cancelButton"; } }
        protected override string ConfirmButtonName { get { return "m_confirmButton"; } }

        private void SetRedeployTimeInfoForUI(string info)
        {
            m_redeployRemainingTimeText.text = info;
        }

        /// <summary>
        /// Null if the player context is not a ProjectXPlayerContext, because of the as cast.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }
    }
}
