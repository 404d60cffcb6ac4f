/*
 * Keeps a player's researched techs and the one pending tech upgrade, and answers whether an
 * upgrade may start, be paid for with real money, be sped up or be cancelled. Initialize must run
 * before PostInitialize, which rebuilds LBTech objects from the stored id/level list. Each tech's
 * in-space buff is attached to the player and/or hired-captain buff containers, and the tech is
 * registered as a provider in the shared properties calculator. Upgrade cost and time are reduced
 * by captain base properties and per-tech-type multipliers, read through one reusable temporary
 * calculator that every Alloc must pair with a Free. Completion stores the new level, frees the
 * working captain and raises the two events.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public class LogicBlockTechBase
    {
        /// <summary>
        /// Set in Initialize; the managers and data container below are all fetched from it there.
        /// </summary>
        protected ILBPlayerContext m_playerCtx;

        protected LogicBlockHiredCaptainManagementBase m_lbHiredCaptain;

        protected LogicBlockCharacterBase m_lbCharacter;

        protected LogicBlockItemStoreBase m_lbItemStore;

        /// <summary>
        /// Backing delegate for EventOnTechUpgrade, invoked with tech id, new level and the by-time
        /// flag.
        /// </summary>
        private Action<int, int, bool> m_eventOnTechUpgrade;
        private Action<TechUpgradeInfo> m_eventOnTeachUp4OperateLog;

        /// <summary>
        /// Data container holding the persisted tech id/level list and the pending upgrade records;
        /// AddTech and UpdateTechLevel write to it before changing the in-memory list.
        /// </summary>
        protected ITechDataContainer m_dc;

        /// <summary>
        /// In-memory techs, one per stored tech whose config was found; GetTechById scans it
        /// linearly.
        /// </summary>
        protected List<LBTech> m_techList;

        /// <summary>
        /// Created in Initialize and gains one provider per tech in InitTech, so it is null until
        /// Initialize has run.
        /// </summary>
        protected PropertiesCalculater m_propertiesCalculater;

        /// <summary>
        /// Created lazily on first AllocTempPropertiesCalc4InStation and reused afterwards; it is
        /// shared and not reentrant.
        /// </summary>
        protected PropertiesCalculaterTiny m_tempPropertiesCalculater;

        protected LBBuffContainer m_bufContainerForPlayer;

        protected LBBuffContainer m_bufContainerForHiredCaptain;

        /// <summary>
        /// Only the collections that need no player context are built here; everything else waits
        /// for Initialize.
        /// </summary>
        public LogicBlockTechBase()
        {
            m_techList = new List<LBTech>();
            m_bufContainerForPlayer = new LBBuffContainer(null);
            m_bufContainerForHiredCaptain = new LBBuffContainer(null);
        }

        public virtual bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            m_playerCtx = lbPlayerCtx;
            m_dc = m_playerCtx.GetTechDC();
            m_lbHiredCaptain = m_playerCtx.GetLBHiredCaptainManagement();
            m_lbCharacter = m_playerCtx.GetLBCharacter();
            m_lbItemStore = m_playerCtx.GetLBItemStore();
            m_propertiesCalculater = new PropertiesCalculater();
            return true;
        }

        /// <summary>
        /// Needs m_dc, m_lbHiredCaptain and m_propertiesCalculater from Initialize, so it must run
        /// after it.
        /// </summary>
        public virtual bool PostInitialize()
        {
            List<IdLevelInfo> techList = m_dc.GetTechList();
            foreach (IdLevelInfo idLevelInfo in techList)
            {
                ConfigDataTechInfo configDataTechInfo =
                    ConfigDataHelper.ConfigDataLoader.GetConfigDataTechInfo(idLevelInfo.ID);
                // Stored techs with no config entry are skipped, so they never enter m_techList or
                // the calculator.
                if (configDataTechInfo == null)
                {
                    continue;
                }

                this.InitTech(idLevelInfo.ID, idLevelInfo.Level);
            }

            // Restores the working flag on captains assigned to pending upgrades; a record whose
            // captain no longer exists, including id 0 for none, is ignored.
            List<TechUpgradeInfo> techUpgradeList = m_dc.GetTechUpgradeList();
            foreach (TechUpgradeInfo techUpgradeInfo in techUpgradeList)
            {
                LBStaticHiredCaptain captainByInstanceId =
                    m_lbHiredCaptain.GetCaptainByInstanceId(techUpgradeInfo.m_workingCaptain);
                if (captainByInstanceId == null)
                {
                    continue;
                }

                captainByInstanceId.SetInStationWorkingOnTech(true);
            }

            return true;
        }

        public PropertiesCalculater GetPropertiesCalculater()
        {
            return m_propertiesCalculater;
        }

        public LBBuffContainer GetBufContainerForPlayer()
        {
            return m_bufContainerForPlayer;
        }

        public LBBuffContainer GetBufContainerForHiredCaptain()
        {
            return m_bufContainerForHiredCaptain;
        }

        public List<LBTech> GetTechList()
        {
            return m_techList;
        }

        /// <summary>
        /// Linear search returning the first tech with a matching id, or null when the tech has not
        /// been researched.
        /// </summary>
        public LBTech GetTechById(int id)
        {
            foreach (LBTech lbtech in m_techList)
            {
                if (lbtech.GetTechId() == id)
                {
                    return lbtech;
                }
            }

            return null;
        }

        public ConfigDataTechInfo GetTechConf(int techId)
        {
            return ConfigDataHelper.ConfigDataLoader.GetConfigDataTechInfo(techId);
        }

        public ConfigDataTechLevelInfo GetTechLevelConf(int techId, int level)
        {
            ConfigDataTechInfo techConf = this.GetTechConf(techId);
            if (techConf == null)
            {
                return null;
            }

            // Levels are 1-based: with 5 level ids, level 5 reads index 4, while level 0 or level
            // 6 gives null.
            if (techConf.LevelInfoIdList.Count < level || level <= 0)
            {
                return null;
            }

            return ConfigDataHelper.ConfigDataLoader.GetConfigDataTechLevelInfo(techConf.LevelInfoIdList[level - 1]);
        }

        public List<TechUpgradeInfo> GetTechUpgradeList()
        {
            return m_dc.GetTechUpgradeList();
        }

        public TechUpgradeInfo GetUpgradeInfo(int techId)
        {
            return m_dc.GetTechUpgradeInfo(techId);
        }

        /// <summary>
        /// Adds the tech-level calculator and, by default, the hired-captain buff container as
        /// providers. Callers must call FreeTempPropertiesCalc4InStation afterwards, or the next
        /// Alloc adds the same providers a second time.
        /// </summary>
        public PropertiesCalculaterTiny AllocTempPropertiesCalc4InStation(bool calcWithHiredCaption = true)
        {
            if (m_tempPropertiesCalculater == null)
            {
                m_tempPropertiesCalculater = new PropertiesCalculaterTiny();
            }

            m_tempPropertiesCalculater.AddProvider(m_propertiesCalculater);
            if (calcWithHiredCaption)
            {
                m_tempPropertiesCalculater.AddProvider(m_bufContainerForHiredCaptain);
            }

            return m_tempPropertiesCalculater;
        }

        public void FreeTempPropertiesCalc4InStation()
        {
            // Clears every provider, including any captain a caller added after Alloc.
            m_tempPropertiesCalculater.ClearAll();
        }

        /// <summary>
        /// Checks run in order: no upgrade already pending, level validity, captain availability,
        /// then cost affordability. The first failing check sets errCode, and realCostList is only
        /// filled once the captain check passes.
        /// </summary>
        public bool CheckTechUpgradeStart(int techId, int level, ulong captainInstanceId,
            out List<CostInfo> realCostList, out int errCode)
        {
            realCostList = null;
            errCode = 0;
            List<TechUpgradeInfo> techUpgradeList = m_dc.GetTechUpgradeList();
            // Only one upgrade may be pending at a time; any existing record fails with -1420.
            if (techUpgradeList.Count >= 1)
            {
                errCode = -1420;
                return false;
            }

            if (!this.CheckTechUpgradeValid(techId, level, out errCode))
            {
                return false;
            }

            LBStaticHiredCaptain captain = null;
            // A captain id of 0 means no captain; any other id must name an existing captain not
            // already working in the station.
            if (captainInstanceId != 0UL)
            {
                captain = m_lbHiredCaptain.GetCaptainByInstanceId(captainInstanceId);
                if (captain == null || captain.IsInStationWorking())
                {
                    errCode = -1421;
                    return false;
                }
            }

            // The cost checked is the one already reduced by properties and the captain, not the
            // raw config cost.
            realCostList = this.CalcTechUpgradeRealCost(techId, level, captain);
            if (!m_lbCharacter.CheckCostInfo(realCostList, out errCode))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Also used on its own by the real-money path, which has no captain or pending-upgrade
        /// checks.
        /// </summary>
        public bool CheckTechUpgradeValid(int techId, int level, out int errCode)
        {
            errCode = 0;
            ConfigDataTechLevelInfo techLevelConf = this.GetTechLevelConf(techId, level);
            if (techLevelConf == null)
            {
                errCode = -1422;
                return false;
            }

            // The requested level must be exactly one above the owned level: owning level 3 allows
            // only level 4.
            foreach (LBTech lbtech in m_techList)
            {
                if (lbtech.GetTechId() == techId && lbtech.GetLevel() != level - 1)
                {
                    errCode = -1422;
                    return false;
                }
            }

            // A tech not yet owned can only be started at level 1.
            if (this.GetTechById(techId) == null && level != 1)
            {
                errCode = -1422;
                return false;
            }

            if (techLevelConf.PlayerLevelRequire > m_lbCharacter.GetLevel())
            {
                errCode = -1423;
                return false;
            }

            List<ConfIdLevelInfo> dependTechList = techLevelConf.DependTechList;
            // Each dependency tech must be owned at or above the listed level; a missing
            // dependency fails the same way as one that is too low.
            foreach (ConfIdLevelInfo confIdLevelInfo in dependTechList)
            {
                LBTech techById = this.GetTechById(confIdLevelInfo.Id);
                if (techById == null || techById.GetLevel() < confIdLevelInfo.Level)
                {
                    errCode = -1424;
                    return false;
                }
            }

            return true;
        }

        public bool CheckTechUpgradeByRealMoney(int techId, int level, out int realMoneyCost, out int errCode)
        {
            errCode = 0;
            realMoneyCost = 0;
            if (!this.CheckTechUpgradeValid(techId, level, out errCode))
            {
                return false;
            }

            // The money cost covers both the raw config costs and the full configured upgrade
            // time, with no property reductions.
            realMoneyCost = this.CalcTechUpgradeByRealMoneyCost(techId, level);
            if (m_lbCharacter.GetRealMoney() < (ulong)realMoneyCost)
            {
                errCode = -1427;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false when the upgrade is not pending or its end time has already passed, when
        /// the count is not positive or exceeds the stored items, or when the item is not a tech
        /// speed-up item.
        /// </summary>
        public bool CheckTechUpgradeSpeedUp(int techId, int itemId, int count, out DateTime newEndTime, out int errCode)
        {
            newEndTime = DateTime.MaxValue;
            errCode = 0;
            TechUpgradeInfo techUpgradeInfo = m_dc.GetTechUpgradeInfo(techId);
            if (techUpgradeInfo == null || techUpgradeInfo.m_endTime < m_playerCtx.GetCurrServerTime())
            {
                errCode = -1428;
                return false;
            }

            if (m_lbItemStore.GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, itemId) < count ||
                count <= 0)
            {
                errCode = -1429;
                return false;
            }

            ConfigDataNormalItemInfo configDataNormalItemInfo =
                ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(itemId);
            if (configDataNormalItemInfo == null || configDataNormalItemInfo.NormalItemType !=
                NormalItemType.NormalItemType_TechSpeedUp)
            {
                errCode = -1429;
                return false;
            }

            // Each item removes Param seconds; for example Param 300 and count 3 moves the end
            // time 900 seconds earlier. The result is not limited to the current time.
            newEndTime = techUpgradeInfo.m_endTime.AddSeconds(-1 * configDataNormalItemInfo.Param * count);
            return true;
        }

        public bool CheckTechUpgradeSpeedUpByRealMoney(int techId, out int realMoneyCost, out int errCode)
        {
            errCode = 0;
            realMoneyCost = 0;
            TechUpgradeInfo techUpgradeInfo = m_dc.GetTechUpgradeInfo(techId);
            if (techUpgradeInfo == null || techUpgradeInfo.m_endTime < m_playerCtx.GetCurrServerTime())
            {
                errCode = -1428;
                return false;
            }

            // The cost is based on the time still remaining; this check requires an end time not
            // yet in the past.
            realMoneyCost = this.CalcTechUpgradeSpeedUpByRealMoneyCost(techUpgradeInfo);
            if ((ulong)realMoneyCost > m_lbCharacter.GetRealMoney())
            {
                errCode = -1430;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Cancelling needs at least one free store slot as well as an upgrade that has not yet
        /// ended.
        /// </summary>
        public bool CheckTechUpgradeCancel(int techId, out int errCode)
        {
            errCode = 0;
            TechUpgradeInfo techUpgradeInfo = m_dc.GetTechUpgradeInfo(techId);
            if (techUpgradeInfo == null || techUpgradeInfo.m_endTime < m_playerCtx.GetCurrServerTime())
            {
                errCode = -1431;
                return false;
            }

            ulong storeSpaceFree = m_lbItemStore.GetStoreSpaceFree();
            if (storeSpaceFree <= 0UL)
            {
                errCode = -1432;
                return false;
            }

            return true;
        }

        public List<CostInfo> CalcTechUpgradeRealCost(int techId, int level, LBStaticHiredCaptain captain)
        {
            // The temporary calculator holds tech levels, captain buffs and, when given, the
            // captain's own properties. It is freed only at the end of the method.
            PropertiesCalculaterTiny propertiesCalculaterTiny = AllocTempPropertiesCalc4InStation();
            if (captain != null)
            {
                propertiesCalculaterTiny.AddProvider(captain);
            }

            ConfigDataTechInfo configDataTechInfo = GetTechConf(techId);
            float propertiesSum = 0f;
            // Sums the captain-relevant base properties named by the tech config; this sum scales
            // the discount for every cost entry.
            foreach (PropertyCategory propertyCategory in configDataTechInfo.PropertyCategoryList)
            {
                propertiesSum += propertiesCalculaterTiny.CalcPropertiesById(
                    (int)CommonLogicUtil.GetCharBasePropertyIdByPropertyCategory(propertyCategory));
            }

            int propertiesMulti = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_TechUpgradeCaptainMainPropertiesCostMulti).Value;
            List<CostInfo> costList = this.GetTechLevelConf(techId, level).CostList;
            List<CostInfo> realCostList = new List<CostInfo>();
            // Each entry gets its own multiplier, chosen by tech type and cost type, so money and
            // items can be discounted differently.
            foreach (CostInfo costInfo in costList)
            {
                PropertiesId techUpgradeCostMultiPropertiesId =
                    GetTechUpgradeCostMultiPropertiesId(configDataTechInfo.Type, costInfo.CostType);
                float costMulti = propertiesCalculaterTiny
                    .CalcPropertiesById((int)techUpgradeCostMultiPropertiesId);
                CostInfo realCostInfo = null;
                switch (costInfo.CostType)
                {
                    case CostType.CostType_Currency:
                    {
                        // For currency the amount is in P2; for items the count is in P3 and P2 is
                        // copied unchanged.
                        int realCount = CalcTechUpgradeRealCostCount(propertiesSum, propertiesMulti, costInfo.P2, costMulti);
                        realCostInfo = new CostInfo
                        {
                            CostType = costInfo.CostType,
                            P1 = costInfo.P1,
                            P2 = realCount
                        };
                        break;
                    }
                    case CostType.CostType_Item:
                    {
                        int realCount = CalcTechUpgradeRealCostCount(propertiesSum, propertiesMulti, costInfo.P3, costMulti);
                        realCostInfo = new CostInfo
                        {
                            CostType = costInfo.CostType,
                            P1 = costInfo.P1,
                            P2 = costInfo.P2,
                            P3 = realCount
                        };
                        break;
                    }
                }

                // A cost type that is neither currency nor item leaves realCostInfo null, and that
                // null is still added to the list.
                realCostList.Add(realCostInfo);
            }

            FreeTempPropertiesCalc4InStation();
            return realCostList;
        }

        /// <summary>
        /// With sum 50 and multi 20 the property discount is 50*20/10000 = 0.1; with costMulti 0.2
        /// the factor is 0.7, so 1001 becomes ceil(700.7) = 701. A factor of zero or below is
        /// clamped to a count of 1.
        /// </summary>
        private static int CalcTechUpgradeRealCostCount(float propertiesSumValue, int propertiesMulti, int costCount,
            float costMulti)
        {
            double costFactor = 1.0 - propertiesSumValue * propertiesMulti / 10000f - costMulti;
            if (costFactor <= 0.0)
            {
                return 1;
            }

            return (int)Math.Ceiling(costCount * costFactor);
        }

        /// <summary>
        /// Uses the same formula as the cost, on TimeCost, with the tech type's time multiplier
        /// instead of a cost multiplier.
        /// </summary>
        public int CalcTechUpgradeTime(ConfigDataTechLevelInfo techLevelConf, ConfigDataTechInfo techConf,
            LBStaticHiredCaptain captain)
        {
            PropertiesCalculaterTiny propertiesCalculaterTiny = AllocTempPropertiesCalc4InStation();
            if (captain != null)
            {
                propertiesCalculaterTiny.AddProvider(captain);
            }

            float propertiesSum = 0f;
            foreach (PropertyCategory propertyCategory in techConf.PropertyCategoryList)
            {
                propertiesSum += propertiesCalculaterTiny.CalcPropertiesById(
                    (int)CommonLogicUtil.GetCharBasePropertyIdByPropertyCategory(propertyCategory));
            }

            int propertiesMulti = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_TechUpgradeCaptainMainPropertiesCostMulti).Value;
            PropertiesId techUpgradeTimeMultiPropertiesId = GetTechUpgradeTimeMultiPropertiesId(techConf.Type);
            float timeMulti = propertiesCalculaterTiny
                .CalcPropertiesById((int)techUpgradeTimeMultiPropertiesId);
            // The calculator is freed here because every property it supplies has already been
            // read.
            FreeTempPropertiesCalc4InStation();
            int upgradeTime = CalcTechUpgradeRealCostCount(propertiesSum, propertiesMulti, techLevelConf.TimeCost, timeMulti);
            int extraSpeedupPercent =
                m_playerCtx.GetLBCustomizedParameter()
                    .GetIntValue(
                        CustomizedParameter.CustomizedParameter_ExtraTechUpgradeSpeedupPercentage);
            // Only percentages from 1 to 99 apply; 25 turns 700 into ceil(700 * 0.75) = 525, and 0
            // or 100 and above change nothing.
            if (extraSpeedupPercent > 0 && extraSpeedupPercent < 100)
            {
                float speedupFactor = (100 - extraSpeedupPercent) / 100f;
                upgradeTime = (int)Math.Ceiling(upgradeTime * speedupFactor);
            }

            return upgradeTime;
        }

        public int CalcTechUpgradeByRealMoneyCost(int techId, int level)
        {
            ConfigDataTechLevelInfo techLevelConf = this.GetTechLevelConf(techId, level);
            // An invalid tech or level gives a cost of 0 rather than failing; the callers validate
            // beforehand.
            if (techLevelConf == null)
            {
                return 0;
            }

            int realMoneyCost = m_lbCharacter.CalcRealMoneyByCostInfo(techLevelConf.CostList);
            realMoneyCost += this.CalcRealMoneyCostByTechUpgradeTime(techLevelConf.TimeCost * 1f);
            return realMoneyCost;
        }

        protected int CalcTechUpgradeSpeedUpByRealMoneyCost(TechUpgradeInfo upgradeInfo)
        {
            DateTime currServerTime = m_playerCtx.GetCurrServerTime();
            DateTime endTime = upgradeInfo.m_endTime;
            // An upgrade whose end time has passed costs nothing to speed up.
            if (currServerTime > endTime)
            {
                return 0;
            }

            TimeSpan timeSpan = endTime - currServerTime;
            return this.CalcRealMoneyCostByTechUpgradeTime(timeSpan.TotalSeconds);
        }

        /// <summary>
        /// Rounds up, so any fraction costs a whole unit: 3601 seconds at a rate of 60 costs
        /// ceil(60.02) = 61.
        /// </summary>
        protected int CalcRealMoneyCostByTechUpgradeTime(double seconds)
        {
            int value = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_TechUpgradeTimeExchangeRate2RealMoney).Value;
            return (int)Math.Ceiling(seconds / value);
        }

        /// <summary>
        /// Returns 0 when the tech type is not listed or the cost type is neither currency nor
        /// item.
        /// </summary>
        public static PropertiesId GetTechUpgradeCostMultiPropertiesId(TechType techType, CostType costType)
        {
            PropertiesId result = 0;
            switch (techType)
            {
                case TechType.TechType_Weapon:
                {
                    if (costType == CostType.CostType_Currency)
                    {
                        result = PropertiesId.PropertiesId_TechWeaponMoneyMulti_NS;
                    }
                    else if (costType == CostType.CostType_Item)
                    {
                        result = PropertiesId.PropertiesId_TechWeaponItemMulti_NS;
                    }

                    break;
                }
                case TechType.TechType_Ship:
                {
                    if (costType == CostType.CostType_Currency)
                    {
                        result = PropertiesId.PropertiesId_TechShipMoneyMulti_NS;
                    }
                    else if (costType == CostType.CostType_Item)
                    {
                        result = PropertiesId.PropertiesId_TechShipItemMulti_NS;
                    }

                    break;
                }
                case TechType.TechType_Produce:
                {
                    if (costType == CostType.CostType_Currency)
                    {
                        result = PropertiesId.PropertiesId_TechProduceMoneyMulti_NS;
                    }
                    else if (costType == CostType.CostType_Item)
                    {
                        result = PropertiesId.PropertiesId_TechProduceItemMulti_NS;
                    }

                    break;
                }
                case TechType.TechType_HiredCaptain:
                {
                    if (costType == CostType.CostType_Currency)
                    {
                        result = PropertiesId.PropertiesId_TechHiredCaptainMoneyMulti_NS;
                    }
                    else if (costType == CostType.CostType_Item)
                    {
                        result = PropertiesId.PropertiesId_TechHiredCaptainItemMulti_NS;
                    }

                    break;
                }
                case TechType.TechType_Engineering:
                {
                    if (costType == CostType.CostType_Currency)
                    {
                        result = PropertiesId.PropertiesId_TechEngineeringMoneyMulti_NS;
                    }
                    else if (costType == CostType.CostType_Item)
                    {
                        result = PropertiesId.PropertiesId_TechEngineeringItemMulti_NS;
                    }

                    break;
                }
                case TechType.TechType_Electronics:
                {
                    if (costType == CostType.CostType_Currency)
                    {
                        result = PropertiesId.PropertiesId_TechElectronicsMoneyMulti_NS;
                    }
                    else if (costType == CostType.CostType_Item)
                    {
                        result = PropertiesId.PropertiesId_TechElectronicsItemMulti_NS;
                    }

                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns 0 for tech types not listed, the same fallback as the cost lookup.
        /// </summary>
        public static PropertiesId GetTechUpgradeTimeMultiPropertiesId(TechType techType)
        {
            switch (techType)
            {
                case TechType.TechType_Weapon:
                    return PropertiesId.PropertiesId_TechWeaponTimeMulti_NS;
                case TechType.TechType_Ship:
                    return PropertiesId.PropertiesId_TechShipTimeMulti_NS;
                case TechType.TechType_Produce:
                    return PropertiesId.PropertiesId_TechProduceTimeMulti_NS;
                case TechType.TechType_HiredCaptain:
                    return PropertiesId.PropertiesId_TechHiredCaptainTimeMulti_NS;
                case TechType.TechType_Engineering:
                    return PropertiesId.PropertiesId_TechEngineeringTimeMulti_NS;
                case TechType.TechType_Electronics:
                    return PropertiesId.PropertiesId_TechElectronicsTimeMulti_NS;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Persists the tech first, then builds its in-memory form, then asks the character to
        /// recompute its score, which may read the new tech list.
        /// </summary>
        protected bool AddTech(int techId, int level)
        {
            m_dc.AddTech(techId, level);
            this.InitTech(techId, level);
            m_playerCtx.GetLBCharacter().OnCharacterEvaluateScoreUpdate();
            return true;
        }

        /// <summary>
        /// The same buff object may be attached to both containers when the tech affects both the
        /// player and hired captains.
        /// </summary>
        protected void InitTech(int techId, int level)
        {
            LBTech lbtech = new LBTech(techId, level, m_playerCtx.GetBufFactory());
            LBBufBase inspaceBuf = lbtech.GetInspaceBuf();
            if (inspaceBuf != null)
            {
                if (lbtech.IsInSpaceBufEffectToPlayer())
                {
                    m_bufContainerForPlayer.AttachBuf(inspaceBuf, null, 0U, 0U, null, 0f,
                        EquipType.EquipType_Max);
                }

                if (lbtech.IsInSpaceBufEffectToHiredCaptain())
                {
                    m_bufContainerForHiredCaptain.AttachBuf(inspaceBuf, null, 0U, 0U, null, 0f,
                        EquipType.EquipType_Max);
                }
            }

            // Registering the tech as a provider is what makes its properties count in cost, time
            // and other calculations.
            m_techList.Add(lbtech);
            m_propertiesCalculater.AddProvider(lbtech);
        }

        /// <summary>
        /// Replaces the stored level by removing the record and adding it back.
        /// </summary>
        protected void UpdateTechLevel(LBTech tech, int level)
        {
            m_dc.RemoveTech(tech.GetTechId());
            m_dc.AddTech(tech.GetTechId(), level);
            // The old level's buff is detached from both containers before UpdateLevel, then the
            // buff is read again so the new level's buff is attached.
            LBBufBase inspaceBuf = tech.GetInspaceBuf();
            if (inspaceBuf != null)
            {
                m_bufContainerForPlayer.DetachBuf(inspaceBuf, false, null);
                m_bufContainerForHiredCaptain.DetachBuf(inspaceBuf, false, null);
            }

            tech.UpdateLevel(level);
            inspaceBuf = tech.GetInspaceBuf();
            if (inspaceBuf != null)
            {
                if (tech.IsInSpaceBufEffectToPlayer())
                {
                    m_bufContainerForPlayer.AttachBuf(inspaceBuf, null, 0U, 0U, null, 0f,
                        EquipType.EquipType_Max);
                }

                if (tech.IsInSpaceBufEffectToHiredCaptain())
                {
                    m_bufContainerForHiredCaptain.AttachBuf(inspaceBuf, null, 0U, 0U, null, 0f,
                        EquipType.EquipType_Max);
                }
            }

            // The tech is already a provider, so the calculator is only marked dirty instead of
            // getting the provider a second time.
            m_propertiesCalculater.SetDirty(0);
            m_playerCtx.GetLBCharacter().OnCharacterEvaluateScoreUpdate();
        }

        protected void OnTechUpgradeComplete(TechUpgradeInfo upgradeInfo, bool bNotifyByTime = false)
        {
            int level = upgradeInfo.m_level;
            int id = upgradeInfo.m_id;
            CommonLogHelper.LogImp.DebugLog(false, "LogicBlockTechBase::OnTechUpgradeComplete techId={0} level={1}",
                new object[]
                {
                    id,
                    level
                });
            // The pending record is removed before the tech changes, so the upgrade list is
            // already empty when listeners run.
            m_dc.RemoveTechUpgradeInfo(upgradeInfo.m_id);
            // Level 1 means the tech was not owned and is created; any other level updates the
            // existing tech found by id.
            if (level == 1)
            {
                this.AddTech(id, level);
            }
            else
            {
                this.UpdateTechLevel(this.GetTechById(id), level);
            }

            this.FireEventOnTechUpgrade(id, level, bNotifyByTime);
            // Releases the captain assigned to the upgrade; no captain or an unknown id is
            // skipped.
            LBStaticHiredCaptain captainByInstanceId =
                m_lbHiredCaptain.GetCaptainByInstanceId(upgradeInfo.m_workingCaptain);
            if (captainByInstanceId != null)
            {
                captainByInstanceId.SetInStationWorkingOnTech(false);
            }

            if (this.m_eventOnTeachUp4OperateLog != null)
            {
                m_eventOnTeachUp4OperateLog(upgradeInfo);
            }
        }

        /// <summary>
        /// Virtual, so a subclass can add notification; the base version only invokes subscribers
        /// when any exist.
        /// </summary>
        protected virtual void FireEventOnTechUpgrade(int techId, int level, bool bNotifyByTime = false)
        {
            if (this.m_eventOnTechUpgrade != null)
            {
                m_eventOnTechUpgrade(techId, level, bNotifyByTime);
            }
        }

        protected void FireEventOnTeachUp4OperateLog(TechUpgradeInfo upgradeInfo)
        {
            if (this.m_eventOnTeachUp4OperateLog != null)
            {
                m_eventOnTeachUp4OperateLog(upgradeInfo);
            }
        }

        /// <summary>
        /// Adds up the character score of each owned tech's current level; with no techs it returns
        /// 0.
        /// </summary>
        public int GetCharacterEvaluateScore()
        {
            int score = 0;
            foreach (LBTech lbtech in this.m_techList)
            {
                score += lbtech.GetLevelConfInfo().CharacterScore;
            }

            return score;
        }

        public event Action<int, int, bool> EventOnTechUpgrade
        {
            add
            {
                // Lock-free subscribe: the combine is retried until no other thread has changed
                // the delegate between the read and the exchange.
                Action<int, int, bool> action = this.m_eventOnTechUpgrade;
                Action<int, int, bool> snapshot;
                do
                {
                    snapshot = action;
                    action = Interlocked.CompareExchange(ref this.m_eventOnTechUpgrade, (Action<int, int, bool>)Delegate.Combine(snapshot, value), action);
                } while (action != snapshot);
            }
            remove
            {
                // Same retry loop as add, using Delegate.Remove; removing a handler that was never
                // added leaves the delegate unchanged.
                Action<int, int, bool> action = this.m_eventOnTechUpgrade;
                Action<int, int, bool> snapshot;
                do
                {
                    snapshot = action;
                    action = Interlocked.CompareExchange(ref this.m_eventOnTechUpgrade, (Action<int, int, bool>)Delegate.Remove(snapshot, value), action);
                } while (action != snapshot);
            }
        }

        /// <summary>
        /// Raised on each completed upgrade with its full record, after the level event and the
        /// captain release.
        /// </summary>
        public event Action<TechUpgradeInfo> EventOnTeachUp4OperateLog
        {
            add
            {
                Action<TechUpgradeInfo> action = this.m_eventOnTeachUp4OperateLog;
                Action<TechUpgradeInfo> snapshot;
                do
                {
                    snapshot = action;
                    action = Interlocked.CompareExchange(ref this.m_eventOnTeachUp4OperateLog, (Action<TechUpgradeInfo>)Delegate.Combine(snapshot, value), action);
                } while (action != snapshot);
            }
            remove
            {
                Action<TechUpgradeInfo> action = this.m_eventOnTeachUp4OperateLog;
                Action<TechUpgradeInfo> snapshot;
                do
                {
                    snapshot = action;
                    action = Interlocked.CompareExchange(ref this.m_eventOnTeachUp4OperateLog, (Action<TechUpgradeInfo>)Delegate.Remove(snapshot, value), action);
                } while (action != snapshot);
            }
        }
    }
}
