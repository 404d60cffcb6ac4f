// Stand-in for the game server: a guild's item store, and the compensations it gives out of it
// (or a member out of his own item store), kept in memory for the server's run.
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    public partial class AccountStore
    {
        public partial class Guild
        {
            // The guild's item store by slot index (a slot emptied stays, deleted).
            public readonly List<ProGuildStoreItemInfo> StoreItems = new List<ProGuildStoreItemInfo>();
            public uint StoreVersion = 1;
            public ulong LastStoreItemInstanceId;
        }

        /// <summary>
        /// The guild store of the member's guild as the client keeps it (one block from index 0).
        /// 0 or the client's "you have no guild".
        /// </summary>
        public int ListGuildStore(Account account, List<ProGuildStoreItemListInfo> blocks)
        {
            lock (m_lock)
            {
                Guild guild;
                if (!m_guilds.TryGetValue(account.Character.GuildId, out guild))
                {
                    return ErrorCode.ErrCodeGuildYouHaveNoGuild;
                }
                var block = new ProGuildStoreItemListInfo { StartIndex = 0, Version = guild.StoreVersion };
                block.ItemList.AddRange(guild.StoreItems);
                blocks.Add(block);
                return 0;
            }
        }

        /// <summary>
        /// Adds count (a negative count takes) of an item to the guild store: to the slot that holds
        /// it, else to the first empty slot, else to a new one. What the guild's productions and
        /// purchases bring in, and its compensations give out.
        /// </summary>
        public void ChangeGuildStoreItem(Guild guild, StoreItemType type, int configId, int count)
        {
            lock (m_lock)
            {
                var slot = guild.StoreItems.Find(i => !i.Deleted && i.ItemInfo.ItemType == (int)type && i.ItemInfo.ConfigId == configId)
                    ?? guild.StoreItems.Find(i => i.Deleted);
                if (slot == null)
                {
                    slot = new ProGuildStoreItemInfo { Index = guild.StoreItems.Count };
                    guild.StoreItems.Add(slot);
                }
                if (slot.Deleted || slot.ItemInfo == null)
                {
                    slot.ItemInfo = new ProItemInfo { ItemType = (int)type, ConfigId = configId, IsBind = true, InstanceId = ++guild.LastStoreItemInstanceId };
                }
                slot.ItemInfo.Count += count;
                slot.Deleted = slot.ItemInfo.Count <= 0;
                slot.Version++;
                guild.StoreVersion++;
            }
        }

        private static int GuildStoreCount(Guild guild, ProSimpleItemInfoWithCount item)
        {
            var slot = guild.StoreItems.Find(i => !i.Deleted && i.ItemInfo.ItemType == item.ItemType && i.ItemInfo.ConfigId == item.ConfigId);
            return slot != null ? slot.ItemInfo.Count : 0;
        }

        /// <summary>
        /// The supplies manager makes good an ongoing compensation out of the guild store: each lost
        /// item still waiting that the store holds in full leaves it for the member's item store
        /// (his updates, for his client); once none waits, the compensation is completed. 0, or
        /// the client's codes (-2186, -2187, -2195 when the store holds none of the items).
        /// </summary>
        public int ConfirmCompensation(Account account, ulong instanceId, DateTime now, out ProLossCompensation compensation, List<ProStoreItemUpdateInfo> ownerUpdates)
        {
            lock (m_lock)
            {
                Guild guild;
                int result = FindOngoingCompensation(account, instanceId, out guild, out compensation);
                if (result != 0)
                {
                    return result;
                }
                if (!HasGuildPermission(guild, account.GameUserId, GuildPermission.GuildPermission_GuildSuppliesManager))
                {
                    return ErrorCode.ErrCodeGuildPermissionDenied;
                }
                var owner = m_accounts[compensation.PlayerUserId].Character;
                var given = 0;
                foreach (var lost in compensation.LostItemList)
                {
                    var item = lost.Item.Item;
                    if (lost.CompensationStatus == (int)ItemCompensationStatus.WaitForCompensation && GuildStoreCount(guild, item) >= item.Count)
                    {
                        ChangeGuildStoreItem(guild, (StoreItemType)item.ItemType, item.ConfigId, -item.Count);
                        ownerUpdates.AddRange(owner.ChangeItemCount((StoreItemType)item.ItemType, item.ConfigId, item.Count));
                        MarkCompensated(lost, ItemCompensationDonatorType.Guild, guild.Name, now);
                        given++;
                    }
                }
                if (given == 0)
                {
                    return ErrorCode.ErrCodeGuildLossCompensationNothingToCompensate;
                }
                CompleteIfDone(guild, compensation, now);
                return 0;
            }
        }

        /// <summary>
        /// A member gives one lost item of another member's compensation out of his own item store
        /// (his updates and the owner's, for their clients). 0, or the client's codes (-2192 for
        /// his own, -2189 for no such item, -2190 for one made good, -2191 when he lacks it).
        /// </summary>
        public int DonateCompensation(Account account, ulong instanceId, int itemIndex, DateTime now, out ProLossCompensation compensation,
            List<ProStoreItemUpdateInfo> donorUpdates, List<ProStoreItemUpdateInfo> ownerUpdates)
        {
            lock (m_lock)
            {
                Guild guild;
                int result = FindOngoingCompensation(account, instanceId, out guild, out compensation);
                if (result != 0)
                {
                    return result;
                }
                if (compensation.PlayerUserId == account.GameUserId)
                {
                    return ErrorCode.ErrCodeGuildLossCompensationSelfDonateImpossible;
                }
                if (itemIndex < 0 || itemIndex >= compensation.LostItemList.Count)
                {
                    return ErrorCode.ErrCodeGuildLossCompensationItemNotExists;
                }
                var lost = compensation.LostItemList[itemIndex];
                if (lost.CompensationStatus != (int)ItemCompensationStatus.WaitForCompensation)
                {
                    return ErrorCode.ErrCodeGuildLossCompensationItemStatusNotCorrect;
                }
                var item = lost.Item.Item;
                var donor = account.Character;
                if (donor.GetItemCount((StoreItemType)item.ItemType, item.ConfigId) < item.Count)
                {
                    return ErrorCode.ErrCodeGuildLossCompensationNothingToDonate;
                }
                donorUpdates.AddRange(donor.ChangeItemCount((StoreItemType)item.ItemType, item.ConfigId, -item.Count));
                ownerUpdates.AddRange(m_accounts[compensation.PlayerUserId].Character.ChangeItemCount((StoreItemType)item.ItemType, item.ConfigId, item.Count));
                MarkCompensated(lost, ItemCompensationDonatorType.Player, donor.Name, now);
                CompleteIfDone(guild, compensation, now);
                return 0;
            }
        }

        private int FindOngoingCompensation(Account account, ulong instanceId, out Guild guild, out ProLossCompensation compensation)
        {
            compensation = null;
            if (!m_guilds.TryGetValue(account.Character.GuildId, out guild))
            {
                return ErrorCode.ErrCodeGuildYouHaveNoGuild;
            }
            compensation = guild.Compensations.Find(c => c.InstanceId == instanceId);
            if (compensation == null)
            {
                return ErrorCode.ErrCodeGuildLossCompensationNotExists;
            }
            return compensation.CompensationStatus == (int)CompensationStatus.Ongoing ? 0 : ErrorCode.ErrCodeGuildLossCompensationStatusNotCorrect;
        }

        private static void MarkCompensated(ProLostItem lost, ItemCompensationDonatorType donatorType, string donatorName, DateTime now)
        {
            lost.CompensationStatus = (int)ItemCompensationStatus.CompensationDone;
            lost.CompensationDonatorType = (int)donatorType;
            lost.CompensationDonatorName = donatorName;
            lost.CompensationTime = now.Ticks;
        }

        // A compensation none of whose items waits any more is completed (and its kill record).
        private void CompleteIfDone(Guild guild, ProLossCompensation compensation, DateTime now)
        {
            if (!compensation.LostItemList.Exists(l => l.CompensationStatus == (int)ItemCompensationStatus.WaitForCompensation))
            {
                compensation.CompensationStatus = (int)CompensationStatus.Closed;
                compensation.CompensationCloseReason = (int)CompensationCloseReason.Completed;
                compensation.CompensationCloseTime = now.Ticks;
                var owner = m_accounts[compensation.PlayerUserId].Character;
                var record = owner.KillRecords.Find(r => r.LostShipInstanceId != 0 && r.Time == compensation.KillTime);
                if (record != null)
                {
                    record.CompensationStatus = (int)CompensationStatus.Closed;
                    owner.KillRecordVersion++;
                }
            }
            guild.CompensationListVersion++;
        }
    }
}
