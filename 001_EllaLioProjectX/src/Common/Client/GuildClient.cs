using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// The player's own guild on the client: what the server has told of it, kept in the guild
    /// data container, and the changes the guild's replies make to it.
    /// </summary>
    public class GuildClient
    {
        private readonly IGuildDataContainerClient m_dc;

        public GuildClient(IGuildDataContainerClient dc)
        {
            m_dc = dc;
        }

        public uint GuildId
        {
            get { return m_dc.GetGuildBasicInfo().m_guildId; }
        }

        #region Basic, dynamic, diplomacy and currency

        public GuildBasicInfo GetBasicInfo()
        {
            return m_dc.GetGuildBasicInfo();
        }

        public GuildDynamicInfo GetGuildDynamicInfo()
        {
            return m_dc.GetGuildDynamicInfo();
        }

        public DiplomacyInfo GetDiplomacyInfo()
        {
            return m_dc.GetDiplomacyInfo();
        }

        public GuildCurrencyInfo GetCurrencyInfo()
        {
            return m_dc.GetCurrencyInfo();
        }

        public void UpdateGuildCurrencyInfo(GuildCurrencyInfo currency)
        {
            m_dc.UpdateTradeMoney(currency.m_tradeMoney);
            m_dc.UpdateInformationPoint(currency.m_informationPoint);
            m_dc.UpdateTacticalPoint(currency.m_tacticalPoint);
        }

        #endregion

        #region Moments

        public List<GuildMomentsInfo> GetGuildMomentsInfoList()
        {
            return m_dc.GetGuildMomentsInfoList();
        }

        public List<GuildMomentsInfo> GetGuildMomentsBriefInfoList()
        {
            return m_dc.GetGuildMomentsBriefInfoList();
        }

        /// <summary>
        /// isOlder: the entries are a page of older moments, appended after those held.
        /// </summary>
        public void UpdateGuildMomentsInfoList(List<GuildMomentsInfo> momentsInfoList, bool isOlder)
        {
            m_dc.UpdateGuildMomentsInfoList(momentsInfoList, isOlder);
        }

        #endregion

        #region Alliance invites

        public List<GuildAllianceInviteInfo> GetAllianceInviteList()
        {
            return m_dc.GetAllianceInviteList();
        }

        public void RefreshAllianceInviteList(List<GuildAllianceInviteInfo> inviteList)
        {
            m_dc.RefreshAllianceInviteList(inviteList);
        }

        public void AllianceInviteRemove(ulong instanceId)
        {
            m_dc.RemoveAllianceInvite(instanceId);
        }

        /// <summary>
        /// A newer copy of an invite already held replaces it.
        /// </summary>
        public void OnReceiveAllianceInvite(GuildAllianceInviteInfo invite)
        {
            if (m_dc.GetAllianceInvite(invite.m_instanceId) != null)
            {
                m_dc.RemoveAllianceInvite(invite.m_instanceId);
            }
            m_dc.AddAllianceInvite(invite);
        }

        #endregion

        #region Compensation

        public List<LossCompensation> GetCompensationList()
        {
            return m_dc.GetCompensationList();
        }

        public int GetCompensationListVersion()
        {
            return m_dc.GetCompensationListVersion();
        }

        public void CloseCompensation(ulong instanceId, CompensationCloseReason reason)
        {
            m_dc.CloseCompensation(instanceId, reason);
        }

        public void UpdateCompensation(LossCompensation compensation)
        {
            m_dc.UpdateCompensation(compensation);
        }

        public void AddCompensation(LossCompensation compensation)
        {
            m_dc.AddCompensation(compensation);
        }

        public void SetAutoCompensation(bool isAuto)
        {
            m_dc.SetGuildAutoCompensation(isAuto);
        }

        #endregion

        #region Purchase orders

        public List<GuildPurchaseOrderInfo> GetGuildPurchaseOrderListInfo()
        {
            return m_dc.GetGuildPurchaseOrderListInfo();
        }

        public void AddGuildPurchaseOrder(GuildPurchaseOrderInfo info)
        {
            m_dc.AddGuildPurchaseOrder(info);
        }

        public bool UpdateGuildPurchaseOrder(GuildPurchaseOrderInfo info)
        {
            return m_dc.UpdateGuildPurchaseOrder(info);
        }

        public bool CancelGuildPurchaseOrder(ulong orderInstanceId)
        {
            return m_dc.CancelGuildPurchaseOrder(orderInstanceId);
        }

        #endregion

        #region Loss reports

        public void RefleshSovereignLostReportList(List<SovereignLostReport> sovereignLostReportList)
        {
            m_dc.RefleshSovereignLostReportList(sovereignLostReportList);
        }

        public List<SovereignLostReport> GetSovereignLostReportList()
        {
            return m_dc.GetSovereignLostReportList();
        }

        public void AddSovereignLostReport(SovereignLostReport report)
        {
            m_dc.AddSovereignLostReport(report);
        }

        public void AddBuildingLostReport(BuildingLostReport report)
        {
            m_dc.AddBuildingLostReport(report);
        }

        public BuildingLostReport GetBuildingLostReport(ulong reportId)
        {
            return m_dc.GetBuildingLostReport(reportId);
        }

        #endregion

        #region Trade

        public GuildTradePortExtraInfo GetGuildTradePortExtraInfoBySolarSystemId(int solarSystemId)
        {
            return m_dc.GetGuildTradePortExtraInfoBySolarSystemId(solarSystemId);
        }

        public List<GuildTradePortExtraInfo> GetGuildTradePortExtraInfoList()
        {
            return m_dc.GetGuildTradePortExtraInfoList();
        }

        public void OnGuildTradePurchaseOrderCreate(int solarSystemId, ulong purchaseInstanceId)
        {
            m_dc.GuildTradePurchaseOrderAdd(solarSystemId, purchaseInstanceId);
        }

        public void OnGuildTradePurchaseOrderRemove(int solarSystemId, ulong purchaseInstanceId)
        {
            m_dc.GuildTradePurchaseOrderRemove(solarSystemId, purchaseInstanceId);
        }

        public void OnGuildTradeTransportPlanCreate(int solarSystemId, ulong transportInstanceId)
        {
            m_dc.GuildTradeTransportPlanAdd(solarSystemId, transportInstanceId);
        }

        /// <summary>
        /// A completed transport plan leaves the port's list of plans under way.
        /// </summary>
        public void OnGuildTradeTransportPlanComplete(int solarSystemId, ulong transportInstanceId)
        {
            m_dc.GuildTradeTransportPlanRemove(solarSystemId, transportInstanceId);
        }

        public void GuildTradePortExtraInfoUpdate(GuildTradePortExtraInfo guildTradePortExtraInfo)
        {
            m_dc.GuildTradePortExtraInfoUpdate(guildTradePortExtraInfo);
        }

        public void GuildTradePortExtraInfoListUpdate(List<GuildTradePortExtraInfo> guildTradePortExtraInfoList, ushort dataVersion)
        {
            m_dc.GuildTradePortExtraInfoListUpdate(guildTradePortExtraInfoList, dataVersion);
        }

        #endregion

        #region Production

        public List<GuildProductionLineInfo> GetGuildProductionLineList()
        {
            return m_dc.GetGuildProductionLineList();
        }

        public GuildProductionLineInfo GetGuildProductionLineById(ulong lineId)
        {
            return m_dc.GetGuildProductionLineById(lineId);
        }

        public bool AddGuildProductionLine(GuildProductionLineInfo lineInfo)
        {
            return m_dc.AddGuildProductionLine(lineInfo);
        }

        public bool RemoveGuildProductionLine(ulong lineId)
        {
            return m_dc.RemoveGuildProductionLine(lineId);
        }

        public void UpdateGuildProductionLine(GuildProductionLineInfo info)
        {
            m_dc.UpdateGuildProductionLine(info);
        }

        public void ClearGuildProductionLineData(ulong lineId)
        {
            m_dc.ClearGuildProductionLineData(lineId);
        }

        public void UpdateProductionLineSpeedUpTime(ulong lineId, int reduceTime)
        {
            m_dc.UpdateGuildProductionLineSpeedUpTime(lineId, reduceTime);
        }

        public void RefreshProductionLineList(List<GuildProductionLineInfo> lineList)
        {
            m_dc.RefreshProductionLineList(lineList);
        }

        public bool CheckGuildProductionDataVersion(uint version)
        {
            return m_dc.CheckGuildProductionDataVersion(version);
        }

        public uint GetGuildProductionDataVersion()
        {
            return m_dc.GetGuildProductionDataVersion();
        }

        public void SetGuildProductionDataVersion(uint version)
        {
            m_dc.SetGuildProductionDataVersion(version);
        }

        #endregion

        #region Flagships and fleets

        public void UpdateGuildFlagShipOptLogInfoList(List<GuildFlagShipOptLogInfo> logInfoList)
        {
            m_dc.UpdateGuildFlagShipOptLogInfoList(logInfoList);
        }

        public List<GuildFlagShipOptLogInfo> GetGuildFlagShipOptLogInfoList()
        {
            return m_dc.GetFlagShipOptLogInfoList();
        }

        public GuildFleetMemberInfo GetGuildFleetMemberInfo(ulong fleetInsId, string gameUserId)
        {
            return m_dc.GetGuildFleetMemberInfo(fleetInsId, gameUserId);
        }

        #endregion
    }
}
