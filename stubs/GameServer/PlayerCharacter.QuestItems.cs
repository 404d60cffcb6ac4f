// Stand-in for the game server: the item store and currencies as quests (and mail attachments) use them: items handed in, items given as rewards.
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    public partial class PlayerCharacter
    {
        public int GetItemCount(StoreItemType type, int configId)
        {
            long count = 0;
            foreach (var item in StoreItems)
            {
                if (item.ItemType == (int)type && item.ConfigId == configId && item.Count > 0)
                {
                    count += item.Count;
                }
            }
            return (int)count;
        }

        /// <summary>
        /// Adds (change &gt; 0) to the item's slot of the item store or takes (change &lt; 0)
        /// from it (ChangeStoreItem); the store's updates as the client reads them
        /// (StoreItemUpdateNtf), none when nothing changed.
        /// </summary>
        public List<ProStoreItemUpdateInfo> ChangeItemCount(StoreItemType type, int configId, int change)
        {
            var updates = new List<ProStoreItemUpdateInfo>();
            if (change == 0 || (change < 0 && GetItemCount(type, configId) <= 0))
            {
                return updates;
            }
            var item = ChangeStoreItem((int)type, configId, false, change);
            updates.Add(new ProStoreItemUpdateInfo { ChangeValue = change, Item = item.ToProto() });
            return updates;
        }

        public void AddCurrency(CurrencyType type, int count)
        {
            ChangeCurrency(type, count);
        }
    }
}
