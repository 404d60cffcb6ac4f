// Stand-in for the game server: hiring captains with a recruit permit on one client connection.
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    /// <summary>
    ///   StoreItemUseReq of a recruit permit (NormalItemType_HiredCaptainAdd) -> a HiredCaptinAddAck
    ///       for each captain hired (one a permit), then StoreItemUseAck with the permits taken:
    ///       a captain of a growth row's profession and sub rank, with an avatar, faction, gender
    ///       and names from the talker and name pools, on the first ship of its growth line.
    ///       The client's limit of 100 captains is kept (-1320).
    ///   HiredCaptainAddExpByItemReq -> HiredCaptainAddExpByItemAck: memoir books
    ///       (NormalItemType_HiredCaptainExpAdd) leave the item store and their exp (Param each)
    ///       raises the captain's level by the level rows, as the client's own AddExp counts it
    ///       (ItemNotEnough without the books, -1327 for no such captain or one at its top level);
    ///       a captain that levels up is first told by HiredCaptainLevelUpNtf (its level and its
    ///       addition feats), which the client reads against the level it still holds.
    ///   HiredCaptainRetireReq -> HiredCaptainRetireAck: the client's CheckCaptainRetire codes
    ///       (-1327 no such captain, -1328 fewer charms than asked, -1329 a kept feat the captain
    ///       lacks); the captain leaves and its exp, as the client's CalcRetireExp counts it (the
    ///       sub rank's RetireExp, doubled at its probability, and the captain's total exp), comes
    ///       back as memoir books, the largest first; a kept feat, at the client's keep rate, as
    ///       the feats book of its level.
    ///   HiredCaptainUnlockShipReq / HiredCaptainRepairShipReq / HiredCaptainSetCurrShipReq -> their
    ///       acks, by the client's CheckUnlockShip, CheckRepairShip and CheckSetCurrShip codes: a
    ///       ship of the captain's growth line is unlocked at its AvailableLevel for the ship
    ///       comp row's parts (the missing ones paid at their bind money price, as the client
    ///       takes them), repaired for its repair parts, and a ship unlocked and whole is driven.
    ///   HiredCaptainWingManSetReq -> HiredCaptainWingManSetAck: a captain put into one of the
    ///       three wingman slots, moved to another (the captain there swapped into its old slot) or
    ///       taken out (DestIndex -1), by the client's CheckCaptainWingManSet codes (-1331 the slots,
    ///       -1332 no such captain or not where it is named, -1333 on a delegate mission, -1334 its
    ///       ship not whole).
    ///   HiredCaptainLearnFeatsBookReq -> HiredCaptainLearnFeatsBookAck: by the client's
    ///       CheckLearnFeatsBook, in its order and codes (-1327 no such captain or one on a delegate
    ///       mission or at station work, -1324 no feats book at the index in the base store, -1326
    ///       no feat row or a ship feat, -1325 the feat held at the book's level or higher); one
    ///       book leaves the item store (the client takes it from its own when the ack arrives) and
    ///       the captain learns the feat at the book's level; the ack carries the captain's
    ///       addition feats, from which the client tells the new or raised one.
    ///   PlayerInfoInitReq: DSHiredCaptainManagmentNtf with the captains whose section the client
    ///       holds no current version of, and the wingman slots.
    /// </summary>
    public partial class ClientSession
    {
        public const int HiredCaptainMax = 100;
        public const int HiredCaptainCountMaxError = -1320;
        public const int HiredCaptainCannotAddExpError = -1327;
        public const int HiredCaptainRetireItemNotEnoughError = -1328;
        public const int HiredCaptainRetireFeatsIdError = -1329;

        private readonly Random m_captainRandom = new Random();
        private List<ConfigDataNpcCaptainGrowthInfo> m_captainGrowthRows;

        private bool HandleCaptains(object msg)
        {
            if (msg is HiredCaptainAddExpByItemReq expReq)
            {
                OnHiredCaptainAddExpByItemReq(expReq);
                return true;
            }
            if (msg is HiredCaptainRetireReq retireReq)
            {
                OnHiredCaptainRetireReq(retireReq);
                return true;
            }
            if (msg is HiredCaptainUnlockShipReq unlockReq)
            {
                var unlockAck = new HiredCaptainUnlockShipAck { CaptainInstanceId = unlockReq.CaptainInstanceId, CaptainShipId = unlockReq.CaptainShipId };
                unlockAck.Result = OnCaptainShipReq("HiredCaptainUnlockShipReq", unlockReq.CaptainInstanceId, unlockReq.CaptainShipId, true);
                Send(unlockAck);
                return true;
            }
            if (msg is HiredCaptainRepairShipReq repairReq)
            {
                var repairAck = new HiredCaptainRepairShipAck { CaptainInstanceId = repairReq.CaptainInstanceId, CaptainShipId = repairReq.CaptainShipId };
                repairAck.Result = OnCaptainShipReq("HiredCaptainRepairShipReq", repairReq.CaptainInstanceId, repairReq.CaptainShipId, false);
                Send(repairAck);
                return true;
            }
            if (msg is HiredCaptainSetCurrShipReq setShipReq)
            {
                var setShipAck = new HiredCaptainSetCurrShipAck { CaptainInstanceId = setShipReq.CaptainInstanceId, CaptainShipId = setShipReq.CaptainShipId };
                setShipAck.Result = OnCaptainShipReq("HiredCaptainSetCurrShipReq", setShipReq.CaptainInstanceId, setShipReq.CaptainShipId, null);
                Send(setShipAck);
                return true;
            }
            if (msg is HiredCaptainLearnFeatsBookReq learnReq)
            {
                OnHiredCaptainLearnFeatsBookReq(learnReq);
                return true;
            }
            if (msg is HiredCaptainWingManSetReq wingManReq)
            {
                OnHiredCaptainWingManSetReq(wingManReq);
                return true;
            }
            var req = msg as StoreItemUseReq;
            var character = req != null ? m_store.GetCharacter(m_account) : null;
            var item = character != null ? character.StoreItems.Find(i => i.Index == req.StoreItemIndex && i.Count > 0) : null;
            var row = item != null && item.ItemType == (int)StoreItemType.StoreItemType_Normal ? StationRows.GetNormalItem(item.ConfigId) : null;
            if (row == null || row.NormalItemType != NormalItemType.NormalItemType_HiredCaptainAdd)
            {
                return false;
            }
            var ack = new StoreItemUseAck();
            ack.Result = req.StoreItemCount <= 0 || req.StoreItemCount > item.Count ? (int)ErrorCodes.ItemStore_CountNotEnough
                : character.HiredCaptains.Count + req.StoreItemCount > HiredCaptainMax ? HiredCaptainCountMaxError : 0;
            if (ack.Result == 0)
            {
                for (var i = 0; i < req.StoreItemCount; i++)
                {
                    var captain = HireCaptain(character);
                    Send(new HiredCaptinAddAck { CaptainInfo = CommonLogicUtil.Convert2ProHiredCaptainInfo(captain.Info) });
                    m_log(string.Format("{0}: hired captain {1} ({2}, {3}, talker {4})", m_name, captain.Info.m_staticInfo.m_instanceId,
                        captain.Info.m_staticInfo.m_profession, captain.Info.m_staticInfo.m_subRank, captain.Info.m_staticInfo.m_resId));
                }
                var permit = character.ChangeStoreItem(item.ItemType, item.ConfigId, item.IsBind, -req.StoreItemCount);
                ack.UpdateItemList.Add(new ProStoreItemUpdateInfo { Item = permit.ToProto(), ChangeValue = -req.StoreItemCount });
            }
            m_log(string.Format("{0}: StoreItemUseReq recruit permit x{1} -> {2}, {3} captains", m_name, req.StoreItemCount, ack.Result, character.HiredCaptains.Count));
            Send(ack);
            return true;
        }

        // The star sign of a birthday: the sign that starts in its month (Aries on March 21) from
        // that sign's first day on, else the one before it.
        private static ConstellationType ConstellationOf(DateTime birthDay)
        {
            var firstDays = new[] { 20, 19, 21, 20, 21, 22, 23, 23, 23, 24, 23, 22 };
            var month = birthDay.Day < firstDays[birthDay.Month - 1] ? birthDay.Month - 1 : birthDay.Month;
            return (ConstellationType)((month + 9) % 12 + 1);
        }

        private PlayerCharacter.HiredCaptain HireCaptain(PlayerCharacter character)
        {
            var dataRoot = m_settings.FindDataRoot();
            if (m_captainGrowthRows == null)
            {
                m_captainGrowthRows = ConfigDataFiles.ReadRows<ConfigDataNpcCaptainGrowthInfo>(dataRoot, "ConfigDataNpcCaptainGrowthInfo.asset", m_log);
            }
            var growth = m_captainGrowthRows[m_captainRandom.Next(m_captainGrowthRows.Count)];
            var talkers = ConfigDataFiles.ReadRows<ConfigDataNpcTalkerResInfo>(dataRoot, "ConfigDataNpcTalkerResInfo.asset", m_log);
            var talker = talkers[m_captainRandom.Next(talkers.Count)];
            var faction = talker.RaceList.Count > 0 ? talker.RaceList[0] : GrandFaction.GrandFaction_NEF;
            var firstNames = ConfigDataFiles.ReadRows<ConfigDataNpcFirstNamePool>(dataRoot, "ConfigDataNpcFirstNamePool.asset", m_log)
                .FindAll(name => name.GrandFaction == faction && name.Gender == talker.Gender);
            var lastNames = ConfigDataFiles.ReadRows<ConfigDataNpcLastNamePool>(dataRoot, "ConfigDataNpcLastNamePool.asset", m_log)
                .FindAll(name => name.GrandFaction == faction);
            var shipLine = ConfigDataFiles.ReadRows<ConfigDataNpcCaptainShipGrowthLineInfo>(dataRoot, "ConfigDataNpcCaptainShipGrowthLineInfo.asset", m_log)[0];
            var info = new NpcCaptainInfo();
            info.m_staticInfo = new NpcCaptainStaticInfo
            {
                m_instanceId = ++character.LastCaptainInstanceId,
                m_resId = talker.ID,
                m_firstNameId = firstNames.Count > 0 ? firstNames[m_captainRandom.Next(firstNames.Count)].ID : 0,
                m_lastNameId = lastNames.Count > 0 ? lastNames[m_captainRandom.Next(lastNames.Count)].ID : 0,
                m_profession = growth.Profession,
                m_subRank = growth.SubRank,
                m_grandFaction = faction,
                m_gender = talker.Gender,
                m_age = 25 + m_captainRandom.Next(20),
                m_birthDay = new DateTime(100 + m_captainRandom.Next(50), 1 + m_captainRandom.Next(12), 1 + m_captainRandom.Next(28)),
                m_personality = (NpcPersonalityType)(1 + m_captainRandom.Next(4)),
                m_shipGrowthLineId = shipLine.ID,
            };
            info.m_staticInfo.m_constellation = ConstellationOf(info.m_staticInfo.m_birthDay);
            info.m_dynamicInfo.m_state = NpcCaptainState.Idle;
            info.m_dynamicInfo.m_currShipId = shipLine.ShipList[0];
            info.m_dynamicInfo.m_availableShipList.Add(new NpcCaptainShipInfo { m_npcCaptainShipId = shipLine.ShipList[0] });
            var captain = new PlayerCharacter.HiredCaptain { Info = info };
            character.HiredCaptains.Add(captain);
            return captain;
        }

        private void OnHiredCaptainAddExpByItemReq(HiredCaptainAddExpByItemReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var captain = character != null ? character.HiredCaptains.Find(c => c.Info.m_staticInfo.m_instanceId == req.CaptainInstanceId) : null;
            var book = StationRows.GetNormalItem(req.ItemId);
            var held = character != null ? character.StoreItems.Find(i => i.ItemType == (int)StoreItemType.StoreItemType_Normal && i.ConfigId == req.ItemId && i.Count > 0) : null;
            var levels = ConfigDataFiles.ReadRows<ConfigDataNpcCaptainLevelInfo>(m_settings.FindDataRoot(), "ConfigDataNpcCaptainLevelInfo.asset", m_log)
                .ToDictionary(row => row.ID);
            var ack = new HiredCaptainAddExpByItemAck { CaptainInstanceId = req.CaptainInstanceId, ItemId = req.ItemId, ItemCount = req.ItemCount };
            ConfigDataNpcCaptainLevelInfo levelRow = null;
            ack.Result = book == null || book.NormalItemType != NormalItemType.NormalItemType_HiredCaptainExpAdd || req.ItemCount <= 0 || held == null || held.Count < req.ItemCount ? (int)ErrorCodes.ItemNotEnough
                : captain == null || !levels.TryGetValue(captain.Info.m_dynamicInfo.m_level, out levelRow) || levelRow.LevelUpExp == 0 ? HiredCaptainCannotAddExpError : 0;
            if (ack.Result == 0)
            {
                // The client takes the books from its own store when the ack arrives.
                character.ChangeStoreItem(held.ItemType, held.ConfigId, held.IsBind, -req.ItemCount);
                ack.ExpAdd = book.Param * req.ItemCount;
                var preLevel = captain.Info.m_dynamicInfo.m_level;
                AddCaptainExp(captain, ack.ExpAdd, character.Level, levels);
                if (captain.Info.m_dynamicInfo.m_level > preLevel)
                {
                    var ntf = new HiredCaptainLevelUpNtf { CaptainInstanceId = req.CaptainInstanceId, Level = captain.Info.m_dynamicInfo.m_level };
                    ntf.AdditionFeats.AddRange(captain.Info.m_dynamicInfo.m_additionFeats.Select(CommonLogicUtil.Convert2ProIdLevelInfo));
                    m_log(string.Format("{0}: HiredCaptainLevelUpNtf captain {1} level {2} -> {3}", m_name, req.CaptainInstanceId, preLevel, ntf.Level));
                    Send(ntf);
                }
            }
            m_log(string.Format("{0}: HiredCaptainAddExpByItemReq captain {1} item {2} x{3} -> {4}, level {5} exp {6}", m_name, req.CaptainInstanceId, req.ItemId, req.ItemCount,
                ack.Result, captain != null ? captain.Info.m_dynamicInfo.m_level : 0, captain != null ? captain.Info.m_dynamicInfo.m_exp : 0));
            Send(ack);
        }

        /// <summary>
        /// unlock true: unlock the ship; false: repair it; null: make it the captain's ship. The
        /// result code, after the change is made.
        /// </summary>
        private int OnCaptainShipReq(string reqName, ulong captainInstanceId, int shipId, bool? unlock)
        {
            var character = m_store.GetCharacter(m_account);
            var captain = character != null ? character.HiredCaptains.Find(c => c.Info.m_staticInfo.m_instanceId == captainInstanceId) : null;
            var dataRoot = m_settings.FindDataRoot();
            var line = captain == null ? null : ConfigDataFiles.ReadRows<ConfigDataNpcCaptainShipGrowthLineInfo>(dataRoot, "ConfigDataNpcCaptainShipGrowthLineInfo.asset", m_log)
                .Find(row => row.ID == captain.Info.m_staticInfo.m_shipGrowthLineId);
            var shipRow = line == null || !line.ShipList.Contains(shipId) ? null
                : ConfigDataFiles.ReadRows<ConfigDataNpcCaptainShipInfo>(dataRoot, "ConfigDataNpcCaptainShipInfo.asset", m_log).Find(row => row.ID == shipId);
            var owned = captain == null ? null : captain.Info.m_dynamicInfo.m_availableShipList.Find(ship => ship.m_npcCaptainShipId == shipId);
            var comps = shipRow == null ? null : ConfigDataFiles.ReadRows<ConfigDataNpcCaptainShipCompInfo>(dataRoot, "ConfigDataNpcCaptainShipCompInfo.asset", m_log)
                .Find(row => row.ID == shipRow.ShipCompInfoId);
            int result;
            if (unlock == null)
            {
                result = shipRow == null ? -1300 : captain.Info.m_dynamicInfo.m_currShipId == shipId ? -1302 : owned == null ? -1303 : owned.m_needRepair ? -1304 : 0;
                if (result == 0)
                {
                    captain.Info.m_dynamicInfo.m_currShipId = shipId;
                }
            }
            else
            {
                var unlocking = unlock.Value;
                result = unlocking
                    ? (shipRow == null ? -1306 : captain.Info.m_dynamicInfo.m_level < shipRow.AvailableLevel ? -1307 : owned != null ? -1308 : 0)
                    : (shipRow == null ? -1312 : owned == null ? -1313 : !owned.m_needRepair ? -1314 : 0);
                var parts = comps == null ? new List<ShipCompListConfInfo>() : unlocking ? comps.ShipCompList4Unlock : comps.ShipCompList4Repaire;
                ulong price = 0;
                foreach (var part in parts)
                {
                    var row = StationRows.GetNormalItem(part.shipCompId);
                    var missing = Math.Max(0, part.Num - character.StoreItems.FindAll(i => i.ItemType == (int)StoreItemType.StoreItemType_Normal && i.ConfigId == part.shipCompId).Sum(i => i.Count));
                    price += (ulong)(missing * (row != null ? row.BindMoneyBuyPrice : 0));
                    if (result == 0 && missing > 0 && (row == null || row.BindMoneyBuyPrice == 0))
                    {
                        result = unlocking ? -1310 : -1315;
                    }
                }
                if (result == 0 && (comps == null || price > character.BindMoney))
                {
                    result = unlocking ? -1310 : -1315;
                }
                if (result == 0)
                {
                    foreach (var part in parts)
                    {
                        var left = (long)part.Num;
                        foreach (var held in character.StoreItems.FindAll(i => i.ItemType == (int)StoreItemType.StoreItemType_Normal && i.ConfigId == part.shipCompId && i.Count > 0))
                        {
                            var take = Math.Min(left, held.Count);
                            character.ChangeStoreItem(held.ItemType, held.ConfigId, held.IsBind, -take);
                            left -= take;
                        }
                    }
                    character.BindMoney -= price;
                    if (unlocking)
                    {
                        captain.Info.m_dynamicInfo.m_availableShipList.Add(new NpcCaptainShipInfo { m_npcCaptainShipId = shipId });
                    }
                    else
                    {
                        owned.m_needRepair = false;
                    }
                }
            }
            if (result == 0)
            {
                captain.Version++;
            }
            m_log(string.Format("{0}: {1} captain {2} ship {3} -> {4}, ships {5}, driving {6}", m_name, reqName, captainInstanceId, shipId, result,
                captain != null ? string.Join(",", captain.Info.m_dynamicInfo.m_availableShipList.Select(ship => ship.m_npcCaptainShipId)) : "-",
                captain != null ? captain.Info.m_dynamicInfo.m_currShipId : 0));
            return result;
        }

        private void OnHiredCaptainRetireReq(HiredCaptainRetireReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var captain = character != null ? character.HiredCaptains.Find(c => c.Info.m_staticInfo.m_instanceId == req.CaptainInstanceId) : null;
            var dataRoot = m_settings.FindDataRoot();
            var constants = ConfigConstants.Load(dataRoot, m_log);
            var charmId = constants.Get(ConfigableConstId.COMMON_INFO_STAR_NPCSHIP_RETIREITEMID);
            var charms = character != null ? character.StoreItems.Find(i => i.ItemType == (int)StoreItemType.StoreItemType_Normal && i.ConfigId == charmId && i.Count > 0) : null;
            var ack = new HiredCaptainRetireAck { CaptainInstanceId = req.CaptainInstanceId };
            ack.Result = captain == null ? HiredCaptainCannotAddExpError
                : req.UseExtraItemCount < 0 || req.UseExtraItemCount > (charms != null ? charms.Count : 0) ? HiredCaptainRetireItemNotEnoughError
                : req.SelectedFeatsId != 0 && !captain.Info.m_dynamicInfo.m_additionFeats.Exists(f => f.ID == req.SelectedFeatsId) ? HiredCaptainRetireFeatsIdError : 0;
            if (ack.Result == 0)
            {
                if (req.UseExtraItemCount > 0)
                {
                    var used = character.ChangeStoreItem(charms.ItemType, charms.ConfigId, charms.IsBind, -req.UseExtraItemCount);
                    ack.UpdateItemList.Add(new ProStoreItemUpdateInfo { Item = used.ToProto(), ChangeValue = -req.UseExtraItemCount });
                }
                var subRank = ConfigDataFiles.ReadRows<ConfigDataHiredCaptainSubRankInfo>(dataRoot, "ConfigDataHiredCaptainSubRankInfo.asset", m_log)
                    .Find(row => row.ID == (int)captain.Info.m_staticInfo.m_subRank);
                var level = ConfigDataFiles.ReadRows<ConfigDataNpcCaptainLevelInfo>(dataRoot, "ConfigDataNpcCaptainLevelInfo.asset", m_log)
                    .Find(row => row.ID == captain.Info.m_dynamicInfo.m_level);
                long exp = subRank == null ? 0 : subRank.RetireExp * (subRank.RetireExpDoubleProbability >= m_captainRandom.NextDouble() ? 2 : 1)
                    + (level != null ? level.LevelTotalExp : 0) + captain.Info.m_dynamicInfo.m_exp;
                var books = new[] { ConfigableConstId.ConfigableConstId_CaptainExpAddItemHighId, ConfigableConstId.ConfigableConstId_CaptainExpAddItemMediumId, ConfigableConstId.ConfigableConstId_CaptainExpAddItemLowId }
                    .Select(id => StationRows.GetNormalItem(constants.Get(id))).Where(row => row != null && row.Param > 0);
                foreach (var book in books)
                {
                    var count = exp / book.Param;
                    if (count > 0)
                    {
                        exp -= count * book.Param;
                        var added = character.ChangeStoreItem((int)StoreItemType.StoreItemType_Normal, book.ID, false, count);
                        ack.UpdateItemList.Add(new ProStoreItemUpdateInfo { Item = added.ToProto(), ChangeValue = (int)count });
                    }
                }
                // The chosen feat is kept at the rate the retire panel shows (the client's
                // CalcRetireFeatsReserveRate: the feat level's RetireReserveFeatRate times the sum of
                // ConfigableConst 52 in percent per blank feat book used and the sub rank's
                // RetireReserveFeatProbability); kept, the feats book of its level comes back.
                var kept = captain.Info.m_dynamicInfo.m_additionFeats.Find(f => f.ID == req.SelectedFeatsId);
                ServerConfigDataLoader.CommonLoader(dataRoot);
                var keptRow = kept != null ? ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainFeatsInfo(kept.ID) : null;
                var keepRate = keptRow == null ? 0 : new LBNpcCaptainFeats(keptRow, kept.Level).GetLevelConf().RetireReserveFeatRate
                    * (constants.Get(ConfigableConstId.COMMON_INFO_STAR_RETIREEXPRITEM_RATE_PERITEM) / 100.0 * req.UseExtraItemCount + (subRank != null ? subRank.RetireReserveFeatProbability : 0));
                var keptBook = kept != null ? ConfigDataFiles.ReadRows<ConfigDataNpcCaptainFeatsBookInfo>(dataRoot, "ConfigDataNpcCaptainFeatsBookInfo.asset", m_log)
                    .Find(row => row.FeatsId == kept.ID && row.FeatsLevel == kept.Level) : null;
                if (keptBook != null && keepRate > m_captainRandom.NextDouble())
                {
                    var added = character.ChangeStoreItem((int)StoreItemType.StoreItemType_FeatsBook, keptBook.ID, false, 1);
                    ack.UpdateItemList.Add(new ProStoreItemUpdateInfo { Item = added.ToProto(), ChangeValue = 1 });
                }
                character.HiredCaptains.Remove(captain);
            }
            m_log(string.Format("{0}: HiredCaptainRetireReq captain {1} -> {2}, {3}, {4} captains", m_name, req.CaptainInstanceId, ack.Result,
                string.Join(", ", ack.UpdateItemList.Select(u => "item " + u.Item.ItemInfo.ConfigId + " " + u.ChangeValue.ToString("+0;-0"))), character != null ? character.HiredCaptains.Count : 0));
            Send(ack);
        }

        /// <summary>
        /// The client's LBStaticHiredCaptain.AddExp: each level's LevelUpExp is spent in turn while
        /// the player's level allows the next; at the top level (LevelUpExp 0 or no next row) the
        /// rest is dropped.
        /// </summary>
        private static void AddCaptainExp(PlayerCharacter.HiredCaptain captain, int addExp, int playerLevel, Dictionary<int, ConfigDataNpcCaptainLevelInfo> levels)
        {
            var info = captain.Info.m_dynamicInfo;
            var level = info.m_level;
            var row = levels[level];
            long residue = addExp + info.m_exp;
            while (residue >= row.LevelUpExp)
            {
                residue -= row.LevelUpExp;
                if (row.NeedPlayerLevel > playerLevel)
                {
                    residue = row.LevelUpExp - 1;
                    break;
                }
                level++;
                if (!levels.TryGetValue(level, out row) || row.LevelUpExp == 0 || !levels.ContainsKey(level + 1))
                {
                    residue = 0;
                    break;
                }
            }
            info.m_level = level;
            info.m_exp = residue;
            captain.Version++;
        }

        private void OnHiredCaptainWingManSetReq(HiredCaptainWingManSetReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var wingMen = character.CaptainWingMen;
            var ack = new HiredCaptainWingManSetAck { CaptainInstanceId = req.CaptainInstanceId, SrcIndex = req.SrcIndex, DestIndex = req.DestIndex };
            var captain = character.HiredCaptains.Find(c => c.Info.m_staticInfo.m_instanceId == req.CaptainInstanceId);
            var ship = captain == null ? null : captain.Info.m_dynamicInfo.m_availableShipList.Find(s => s.m_npcCaptainShipId == captain.Info.m_dynamicInfo.m_currShipId);
            if (req.SrcIndex >= wingMen.Length || req.DestIndex >= wingMen.Length || (req.SrcIndex < 0 && req.DestIndex < 0) || req.SrcIndex == req.DestIndex)
            {
                ack.Result = -1331;
            }
            else if (captain == null)
            {
                ack.Result = -1332;
            }
            else if (captain.Info.IsInDelegateMission())
            {
                ack.Result = -1333;
            }
            else if (ship == null || ship.m_needRepair)
            {
                ack.Result = -1334;
            }
            else if (req.SrcIndex >= 0 ? wingMen[req.SrcIndex] != req.CaptainInstanceId : Array.IndexOf(wingMen, req.CaptainInstanceId) >= 0)
            {
                ack.Result = -1332;
            }
            else
            {
                var destCaptain = req.DestIndex >= 0 ? wingMen[req.DestIndex] : 0;
                if (req.SrcIndex >= 0)
                {
                    wingMen[req.SrcIndex] = destCaptain;
                }
                if (req.DestIndex >= 0)
                {
                    wingMen[req.DestIndex] = req.CaptainInstanceId;
                }
                // The captain's section moves on, so that a later login gets the slots again.
                captain.Version++;
            }
            m_log(string.Format("{0}: HiredCaptainWingManSetReq captain {1} slot {2} -> {3}: {4}, wingmen [{5}]", m_name, req.CaptainInstanceId, req.SrcIndex, req.DestIndex, ack.Result, string.Join(",", wingMen)));
            Send(ack);
        }

        private void OnHiredCaptainLearnFeatsBookReq(HiredCaptainLearnFeatsBookReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var captain = character != null ? character.HiredCaptains.Find(c => c.Info.m_staticInfo.m_instanceId == req.CaptainInstanceId) : null;
            var book = character != null ? character.StoreItems.Find(i => i.Index == req.FeatsBookItemIndex && i.Count > 0) : null;
            var dataRoot = m_settings.FindDataRoot();
            var bookRow = book == null || book.ItemType != (int)StoreItemType.StoreItemType_FeatsBook || book.Flag != 0 ? null
                : ConfigDataFiles.ReadRows<ConfigDataNpcCaptainFeatsBookInfo>(dataRoot, "ConfigDataNpcCaptainFeatsBookInfo.asset", m_log).Find(row => row.ID == book.ConfigId);
            var featsRow = bookRow == null ? null
                : ConfigDataFiles.ReadRows<ConfigDataNpcCaptainFeatsInfo>(dataRoot, "ConfigDataNpcCaptainFeatsInfo.asset", m_log).Find(row => row.ID == bookRow.FeatsId);
            var held = captain == null || bookRow == null ? null : captain.Info.m_dynamicInfo.m_additionFeats.Find(f => f.ID == bookRow.FeatsId);
            var ack = new HiredCaptainLearnFeatsBookAck { CaptainInstanceId = req.CaptainInstanceId, FeatsBookItemIndex = req.FeatsBookItemIndex };
            ack.Result = captain == null || captain.Info.IsInDelegateMission() || captain.Info.IsInStationWorking() ? HiredCaptainCannotAddExpError
                : bookRow == null ? -1324
                : featsRow == null || featsRow.FeatsType == NpcCaptainFeatsType.NpcCaptainFeatsType_Ship ? -1326
                : held != null && bookRow.FeatsLevel <= held.Level ? -1325 : 0;
            if (ack.Result == 0)
            {
                character.ChangeStoreItem(book.ItemType, book.ConfigId, book.IsBind, -1);
                if (held != null)
                {
                    held.Level = bookRow.FeatsLevel;
                }
                else
                {
                    captain.Info.AddAddtionFeats(new IdLevelInfo { ID = bookRow.FeatsId, Level = bookRow.FeatsLevel });
                }
                captain.Version++;
                ack.AdditionFeats.AddRange(captain.Info.m_dynamicInfo.m_additionFeats.Select(CommonLogicUtil.Convert2ProIdLevelInfo));
            }
            m_log(string.Format("{0}: HiredCaptainLearnFeatsBookReq captain {1} book index {2} (item {3}) -> {4}, feats [{5}]", m_name, req.CaptainInstanceId, req.FeatsBookItemIndex,
                book != null ? book.ConfigId : 0, ack.Result, captain != null ? string.Join(",", captain.Info.m_dynamicInfo.m_additionFeats.Select(f => f.ID + " lv" + f.Level)) : "-"));
            Send(ack);
        }

        private void SendHiredCaptains(PlayerInfoInitReq req, PlayerCharacter character)
        {
            var ntf = character.BuildHiredCaptainNtf(req.DSHiredCaptainVersionList);
            if (ntf != null)
            {
                Send(ntf);
            }
        }
    }
}
