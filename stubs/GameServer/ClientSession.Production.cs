// Stand-in for the game server: the character's own production (the mother ship's building panel).
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    /// <summary>
    ///   ProductionLineStartReq -> ProductionLineStartAck: by the client's own check
    ///       (LogicBlockProduceBase.CheckStartProductionLine, its order and codes): the line idle
    ///       -1480, the blueprint at the store index -1481, its count -1482, a captain -1483,
    ///       a tech of its DependTechList below its level -1484, a batch over the hours of
    ///       ConfigableConst 64 -1485, then the materials and money (LogicBlockCharacterBase.
    ///       CheckCostInfo: items -1425, currency -1426). The blueprints and the costs leave the
    ///       store (the client takes the same on the ack); the line runs its time. Costs and time
    ///       are the client's (ProductionRealCost, ProductionTimeCost: the shared
    ///       CalcProductionRealCostCount with the techs' properties; no captain's).
    ///   ProductionLineCompleteConfirmReq -> ProductionLineCompleteConfirmAck: a line past its
    ///       end time (else -1480) gives ProductCount a blueprint of its product to the item
    ///       store (StoreItemUpdateNtf) and is idle again.
    ///   ProductionLineCancelReq -> ProductionLineCancelAck: a producing line (else -1480) is
    ///       idle again; its blueprints and costs go back to the store.
    ///   PlayerInfoInitReq: DSPlayerProduceNtf with the lines, DSPlayerTechNtf with the techs'
    ///       levels and the running upgrade, each when the client's version is old.
    /// </summary>
    public partial class ClientSession
    {
        public const int ProduceLineStateError = -1480;
        public const int ProduceBlueprintError = -1481;
        public const int ProduceBlueprintCountError = -1482;
        public const int ProduceCaptainError = -1483;
        public const int ProduceTechError = -1484;
        public const int ProduceBatchTimeError = -1485;
        public const int CostItemNotEnoughError = -1425;
        public const int CostCurrencyNotEnoughError = -1426;

        private bool HandleProduction(object msg, DateTime now)
        {
            var character = m_store.GetCharacter(m_account);
            if (character == null)
            {
                return false;
            }
            if (msg is ProductionLineStartReq start)
            {
                OnProductionLineStartReq(character, start, now);
                return true;
            }
            if (msg is ProductionLineCompleteConfirmReq complete)
            {
                var line = FindProductionLine(character, complete.LineIndex);
                var ack = new ProductionLineCompleteConfirmAck { LineIndex = complete.LineIndex };
                ack.Result = line == null || line.m_blueprintId == 0 || line.m_endTime > now ? ProduceLineStateError : 0;
                var updates = new List<ProStoreItemUpdateInfo>();
                if (ack.Result == 0)
                {
                    var blueprint = ProductionRows<ConfigDataProduceBlueprintInfo>("ConfigDataProduceBlueprintInfo.asset").Find(r => r.ID == line.m_blueprintId);
                    var count = blueprint.ProductCount * line.m_blueprintCount;
                    updates.AddRange(character.ChangeItemCount(blueprint.ProductType, blueprint.ProductId, count));
                    ack.ProduceItem = new ProItemInfo { ItemType = (int)blueprint.ProductType, ConfigId = blueprint.ProductId, Count = count };
                    ClearProductionLine(character, line);
                }
                m_log(string.Format("{0}: ProductionLineCompleteConfirmReq line {1} -> {2}{3}", m_name, complete.LineIndex, ack.Result,
                    ack.ProduceItem != null ? string.Format(", item {0} x{1} into the item store", ack.ProduceItem.ConfigId, ack.ProduceItem.Count) : ""));
                Send(ack);
                SendItemUpdates(updates);
                return true;
            }
            if (msg is ProductionLineCancelReq cancel)
            {
                var line = FindProductionLine(character, cancel.LineIndex);
                var ack = new ProductionLineCancelAck { LineIndex = cancel.LineIndex };
                ack.Result = line == null || line.m_blueprintId == 0 || line.m_endTime <= now ? ProduceLineStateError : 0;
                var updates = new List<ProStoreItemUpdateInfo>();
                if (ack.Result == 0)
                {
                    updates.AddRange(character.ChangeItemCount(StoreItemType.StoreItemType_ProduceBlueprint, line.m_blueprintId, line.m_blueprintCount));
                    foreach (var cost in line.m_costList)
                    {
                        if (cost.CostType == CostType.CostType_Item)
                        {
                            updates.AddRange(character.ChangeItemCount((StoreItemType)cost.P1, cost.P2, cost.P3));
                        }
                        else if (cost.CostType == CostType.CostType_Currency)
                        {
                            SendCurrencyUpdate(character, (CurrencyType)cost.P1, cost.P2);
                        }
                    }
                    ClearProductionLine(character, line);
                }
                m_log(string.Format("{0}: ProductionLineCancelReq line {1} -> {2}", m_name, cancel.LineIndex, ack.Result));
                Send(ack);
                SendItemUpdates(updates);
                return true;
            }
            return HandleProductionTech(character, msg, now);
        }

        private void OnProductionLineStartReq(PlayerCharacter character, ProductionLineStartReq req, DateTime now)
        {
            var ack = new ProductionLineStartAck { BlueprintIndexId = req.BlueprintIndexId };
            var line = FindProductionLine(character, req.LineIndex);
            var item = character.StoreItems.Find(i => i.Index == req.BlueprintIndexId && i.Count > 0 && i.Flag == 0);
            var blueprint = item != null && item.ItemType == (int)StoreItemType.StoreItemType_ProduceBlueprint
                ? ProductionRows<ConfigDataProduceBlueprintInfo>("ConfigDataProduceBlueprintInfo.asset").Find(r => r.ID == item.ConfigId) : null;
            var costs = new List<CostInfo>();
            if (line == null || line.m_blueprintId != 0)
            {
                ack.Result = ProduceLineStateError;
            }
            else if (item == null || item.ItemType != (int)StoreItemType.StoreItemType_ProduceBlueprint)
            {
                ack.Result = ProduceBlueprintError;
            }
            else if (req.BlueprintCount <= 0 || item.Count < req.BlueprintCount)
            {
                ack.Result = ProduceBlueprintCountError;
            }
            else if (blueprint == null)
            {
                ack.Result = ProduceBlueprintError;
            }
            else if (req.CaptainInstanceId != 0 && !character.HiredCaptains.Any(c => c.Info.m_staticInfo.m_instanceId == req.CaptainInstanceId))
            {
                ack.Result = ProduceCaptainError;
            }
            else if (blueprint.DependTechList.Any(d => !character.Techs.TryGetValue(d.Id, out var level) || level < d.Level))
            {
                ack.Result = ProduceTechError;
            }
            else if (req.BlueprintCount > 1 && ProductionTimeCost(character, blueprint, req.BlueprintCount) > ConfigConstants.Load(m_settings.FindDataRoot(), m_log).Get((ConfigableConstId)64) * 3600)
            {
                ack.Result = ProduceBatchTimeError;
            }
            else
            {
                costs = ProductionRealCost(character, blueprint, req.BlueprintCount);
                // CheckCostInfo's order: the first cost that is not held decides the code.
                foreach (var cost in costs)
                {
                    if (cost.CostType == CostType.CostType_Item && character.GetItemCount((StoreItemType)cost.P1, cost.P2) < cost.P3)
                    {
                        ack.Result = CostItemNotEnoughError;
                        break;
                    }
                    if (cost.CostType == CostType.CostType_Currency && character.GetCurrency((CurrencyType)cost.P1) < (ulong)cost.P2)
                    {
                        ack.Result = CostCurrencyNotEnoughError;
                        break;
                    }
                }
            }
            if (ack.Result == 0)
            {
                foreach (var cost in costs)
                {
                    if (cost.CostType == CostType.CostType_Item)
                    {
                        character.ChangeItemCount((StoreItemType)cost.P1, cost.P2, -cost.P3);
                    }
                    else
                    {
                        character.ChangeCurrency((CurrencyType)cost.P1, -cost.P2);
                    }
                }
                character.ChangeStoreItem(item.ItemType, item.ConfigId, item.IsBind, -req.BlueprintCount);
                line.m_blueprintId = blueprint.ID;
                line.m_blueprintBind = item.IsBind;
                line.m_blueprintCount = req.BlueprintCount;
                line.m_workingCaptain = req.CaptainInstanceId;
                line.m_startTime = now;
                line.m_endTime = now.AddSeconds(ProductionTimeCost(character, blueprint, req.BlueprintCount));
                line.m_costList = costs;
                line.m_isCompleteNotified = false;
                character.ProduceVersion++;
                ack.LineInfo = CommonLogicUtil.Convert2ProProductionLineInfo(line);
            }
            m_log(string.Format("{0}: ProductionLineStartReq blueprint {1} x{2} line {3} -> {4}{5}{6}", m_name, item != null ? item.ConfigId : 0, req.BlueprintCount, req.LineIndex, ack.Result,
                costs.Count > 0 ? ", cost [" + string.Join(", ", costs.Select(c => c.CostType == CostType.CostType_Item ? "item " + c.P2 + " x" + c.P3 : "currency " + c.P1 + " " + c.P2)) + "]" : "",
                ack.Result == 0 ? string.Format(", ends in {0} s", (line.m_endTime - now).TotalSeconds) : ""));
            Send(ack);
        }

        /// <summary>
        /// The blueprint's costs for count blueprints as the client's CalcProductionRealCost gives
        /// them (LogicBlockProduceBase.CalcProductionRealCostCount): the property of the
        /// blueprint's captain category, at ConfigableConst 67 ten-thousandths a point, and the
        /// production's cost multi lower each item count and currency amount. Both come from the
        /// character's techs (TechProperty); the stand-in holds no captain's properties.
        /// </summary>
        private List<CostInfo> ProductionRealCost(PlayerCharacter character, ConfigDataProduceBlueprintInfo blueprint, int count)
        {
            var captainProperty = TechProperty(character, CommonLogicUtil.GetCharBasePropertyIdByPropertyCategory(blueprint.CaptainPropertyCategory));
            var propertiesMulti = ConfigConstants.Load(m_settings.FindDataRoot(), m_log).Get((ConfigableConstId)67);
            var costs = new List<CostInfo>();
            foreach (var cost in blueprint.CostList)
            {
                var costMulti = TechProperty(character, LogicBlockProduceBase.GetProductionCostMultiPropertiesId(blueprint.ProductType, cost.CostType));
                if (cost.CostType == CostType.CostType_Item)
                {
                    costs.Add(new CostInfo { CostType = cost.CostType, P1 = cost.P1, P2 = cost.P2,
                        P3 = LogicBlockProduceBase.CalcProductionRealCostCount(captainProperty, propertiesMulti, cost.P3 * count, costMulti) });
                }
                else if (cost.CostType == CostType.CostType_Currency)
                {
                    costs.Add(new CostInfo { CostType = cost.CostType, P1 = cost.P1,
                        P2 = LogicBlockProduceBase.CalcProductionRealCostCount(captainProperty, propertiesMulti, cost.P2 * count, costMulti) });
                }
            }
            return costs;
        }

        /// <summary>
        /// The seconds count blueprints take, as the client's CalcProductionTimeCost gives them.
        /// </summary>
        private int ProductionTimeCost(PlayerCharacter character, ConfigDataProduceBlueprintInfo blueprint, int count)
        {
            return LogicBlockProduceBase.CalcProductionRealCostCount(
                TechProperty(character, CommonLogicUtil.GetCharBasePropertyIdByPropertyCategory(blueprint.CaptainPropertyCategory)),
                ConfigConstants.Load(m_settings.FindDataRoot(), m_log).Get((ConfigableConstId)67), (long)blueprint.TimeCost * count,
                TechProperty(character, LogicBlockProduceBase.GetProductionTimeMultiPropertiesId(blueprint.ProductType)));
        }

        /// <summary>
        /// A property as the character's techs give it in the station (the client's
        /// LogicBlockTechBase calculator, whose providers are the learnt techs): each tech's value
        /// in the properties of its level's row, added up.
        /// </summary>
        private float TechProperty(PlayerCharacter character, PropertiesId id)
        {
            var value = 0f;
            var techs = ProductionRows<ConfigDataTechInfo>("ConfigDataTechInfo.asset");
            var levels = ProductionRows<ConfigDataTechLevelInfo>("ConfigDataTechLevelInfo.asset");
            foreach (var learnt in character.Techs)
            {
                var tech = techs.Find(r => r.ID == learnt.Key);
                var level = tech != null && learnt.Value >= 1 && learnt.Value <= tech.LevelInfoIdList.Count ? levels.Find(r => r.ID == tech.LevelInfoIdList[learnt.Value - 1]) : null;
                var property = level != null ? level.PropertiesList.Find(p => p.Id == (int)id) : null;
                value += property != null ? property.Value : 0f;
            }
            return value;
        }

        /// <summary>
        /// The line at the index, the character's lines first made up to the count its level
        /// opens (the first five ConfigDataProduceUnlockInfo rows, as LogicBlockProduceBase
        /// counts them); null past that count.
        /// </summary>
        private ProductionLineInfo FindProductionLine(PlayerCharacter character, int index)
        {
            var levels = ProductionRows<ConfigDataProduceUnlockInfo>("ConfigDataProduceUnlockInfo.asset")
                .Take(5).Select(r => r.DependLevel).OrderBy(l => l).ToList();
            var count = levels.TakeWhile(l => l <= character.Level).Count();
            while (character.ProductionLines.Count < count)
            {
                character.ProductionLines.Add(new ProductionLineInfo { m_index = character.ProductionLines.Count, m_costList = new List<CostInfo>() });
            }
            return index >= 0 && index < count ? character.ProductionLines[index] : null;
        }

        private readonly Dictionary<string, object> m_productionRows = new Dictionary<string, object>();

        private List<T> ProductionRows<T>(string fileName)
        {
            object rows;
            if (!m_productionRows.TryGetValue(fileName, out rows))
            {
                rows = ConfigDataFiles.ReadRows<T>(m_settings.FindDataRoot(), fileName, m_log);
                m_productionRows[fileName] = rows;
            }
            return (List<T>)rows;
        }

        private static void ClearProductionLine(PlayerCharacter character, ProductionLineInfo line)
        {
            line.m_blueprintId = 0;
            line.m_blueprintCount = 0;
            line.m_workingCaptain = 0;
            line.m_costList = new List<CostInfo>();
            line.m_isCompleteNotified = false;
            character.ProduceVersion++;
        }

        private void SendProduction(PlayerInfoInitReq req, PlayerCharacter character)
        {
            FindProductionLine(character, 0);
            if (req.DSProduceVersion != character.ProduceVersion)
            {
                var ntf = new DSPlayerProduceNtf { Version = character.ProduceVersion };
                ntf.ProductionLineList.AddRange(character.ProductionLines.Select(CommonLogicUtil.Convert2ProProductionLineInfo));
                Send(ntf);
            }
            if (req.DSTechVersion != character.TechVersion)
            {
                var ntf = new DSPlayerTechNtf { Version = character.TechVersion };
                ntf.TechList.AddRange(character.Techs.Select(t => new ProIdLevelInfo { Id = t.Key, Level = t.Value }));
                if (character.TechUpgrade != null)
                {
                    ntf.TechUpgradeList.Add(CommonLogicUtil.Convert2ProTechUpgradeInfo(character.TechUpgrade));
                }
                Send(ntf);
            }
            SendProductionCrack(req, character);
        }
    }
}
