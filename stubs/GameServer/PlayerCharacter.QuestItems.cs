// Stand-in for the game server: the character's mother ship store as far as quests use it (items handed in, items given as rewards), and its currencies.
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    public partial class PlayerCharacter
    {
        /// <summary>
        /// One stack of the mother ship store: its store index (from 0, in the order stacks
        /// were made), its item and its version, moved on by each change.
        /// </summary>
        public class StoreItem
        {
            public int Index;
            public ulong InstanceId;
            public StoreItemType Type;
            public int ConfigId;
            public int Count;
            public uint Version;
        }

        public readonly List<StoreItem> StoreItems = new List<StoreItem>();

        public int GetItemCount(StoreItemType type, int configId)
        {
            var count = 0;
            foreach (var item in StoreItems)
            {
                if (item.Type == type && item.ConfigId == configId)
                {
                    count += item.Count;
                }
            }
            return count;
        }

        /// <summary>
        /// Adds (change &gt; 0) to the stack of the item, made when there is none, or takes
        /// (change &lt; 0) from it; a stack that empties is deleted. The store's updates as the
        /// client reads them (StoreItemUpdateNtf).
        /// </summary>
        public List<ProStoreItemUpdateInfo> ChangeItemCount(StoreItemType type, int configId, int change)
        {
            var updates = new List<ProStoreItemUpdateInfo>();
            var item = StoreItems.Find(i => i.Type == type && i.ConfigId == configId && i.Count > 0);
            if (item == null && change > 0)
            {
                item = new StoreItem { Index = StoreItems.Count, InstanceId = (ulong)(StoreItems.Count + 1), Type = type, ConfigId = configId };
                StoreItems.Add(item);
            }
            if (item == null || change == 0)
            {
                return updates;
            }
            item.Count += change;
            item.Version++;
            updates.Add(new ProStoreItemUpdateInfo
            {
                ChangeValue = change,
                Item = new ProStoreItemInfo
                {
                    Index = item.Index,
                    Version = item.Version,
                    Deleted = item.Count <= 0,
                    ItemInfo = new ProItemInfo { ItemType = (int)type, ConfigId = configId, Count = item.Count, InstanceId = item.InstanceId },
                },
            });
            return updates;
        }

        public void AddCurrency(CurrencyType type, int count)
        {
            switch (type)
            {
                case CurrencyType.CurrencyType_BindMoney:
                    BindMoney += (ulong)count;
                    break;
                case CurrencyType.CurrencyType_TradeMoney:
                    TradeMoney += (ulong)count;
                    break;
                case CurrencyType.CurrencyType_RealMoney:
                    RealMoney += (ulong)count;
                    break;
            }
        }
    }
}
