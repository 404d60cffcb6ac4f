/*
 * Manages a player's production lines: how many are unlocked by character level, checks for
 * starting, cancelling, speeding up and collecting output, and the cost and time formulas these
 * checks use. Initialize must run first, because it takes the data container and the sibling logic
 * blocks from the player context and subscribes to level-up. PostInitialize then reads the unlock
 * levels from config, wraps the stored lines, marks captains on busy lines as working, and adds
 * any lines the current level unlocks. The Check methods only validate and compute results; they
 * change no line, item or currency state. Tick raises the completion event once per finished line.
 */
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public class LogicBlockProduceBase
    {
        /// <summary>
        /// Every field below except the two lists is set only in Initialize, so calling any other
        /// member before it dereferences null.
        /// </summary>
        protected ILBPlayerContext m_playerCtx;
        protected LogicBlockHiredCaptainManagementBase m_lbHiredCaptain;
        protected LogicBlockCharacterBase m_lbCharacter;
        protected LogicBlockItemStoreBase m_lbItemStore;
        protected LogicBlockTechBase m_lbTech;
        protected IProduceDataContainer m_dc;
        /// <summary>
        /// Wrappers over the data container's line records, in the order they were loaded or added;
        /// lookups go by each line's own index rather than by position here.
        /// </summary>
        protected List<LBProductionLine> m_productionLineList;
        /// <summary>
        /// Unlock levels, at most five, sorted ascending by PostInitialize; the number of entries
        /// not above the player's level is the number of lines the player may own.
        /// </summary>
        protected List<int> m_productunlockLevelList;

        public LogicBlockProduceBase()
        {
            // Both lists are created here so PostInitialize and level-up handling can append to
            // them.
            this.m_productionLineList = new List<LBProductionLine>();
            this.m_productunlockLevelList = new List<int>();
        }

        public virtual bool Initialize(ILBPlayerContext lbPlayerCtx)
        {

            this.m_playerCtx = lbPlayerCtx;
            this.m_dc = this.m_playerCtx.GetProduceDC();
            this.m_lbHiredCaptain = this.m_playerCtx.GetLBHiredCaptainManagement();
            this.m_lbCharacter = this.m_playerCtx.GetLBCharacter();
            this.m_lbItemStore = this.m_playerCtx.GetLBItemStore();
            this.m_lbTech = this.m_playerCtx.GetLBTech();
            // Level-ups can add lines from now on. If one arrives before PostInitialize, the
            // unlock list is still empty, the computed count is 0, and nothing is added.
            this.m_lbCharacter.EventOnLevelUp += new Action<int>(this.OnPlayerLevelUp);
            return true;
        }

        public virtual bool PostInitialize()
        {
            // Entries are taken in the loader's enumeration order and only the first five are
            // kept, whatever their levels; sorting happens afterwards.
            foreach (KeyValuePair<int, ConfigDataProduceUnlockInfo> producesInfo in
                     ConfigDataHelper.ConfigDataLoader.GetAllConfigDataProduceUnlockInfo())
            {
                if (this.m_productunlockLevelList.Count < 5)
                {
                    this.m_productunlockLevelList.Add(producesInfo.Value.DependLevel);
                }
            }

            // CalcCurrentProductionLineCount stops at the first level above the player's, so it
            // relies on this ascending order.
            this.m_productunlockLevelList.Sort((a, b) => a - b);


            foreach (ProductionLineInfo productionLine in this.m_dc.GetProductionLineList())
            {
                this.m_productionLineList.Add(new LBProductionLine(productionLine, this.m_dc));
            }

            // A captain assigned to a busy line is flagged as working, so CheckStartProductionLine
            // will refuse to assign that captain to another line. If the captain is no longer
            // found, the line is left as it is.
            foreach (LBProductionLine lbProductionLine in this.m_productionLineList)
            {
                if (!lbProductionLine.IsIdle())
                {
                    LBStaticHiredCaptain captainByInstanceId =
                        this.m_lbHiredCaptain.GetCaptainByInstanceId(lbProductionLine.GetWorkingCaptainInstanceId());
                    if (captainByInstanceId != null)
                        captainByInstanceId.SetInStationWorkingOnProduction(true);
                }
            }

            // Runs after the stored lines are wrapped, so only lines beyond those already saved
            // are created.
            this.InitLBProductionLine(this.m_lbCharacter.GetLevel());
            return true;
        }

        /// <summary>
        /// Receives the total number of lines after new ones have been added, not the number added.
        /// </summary>
        public event Action<int> EventOnProductionLineAdd;

        /// <summary>
        /// Grows the line list to match the level and never removes lines. For example, with unlock
        /// levels [1, 5, 10, 20, 30], level 12 and 2 existing lines, it asks the data container for
        /// one new line and then raises the add event with 3.
        /// </summary>
        private void InitLBProductionLine(int level)
        {
            int lineCount = this.CalcCurrentProductionLineCount(level);
            int currLineCount = this.m_productionLineList.Count;
            if (lineCount <= currLineCount)
                return;
            for (int index = currLineCount; index < lineCount; ++index)
            {
                ProductionLineInfo info = this.m_dc.AddProductionLine();
                this.m_productionLineList.Add(new LBProductionLine(info, this.m_dc));
            }

            // The event is raised only when at least one line was added, because the earlier
            // return skips it otherwise.
            if (this.EventOnProductionLineAdd == null)
                return;
            this.EventOnProductionLineAdd(this.m_productionLineList.Count);
        }

        protected void OnPlayerLevelUp(int level)
        {
            this.InitLBProductionLine(level);
        }

        public event Action<LBProductionLine> EventOnProductionLineComplete;

        public List<LBProductionLine> GetProductionLineList()
        {
            return this.m_productionLineList;
        }

        /// <summary>
        /// Linear search by the line's stored index, not by list position; returns null when no
        /// line has that index.
        /// </summary>
        public LBProductionLine GetProductionLineByIndex(int index)
        {
            foreach (LBProductionLine productionLineList in this.m_productionLineList)
            {
                if (productionLineList.GetIndex() == index)
                    return productionLineList;
            }

            return null;
        }

        public void UpdateProductionLineEndTime(int index, DateTime dateTime)
        {
            // Writes straight to the data container by line index and does not look up the
            // wrapper.
            this.m_dc.UpdateProductionLineEndTime(index, dateTime);
        }

        /// <summary>
        /// Validates a start request in a fixed order and returns the first error code it finds. On
        /// success it returns a filled ProductionLineInfo and changes no state itself; the caller
        /// applies it. A captainInstanceId of 0 means no captain.
        /// </summary>
        public bool CheckStartProductionLine(
            int blueprintIndexId,
            int count,
            int lineIndex,
            ulong captainInstanceId,
            out ProductionLineInfo productionLineInfo,
            out int errCode)
        {
            productionLineInfo = null;
            errCode = 0;
            LBProductionLine lineInfo = this.GetProductionLineByIndex(lineIndex);
            // The line must exist and be idle; -1480 is also the code for a missing or wrong-state
            // line in the other checks.
            if (lineInfo == null || !lineInfo.IsIdle())
            {
                errCode = -1480;
                return false;
            }

            LBStoreItem itemByIndex = this.m_lbItemStore.GetItemByIndex(blueprintIndexId);
            if (itemByIndex == null || !itemByIndex.IsInBaseStore())
            {
                errCode = -1481;
                return false;
            }

            // Rejects zero or negative counts, and counts greater than the blueprint stack held.
            if (count <= 0 || itemByIndex.GetItemCount() < count)
            {
                errCode = -1482;
                return false;
            }

            // Two lookups must both succeed: the item's own config must be a blueprint config, and
            // the loader must have blueprint info for its conf id. Either miss gives -1481, the
            // same code as a missing item.
            if (itemByIndex.GetConfigInfo<ConfigDataProduceBlueprintInfo>() == null)
            {
                errCode = -1481;
                return false;
            }

            ConfigDataProduceBlueprintInfo blueprintInfo =
                ConfigDataHelper.ConfigDataLoader.GetConfigDataProduceBlueprintInfo(itemByIndex.GetConfId());
            if (blueprintInfo == null)
            {
                errCode = -1481;
                return false;
            }

            LBStaticHiredCaptain hiredCaptain = null;
            // A nonzero id must name a known captain who is not already working in the station.
            if (captainInstanceId != 0UL)
            {
                hiredCaptain = this.m_lbHiredCaptain.GetCaptainByInstanceId(captainInstanceId);
                if (hiredCaptain == null || hiredCaptain.IsInStationWorking())
                {
                    errCode = -1483;
                    return false;
                }
            }

            // Every tech in the blueprint's dependency list must exist and be at least the
            // required level.
            foreach (ConfIdLevelInfo idLevelInfo in blueprintInfo.DependTechList)
            {
                LBTech tech = this.m_lbTech.GetTechById(idLevelInfo.Id);
                if (tech == null || tech.GetLevel() < idLevelInfo.Level)
                {
                    errCode = -1484;
                    return false;
                }
            }

            // The config value is multiplied by 3600 so it can be compared with
            // productionTimeCost, which is used below as seconds. The limit applies only when
            // count > 1, so a single blueprint may take longer than the limit.
            int num = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_ProductionLineMaxProduceTime).Value * 3600;
            int productionTimeCost = this.CalcProductionTimeCost(blueprintInfo, count, hiredCaptain);
            if (count > 1 && productionTimeCost > num)
            {
                errCode = -1485;
                return false;
            }

            List<CostInfo> productionRealCost = this.CalcProductionRealCost(blueprintInfo, count, hiredCaptain);
            // CheckCostInfo sets errCode itself on failure, so it is passed through unchanged.
            if (!this.m_lbCharacter.CheckCostInfo(productionRealCost, out errCode))
                return false;
            productionLineInfo = new ProductionLineInfo();
            productionLineInfo.m_index = lineIndex;
            productionLineInfo.m_blueprintId = itemByIndex.GetConfId();
            // The record copies the blueprint's bind state, the count, the captain id (0 when
            // none) and the adjusted cost list, so later steps do not need to recompute them.
            productionLineInfo.m_blueprintBind = itemByIndex.IsBind();
            productionLineInfo.m_blueprintCount = count;
            productionLineInfo.m_workingCaptain = captainInstanceId;
            productionLineInfo.m_startTime = this.m_playerCtx.GetCurrServerTime();
            ProductionLineInfo local = productionLineInfo;
            DateTime currServerTime = this.m_playerCtx.GetCurrServerTime();
            // End time is the current server time plus the captain- and tech-adjusted duration in
            // seconds.
            DateTime dateTime = currServerTime.AddSeconds(productionTimeCost);
            local.m_endTime = dateTime;
            productionLineInfo.m_costList = productionRealCost;
            return true;
        }

        /// <summary>
        /// Cancelling needs a line that is still producing at the current server time and at least
        /// one unit of free store space.
        /// </summary>
        public bool CheckProductionLineCancel(int lineIndex, out int errCode)
        {
            errCode = 0;
            DateTime currServerTime = this.m_playerCtx.GetCurrServerTime();
            LBProductionLine lineInfo = this.GetProductionLineByIndex(lineIndex);
            if (lineInfo == null || !lineInfo.IsProducting(currServerTime))
            {
                errCode = -1480;
                return false;
            }

            if (this.m_lbItemStore.GetStoreSpaceFree() <= 0UL)
            {
                errCode = -1486;
                return false;
            }

            return true;
        }

        /// <summary>
        /// newEndTime stays DateTime.MaxValue on failure. The item-count check comes before the
        /// config check, so an unknown item id with too few held gives -1487 from the first test.
        /// </summary>
        public bool CheckProductionLineSpeedUp(
            int lineIndex,
            int itemId,
            int count,
            out DateTime newEndTime,
            out int errCode)
        {
            newEndTime = DateTime.MaxValue;
            errCode = 0;
            DateTime currServerTime = this.m_playerCtx.GetCurrServerTime();
            LBProductionLine lineInfo = this.GetProductionLineByIndex(lineIndex);
            if (lineInfo == null || !lineInfo.IsProducting(currServerTime))
            {
                errCode = -1480;
                return false;
            }

            if (this.m_lbItemStore.GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, itemId) < count ||
                count <= 0)
            {
                errCode = -1487;
                return false;
            }

            ConfigDataNormalItemInfo normalItemInfo =
                ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(itemId);
            if (normalItemInfo == null ||
                normalItemInfo.NormalItemType != NormalItemType.NormalItemType_ProduceSpeedUp)
            {
                errCode = -1487;
                return false;
            }

            DateTime endTime = lineInfo.GetEndTime();
            // Each item takes Param seconds off. For example, Param 600 and count 3 move the end
            // time 1800 seconds earlier. The result is not clamped and may fall before the current
            // time.
            newEndTime = endTime.AddSeconds(-1 * normalItemInfo.Param * count);
            return true;
        }

        public bool CheckProductionLineSpeedUpByRealMoney(int lineIndex, out int realMoneyCost, out int errCode)
        {
            errCode = 0;
            realMoneyCost = 0;
            DateTime currServerTime = this.m_playerCtx.GetCurrServerTime();
            LBProductionLine lineInfo = this.GetProductionLineByIndex(lineIndex);
            if (lineInfo == null || !lineInfo.IsProducting(currServerTime))
            {
                errCode = -1480;
                return false;
            }

            realMoneyCost = this.CalcProductionLineSpeedUpByRealMoneyCost(lineInfo);
            // The cost is never negative, so widening it to ulong keeps its value for the
            // comparison with the balance.
            if ((ulong)(long)realMoneyCost > this.m_lbCharacter.GetRealMoney())
            {
                errCode = -1488;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Succeeds only for a finished line whose whole output fits in the store. For example, a
        /// blueprint with ProductCount 5 run 3 times needs room for 15 units of the product, sized
        /// by the product's config.
        /// </summary>
        public bool CheckProductionLineCompleteConfirm(int lineIndex, out int errCode)
        {
            errCode = 0;
            DateTime currServerTime = this.m_playerCtx.GetCurrServerTime();
            LBProductionLine lineInfo = this.GetProductionLineByIndex(lineIndex);
            if (lineInfo == null || !lineInfo.IsProductionComplete(currServerTime))
            {
                errCode = -1480;
                return false;
            }

            ConfigDataProduceBlueprintInfo configDataProduceBlueprintInfo =
                ConfigDataHelper.ConfigDataLoader.GetConfigDataProduceBlueprintInfo(lineInfo.GetBlueprintId());
            object storeItemConfigData =
                LBStoreItem.GetStoreItemConfigData(configDataProduceBlueprintInfo.ProductId,
                    configDataProduceBlueprintInfo.ProductType);
            int num = configDataProduceBlueprintInfo.ProductCount * lineInfo.GetBlueprintCount();
            if (this.m_lbItemStore.HasSpace(LBStoreItem.GetStoreItemOccupySize(storeItemConfigData, num)))
                return true;
            errCode = -1489;
            return false;
        }

        /// <summary>
        /// Builds the adjusted cost list, one entry per configured cost. The temporary property
        /// calculator combines tech bonuses with the captain's properties when a captain is given.
        /// The captain's main property for the blueprint's category reduces every entry, and a
        /// per-product, per-cost-type multiplier reduces each one further.
        /// </summary>
        public List<CostInfo> CalcProductionRealCost(
            ConfigDataProduceBlueprintInfo confInfo,
            int count,
            LBStaticHiredCaptain captain)
        {
            PropertiesCalculaterTiny propertiesCalculaterTiny =
                this.m_lbTech.AllocTempPropertiesCalc4InStation(true);
            // Without a captain, the properties come from the calculator's tech providers alone.
            if (captain != null)
                propertiesCalculaterTiny.AddProvider(captain);
            float propertiesSum =
                propertiesCalculaterTiny.CalcPropertiesById(
                    (int)CommonLogicUtil.GetCharBasePropertyIdByPropertyCategory(
                        confInfo.CaptainPropertyCategory), null);
            int propertiesMulti = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_ProductionCaptainMainPropertiesCostMulti).Value;
            List<CostInfo> costInfoList = new List<CostInfo>();
            foreach (CostInfo cost in confInfo.CostList)
            {
                PropertiesId productionCostMultiPropertiesId =
                    LogicBlockProduceBase.GetProductionCostMultiPropertiesId(confInfo.ProductType, cost.CostType);
                float costMulti = propertiesCalculaterTiny.CalcPropertiesById((int)productionCostMultiPropertiesId,
                    null);
                CostInfo realCostInfo = null;
                switch (cost.CostType)
                {
                    case CostType.CostType_Item:
                        // Item costs keep their amount in P3, which is scaled by count before the
                        // discount; P1 and P2 are copied unchanged.
                        int realItemCount = LogicBlockProduceBase.CalcProductionRealCostCount(propertiesSum, propertiesMulti,
                            cost.P3 * count, costMulti);
                        CostInfo itemCostInfo = new CostInfo();
                        itemCostInfo.CostType = cost.CostType;
                        itemCostInfo.P1 = cost.P1;
                        itemCostInfo.P2 = cost.P2;
                        itemCostInfo.P3 = realItemCount;
                        realCostInfo = itemCostInfo;
                        break;
                    case CostType.CostType_Currency:
                        // Currency costs keep their amount in P2 instead, so the discount is
                        // applied to P2 and P1 is copied.
                        int realCurrencyCount = LogicBlockProduceBase.CalcProductionRealCostCount(propertiesSum, propertiesMulti,
                            cost.P2 * count, costMulti);
                        realCostInfo = new CostInfo()
                        {
                            CostType = cost.CostType,
                            P1 = cost.P1,
                            P2 = realCurrencyCount
                        };
                        break;
                }

                costInfoList.Add(realCostInfo);
            }

            // Releases the calculator taken from the tech block; every alloc call here is matched
            // by this free before the method returns.
            this.m_lbTech.FreeTempPropertiesCalc4InStation();
            return costInfoList;
        }

        /// <summary>
        /// Uses the same discount formula as the costs, applied to the blueprint's TimeCost times
        /// count and to the product type's time multiplier; the result is used as seconds.
        /// </summary>
        public int CalcProductionTimeCost(
            ConfigDataProduceBlueprintInfo confInfo,
            int count,
            LBStaticHiredCaptain captain)
        {
            PropertiesCalculaterTiny propertiesCalculaterTiny =
                this.m_lbTech.AllocTempPropertiesCalc4InStation(true);
            if (captain != null)
                propertiesCalculaterTiny.AddProvider(captain);
            float propertiesSum =
                propertiesCalculaterTiny.CalcPropertiesById(
                    (int)CommonLogicUtil.GetCharBasePropertyIdByPropertyCategory(
                        confInfo.CaptainPropertyCategory), null);
            int propertiesMulti = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_ProductionCaptainMainPropertiesCostMulti).Value;
            PropertiesId multiPropertiesId =
                LogicBlockProduceBase.GetProductionTimeMultiPropertiesId(confInfo.ProductType);
            float timeMulti = propertiesCalculaterTiny.CalcPropertiesById((int)multiPropertiesId,
                null);
            // Freed before the final computation because all property values have already been
            // read.
            this.m_lbTech.FreeTempPropertiesCalc4InStation();
            return LogicBlockProduceBase.CalcProductionRealCostCount(propertiesSum, propertiesMulti,
                confInfo.TimeCost * count, timeMulti);
        }

        /// <summary>
        /// Returns 0 once the end time has passed; otherwise it prices the remaining seconds.
        /// </summary>
        public int CalcProductionLineSpeedUpByRealMoneyCost(LBProductionLine lbLineInfo)
        {
            DateTime currServerTime = this.m_playerCtx.GetCurrServerTime();
            DateTime processEndTime = lbLineInfo.GetEndTime();
            return currServerTime > processEndTime
                ? 0
                : this.CalcRealMoneyCostByProductionTime((processEndTime - currServerTime).TotalSeconds);
        }

        /// <summary>
        /// Seconds are divided by the configured exchange rate and rounded up. For example, a rate
        /// of 60 and 150 seconds gives 2.5, which becomes 3.
        /// </summary>
        public int CalcRealMoneyCostByProductionTime(double seconds)
        {
            double d = (double)seconds / ConfigDataHelper.ConfigDataLoader
                            .GetConfigDataConfigableConst((int)ConfigDataConfigableConstId.ConfigableConstId_ProductionLineTimeExchangeRate2RealMoney).Value;
            return (int)Math.Ceiling(d);
        }

        /// <summary>
        /// The factor is 1 minus (property × multi / 10000) minus costMulti, and the result is the
        /// cost times that factor, rounded up. For example, property 50, multi 20 and costMulti 0.2
        /// give 1 − 0.1 − 0.2 = 0.7, so a cost of 100 becomes 70. When the factor is zero or below,
        /// the method returns 1 regardless of costCount.
        /// </summary>
        public static int CalcProductionRealCostCount(
            float propertiesValue,
            int propertiesMulti,
            long costCount,
            float costMulti)
        {
            double num = 1.0 - propertiesValue * propertiesMulti / 10000f - costMulti;
            if (num <= 0.0)
                return 1;
            double d = costCount * num;
            return (int)Math.Ceiling(d);
        }

        /// <summary>
        /// Counts the leading entries of the sorted unlock list that are at or below level. For
        /// example, [1, 5, 10, 20, 30] at level 12 gives 3; an empty list gives 0.
        /// </summary>
        protected int CalcCurrentProductionLineCount(int level)
        {
            int num = 0;
            foreach (int productUnLockLevel in this.m_productunlockLevelList)
            {
                if (productUnLockLevel > level)
                    break;
                ++num;
            }

            return num;
        }

        /// <summary>
        /// Maps a product type and cost type to the property that scales that cost. All three ammo
        /// types share one pair of properties. Any other product type or cost type leaves
        /// PropertiesId_Max.
        /// </summary>
        public static PropertiesId GetProductionCostMultiPropertiesId(
            StoreItemType productType,
            CostType costType)
        {
            PropertiesId propertiesId = PropertiesId.PropertiesId_Max;
            switch (productType)
            {
                case StoreItemType.StoreItemType_Weapon:
                    if (costType == CostType.CostType_Currency)
                    {
                        propertiesId = PropertiesId.PropertiesId_ProductionWeaponMoneyMulti_NS;
                        break;
                    }

                    if (costType == CostType.CostType_Item)
                    {
                        propertiesId = PropertiesId.PropertiesId_ProductionWeaponItemMulti_NS;
                        break;
                    }

                    break;
                case StoreItemType.StoreItemType_Equip:
                    if (costType == CostType.CostType_Currency)
                    {
                        propertiesId = PropertiesId.PropertiesId_ProductionEquipMoneyMulti_NS;
                        break;
                    }

                    if (costType == CostType.CostType_Item)
                    {
                        propertiesId = PropertiesId.PropertiesId_ProductionEquipItemMulti_NS;
                        break;
                    }

                    break;
                case StoreItemType.StoreItemType_Ship:
                    if (costType == CostType.CostType_Currency)
                    {
                        propertiesId = PropertiesId.PropertiesId_ProductionShipMoneyMulti_NS;
                        break;
                    }

                    if (costType == CostType.CostType_Item)
                    {
                        propertiesId = PropertiesId.PropertiesId_ProductionShipItemMulti_NS;
                        break;
                    }

                    break;
                case StoreItemType.StoreItemType_NormalAmmo:
                case StoreItemType.StoreItemType_MissileAmmo:
                case StoreItemType.StoreItemType_DroneAmmo:
                    if (costType == CostType.CostType_Currency)
                    {
                        propertiesId = PropertiesId.PropertiesId_ProductionAmmoMoneyMulti_NS;
                        break;
                    }

                    if (costType == CostType.CostType_Item)
                    {
                        propertiesId = PropertiesId.PropertiesId_ProductionAmmoItemMulti_NS;
                        break;
                    }

                    break;
            }

            return propertiesId;
        }

        /// <summary>
        /// Maps a product type to its time multiplier property, with the three ammo types sharing
        /// one; other types give PropertiesId_Max.
        /// </summary>
        public static PropertiesId GetProductionTimeMultiPropertiesId(StoreItemType productType)
        {
            PropertiesId propertiesId = PropertiesId.PropertiesId_Max;
            switch (productType)
            {
                case StoreItemType.StoreItemType_Weapon:
                    propertiesId = PropertiesId.PropertiesId_ProductionWeaponTimeMulti_NS;
                    break;
                case StoreItemType.StoreItemType_Equip:
                    propertiesId = PropertiesId.PropertiesId_ProductionEquipTimeMulti_NS;
                    break;
                case StoreItemType.StoreItemType_Ship:
                    propertiesId = PropertiesId.PropertiesId_ProductionShipTimeMulti_NS;
                    break;
                case StoreItemType.StoreItemType_NormalAmmo:
                case StoreItemType.StoreItemType_MissileAmmo:
                case StoreItemType.StoreItemType_DroneAmmo:
                    propertiesId = PropertiesId.PropertiesId_ProductionAmmoTimeMulti_NS;
                    break;
            }

            return propertiesId;
        }

        /// <summary>
        /// Call this periodically with the current time. A line that has finished and has not yet
        /// been notified is marked notified in the data container before the completion event is
        /// raised, so later ticks skip it and the event fires once per completion.
        /// </summary>
        public void Tick(DateTime currTime)
        {
            foreach (LBProductionLine productionLine in (IEnumerable<LBProductionLine>)this.m_productionLineList)
            {
                if (productionLine != null && productionLine.IsProductionComplete(currTime) &&
                    !productionLine.IsCompletedNotified())
                {
                    this.m_dc.UpdateProductionLineCompletedNotified(productionLine.GetIndex());
                    if (this.EventOnProductionLineComplete != null)
                        this.EventOnProductionLineComplete(productionLine);
                }
            }
        }
    }
}
