using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// The player's own guild on the client: what the server has told of it, kept in the guild
    /// data container, and the changes the guild's replies make to it.
    /// </summary>
    public partial class GuildClient : IGuildClientCompOwner
    {
        private readonly IGuildDataContainerClient m_dc;
        // The currency log is only kept in memory, filled wholly by each refresh.
        private readonly List<GuildCurrencyLogInfo> m_currencyLogList = new List<GuildCurrencyLogInfo>();
        // The guild store's slots as store items, rebuilt from the container on each update.
        private readonly List<LBStoreItem> m_storeItemList = new List<LBStoreItem>();
        // The guild components the client keeps; each works over the data container.
        private readonly GuildCompBattleClient m_compBattle;
        private readonly GuildCompBenefitsClient m_compBenefits;
        private readonly GuildCompPurchaseOrderClient m_compPurchaseOrder;
        private readonly GuildCompTradeClient m_compTrade;
        private readonly GuildCompSolarSystemCtxClient m_compSolarSystemCtx;

        public GuildClient(IGuildDataContainerClient dc)
        {
            m_dc = dc;
            m_compBattle = new GuildCompBattleClient(this);
            m_compBenefits = new GuildCompBenefitsClient(this);
            m_compPurchaseOrder = new GuildCompPurchaseOrderClient(this);
            m_compBattle.PostInitlialize();
            m_compBenefits.PostInitlialize();
            m_compPurchaseOrder.PostInitlialize();
            InitFlagShip();
            // The solar system component reads the properties calculator InitFlagShip creates.
            m_compTrade = new GuildCompTradeClient(this);
            m_compSolarSystemCtx = new GuildCompSolarSystemCtxClient(this);
            m_compTrade.PostInitlialize();
            m_compSolarSystemCtx.PostInitlialize();
            RebuildStoreItemList();
        }

        #region Components

        public IGuildDataContainerClient GetGuildDataContainer()
        {
            return m_dc;
        }

        IGuildDataContainerBase IGuildCompOwnerBase.GetGuildDataContainer()
        {
            return m_dc;
        }

        public IGuildCompBattleBase GetCompBattle()
        {
            return m_compBattle;
        }

        public IGuildBenefitsBase GetCompBenefis()
        {
            return m_compBenefits;
        }

        public IGuildCompPurchaseOrderBase GetCompPurchaseOrder()
        {
            return m_compPurchaseOrder;
        }

        public IGuildCompSolarSystemCtxBase GetCompSolarSystemCtx()
        {
            return m_compSolarSystemCtx;
        }

        public IGuildCompTradeBase GetCompTrade()
        {
            return m_compTrade;
        }

        // The client guild keeps the components above only; the others' data is read straight
        // from the container by this class, so no component of those kinds exists (null).
        IGuildCompProtocolClient IGuildClientCompOwner.GetCompProtocol() { return null; }
        IGuildCompActionBase IGuildCompOwnerBase.GetCompAction() { return null; }
        IGuildCompDynamicBase IGuildCompOwnerBase.GetCompDynamic() { return null; }
        IGuildCompBasicLogicBase IGuildCompOwnerBase.GetCompBasic() { return null; }
        IGuildCompCompensationBase IGuildCompOwnerBase.GetCompCompensation() { return null; }
        IGuildCompCurrencyBase IGuildCompOwnerBase.GetCompCurrency() { return null; }
        IGuildCompCurrencyLogBase IGuildCompOwnerBase.GetCompCurrencyLog() { return null; }
        IGuildCompDiplomacyBase IGuildCompOwnerBase.GetCompDiplomacy() { return null; }
        IGuildCompFleetBase IGuildCompOwnerBase.GetCompFleet() { return null; }
        IGuildCompJoinApplyBase IGuildCompOwnerBase.GetCompJoinApply() { return null; }
        IGuildCompMemberListBase IGuildCompOwnerBase.GetCompMemberList() { return null; }
        IGuildCompMessageBoardBase IGuildCompOwnerBase.GetCompMessageBoard() { return null; }
        IGuildCompMiningBase IGuildCompOwnerBase.GetCompMining() { return null; }
        IGuildCompProductionBase IGuildCompOwnerBase.GetCompProduction() { return null; }
        IGuildCompSimpleRuntimeBase IGuildCompOwnerBase.GetCompSimpleRuntime() { return null; }
        IGuildCompStaffingLogBase IGuildCompOwnerBase.GetCompStaffingLog() { return null; }
        IGuildCompAllianceBase IGuildCompOwnerBase.GetCompAlliance() { return null; }
        IGuildCompMomentsBase IGuildCompOwnerBase.GetCompMoments() { return null; }
        IGuildCompLostReportBase IGuildCompOwnerBase.GetCompLostReport() { return null; }
        IGuildCompAntiTeleportBase IGuildCompOwnerBase.GetCompAntiTeleport() { return null; }
        IGuildCompTeleportTunnelBase IGuildCompOwnerBase.GetCompTeleportTunnel() { return null; }

        #endregion

        #region Benefits

        public void GetBenefitsList(out List<GuildCommonBenefitsInfo> commonBenefitsList, out GuildSovereigntyBenefitsInfo sovereigntyBenefits, out List<GuildInformationPointBenefitsInfo> informationPointBenefitsList, System.DateTime selfJoinTime, out int benefitsListVersion)
        {
            m_compBenefits.GetBenefitsList(out commonBenefitsList, out sovereigntyBenefits, out informationPointBenefitsList, selfJoinTime, out benefitsListVersion);
        }

        public bool HasBenefitsAvailable(System.DateTime currServerTime, System.DateTime selfJoinTime)
        {
            return m_compBenefits.HasBenefitsAvailable(currServerTime, selfJoinTime);
        }

        #endregion

        public uint GuildId
        {
            get { return m_dc.GetGuildBasicInfo().m_guildId; }
        }

        public string Name
        {
            get { return m_dc.GetGuildBasicInfo().m_name; }
        }

        public string CodeName
        {
            get { return m_dc.GetGuildBasicInfo().m_codeName; }
        }

        public GuildAllianceLanguageType LanguageType
        {
            get { return m_dc.GetGuildBasicInfo().m_languageType; }
        }

        public string Manifesto
        {
            get { return m_dc.GetGuildBasicInfo().m_manifesto; }
        }

        public string Announcement
        {
            get { return m_dc.GetGuildBasicInfo().m_announcement; }
        }

        public GuildLogoInfo Logo
        {
            get { return m_dc.GetGuildBasicInfo().m_logoInfo; }
        }

        /// <summary>
        /// The member's record as the data container holds it; null for one not in the guild.
        /// </summary>
        public GuildMemberInfo GetMemberInfo(string gameUserId)
        {
            return m_dc.GetMemberInfo(gameUserId);
        }

        /// <summary>
        /// The member over its record in the data container; null for one not in the guild.
        /// </summary>
        public GuildMemberClient GetMember(string gameUserId)
        {
            GuildMemberInfo info = m_dc.GetMemberInfo(gameUserId);
            if (info == null)
            {
                return null;
            }
            return new GuildMemberClient(m_dc, info);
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

        /// <summary>
        /// A local change of the guild's trade money ahead of the server's next currency info;
        /// the balance does not go below zero.
        /// </summary>
        public void GuildTradeMoneyModify(long changeValue, GuildCurrencyLogType logType)
        {
            ulong tradeMoney = m_dc.GetTradeMoney();
            if (changeValue < 0 && (ulong)(-changeValue) > tradeMoney)
            {
                tradeMoney = 0;
            }
            else
            {
                tradeMoney = (ulong)((long)tradeMoney + changeValue);
            }
            m_dc.UpdateTradeMoney(tradeMoney);
        }

        public List<GuildCurrencyLogInfo> GetGuildCurrencyLogList()
        {
            return m_currencyLogList;
        }

        public void RefreshGuildCurrencyLogList(List<GuildCurrencyLogInfo> list)
        {
            m_currencyLogList.Clear();
            m_currencyLogList.AddRange(list);
        }

        /// <summary>
        /// The guild joined, left or changed alliance (id 0: no alliance).
        /// </summary>
        public void OnAllianceInfoChange(uint allianceId, string allianceName, AllianceLogoInfo allianceLogo)
        {
            m_dc.UpdateGuildBasicInfo(allianceId, allianceName, allianceLogo);
        }

        /// <summary>
        /// One diplomacy change: a player, guild or alliance (those the notice names) becomes a
        /// friend or an enemy, leaving the other list, or leaves a list.
        /// </summary>
        public void OnGuildDiplomacyUpdateNtf(GuildDiplomacyUpdateNtf ntf)
        {
            GuildCompDiplomacyBase.ApplyDiplomacyUpdate(m_dc, (DeplomacyOptType)ntf.OptType, ntf.PlayerGameUserId, ntf.GuildId, ntf.AllienceId);
        }

        #endregion

        #region Solar systems

        // The solar system component keeps the held systems, their buildings and the building
        // checks, and takes the server's replies; GuildClient hands its calls on to it.

        /// <summary>
        /// The solar systems the guild holds.
        /// </summary>
        public List<GuildSolarSystemInfo> GetOccupiedSolarSystemList()
        {
            return m_compSolarSystemCtx.GetOccupiedSolarSystemList();
        }

        public bool IsSolarSystemOccupied(int solarSystemId)
        {
            return m_compSolarSystemCtx.IsSolarSystemOccupied(solarSystemId);
        }

        public void OnGuildOccupiedSolarSystemInfoAck(GuildOccupiedSolarSystemInfoAck ack)
        {
            m_compSolarSystemCtx.OnGuildOccupiedSolarSystemInfoAck(ack);
        }

        public void OnGuildSolarSystemInfoAck(GuildSolarSystemInfo info)
        {
            m_compSolarSystemCtx.OnGuildSolarSystemInfoAck(info);
        }

        public void OnGuildBuildingDeployUpgradeAck(GuildBuildingDeployUpgradeAck ack)
        {
            m_compSolarSystemCtx.OnGuildBuildingDeployUpgradeAck(ack);
        }

        public void OnGuildBuildingRecycleAck(GuildBuildingRecycleAck ack)
        {
            m_compSolarSystemCtx.OnGuildBuildingRecycleAck(ack);
        }

        public int GetFlourishLevel(int solarSystemId)
        {
            return m_compSolarSystemCtx.GetFlourishLevel(solarSystemId);
        }

        /// <summary>
        /// A guild property of the solar system read as a multiplier: the multiplying kinds give
        /// it as they are, an added one (+a) gives 1 + a; 1 for a property the config lacks.
        /// </summary>
        private float CalcGuildPropertyMultiInSolarSystem(int solarSystemId, GuildPropertiesId propertiesId)
        {
            ConfigDataGuildPropertiesInfo confInfo = GuildPropertiesCalculater.GetPropertiesInfoById((int)propertiesId);
            if (confInfo == null)
            {
                return 1f;
            }
            float value = m_compPropertiesCalculater.CalcGuildPropertiesById(solarSystemId, propertiesId);
            if (confInfo.CalcAlgorithm == EllaLio.PropertiesCalculater.PropertiesALG.PropertiesALG_OneAddMulti
                || confInfo.CalcAlgorithm == EllaLio.PropertiesCalculater.PropertiesALG.PropertiesALG_OneSubMulti)
            {
                return value;
            }
            return 1f + value;
        }

        #endregion

        #region Production line checks

        /// <summary>
        /// A line may be cancelled while it produces.
        /// </summary>
        public bool CheckProductionLineCancel(ulong lineId, System.DateTime currTime, out int errCode)
        {
            return GetProducingLine(lineId, currTime, out errCode) != null;
        }

        /// <summary>
        /// A producing line may be sped up at a GuildProductionSpeedUpLevel when the guild's trade
        /// money pays the level's cost (costTradeMoney).
        /// </summary>
        public bool CheckProductionLineSpeedUpByTradeMoney(ulong lineId, int speedUpLevel, ulong currTradeMoney, System.DateTime currTime, out int errCode, out int costTradeMoney)
        {
            costTradeMoney = 0;
            if (GetProducingLine(lineId, currTime, out errCode) == null)
            {
                return false;
            }
            if (speedUpLevel < (int)GuildProductionSpeedUpLevel.LowLevel || speedUpLevel > (int)GuildProductionSpeedUpLevel.HighLevel)
            {
                errCode = ErrorCode.ErrCodeGuildProductionSpeedUpLevelError;
                return false;
            }
            costTradeMoney = CommonLogicUtil.GetTradeMoneyCostByGuildProductionSpeedUpLevel(speedUpLevel);
            if (currTradeMoney < (ulong)costTradeMoney)
            {
                errCode = ErrorCode.ErrCodeGuildProductionSpeedUpCurrencyNotEnough;
                return false;
            }
            return true;
        }

        /// <summary>
        /// A line's product may be taken once its (sped-up) production time has passed.
        /// </summary>
        public bool CheckProductionLineComplete(ulong lineId, System.DateTime currTime, out int errCode)
        {
            GuildProductionLineInfo line = GetProductionLine(lineId, out errCode);
            if (line == null)
            {
                return false;
            }
            if (!line.IsProduceCompleted(currTime))
            {
                errCode = ErrorCode.ErrCodeGuildProductionNotCompleted;
                return false;
            }
            return true;
        }

        /// <summary>
        /// 0 when the guild holds at least as many solar systems as the template asks for;
        /// otherwise the error code of too few.
        /// </summary>
        public int CheckProduceTempleteUnlockCondition_SovereignGalaxyCount(ConfigDataGuildProduceTempleteInfo confInfo)
        {
            if (m_compSolarSystemCtx.GetOccupiedSolarSystemList().Count < confInfo.SovereignGalaxyCount)
            {
                return ErrorCode.ErrCodeGuildProductionSolarSystemCountLess;
            }
            return 0;
        }

        /// <summary>
        /// Whether the guild may produce with the template (errCode: the first unmet condition).
        /// </summary>
        public bool CheckProduceTempleteUnlockCondition(ConfigDataGuildProduceTempleteInfo confInfo, out int errCode)
        {
            errCode = CheckProduceTempleteUnlockCondition_SovereignGalaxyCount(confInfo);
            return errCode == 0;
        }

        /// <summary>
        /// An idle line may start producing produceCount of a template the guild has unlocked when
        /// the guild's trade money and store items pay the real costs in the line's solar system;
        /// the costs (money, time, items) come out for the request.
        /// </summary>
        public bool CheckProductionLineStart(ulong lineId, int templeteId, int produceCount, out int errCode, out ulong moneyCost, out int timeCost, out List<CostInfo> costList)
        {
            moneyCost = 0;
            timeCost = 0;
            costList = null;
            GuildProductionLineInfo line = GetProductionLine(lineId, out errCode);
            if (line == null)
            {
                return false;
            }
            if (!line.IsIdle())
            {
                errCode = ErrorCode.ErrCodeGuildProductionNotIdle;
                return false;
            }
            if (produceCount <= 0)
            {
                errCode = ErrorCode.ErrCodeGuildProductionCountError;
                return false;
            }
            ConfigDataGuildProduceTempleteInfo confInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildProduceTempleteInfo(templeteId);
            if (confInfo == null)
            {
                errCode = ErrorCode.ErrCodeGuildProductionTempleteIdNotFind;
                return false;
            }
            if (!CheckProduceTempleteUnlockCondition(confInfo, out errCode))
            {
                return false;
            }
            // The template lists its item costs and its money cost together; every cost that is
            // not an item is paid in the guild's trade money (P2 is the amount).
            ulong configMoneyCost = 0;
            List<CostInfo> configItemCostList = new List<CostInfo>();
            foreach (CostInfo cost in confInfo.CostList)
            {
                if (cost.CostType == CostType.CostType_Item)
                {
                    configItemCostList.Add(cost);
                }
                else
                {
                    configMoneyCost += (ulong)cost.P2;
                }
            }
            moneyCost = CalcGuildProductionTradeMoneyRealCost(line.m_solarSystemId, confInfo.TempleteCategory, configMoneyCost, produceCount);
            timeCost = CalcGuildProductionTimeRealCost(line.m_solarSystemId, confInfo.TempleteCategory, confInfo.TimeCost, produceCount);
            costList = CalcGuidProductionItemRealCost(line.m_solarSystemId, confInfo.TempleteCategory, configItemCostList, produceCount);
            if (m_dc.GetTradeMoney() < moneyCost)
            {
                errCode = ErrorCode.ErrCodeGuildProductionCostCurrencyNotEnough;
                return false;
            }
            foreach (CostInfo cost in costList)
            {
                if (GetStoreItemCount((StoreItemType)cost.P1, cost.P2) < cost.P3)
                {
                    errCode = ErrorCode.ErrCodeGuildProductionCostItemNotEnough;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The configured money cost of one product times count, scaled by the production cost
        /// properties of the guild's buildings in the solar system; rounded up.
        /// </summary>
        public ulong CalcGuildProductionTradeMoneyRealCost(int solarSystemId, GuildProduceCategory category, ulong configMoneyCost, int count)
        {
            double cost = (double)configMoneyCost * count * GetProductionCostMulti(solarSystemId, category);
            return cost <= 0d ? 0UL : (ulong)Math.Ceiling(cost);
        }

        /// <summary>
        /// The configured item costs of one product (P1 item type, P2 config id, P3 count) for
        /// count products, each count scaled like the money cost; the config rows stay unchanged.
        /// </summary>
        public List<CostInfo> CalcGuidProductionItemRealCost(int solarSystemId, GuildProduceCategory category, List<CostInfo> configItemCostList, int count)
        {
            float multi = GetProductionCostMulti(solarSystemId, category);
            List<CostInfo> realCostList = new List<CostInfo>();
            foreach (CostInfo configCost in configItemCostList)
            {
                double realCount = (double)configCost.P3 * count * multi;
                CostInfo realCost = new CostInfo();
                realCost.CostType = configCost.CostType;
                realCost.P1 = configCost.P1;
                realCost.P2 = configCost.P2;
                realCost.P3 = realCount <= 0d ? 0 : (int)Math.Ceiling(realCount);
                realCostList.Add(realCost);
            }
            return realCostList;
        }

        /// <summary>
        /// The configured time of one product times count, shortened by the production speed
        /// properties of the guild's buildings in the solar system; rounded up to whole seconds.
        /// </summary>
        public int CalcGuildProductionTimeRealCost(int solarSystemId, GuildProduceCategory category, int configTime, int count)
        {
            float speedMulti = GetProductionSpeedMulti(solarSystemId, category);
            if (speedMulti <= 0f)
            {
                speedMulti = 1f;
            }
            double time = (double)configTime * count / speedMulti;
            return time <= 0d ? 0 : (int)Math.Ceiling(time);
        }

        /// <summary>
        /// The solar system's general production cost multiplier times that of the template's
        /// category: facilities for building templates, flag ships for ship templates.
        /// </summary>
        private float GetProductionCostMulti(int solarSystemId, GuildProduceCategory category)
        {
            return GetProductionMulti(solarSystemId, category, GuildPropertiesId.GuildPropertiesId_SolarSystemProductionCostMulti,
                GuildPropertiesId.GuildPropertiesId_SolarSystemFacilityProductionCostMulti, GuildPropertiesId.GuildPropertiesId_SolarSystemFlagShipProductionCostMulti);
        }

        private float GetProductionSpeedMulti(int solarSystemId, GuildProduceCategory category)
        {
            return GetProductionMulti(solarSystemId, category, GuildPropertiesId.GuildPropertiesId_SolarSystemProductionSpeedMulti,
                GuildPropertiesId.GuildPropertiesId_SolarSystemFacilityProductionSpeedMulti, GuildPropertiesId.GuildPropertiesId_SolarSystemFlagShipProductionSpeedMulti);
        }

        private float GetProductionMulti(int solarSystemId, GuildProduceCategory category, GuildPropertiesId generalId, GuildPropertiesId facilityId, GuildPropertiesId flagShipId)
        {
            float multi = CalcGuildPropertyMultiInSolarSystem(solarSystemId, generalId);
            switch (category)
            {
                case GuildProduceCategory.GuildProduceCategory_BuildingProduceTemplete:
                    multi *= CalcGuildPropertyMultiInSolarSystem(solarSystemId, facilityId);
                    break;
                case GuildProduceCategory.GuildProduceCategory_ShipProduceTemplete:
                    multi *= CalcGuildPropertyMultiInSolarSystem(solarSystemId, flagShipId);
                    break;
            }
            return multi;
        }

        /// <summary>
        /// How many of the item the guild store holds, over all its slots.
        /// </summary>
        private long GetStoreItemCount(StoreItemType type, int configId)
        {
            long count = 0;
            foreach (LBStoreItem item in m_storeItemList)
            {
                if (!item.IsDeleted() && item.GetItemType() == type && item.GetConfId() == configId)
                {
                    count += item.GetItemCount();
                }
            }
            return count;
        }

        private GuildProductionLineInfo GetProductionLine(ulong lineId, out int errCode)
        {
            errCode = 0;
            GuildProductionLineInfo line = GetGuildProductionLineById(lineId);
            if (line == null)
            {
                errCode = ErrorCode.ErrCodeGuildProductionIdNotFind;
            }
            return line;
        }

        /// <summary>
        /// The line, when it is producing at currTime.
        /// </summary>
        private GuildProductionLineInfo GetProducingLine(ulong lineId, System.DateTime currTime, out int errCode)
        {
            GuildProductionLineInfo line = GetProductionLine(lineId, out errCode);
            if (line != null && !line.IsInProduce(currTime))
            {
                errCode = ErrorCode.ErrCodeGuildProductionNotInProduce;
                return null;
            }
            return line;
        }

        #endregion

        #region Building checks

        public bool CheckGuildBuildingDeployUpgradeWithoutPermission(GuildBuildingDeployUpgradeReq req, out int errCode, out GuildBuildingInfo buildingInfo)
        {
            return m_compSolarSystemCtx.CheckGuildBuildingDeployUpgradeWithoutPermission(req, out errCode, out buildingInfo);
        }

        public bool CheckGuildBuildingRecycleWithoutPermission(GuildBuildingRecycleReq req, out int errCode, out GuildBuildingInfo buildingInfo)
        {
            return m_compSolarSystemCtx.CheckGuildBuildingRecycleWithoutPermission(req, out errCode, out buildingInfo);
        }

        #endregion

        #region Guild action checks

        /// <summary>
        /// The fewest jumps from any solar system the guild holds, or from its base solar system,
        /// to the target; -1 when none of them reaches it.
        /// </summary>
        public int CalcGuildMinJumpDistance2TargetSolarSystem(GDBHelper gdbHelper, int solarSystemId)
        {
            List<int> fromList = new List<int>();
            foreach (GuildSolarSystemInfo info in m_compSolarSystemCtx.GetOccupiedSolarSystemList())
            {
                fromList.Add(info.m_solarSystemId);
            }
            int baseSolarSystemId = m_dc.GetGuildBasicInfo().m_baseSolarSystem;
            if (baseSolarSystemId != 0 && !fromList.Contains(baseSolarSystemId))
            {
                fromList.Add(baseSolarSystemId);
            }
            int minDistance = -1;
            foreach (int fromId in fromList)
            {
                int distance = gdbHelper.CalcSolarSystemJumpDistanceWithCache(fromId, solarSystemId);
                if (distance >= 0 && (minDistance < 0 || distance < minDistance))
                {
                    minDistance = distance;
                }
            }
            return minDistance;
        }

        /// <summary>
        /// Guild actions start only in low-security solar systems: a security level of about zero
        /// (below 0.01, the threshold the mother ship's jump check uses) or less.
        /// </summary>
        public bool CheckSecurityLevel(int solarSystemId, ref int errCode)
        {
            if (ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(solarSystemId) == null)
            {
                errCode = ErrorCode.ErrCodeGuildActionSolarSystemIdNotFound;
                return false;
            }
            if (CommonLogicUtil.GetSolarSystemSecurityLevel(solarSystemId) >= 0.01f)
            {
                errCode = ErrorCode.ErrCodeGuildActionCanNotCreateInSecuritySolarSystem;
                return false;
            }
            return true;
        }

        /// <summary>
        /// A guild action (by its config id) is started only in a solar system the guild holds.
        /// </summary>
        public bool IsSovereignFit(int guildConfigId, int solarSystemId, ref int errCode)
        {
            if (ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildActionInfo(guildConfigId) == null)
            {
                errCode = ErrorCode.ErrCodeGuildActionConfigIdNotFound;
                return false;
            }
            if (!IsSolarSystemOccupied(solarSystemId))
            {
                errCode = ErrorCode.ErrCodeGuildActionNeedSolarSystemSovereign;
                return false;
            }
            return true;
        }

        /// <summary>
        /// The held solar system's flourish level must reach the action's required sovereign level.
        /// </summary>
        public bool IsSolarSystemSovereignLevelFit(int guildConfigId, int solarSystemId, ref int errCode)
        {
            ConfigDataGuildActionInfo actionConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildActionInfo(guildConfigId);
            if (actionConf == null)
            {
                errCode = ErrorCode.ErrCodeGuildActionConfigIdNotFound;
                return false;
            }
            if (GetFlourishLevel(solarSystemId) < actionConf.NeedSolarSystemSovereignLevel)
            {
                errCode = ErrorCode.ErrCodeGuildActionSolarSystemFlourisValueNotEnoughError;
                return false;
            }
            return true;
        }

        /// <summary>
        /// The information points issuing the action costs: its configured cost, raised by the
        /// jump multiplier for the target's distance from the guild's space; rounded up.
        /// </summary>
        public ulong CalcGuildActionInfomationPointCost(ConfigDataGuildActionInfo guildActionConfig, int solarSystemId, int minJumpDistance)
        {
            if (guildActionConfig == null || guildActionConfig.InformationPointCost <= 0)
            {
                return 0;
            }
            double cost = guildActionConfig.InformationPointCost * (1d + CalcInfoPointJumpMulti(guildActionConfig, minJumpDistance));
            return (ulong)Math.Ceiling(cost);
        }

        /// <summary>
        /// The share added to an action's information point cost: the action's share per jump
        /// times the jumps from the guild's space; 0 inside it (or when no distance is known, -1).
        /// </summary>
        public float CalcInfoPointJumpMulti(ConfigDataGuildActionInfo guildActionConfig, int minJumpDistance)
        {
            if (guildActionConfig == null || minJumpDistance <= 0)
            {
                return 0f;
            }
            return guildActionConfig.InformationPointJumpMulti * minJumpDistance;
        }

        /// <summary>
        /// The target must lie within the farthest jump distance a guild action may reach, and
        /// the guild's information points must pay the action's cost there.
        /// </summary>
        public bool IsEnoughInfoPoint(int guildConfigId, int solarSysId, int minJumpDis, ref int errCode)
        {
            ConfigDataGuildActionInfo actionConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildActionInfo(guildConfigId);
            if (actionConf == null)
            {
                errCode = ErrorCode.ErrCodeGuildActionConfigIdNotFound;
                return false;
            }
            ConfigDataConfigableConst maxJumpConst = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_MaxGuildActionJumpDistance);
            if (minJumpDis < 0 || (maxJumpConst != null && minJumpDis > maxJumpConst.Value))
            {
                errCode = ErrorCode.ErrCodeGuildActionJumpDistanceOutOfRange;
                return false;
            }
            if (m_dc.GetInformationPoint() < CalcGuildActionInfomationPointCost(actionConf, solarSysId, minJumpDis))
            {
                errCode = ErrorCode.ErrCodeGuildInformationPointNotEnoughError;
                return false;
            }
            return true;
        }

        #endregion

        #region Anti-teleport

        /// <summary>
        /// Any member of the guild may ask for the anti-teleport effects.
        /// </summary>
        public bool CheckForAntiTeleportInfoReq(string gameUserId, out int errCode)
        {
            return GetMember(gameUserId, out errCode) != null;
        }

        /// <summary>
        /// Only a member allowed to activate anti-teleport may do it.
        /// </summary>
        public bool CheckForActivateAntiTeleportEffect(string gameUserId, ulong buildingInsId, out int errCode)
        {
            return GetMemberWithPermission(gameUserId, GuildPermission.GuildPermission_AntiTeleportActivate, out errCode) != null;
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

        public void RefreshCompensationList(List<LossCompensation> compensations, int version)
        {
            m_dc.RefreshCompensationList(compensations, version);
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

        // The purchase order component reconciles the server's order replies with the held list.
        public void GuildPurchaseOrderListUpdate(List<ProGuildPurchaseOrderListItemInfo> orderList)
        {
            m_compPurchaseOrder.GuildPurchaseOrderListUpdate(orderList);
        }

        public void GuildPurchaseOrderCreate(GuildPurchaseOrderInfo order)
        {
            m_compPurchaseOrder.GuildPurchaseOrderCreate(order);
        }

        public void GuildPurchaseOrderModify(bool isCancel, ulong instanceId, GuildPurchaseOrderInfo modifyOrder)
        {
            m_compPurchaseOrder.GuildPurchaseOrderModify(isCancel, instanceId, modifyOrder);
        }

        public void GuildPurchaseOrderCommitForSale(GuildPurchaseOrderInfo matchInfo)
        {
            m_compPurchaseOrder.GuildPurchaseOrderCommitForSale(matchInfo);
        }

        #endregion

        #region Item store

        /// <summary>
        /// Takes the server's store pages and rebuilds the store's items from the container.
        /// </summary>
        public void UpdateGuildItemStoreInfo(List<GuildStoreItemListInfo> itemList)
        {
            m_dc.UpdateGuildItemStoreInfo(itemList);
            RebuildStoreItemList();
        }

        /// <summary>
        /// The items in the guild store (empty and deleted slots left out).
        /// </summary>
        public List<LBStoreItem> GetGuildStoreItemInfoList()
        {
            return m_storeItemList.FindAll(IsLiveStoreItem);
        }

        /// <summary>
        /// The first store item of that type and config id; null when the store holds none.
        /// </summary>
        public LBStoreItem GetItemInfoByItemId(StoreItemType type, int configId)
        {
            return m_storeItemList.Find(item => IsLiveStoreItem(item) && item.GetItemType() == type && item.GetConfId() == configId);
        }

        /// <summary>
        /// The store item in that slot; null for an empty or unknown slot.
        /// </summary>
        public LBStoreItem GetItemInfoByIndex(int storeItemIndex)
        {
            LBStoreItem item = GetStoreItemSlot(storeItemIndex);
            return item == null || item.IsDeleted() ? null : item;
        }

        private void RebuildStoreItemList()
        {
            m_storeItemList.Clear();
            foreach (GuildStoreItemListInfo page in m_dc.GetGuildStoreItemInfoList())
            {
                foreach (GuildStoreItemInfo info in page.m_itemList)
                {
                    if (info != null && info.m_itemInfo != null)
                    {
                        m_storeItemList.Add(new LBStoreItemClient(info));
                    }
                }
            }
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

        // Handed on to the trade component, which reads and writes the data container.

        public GuildTradePortExtraInfo GetGuildTradePortExtraInfoBySolarSystemId(int solarSystemId)
        {
            return m_compTrade.GetGuildTradePortExtraInfoBySolarSystemId(solarSystemId);
        }

        public List<GuildTradePortExtraInfo> GetGuildTradePortExtraInfoList()
        {
            return m_compTrade.GetGuildTradePortExtraInfoList();
        }

        public ushort GetGuildTradePortDataVersion()
        {
            return m_compTrade.GetGuildTradePortDataVersion();
        }

        public ConfigDataSpaceShipInfo GetSpaceShipConfigInfoByTradePortSolarSystemId(int solarSystemId)
        {
            return m_compTrade.GetSpaceShipConfigInfoByTradePortSolarSystemId(solarSystemId);
        }

        public void OnGuildTradePurchaseOrderCreate(int solarSystemId, ulong purchaseInstanceId)
        {
            m_compTrade.OnGuildTradePurchaseOrderCreate(solarSystemId, purchaseInstanceId);
        }

        public void OnGuildTradePurchaseOrderRemove(int solarSystemId, ulong purchaseInstanceId)
        {
            m_compTrade.OnGuildTradePurchaseOrderRemove(solarSystemId, purchaseInstanceId);
        }

        public void OnGuildTradeTransportPlanCreate(int solarSystemId, ulong transportInstanceId)
        {
            m_compTrade.OnGuildTradeTransportPlanCreate(solarSystemId, transportInstanceId);
        }

        public void OnGuildTradeTransportPlanComplete(int solarSystemId, ulong transportInstanceId)
        {
            m_compTrade.OnGuildTradeTransportPlanComplete(solarSystemId, transportInstanceId);
        }

        public void GuildTradePortExtraInfoUpdate(GuildTradePortExtraInfo guildTradePortExtraInfo)
        {
            m_compTrade.GuildTradePortExtraInfoUpdate(guildTradePortExtraInfo);
        }

        public void GuildTradePortExtraInfoListUpdate(List<GuildTradePortExtraInfo> guildTradePortExtraInfoList, ushort dataVersion)
        {
            m_compTrade.GuildTradePortExtraInfoListUpdate(guildTradePortExtraInfoList, dataVersion);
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

        #region Fleet checks

        // The checks below are what the guild itself can tell about a fleet request; the guild
        // block checks the player's own state (fleet data received, in space, own fleet id,
        // operation cooldowns) before it asks.

        public bool CheckForFleetListReq(string gameUserId, out int errCode)
        {
            return GetMember(gameUserId, out errCode) != null;
        }

        public bool CheckForFleetCreating(string gameUserId, out int errCode)
        {
            return GetMemberWithPermission(gameUserId, GuildPermission.GuildPermission_FleetCreate, out errCode) != null;
        }

        public bool CheckForFleetSetFormationType(string gameUserId, ulong fleetId, int formationType, out int errCode)
        {
            return CheckForFleetCommanderSetting(gameUserId, fleetId, fleet => fleet.m_formationConfId == formationType, ErrorCode.ErrCodeGuildFleetFormationSettingIgnored, out errCode);
        }

        public bool CheckForFleetSetFormationActive(string gameUserId, ulong fleetId, bool isActive, out int errCode)
        {
            return CheckForFleetCommanderSetting(gameUserId, fleetId, fleet => fleet.m_isFormationActive == isActive, ErrorCode.ErrCodeGuildFormationActiveSettingIgnored, out errCode);
        }

        public bool CheckForFleetSetAllowToJoinFleetManual(string gameUserId, ulong fleetId, bool allowToJoinFleetManual, out int errCode)
        {
            return CheckForFleetCommanderSetting(gameUserId, fleetId, fleet => fleet.m_allowToJoinFleetManual == allowToJoinFleetManual, ErrorCode.ErrCodeGuildFleetAllowToJoinManualSettingIgnored, out errCode);
        }

        /// <summary>
        /// A member may join a fleet by themselves only while the fleet allows it. The fleet tab
        /// holds only the fleets' simple info: a fleet whose details have not come takes members
        /// who ask, as LogicBlockGuildClient.IsGuildFleetAllowToJoinFleetManual reads it.
        /// </summary>
        public bool CheckForFleetMemberJoin(string gameUserId, ulong fleetId, out int errCode)
        {
            if (GetMember(gameUserId, out errCode) == null)
            {
                return false;
            }
            GuildFleetInfo fleet = m_dc.GetGuildFleetById(fleetId);
            if (fleet != null && !fleet.m_allowToJoinFleetManual)
            {
                errCode = ErrorCode.ErrCodeGuildFleetNotAllowToJoinManual;
                return false;
            }
            if (m_dc.GetGuildFleetMemberInfo(fleetId, gameUserId) != null)
            {
                errCode = ErrorCode.ErrCodeGuildMemberAlreadyHasFleet;
                return false;
            }
            return true;
        }

        public bool CheckForFleetMemberLeave(string gameUserId, ulong fleetId, out int errCode)
        {
            if (GetFleet(fleetId, out errCode) == null)
            {
                return false;
            }
            if (m_dc.GetGuildFleetMemberInfo(fleetId, gameUserId) == null)
            {
                errCode = ErrorCode.ErrCodeGuildFleetMemberAlreadyLeaveFleet;
                return false;
            }
            return true;
        }

        /// <summary>
        /// The member to remove must be in the fleet.
        /// </summary>
        public bool CheckForFleetKickOut(string srcGameUserId, ulong fleetId, string destGameUserId, out int errCode)
        {
            if (GetMember(srcGameUserId, out errCode) == null)
            {
                return false;
            }
            return GetTargetFleetMember(fleetId, destGameUserId, out errCode) != null;
        }

        /// <summary>
        /// Dismiss and rename are offered on the fleet tab, which holds only the fleets' simple
        /// info: the fleet's details may not have come, so the member's permission is checked
        /// here and the fleet by the server (-2105), as the details request does.
        /// </summary>
        public bool CheckForFleetDismiss(string gameUserId, ulong fleetId, out int errCode)
        {
            return GetMemberWithPermission(gameUserId, GuildPermission.GuildPermission_FleetDismiss, out errCode) != null;
        }

        public bool CheckForFleetRename(string gameUserId, ulong fleetId, string fleetName, out int errCode)
        {
            if (GetMemberWithPermission(gameUserId, GuildPermission.GuildPermission_FleetRename, out errCode) == null)
            {
                return false;
            }
            if (string.IsNullOrEmpty(fleetName) || fleetName.Trim().Length == 0)
            {
                errCode = ErrorCode.ErrCodeGuildFleetNameIllegal;
                return false;
            }
            return true;
        }

        /// <summary>
        /// The details request brings the fleet's details, so only the member is checked here.
        /// </summary>
        public bool CheckForFleetDetailInfoReq(string gameUserId, ulong fleetId, out int errCode)
        {
            return GetMember(gameUserId, out errCode) != null;
        }

        public bool CheckForGuildFleetSetCommanderReq(string gameUserId, ulong fleetId, string destGameUserId, out int errCode)
        {
            if (GetFleetForMember(gameUserId, GuildPermission.GuildPermission_FleetSetCommander, fleetId, out errCode) == null)
            {
                return false;
            }
            return GetTargetFleetMember(fleetId, destGameUserId, out errCode) != null;
        }

        /// <summary>
        /// The member whose positions are set must be in the fleet; when asked, the one setting
        /// them must be allowed to set internal positions.
        /// </summary>
        public bool CheckForGuildFleetSetInternalPositions(string gameUserId, ulong fleetId, GuildFleetMemberInfo member, bool needCheckPermission, out int errCode)
        {
            errCode = 0;
            if (needCheckPermission && GetMemberWithPermission(gameUserId, GuildPermission.GuildPermission_FleetSetInternalPosition, out errCode) == null)
            {
                return false;
            }
            if (member == null || m_dc.GetGuildFleetMemberInfo(fleetId, member.m_memberGameUserId) == null)
            {
                errCode = ErrorCode.ErrCodeGuildTargetMemberNotFound;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Every position given up must be one the member holds.
        /// </summary>
        public bool CheckForGuildFleetMemberRetire(string gameUserId, ulong fleetId, List<uint> positionList, string destGameUserId, out int errCode)
        {
            if (GetMember(gameUserId, out errCode) == null)
            {
                return false;
            }
            GuildFleetMemberInfo dest = GetTargetFleetMember(fleetId, destGameUserId, out errCode);
            if (dest == null)
            {
                return false;
            }
            if (positionList == null || positionList.Count == 0)
            {
                errCode = ErrorCode.ErrCodeGuildFleetPositionInfoIllegal;
                return false;
            }
            foreach (uint position in positionList)
            {
                if (!dest.CheckFleetPosition((FleetPosition)position))
                {
                    errCode = ErrorCode.ErrCodeGuildFleetMemberHasNoPosition;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A position goes from the member holding it to another member of the same fleet who
        /// does not hold it yet.
        /// </summary>
        public bool CheckForGuildFleetTransferPosition(string gameUserId, ulong fleetId, string destGameUserId, FleetPosition position, out int errCode)
        {
            if (GetFleetWithPosition(gameUserId, fleetId, position, out errCode) == null)
            {
                if (errCode == ErrorCode.ErrCodeGuildFleetNotPermission)
                {
                    errCode = ErrorCode.ErrCodeGuildFleetMemberHasNoPosition;
                }
                return false;
            }
            GuildFleetMemberInfo dest = GetTargetFleetMember(fleetId, destGameUserId, out errCode);
            if (dest == null)
            {
                return false;
            }
            if (dest.CheckFleetPosition(position))
            {
                errCode = ErrorCode.ErrCodeGuildFleetMemberAlreadyHasPosition;
                return false;
            }
            return true;
        }

        /// <summary>
        /// The fleet's jumps are ordered by its commander or its navigator.
        /// </summary>
        public bool CheckForGuildFleetMembersJumping(string gameUserId, ulong fleetId, out int errCode)
        {
            return GetFleetWithAnyPosition(gameUserId, fleetId, FleetPosition.FleetPosition_Commander, FleetPosition.FleetPosition_Navigator, out errCode) != null;
        }

        public bool CheckForGuildFleetMembersUseStargate(string gameUserId, ulong fleetId, out int errCode)
        {
            return GetFleetWithAnyPosition(gameUserId, fleetId, FleetPosition.FleetPosition_Commander, FleetPosition.FleetPosition_Navigator, out errCode) != null;
        }

        /// <summary>
        /// The fleet's targets are set by its commander or its fire controller.
        /// </summary>
        public bool CheckForGuildFleetFireFocusTarget(string gameUserId, ulong fleetId, out int errCode)
        {
            return GetFleetWithAnyPosition(gameUserId, fleetId, FleetPosition.FleetPosition_Commander, FleetPosition.FleetPosition_FireController, out errCode) != null;
        }

        public bool CheckForGuildFleetProtectTarget(string gameUserId, ulong fleetId, out int errCode)
        {
            return GetFleetWithAnyPosition(gameUserId, fleetId, FleetPosition.FleetPosition_Commander, FleetPosition.FleetPosition_FireController, out errCode) != null;
        }

        /// <summary>
        /// A fleet setting is changed by the fleet's commander, and only to another value
        /// (isUnchanged: the fleet already has it; then ignoredErrCode).
        /// </summary>
        private bool CheckForFleetCommanderSetting(string gameUserId, ulong fleetId, System.Func<GuildFleetInfo, bool> isUnchanged, int ignoredErrCode, out int errCode)
        {
            GuildFleetInfo fleet = GetFleetWithPosition(gameUserId, fleetId, FleetPosition.FleetPosition_Commander, out errCode);
            if (fleet == null)
            {
                return false;
            }
            if (isUnchanged(fleet))
            {
                errCode = ignoredErrCode;
                return false;
            }
            return true;
        }

        private GuildMemberInfo GetMember(string gameUserId, out int errCode)
        {
            errCode = 0;
            GuildMemberInfo member = m_dc.GetMemberInfo(gameUserId);
            if (member == null)
            {
                errCode = ErrorCode.ErrCodeGuildYourGuildMemberNotFoundInGuild;
            }
            return member;
        }

        private GuildMemberInfo GetMemberWithPermission(string gameUserId, GuildPermission permission, out int errCode)
        {
            GuildMemberInfo member = GetMember(gameUserId, out errCode);
            if (member == null)
            {
                return null;
            }
            if (!GuildMemberBase.HasPermission(member.m_basicInfo.m_jobs, permission))
            {
                errCode = ErrorCode.ErrCodeGuildPermissionDenied;
                return null;
            }
            return member;
        }

        private GuildFleetInfo GetFleet(ulong fleetId, out int errCode)
        {
            errCode = 0;
            GuildFleetInfo fleet = m_dc.GetGuildFleetById(fleetId);
            if (fleet == null)
            {
                errCode = ErrorCode.ErrCodeGuildFleetNotExist;
            }
            return fleet;
        }

        /// <summary>
        /// The fleet, when gameUserId is a member of the guild (holding the permission, if one is
        /// given) and the fleet exists.
        /// </summary>
        private GuildFleetInfo GetFleetForMember(string gameUserId, GuildPermission? permission, ulong fleetId, out int errCode)
        {
            GuildMemberInfo member = permission.HasValue ? GetMemberWithPermission(gameUserId, permission.Value, out errCode) : GetMember(gameUserId, out errCode);
            return member == null ? null : GetFleet(fleetId, out errCode);
        }

        /// <summary>
        /// The member a fleet request is aimed at, when destGameUserId is in the fleet.
        /// </summary>
        private GuildFleetMemberInfo GetTargetFleetMember(ulong fleetId, string destGameUserId, out int errCode)
        {
            GuildFleetMemberInfo dest = m_dc.GetGuildFleetMemberInfo(fleetId, destGameUserId);
            errCode = dest == null ? ErrorCode.ErrCodeGuildTargetMemberNotFound : 0;
            return dest;
        }

        private GuildFleetInfo GetFleetWithPosition(string gameUserId, ulong fleetId, FleetPosition position, out int errCode)
        {
            return GetFleetWithAnyPosition(gameUserId, fleetId, position, position, out errCode);
        }

        /// <summary>
        /// The fleet, when gameUserId is in it and holds one of the two positions.
        /// </summary>
        private GuildFleetInfo GetFleetWithAnyPosition(string gameUserId, ulong fleetId, FleetPosition position1, FleetPosition position2, out int errCode)
        {
            GuildFleetInfo fleet = GetFleet(fleetId, out errCode);
            if (fleet == null)
            {
                return null;
            }
            GuildFleetMemberInfo self = m_dc.GetGuildFleetMemberInfo(fleetId, gameUserId);
            if (self == null)
            {
                errCode = ErrorCode.ErrCodeGuildFleetPlayerNotBelowToFleet;
                return null;
            }
            if (!self.CheckFleetPosition(position1) && !self.CheckFleetPosition(position2))
            {
                errCode = ErrorCode.ErrCodeGuildFleetNotPermission;
                return null;
            }
            return fleet;
        }

        #endregion
    }
}
