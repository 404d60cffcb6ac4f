/*
 * Keeps the player's store items, item freezing times, store recommendation marks, kill records
 * and mail as data sections, plus containers that join those sections for lookup. Each container's
 * Initialize concatenates its sections' lists, in the order given, into one flat list and keeps
 * the section list itself. New store items and kill records are appended to the flat list and also
 * to the last section, or to a fresh section once that one is full. The store container forwards
 * all freezing-time calls to the section passed to Initialize. Mail is read only by index in the
 * shown code, and its titles and bodies have sensitive words masked when the section is filled
 * from the protocol message.
 */
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext : PlayerContextBase, ILBPlayerContext, ILBPlayerContextClient, IPlayerInfoProvider, ILBClientCustomDataDCProvider, ILBPlayerContextDCProvider, ILBPlayerContextLBProvider, ILBPlayerContextLBProviderClient, ILBPlayerContextDCProviderClient
    {
        public partial class DataSectionItemFreezingTime : DataSection
        {
            /// <summary>
            /// Freezing times are stored in two levels: the outer map is keyed by item type, using
            /// the comparer from the UI utility, and each inner map goes from item id to expiry
            /// time.
            /// </summary>
            public DataSectionItemFreezingTime()
            {
                m_itemFreezingTimeMap = new Dictionary<StoreItemType, Dictionary<int, DateTime>>(new Runtime.UI.CommonEnumComparerUtil.StoreItemTypeComparer());
            }

            public void InitDataSectionItemFreezingTime(PlayerFreezingItemListInfoNtf ntf)
            {
                // The map is cleared first, so after init it holds only the entries in this
                // notification and nothing carried over from before.
                m_itemFreezingTimeMap.Clear();
                foreach (var freezingItemInfo in ntf.InfoList)
                {
                    // ExpiryTime is read as ticks. If the list holds the same type and id twice,
                    // the later of the two times is kept, because UpdateItemFreezingTime never
                    // moves a time earlier.
                    UpdateItemFreezingTime((StoreItemType)freezingItemInfo.Type, freezingItemInfo.Id,
                        new DateTime(freezingItemInfo.ExpiryTime));
                }
            }

            /// <summary>
            /// An existing time is only ever pushed later. For example, with 12:00 stored, a call
            /// with 11:00 is ignored and a call with 13:00 replaces it. A missing type gets a new
            /// inner map that holds just this entry.
            /// </summary>
            public void UpdateItemFreezingTime(StoreItemType itemType, int itemId, DateTime itemFreezingTime)
            {
                var mapItems = default(Dictionary<int, DateTime>);
                if (m_itemFreezingTimeMap.TryGetValue(itemType, out mapItems))
                {
                    DateTime oldFreezingTime;
                    // Short-circuit order matters: when the id is absent, the comparison is
                    // skipped and the time is written straight in.
                    if (!mapItems.TryGetValue(itemId, out oldFreezingTime) || oldFreezingTime < itemFreezingTime)
                    {
                        mapItems[itemId] = itemFreezingTime;
                    }
                }
                else
                {
                    mapItems = new Dictionary<int, DateTime>();
                    mapItems[itemId] = itemFreezingTime;
                    m_itemFreezingTimeMap[itemType] = mapItems;
                }
            }

            /// <summary>
            /// An unknown type or id returns DateTime.MinValue, which is earlier than any real
            /// time, so a missing entry compares as already past.
            /// </summary>
            public DateTime GetItemFreezingTime(StoreItemType itemType, int itemId)
            {
                var mapItems = default(Dictionary<int, DateTime>);
                var itemFreezingTime = default(DateTime);
                if (m_itemFreezingTimeMap.TryGetValue(itemType, out mapItems) && 
                    mapItems.TryGetValue(itemId, out itemFreezingTime))
                {
                    return itemFreezingTime;
                }

                return DateTime.MinValue;
            }

            /// <summary>
            /// Removing an id that is not present does nothing. When an inner map becomes empty it
            /// is dropped, so the outer map holds only types that still have entries.
            /// </summary>
            public void RemoveItemFreezingTime(StoreItemType itemType, int itemId)
            {
                var mapItems = default(Dictionary<int, DateTime>);
                if (m_itemFreezingTimeMap.TryGetValue(itemType, out mapItems))
                {
                    mapItems.Remove(itemId);
                    if (mapItems.Count == 0)
                    {
                        m_itemFreezingTimeMap.Remove(itemType);
                    }
                }
            }

            /// <summary>
            /// Returns the live map, not a copy, so any change a caller makes alters this section's
            /// state directly.
            /// </summary>
            public Dictionary<StoreItemType, Dictionary<int, DateTime>> GetItemFreezingTimeMap()
            {
                return m_itemFreezingTimeMap;
            }
        }

        /// <summary>
        /// Store items are shown as one flat list, while storage is split into sections of at most
        /// 10 items, each marked by the flat index of its first item.
        /// </summary>
        [Serializable]
        public class ItemStoreDataContainerDefault : IItemStoreDataContainer
        {
            public List<StoreItemInfo> m_itemList = new List<StoreItemInfo>();
            private List<DataSectionItemStoreInfo> m_dsItemStoreInfoList = new List<DataSectionItemStoreInfo>();
            private DataSectionItemFreezingTime m_dsItemFreezingTime = null;

            /// <summary>
            /// Positions in the flat list come from concatenation order, so indices only match each
            /// section's m_startIndex when the sections arrive sorted by start index.
            /// </summary>
            public bool Initialize(List<DataSectionItemStoreInfo> dsItemStoreInfoList, DataSectionItemFreezingTime dsItemFreezingTime)
            {
                m_itemList.Clear();
                foreach (DataSectionItemStoreInfo dsItemStoreInfo in dsItemStoreInfoList)
                {
                    m_itemList.AddRange(dsItemStoreInfo.m_itemList);
                }

                // The caller's list object is kept, not copied, so sections that
                // CreateEmptyStoreItemInfo adds later also show up in that caller's list.
                m_dsItemStoreInfoList = dsItemStoreInfoList;
                // Stays null until Initialize runs, and every freezing-time method dereferences
                // it, so those methods throw a NullReferenceException if called earlier.
                m_dsItemFreezingTime = dsItemFreezingTime;

                return true;
            }

            public List<StoreItemInfo> GetStoreItemInfoList()
            {
                return m_itemList;
            }

            /// <summary>
            /// Any negative or too-large index gives null instead of throwing.
            /// </summary>
            public StoreItemInfo GetStoreItemInfoByIndex(int index)
            {
                if (index >= 0 && m_itemList.Count > index)
                {
                    return m_itemList[index];
                }

                return null;
            }

            /// <summary>
            /// The new item's index is the flat count before it is added. Example: with 23 items,
            /// the new item gets index 23 and joins the section starting at 20, which held 3 items.
            /// With 30 items, that section is full at 10, so a new section starting at 30 is
            /// created.
            /// </summary>
            public StoreItemInfo CreateEmptyStoreItemInfo()
            {
                var storeItemInfo = new StoreItemInfo();
                storeItemInfo.m_index = m_itemList.Count;
                m_itemList.Add(storeItemInfo);

                var dsItemStoreInfo = default(DataSectionItemStoreInfo);
                if (m_dsItemStoreInfoList.Count > 0)
                {
                    dsItemStoreInfo = m_dsItemStoreInfoList[m_dsItemStoreInfoList.Count - 1];
                }

                // The limit of 10 per section has to match the +10 range used in
                // GetDataSectionItemStoreByItemIndex, or lookups would miss items.
                if (dsItemStoreInfo == null || dsItemStoreInfo.m_itemList.Count >= 10)
                {
                    var newDsInfo = new DataSectionItemStoreInfo();
                    newDsInfo.m_startIndex = storeItemInfo.m_index;
                    newDsInfo.m_itemList.Add(storeItemInfo);
                    m_dsItemStoreInfoList.Add(newDsInfo);
                }
                else
                {
                    dsItemStoreInfo.m_itemList.Add(storeItemInfo);
                }
                return storeItemInfo;
            }

            /// <summary>
            /// Each UpdateStoreItemInfo overload indexes m_itemList directly, so an out-of-range
            /// index throws ArgumentOutOfRangeException. Each one increments m_version after
            /// changing the item.
            /// </summary>
            public void UpdateStoreItemInfo(int itemIndex, ItemInfo itemInfo, bool isDeleted, uint flag)
            {
                var storeItemInfo = m_itemList[itemIndex];
                storeItemInfo.m_itemInfo = itemInfo;
                storeItemInfo.m_deleted = isDeleted;
                storeItemInfo.m_flag = flag;
                storeItemInfo.m_version++;
            }

            public void UpdateStoreItemInfo(int itemIndex, int count)
            {
                var storeItemInfo = m_itemList[itemIndex];
                // The count is written into the existing ItemInfo object in place, and the rest of
                // its fields are left as they were.
                storeItemInfo.m_itemInfo.m_count = count;
                storeItemInfo.m_version++;
            }

            /// <summary>
            /// The slot's item is reset to type StoreItemType_Max with zero config id, instance id
            /// and count, and its flag is cleared. isDeleted is stored exactly as passed, so the
            /// contents are wiped whichever value it has.
            /// </summary>
            public void UpdateStoreItemInfo(int itemIndex, bool isDeleted)
            {
                var storeItemInfo = m_itemList[itemIndex];
                storeItemInfo.m_itemInfo.m_type = StoreItemType.StoreItemType_Max;
                storeItemInfo.m_itemInfo.m_configId = 0;
                storeItemInfo.m_itemInfo.m_instanceId = 0;
                storeItemInfo.m_itemInfo.m_count = 0;
                storeItemInfo.m_deleted = isDeleted;
                storeItemInfo.m_flag = 0;
                storeItemInfo.m_version++;
            }

            public void UpdateStoreItemInfo(int itemIndex, uint flag)
            {
                var storeItemInfo = m_itemList[itemIndex];
                storeItemInfo.m_flag = flag;
                storeItemInfo.m_version++;
            }

            public void UpdateItemFreezingTime(StoreItemType itemType, int itemId, DateTime itemFreezingTime)
            {
                m_dsItemFreezingTime.UpdateItemFreezingTime(itemType, itemId, itemFreezingTime);
            }

            public DateTime GetItemFreezingTime(StoreItemType itemType, int itemId)
            {
                return m_dsItemFreezingTime.GetItemFreezingTime(itemType, itemId);
            }

            public void RemoveItemFreezingTime(StoreItemType itemType, int itemId)
            {
                m_dsItemFreezingTime.RemoveItemFreezingTime(itemType, itemId);
            }

            public Dictionary<StoreItemType, Dictionary<int, DateTime>> GetAllFreezingItem()
            {
                return m_dsItemFreezingTime.GetItemFreezingTimeMap();
            }

            /// <summary>
            /// Finds the section whose 10-slot range covers the index. For example, index 27 falls
            /// in the section starting at 20 (20 to 29). If no section covers it, null is returned.
            /// </summary>
            private DataSectionItemStoreInfo GetDataSectionItemStoreByItemIndex(int itemIndex)
            {
                return  m_dsItemStoreInfoList.Find(c =>
                {
                    return c.m_startIndex <= itemIndex && c.m_startIndex + 10 > itemIndex;
                });

            }
        }

        [Serializable]
        public class DataSectionItemStoreRecommendMarkInfo : DataSection, IItemStoreRecommendMarkDataContainer
        {
            /// <summary>
            /// One mark per item type and config id pair; AddStoreItemRecommendMarkInfo checks for
            /// an existing one before adding.
            /// </summary>
            protected List<StoreItemRecommendMarkInfo> m_storeItemRecommedMarkInfos;

            public DataSectionItemStoreRecommendMarkInfo()
            {
                m_storeItemRecommedMarkInfos = new List<StoreItemRecommendMarkInfo>();
            }

            public List<StoreItemRecommendMarkInfo> GetStoreItemRecommendMarkInfos()
            {
                return m_storeItemRecommedMarkInfos;
            }

            /// <summary>
            /// Matches on item type and config id and returns the first hit, or null when no mark
            /// exists.
            /// </summary>
            public StoreItemRecommendMarkInfo GetStoreItemRecommendMarkInfo(StoreItemType itemType, int configId, bool isBind)
            {
                return m_storeItemRecommedMarkInfos.Find(item => item.m_itemType == itemType && item.m_configId == configId);
            }

            /// <summary>
            /// Either adds a new mark with the visited state it gets by default, or resets an
            /// existing mark, so the list never gains a duplicate for the same type and config id.
            /// </summary>
            public void AddStoreItemRecommendMarkInfo(StoreItemType itemType, int configId, bool isBind)
            {
                StoreItemRecommendMarkInfo storeItemRecommendMarkInfo =
                    GetStoreItemRecommendMarkInfo(itemType, configId, isBind);

                if (storeItemRecommendMarkInfo == null)
                {
                    m_storeItemRecommedMarkInfos.Add(new StoreItemRecommendMarkInfo()
                    {
                        m_itemType = itemType,
                        m_configId = configId,
                        m_isBind = isBind
                    });
                    SetDirty();
                }
                else
                {
                    // Re-adding an existing mark makes it unvisited again, so it shows up as new.
                    // This path also calls SetDirty.
                    storeItemRecommendMarkInfo.SetMarkVisited(false);
                    SetDirty();
                }
            }

            /// <summary>
            /// Removes by reference. SetDirty is called even when the mark was not in the list.
            /// </summary>
            public void RemoveStoreItemRecommendMarkInfo(StoreItemRecommendMarkInfo markInfo)
            {
                m_storeItemRecommedMarkInfos.Remove(markInfo);
                SetDirty();
            }

            /// <summary>
            /// Marks the given mark as visited, whether or not it is in this section's list, and
            /// marks the section dirty.
            /// </summary>
            public void SetRecommendMarkInfoVisited(StoreItemRecommendMarkInfo markInfo)
            {
                markInfo.SetMarkVisited(true);
                SetDirty();
            }
        }

        [Serializable]
        public class DataSectionKillRecordInfo : DataSection
        {
            /// <summary>
            /// The flat index of this section's first kill record in the container's combined list.
            /// </summary>
            public int m_startIndex;
            public List<KillRecordInfo> m_killRecordList;

            public DataSectionKillRecordInfo()
            {
                m_killRecordList = new List<KillRecordInfo>();
            }

            public void InitDataSectionKillRecord(DSKillRecordInfoNtf msg)
            {
                // The protocol version is cast to ushort, which in an unchecked context keeps only
                // its low 16 bits.
                this.SetVersion((ushort)(msg.DSKillRecordInfo.Version));
                this.m_startIndex = msg.DSKillRecordInfo.StartIndex;

                // The list is cleared before refilling, so re-initializing replaces the records
                // instead of appending to them.
                m_killRecordList.Clear();
                foreach (var item in msg.DSKillRecordInfo.KillRecordList)
                {
                    m_killRecordList.Add(CommonLogicUtil.Convert2KillRecordInfo(item));
                }
            }
        }

        [Serializable]
        public class KillRecordDataContainerDefault : IKillRecordDataContainer
        {
            private readonly List<KillRecordInfo> m_killRecordList;
            private List<DataSectionKillRecordInfo> m_dsKillRecordInfoList;

            public KillRecordDataContainerDefault()
            {
                m_killRecordList = new List<KillRecordInfo>();
                m_dsKillRecordInfoList = new List<DataSectionKillRecordInfo>();
            }

            /// <summary>
            /// The first record with a matching instance id is updated. If no record matches,
            /// nothing changes.
            /// </summary>
            public void UpdateCompensationStatus(ulong instanceId, CompensationStatus status, List<ItemCompensationStatus> itemStatus = null)
            {
                KillRecordInfo toBeUpdated = null;
                
                for (int i = 0; i < m_killRecordList.Count; ++i)
                {
                    if (m_killRecordList[i].m_instanceId == instanceId)
                    {
                        toBeUpdated = m_killRecordList[i];
                        break;
                    }
                }

                if (toBeUpdated == null)
                {
                    return;
                }

                toBeUpdated.m_compensationStatus = status;

                // Per-item statuses are replaced only when the given list matches the lost item
                // list one for one by count. Otherwise the overall status still changes, but the
                // old per-item statuses stay.
                if (itemStatus != null && itemStatus.Count == toBeUpdated.m_lostItemList.Count)
                {
                    toBeUpdated.m_itemCompensationStatus.Clear();
                    for (int i = 0; i < itemStatus.Count; ++i)
                    {
                        toBeUpdated.m_itemCompensationStatus.Add(itemStatus[i]);
                    }
                }
            }

            /// <summary>
            /// Fills the flat list from the sections in the order given and keeps the caller's
            /// section list object, so sections added later also appear there.
            /// </summary>
            public bool Initialize(List<DataSectionKillRecordInfo> dsKillRecordInfoList)
            {
                m_killRecordList.Clear();
                foreach (DataSectionKillRecordInfo dsKillRecordInfo in dsKillRecordInfoList)
                {
                    m_killRecordList.AddRange(dsKillRecordInfo.m_killRecordList);
                }

                m_dsKillRecordInfoList = dsKillRecordInfoList;

                return true;
            }

            public List<KillRecordInfo> GetKillRecordInfoList()
            {
                return m_killRecordList;
            }

            /// <summary>
            /// Kill records use sections of 5. The start index is the new record's flat position,
            /// since it was just added. Example: with 7 records and the last section starting at 5
            /// holding 2, the record joins that section. With 10 records, the section starting at 5
            /// is full, so a new one starts at 10.
            /// </summary>
            public void AddKillRecordInfo(KillRecordInfo killRecordInfo)
            {
                m_killRecordList.Add(killRecordInfo);
                DataSectionKillRecordInfo dsKillRecordInfo = null;

                if (m_dsKillRecordInfoList.Count > 0)
                {
                    dsKillRecordInfo = m_dsKillRecordInfoList[m_dsKillRecordInfoList.Count - 1];
                }

                if (dsKillRecordInfo == null || dsKillRecordInfo.m_killRecordList.Count >= 5)
                {
                    DataSectionKillRecordInfo newDsInfo = new DataSectionKillRecordInfo();
                    newDsInfo.m_startIndex = m_killRecordList.Count - 1;
                    newDsInfo.m_killRecordList.Add(killRecordInfo);
                    m_dsKillRecordInfoList.Add(newDsInfo);
                }
                else
                {
                    dsKillRecordInfo.m_killRecordList.Add(killRecordInfo);
                }
            }

            public void UpdateContinueKillCount(int count)
            {
            }

            public int GetKillRecordCount()
            {
                return 0;
            }

            public ulong GetKillRecordBindMoneyValue()
            {
                return 0;
            }

            public int GetContinueKillCount()
            {
                return 0;
            }

            public void UpdateWinnerKillRecordCount(KillRecordInfo killRecordInfo, DateTime time)
            {
                
            }
        }

        [Serializable]
        public class DataSectionMailInfo : DataSection
        {
            public int m_startIndex;
            public List<StoredMailInfo> m_mailList;

            public DataSectionMailInfo()
            {
                m_mailList = new List<StoredMailInfo>();
            }

            /// <summary>
            /// The section's version and start index come from the message before the mail list is
            /// rebuilt.
            /// </summary>
            public void InitDataSectionMail(DSMailNtf msg)
            {
                this.SetVersion((ushort)(msg.DSMailInfo.Version));
                this.m_startIndex = msg.DSMailInfo.StartIndex;

                m_mailList.Clear();
                foreach (ProStoredMailInfo item in msg.DSMailInfo.MailList)
                {
                    // Sensitive words in the title and content are replaced with '*' on the
                    // incoming protocol objects themselves, before conversion, so the masked text
                    // is what gets stored.
                    item.MailInfo.Title = SensitiveWords.SensitiveWords.ReplaceSensitiveWord(item.MailInfo.Title, '*');
                    item.MailInfo.Content = SensitiveWords.SensitiveWords.ReplaceSensitiveWord(item.MailInfo.Content, '*');
                    // Index, deleted flag and version are copied straight from the protocol entry,
                    // and only the mail body goes through conversion.
                    m_mailList.Add(new StoredMailInfo()
                    {
                        m_index = item.Index,
                        m_deleted = item.Deleted,
                        m_mailInfo = CommonLogicUtil.Convert2MailInfo(item.MailInfo),
                        m_version = item.Version
                    });
                }
            }

            /// <summary>
            /// Converts each protocol item one by one. An empty input gives an empty list, never
            /// null.
            /// </summary>
            private List<ItemInfo> InitAttachmentList(List<ProItemInfo> list)
            {
                List<ItemInfo> itemList = new List<ItemInfo>();
                foreach (ProItemInfo item in list)
                {
                    itemList.Add(CommonLogicUtil.Convert2ItemInfo(item));
                }
                return itemList;
            }
        }

        [Serializable]
        public partial class MailDataContainerDefault : IMailDataContainer
        {
            /// <summary>
            /// The flat mail list is readonly, so Initialize refills it in place and never replaces
            /// the list object.
            /// </summary>
            private readonly List<StoredMailInfo> m_mailList;
            private List<DataSectionMailInfo> m_dsMailInfoList;

            public MailDataContainerDefault()
            {
                m_mailList = new List<StoredMailInfo>();
                m_dsMailInfoList = new List<DataSectionMailInfo>();
            }

            /// <summary>
            /// Concatenates the sections' mail lists in the order given and keeps the caller's
            /// section list.
            /// </summary>
            public bool Initialize(List<DataSectionMailInfo> dsMailInfoList)
            {
                m_mailList.Clear();
                foreach (DataSectionMailInfo dsMailInfo in dsMailInfoList)
                {
                    m_mailList.AddRange(dsMailInfo.m_mailList);
                }

                m_dsMailInfoList = dsMailInfoList;

                return true;
            }

            public List<StoredMailInfo> GetStoredMailInfoList()
            {
                return m_mailList;
            }

            /// <summary>
            /// Any negative or too-large index gives null instead of throwing.
            /// </summary>
            public StoredMailInfo GetStoredMailInfoByIndex(int index)
            {
                if (index >= 0 && m_mailList.Count > index)
                {
                    return m_mailList[index];
                }

                return null;
            }
        }
    }
}
