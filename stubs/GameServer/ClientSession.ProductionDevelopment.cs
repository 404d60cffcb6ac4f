// Stand-in for the game server: the character's development projects (the mother ship's development panel).
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    /// <summary>
    ///   DevelopmentProjectStartReq -> DevelopmentProjectStartAck: by the client's own check
    ///       (LogicBlockDevelopmentBase.CheckForDevelopmentProjectStart, its order) with the
    ///       client's development codes: the project row -1700, at the mother ship -1701, each
    ///       listed item in the store -1710 and its count -1709, the materials line by line
    ///       (each line's counts add up to its CostNum -1708, each passes the project's
    ///       MaterialFilterID filter at the line's rank -1703, a missing filter row -1704),
    ///       the currency costs -1426, a cost of another type -1715, no item left over -1708.
    ///       The result is a blueprint that passes the project's FilterID filter at a rank of
    ///       its ResultRange (-1707 when none does); the materials, the item costs and the money
    ///       leave the character, the blueprint enters the item store (the ack's updates).
    /// </summary>
    public partial class ClientSession
    {
        public const int DevelopmentProjectError = -1700;
        public const int DevelopmentNotInMotherShipError = -1701;
        public const int DevelopmentMaterialError = -1703;
        public const int DevelopmentFilterError = -1704;
        public const int DevelopmentTransformError = -1707;
        public const int DevelopmentCostCountError = -1708;
        public const int DevelopmentStoreCountError = -1709;
        public const int DevelopmentStoreItemError = -1710;
        public const int DevelopmentCostTypeError = -1715;

        private readonly Random m_developmentRandom = new Random();

        private bool HandleProductionDevelopment(PlayerCharacter character, object msg)
        {
            var req = msg as DevelopmentProjectStartReq;
            if (req == null)
            {
                return false;
            }
            var project = ProductionRows<ConfigDataDevelopmentProjectInfo>("ConfigDataDevelopmentProjectInfo.asset").Find(r => r.ID == req.ProjectID);
            var items = req.ItemInfos.Select(i => new { Type = (StoreItemType)i.ItemType, i.ConfigId, i.IsBind, i.Count }).ToList();
            var ack = new DevelopmentProjectStartAck { ProjectID = req.ProjectID };
            ConfigDataProduceBlueprintInfo result = null;
            if (project == null)
            {
                ack.Result = DevelopmentProjectError;
            }
            else if (character.IsInSpace)
            {
                ack.Result = DevelopmentNotInMotherShipError;
            }
            foreach (var item in ack.Result == 0 ? items : items.Take(0))
            {
                var stack = character.StoreItems.Find(i => i.Count > 0 && i.Flag == 0 && i.ItemType == (int)item.Type && i.ConfigId == item.ConfigId && i.IsBind == item.IsBind);
                if (stack == null || stack.Count < item.Count)
                {
                    ack.Result = stack == null ? DevelopmentStoreItemError : DevelopmentStoreCountError;
                    break;
                }
            }
            int index = 0;
            foreach (var line in ack.Result == 0 ? project.DevelopmentCostItemFilterList : new List<DevelopmentCostItemList>())
            {
                for (int need = line.CostNum; need > 0 && ack.Result == 0; index++)
                {
                    if (index >= items.Count || need < items[index].Count)
                    {
                        ack.Result = DevelopmentCostCountError;
                        break;
                    }
                    need -= items[index].Count;
                    ack.Result = DevelopmentFilterCheck(items[index].Type, items[index].ConfigId, items[index].IsBind, project.MaterialFilterID, line.Rank, line.SubRank);
                }
            }
            int itemCosts = 0;
            foreach (var cost in ack.Result == 0 ? project.DevelopmentCostList : new List<CostInfo>())
            {
                if (cost.CostType == CostType.CostType_Item)
                {
                    itemCosts++;
                }
                else if (cost.CostType != CostType.CostType_Currency)
                {
                    ack.Result = DevelopmentCostTypeError;
                }
                else if (character.GetCurrency((CurrencyType)cost.P1) < (ulong)cost.P2)
                {
                    ack.Result = CostCurrencyNotEnoughError;
                }
                if (ack.Result != 0)
                {
                    break;
                }
            }
            if (ack.Result == 0 && index + itemCosts != items.Count)
            {
                ack.Result = DevelopmentCostCountError;
            }
            if (ack.Result == 0)
            {
                var results = ProductionRows<ConfigDataProduceBlueprintInfo>("ConfigDataProduceBlueprintInfo.asset").FindAll(b =>
                    project.ResultRange.Any(r => DevelopmentFilterCheck(StoreItemType.StoreItemType_ProduceBlueprint, b.ID, false, project.FilterID, r.Rank, r.SubRank) == 0));
                result = results.Count > 0 ? results[m_developmentRandom.Next(results.Count)] : null;
                ack.Result = result == null ? DevelopmentTransformError : 0;
            }
            if (ack.Result == 0)
            {
                foreach (var item in items)
                {
                    var stack = character.ChangeStoreItem((int)item.Type, item.ConfigId, item.IsBind, -item.Count);
                    ack.DelUpdateItemInfos.Add(new ProStoreItemUpdateInfo { ChangeValue = -item.Count, Item = stack.ToProto() });
                }
                foreach (var cost in project.DevelopmentCostList.Where(c => c.CostType == CostType.CostType_Currency))
                {
                    var amount = character.ChangeCurrency((CurrencyType)cost.P1, -cost.P2);
                    ack.CurrencyUpdateInfo.Add(new ProCurrencyUpdateInfo { CurrencyType = cost.P1, CurrencyNum = amount, ChangeValue = -cost.P2 });
                }
                var added = character.ChangeStoreItem((int)StoreItemType.StoreItemType_ProduceBlueprint, result.ID, false, 1);
                ack.AddUpdateItemInfos.Add(new ProStoreItemUpdateInfo { ChangeValue = 1, Item = added.ToProto() });
            }
            m_log(string.Format("{0}: DevelopmentProjectStartReq project {1} items [{2}] -> {3}{4}", m_name, req.ProjectID,
                string.Join(", ", items.Select(i => string.Format("{0} x{1}", i.ConfigId, i.Count))), ack.Result,
                result != null ? string.Format(", blueprint {0} x1 into the item store", result.ID) : ""));
            Send(ack);
            return true;
        }

        /// <summary>
        /// 0 when the item passes the development filter at the rank (LogicBlockDevelopmentBase.
        /// CheckItemByFilter: the rank of the item, a blueprint's the rank of its product; an
        /// unbound blueprint whose product has the filter's item type, category and size, or a
        /// bound chip of the filter's category and type where the filter names no item type);
        /// else the client's development code.
        /// </summary>
        private int DevelopmentFilterCheck(StoreItemType type, int configId, bool isBind, int filterId, RankType rank, SubRankType subRank)
        {
            var blueprint = type == StoreItemType.StoreItemType_ProduceBlueprint
                ? ProductionRows<ConfigDataProduceBlueprintInfo>("ConfigDataProduceBlueprintInfo.asset").Find(r => r.ID == configId) : null;
            var productType = blueprint != null ? blueprint.ProductType : type;
            var productId = blueprint != null ? blueprint.ProductId : configId;
            var weapon = productType == StoreItemType.StoreItemType_Weapon
                ? ProductionRows<ConfigDataWeaponInfo>("ConfigDataWeaponInfo.asset").Find(r => r.ID == productId) : null;
            var chip = productType == StoreItemType.StoreItemType_Chip
                ? ProductionRows<ConfigDataCharChipInfo>("ConfigDataCharChipInfo.asset").Find(r => r.ID == productId) : null;
            var filter = ProductionRows<ConfigDataDevelopmentFilterInfo>("ConfigDataDevelopmentFilterInfo.asset").Find(r => r.ID == filterId);
            if ((weapon != null ? weapon.Rank : chip != null ? chip.Rank : RankType.RankType_Invalid) != rank
                || (weapon != null ? weapon.SubRank : chip != null ? chip.SubRank : SubRankType.SubRankType_Invalid) != subRank)
            {
                return DevelopmentMaterialError;
            }
            if (filter == null)
            {
                return DevelopmentFilterError;
            }
            if (filter.StoreItemTypeFilter == StoreItemType.StoreItemType_Max)
            {
                return isBind && type == StoreItemType.StoreItemType_Chip
                    && (filter.ChipCategoryFilter == PropertyCategory.PropertyCategory_None || chip.Category == filter.ChipCategoryFilter)
                    && (filter.ChipTypeFilter == ChipType.ChipType_Max || chip.Type == filter.ChipTypeFilter) ? 0 : DevelopmentMaterialError;
            }
            return !isBind && blueprint != null && weapon != null && filter.StoreItemTypeFilter == StoreItemType.StoreItemType_Weapon
                && (filter.WeaponCategoryFilter == WeaponCategory.WeaponCategory_Max || weapon.Category == filter.WeaponCategoryFilter)
                && (filter.ShipSizeTypeFilter == ShipSizeType.ShipSizeType_Invalid || weapon.SizeType == filter.ShipSizeTypeFilter) ? 0 : DevelopmentMaterialError;
        }
    }
}
