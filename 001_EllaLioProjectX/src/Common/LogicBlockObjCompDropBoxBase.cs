/*
 * Holds one drop box's per-player loot, and lets each player check, take from or clear their own
 * entry by game user id. Initialize stores the drop info, derives the box rank from the best item
 * across all entries, and then asks the subclass for the name. Picking reduces or removes items in
 * place and drops a player's entry once it has no items left.
 */
namespace EllaLio.ProjectX.Common
{
    using System;
    using EllaLio.ConfigData;
    using System.Collections.Generic;

    [Serializable]
    public abstract class LogicBlockObjCompDropBoxBase
    {
        protected string m_name;
        protected RankType m_rank;
        protected SubRankType m_subRank;
        protected ILBSpaceDropBox m_ownerBox;
        /// <summary>
        /// Shared drop data; the pick and clear methods change its lists directly.
        /// </summary>
        protected DropInfo m_info;

        protected LogicBlockObjCompDropBoxBase()
        {
        }

        public virtual bool Initialize(DropInfo info, ILBSpaceDropBox owner)
        {
            this.m_ownerBox = owner;
            this.m_info = info;
            // Runs before InitBoxName, so the subclass sees m_rank and m_subRank already set.
            this.InitBoxRank();
            this.InitBoxName();
            return true;
        }

        /// <summary>
        /// Scans every item of every player's entry for the highest rank; with no items, both
        /// values stay at Invalid. The sub-rank is only checked when an item raises the rank, and
        /// it only replaces a lower stored sub-rank. Example: items (rank 1, sub 2) then (rank 3,
        /// sub 4) end at rank 3, sub 4.
        /// </summary>
        private void InitBoxRank()
        {
            RankType maxRank;
            SubRankType maxSubRank;
            object itemConfigData = null;
            RankType storeItemRank;
            SubRankType storeItemSubRank;
            maxRank = RankType.RankType_Invalid;
            maxSubRank = SubRankType.SubRankType_Invalid;
            foreach (DropInfo4SinglePlayer current in this.m_info.m_dorpList)
            {
                foreach (ItemInfo info in current.m_itemList)
                {
                    itemConfigData = LBStoreItem.GetStoreItemConfigData(info.m_configId, info.m_type);
                    storeItemRank = LBStoreItem.GetStoreItemRank(itemConfigData);
                    if (storeItemRank > maxRank)
                    {
                        maxRank = storeItemRank;
                        storeItemSubRank = LBStoreItem.GetStoreItemSubRank(itemConfigData);
                        if (storeItemSubRank > maxSubRank)
                        {
                            maxSubRank = storeItemSubRank;
                        }
                    }
                }
            }
            this.m_rank = maxRank;
            this.m_subRank = maxSubRank;
        }

        /// <summary>
        /// Matches the owner id by string equality and returns true as soon as one entry belongs to
        /// the player.
        /// </summary>
        public bool IsAvailable4Player(string playerGameUserId)
        {
            foreach (DropInfo4SinglePlayer current in this.m_info.m_dorpList)
            {
                if (playerGameUserId == current.m_ownerPlayerGameUserId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the stored list itself, not a copy, or null when the player has no entry.
        /// </summary>
        public List<ItemInfo> GetDropItemList4Player(string playerGameUserId)
        {
            foreach (DropInfo4SinglePlayer current in this.m_info.m_dorpList)
            {
                if (playerGameUserId == current.m_ownerPlayerGameUserId)
                {
                    return current.m_itemList;
                }
            }
            return null;
        }

        public DropInfo GetDropInfo() => 
            this.m_info;

        public string GetName() => 
            this.m_name;

        public SubRankType GetSubRank() => 
            this.m_subRank;

        /// <summary>
        /// Only the first item in the player's entry with the same config id, type and bind flag is
        /// changed. Example: a stored count of 5 picked with 3 leaves 2, and picked with 5 or more
        /// the item is removed. The result tells whether such an item was found.
        /// </summary>
        public virtual bool PickItem(StoreItemType itemType, int itemId, int count, bool isBind, string playerGameUserId)
        {
            bool flag;
            flag = false;
            foreach (DropInfo4SinglePlayer current in this.m_info.m_dorpList)
            {
                if (current.m_ownerPlayerGameUserId != playerGameUserId)
                {
                    continue;
                }
                foreach (ItemInfo info in current.m_itemList)
                {
                    if (((itemId == info.m_configId) && (itemType == info.m_type)) && (isBind == info.m_isBind))
                    {
                        if (info.m_count <= count)
                        {
                            // Removing an item inside the foreach ends that enumeration, so the
                            // break below must follow at once.
                            current.m_itemList.Remove(info);
                        }
                        else
                        {
                            info.m_count -= count;
                        }
                        flag = true;
                        break;
                    }
                }
                // An entry left with no items is removed, and the outer loop stops at once for the
                // same enumeration reason.
                if (current.m_itemList.Count == 0)
                {
                    this.m_info.m_dorpList.Remove(current);
                    break;
                }
            }
            return flag;
        }

        public void ClearDropItem4Player(string playerGameUserId)
        {
            // Removes only the first entry owned by the player; the break is needed right after
            // removing inside the foreach.
            foreach (DropInfo4SinglePlayer current in this.m_info.m_dorpList)
            {
                if (playerGameUserId == current.m_ownerPlayerGameUserId)
                {
                    this.m_info.m_dorpList.Remove(current);
                    break;
                }
            }
        }

        protected abstract void InitBoxName();
    }
}
