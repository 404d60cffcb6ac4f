// Stand-in for the game server: the items a character has in its station's item store.
using System.Collections.Generic;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    public partial class PlayerCharacter
    {
        // The item store by slot index.
        public readonly List<ProStoreItemInfo> StoreItems = new List<ProStoreItemInfo>();

        /// <summary>
        /// Puts the item into the store: onto the slot that holds the same item, or a new slot.
        /// The slot as it is now, for the client's store update.
        /// </summary>
        public ProStoreItemInfo AddToItemStore(ProItemInfo item)
        {
            var slot = StoreItems.Find(s => !s.Deleted && s.ItemInfo.ItemType == item.ItemType && s.ItemInfo.ConfigId == item.ConfigId && s.ItemInfo.IsBind == item.IsBind);
            if (slot == null)
            {
                slot = new ProStoreItemInfo
                {
                    Index = StoreItems.Count,
                    ItemInfo = new ProItemInfo { ItemType = item.ItemType, ConfigId = item.ConfigId, IsBind = item.IsBind, InstanceId = item.InstanceId },
                };
                StoreItems.Add(slot);
            }
            slot.ItemInfo.Count += item.Count;
            slot.Version++;
            return slot;
        }
    }
}
