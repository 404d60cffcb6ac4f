// Stand-in for the game server: the character's crack boxes (the mother ship's crack panel).
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    /// <summary>
    ///   CrackQueueAddBoxReq -> CrackQueueAddBoxAck: by the client's own check
    ///       (LogicBlockCrackBase.CheckCrackQueueAddBox, its order and codes): a crack box in the
    ///       item store at the index, else -1533; the queue and the cracked boxes filling the
    ///       slots -1534. One box leaves its stack for a slot of its own marked Cracking (the
    ///       client's SuspendItem) and joins the queue; the first box of an empty queue cracks
    ///       from now for its CrackTimeCost.
    ///   CrackQueueRemoveBoxReq -> CrackQueueRemoveBoxAck: by LogicBlockCrackBase.
    ///       CheckCrackQueueRemoveBox: a box not in the queue -1535, the box cracking at its head
    ///       -1536. The box leaves the queue and its slot for its stack in the item store (the
    ///       client's ResumeItem at the ack's index and instance id).
    ///   At the head box's end time it is cracked (CrackCompleteNtf) and the next box starts then.
    ///   CrackedBoxGetRewardReq -> CrackedBoxGetRewardAck: a cracked box (else -1539) leaves the
    ///       store and gives one of each item of its ConfigDataItemDropInfo row (the row of the
    ///       box's id), the ack's updates.
    ///   CrackSlotExtendReq -> CrackSlotExtendAck: by LogicBlockCrackBase.CheckCrackSlotExtend: an
    ///       index past the slots to buy (4 and 5) -1530, not the next slot -1531, its price
    ///       (CalcCrackSlotExtendRealmMoneyCost) in real money -1532. The price goes and the slot
    ///       is added (the client takes the same on the ack).
    ///   CrackSpeedUpByRealMoneyReq -> CrackSpeedUpByRealMoneyAck: by LogicBlockCrackBase.
    ///       CheckCrackSpeedUpByRealMoney: a box in the queue -1537, its price (the head's slot
    ///       time, another box's crack time, CalcRealMoneyCostByCrackingTime) in real money -1538.
    ///       The price goes and the box is cracked now (CrackCompleteNtf before the ack: the client
    ///       asks for its rewards on the ack); a head box's successor cracks from now.
    ///   PlayerInfoInitReq: DSPlayerCrackInfoNtf with the slots when the client's version is old.
    ///   A box cracks (CrackCompleteNtf) only once the client holds its data.
    /// </summary>
    public partial class ClientSession
    {
        public const int CrackBoxError = -1533;
        public const int CrackQueueFullError = -1534;
        public const int CrackQueueBoxError = -1535;
        public const int CrackQueueHeadError = -1536;
        public const int CrackedBoxError = -1539;
        public const int CrackSpeedUpBoxError = -1537;
        public const int CrackSpeedUpRealMoneyError = -1538;

        private bool HandleProductionCrack(PlayerCharacter character, object msg, DateTime now)
        {
            if (msg is CrackQueueAddBoxReq add)
            {
                var crack = character.Crack;
                var item = character.StoreItems.Find(i => i.Index == add.StoreItemIndex && i.Count > 0 && i.Flag == 0);
                var box = item != null && item.ItemType == (int)StoreItemType.StoreItemType_CrackBox ? CrackBoxRow(item.ConfigId) : null;
                var ack = new CrackQueueAddBoxAck { StoreItemIndex = add.StoreItemIndex };
                if (box == null)
                {
                    ack.Result = CrackBoxError;
                }
                else if (crack.m_availableSlotCount <= crack.m_inQueueItemIndexList.Count + character.CrackedBoxes.Count)
                {
                    ack.Result = CrackQueueFullError;
                }
                else
                {
                    var suspended = character.SuspendItem(item, (uint)ItemSuspendReason.Cracking);
                    if (crack.m_inQueueItemIndexList.Count == 0)
                    {
                        crack.m_startTime = now;
                        crack.m_endTime = now.AddSeconds(box.CrackTimeCost);
                    }
                    crack.m_inQueueItemIndexList.Add(suspended.Index);
                    character.CrackVersion++;
                    ack.SuspendBoxItemIndex = suspended.Index;
                    ack.SuspendBoxItemInstanceId = suspended.InstanceId;
                }
                m_log(string.Format("{0}: CrackQueueAddBoxReq item {1} -> {2}{3}", m_name, add.StoreItemIndex, ack.Result,
                    ack.Result != 0 ? "" : crack.m_inQueueItemIndexList.Count == 1
                    ? string.Format(", box {0} at {1} cracks in {2:0} s", item.ConfigId, ack.SuspendBoxItemIndex, (crack.m_endTime - now).TotalSeconds)
                    : string.Format(", box {0} at {1} waits in the queue at place {2}", item.ConfigId, ack.SuspendBoxItemIndex, crack.m_inQueueItemIndexList.Count)));
                Send(ack);
                return true;
            }
            if (msg is CrackQueueRemoveBoxReq remove)
            {
                var queue = character.Crack.m_inQueueItemIndexList;
                var place = queue.IndexOf(remove.BoxItemIndex);
                var item = character.StoreItems.Find(i => i.Index == remove.BoxItemIndex);
                var ack = new CrackQueueRemoveBoxAck { BoxItemIndex = remove.BoxItemIndex };
                // LogicBlockCrackBase.CheckCrackQueueRemoveBox's order: in the queue, not the box
                // cracking at its head, then the item store's CheckResumeItem (the stand-in's store
                // has no size limit).
                ack.Result = place == -1 ? CrackQueueBoxError
                    : place == 0 ? CrackQueueHeadError
                    : item == null ? (int)ErrorCodes.ArgumentError
                    : item.Count < 1 ? (int)ErrorCodes.ItemStore_CountNotEnough : 0;
                if (ack.Result == 0)
                {
                    // The box leaves its slot for its stack in the store (the client's ResumeItem).
                    queue.RemoveAt(place);
                    character.CrackVersion++;
                    item.Count = 0;
                    item.Flag = 0;
                    item.Version++;
                    var resumed = character.ChangeStoreItem(item.ItemType, item.ConfigId, item.IsBind, 1);
                    ack.ResumeBoxItemIndex = resumed.Index;
                    ack.ResumeBoxItemInstanceId = resumed.InstanceId;
                }
                m_log(string.Format("{0}: CrackQueueRemoveBoxReq box {1} -> {2}{3}", m_name, remove.BoxItemIndex, ack.Result,
                    ack.Result == 0 ? string.Format(", box {0} back into the item store at {1}, {2} in the queue", item.ConfigId, ack.ResumeBoxItemIndex, queue.Count) : ""));
                Send(ack);
                return true;
            }
            if (msg is CrackedBoxGetRewardReq reward)
            {
                var ack = new CrackedBoxGetRewardAck { BoxItemIndex = reward.BoxItemIndex };
                var item = character.CrackedBoxes.Contains(reward.BoxItemIndex) ? character.StoreItems.Find(i => i.Index == reward.BoxItemIndex && i.Count > 0) : null;
                if (item == null)
                {
                    ack.Result = CrackedBoxError;
                }
                else
                {
                    character.CrackedBoxes.Remove(reward.BoxItemIndex);
                    character.CrackVersion++;
                    item.Count = 0;
                    item.Flag = 0;
                    item.Version++;
                    var drop = ProductionRows<ConfigDataItemDropInfo>("ConfigDataItemDropInfo.asset").Find(r => r.ID == item.ConfigId);
                    foreach (var entry in drop != null ? drop.UIShowItemList : new List<ItemDropInfoUIShowItemList>())
                    {
                        ack.ItemUpdateList.AddRange(character.ChangeItemCount(entry.type, entry.configId, 1));
                    }
                }
                m_log(string.Format("{0}: CrackedBoxGetRewardReq box {1} -> {2}{3}", m_name, reward.BoxItemIndex, ack.Result,
                    ack.Result == 0 ? ", " + string.Join(", ", ack.ItemUpdateList.Select(u => string.Format("item {0} x{1}", u.Item.ItemInfo.ConfigId, u.ChangeValue))) + " into the item store" : ""));
                Send(ack);
                return true;
            }
            if (msg is CrackSlotExtendReq extend)
            {
                var crack = character.Crack;
                var ack = new CrackSlotExtendAck { ExtendIndex = extend.ExtendIndex };
                ServerConfigDataLoader.CommonLoader(m_settings.FindDataRoot());
                if (extend.ExtendIndex < 4 || extend.ExtendIndex >= 6)
                {
                    ack.Result = ErrorCode.ErrCodeCrackSlotExtendIndexError;
                }
                else if (crack.m_availableSlotCount != extend.ExtendIndex)
                {
                    ack.Result = ErrorCode.ErrCodeCrackSlotExtendCurrentIndexError;
                }
                else
                {
                    ack.RealMoneyCost = new LogicBlockCrackBase().CalcCrackSlotExtendRealmMoneyCost(extend.ExtendIndex);
                    ack.Result = character.GetCurrency(CurrencyType.CurrencyType_RealMoney) < (ulong)ack.RealMoneyCost ? ErrorCode.ErrCodeCrackSlotExtendRealMoneyNotEnough : 0;
                }
                if (ack.Result == 0)
                {
                    character.ChangeCurrency(CurrencyType.CurrencyType_RealMoney, -ack.RealMoneyCost);
                    crack.m_availableSlotCount++;
                    character.CrackVersion++;
                }
                m_log(string.Format("{0}: CrackSlotExtendReq extendIndex {1} -> {2}, real money {3}{4}", m_name, extend.ExtendIndex, ack.Result, ack.RealMoneyCost,
                    ack.Result == 0 ? string.Format(", {0} slots", crack.m_availableSlotCount) : ""));
                Send(ack);
                return true;
            }
            if (msg is CrackSpeedUpByRealMoneyReq speedUp)
            {
                var crack = character.Crack;
                var place = crack.m_inQueueItemIndexList.IndexOf(speedUp.BoxItemIndex);
                var item = place == -1 ? null : character.StoreItems.Find(i => i.Index == speedUp.BoxItemIndex && i.ItemType == (int)StoreItemType.StoreItemType_CrackBox);
                var ack = new CrackSpeedUpByRealMoneyAck();
                if (item == null)
                {
                    ack.Result = CrackSpeedUpBoxError;
                }
                else
                {
                    ServerConfigDataLoader.CommonLoader(m_settings.FindDataRoot());
                    ack.RealMoneyCost = new LogicBlockCrackBase().CalcRealMoneyCostByCrackingTime(place == 0
                        ? (crack.m_endTime - crack.m_startTime).TotalSeconds : CrackBoxRow(item.ConfigId).CrackTimeCost);
                    ack.Result = character.GetCurrency(CurrencyType.CurrencyType_RealMoney) < (ulong)ack.RealMoneyCost ? CrackSpeedUpRealMoneyError : 0;
                }
                m_log(string.Format("{0}: CrackSpeedUpByRealMoneyReq box {1} -> {2}, real money {3}", m_name, speedUp.BoxItemIndex, ack.Result, ack.RealMoneyCost));
                if (ack.Result == 0)
                {
                    character.ChangeCurrency(CurrencyType.CurrencyType_RealMoney, -ack.RealMoneyCost);
                    if (place == 0)
                    {
                        // The head box ends now and the next cracks from now (the client's
                        // CrackCompleteNtf starts it from its time).
                        crack.m_endTime = now;
                        CrackHeadBox(character);
                    }
                    else
                    {
                        // A box behind the head leaves the queue; the head's time runs on.
                        crack.m_inQueueItemIndexList.RemoveAt(place);
                        character.CrackedBoxes.Add(speedUp.BoxItemIndex);
                        character.CrackVersion++;
                        m_log(string.Format("{0}: crack box at {1} is cracked", m_name, speedUp.BoxItemIndex));
                        Send(new CrackCompleteNtf { BoxItemIndex = speedUp.BoxItemIndex });
                    }
                }
                Send(ack);
                return true;
            }
            return HandleProductionDevelopment(character, msg);
        }

        private void TickProductionCrack(DateTime now)
        {
            // A box cracked while the client was away is told once the client holds its data (the
            // player info init), as the other notices wait.
            var character = m_account == null || IsClosed || !m_playerInfoInited ? null : m_store.GetCharacter(m_account);
            var crack = character == null ? null : character.Crack;
            if (crack == null || crack.m_inQueueItemIndexList.Count == 0 || crack.m_endTime > now)
            {
                return;
            }
            CrackHeadBox(character);
        }

        /// <summary>
        /// The head box is cracked at its end time (CrackCompleteNtf) and the next box cracks from it.
        /// </summary>
        private void CrackHeadBox(PlayerCharacter character)
        {
            var crack = character.Crack;
            var boxIndex = crack.m_inQueueItemIndexList[0];
            crack.m_inQueueItemIndexList.RemoveAt(0);
            character.CrackedBoxes.Add(boxIndex);
            // The next box cracks from this one's end (LogicBlockCrackBase.CrackCompleteImpl).
            var next = crack.m_inQueueItemIndexList.Count > 0 ? character.StoreItems.Find(i => i.Index == crack.m_inQueueItemIndexList[0]) : null;
            crack.m_startTime = next != null ? crack.m_endTime : DateTime.MaxValue;
            crack.m_endTime = next != null ? crack.m_endTime.AddSeconds(CrackBoxRow(next.ConfigId).CrackTimeCost) : DateTime.MaxValue;
            character.CrackVersion++;
            m_log(string.Format("{0}: crack box at {1} is cracked", m_name, boxIndex));
            Send(new CrackCompleteNtf { BoxItemIndex = boxIndex });
        }

        private ConfigDataCrackBoxInfo CrackBoxRow(int id)
        {
            return ProductionRows<ConfigDataCrackBoxInfo>("ConfigDataCrackBoxInfo.asset").Find(r => r.ID == id);
        }

        private void SendProductionCrack(PlayerInfoInitReq req, PlayerCharacter character)
        {
            if (req.DSCrackVersion != character.CrackVersion)
            {
                var crack = character.Crack;
                var ntf = new DSPlayerCrackInfoNtf
                {
                    Version = character.CrackVersion,
                    AvailableSlotCount = crack.m_availableSlotCount,
                    StartTime = crack.m_startTime.Ticks,
                    EndTime = crack.m_endTime.Ticks,
                };
                ntf.InQueueItemIndexList.AddRange(crack.m_inQueueItemIndexList);
                ntf.CrackedBoxList.AddRange(character.CrackedBoxes);
                Send(ntf);
            }
        }
    }
}
