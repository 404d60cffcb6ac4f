/*
 * Guild-level state kept inside the player context: diplomacy friend and enemy sets, a guild item
 * store split into pages of ten, production lines, guild currency amounts and solar system
 * flourish values. Each section either builds an empty backing object in its constructor or adopts
 * the caller's object through Init, then changes it in place. Getters return the stored objects
 * themselves, so callers see and can change live state. The item store keeps three lists in step:
 * a flat item list where position equals item index, page infos, and page data sections that share
 * each page's item list.
 */
namespace EllaLio.ProjectX.PlayerContext
{
  using Common;
  using EllaLio.ZendaNex.Runtime.PlayerContext;
  using EllaLio.ConfigData;
  using EllaLio.ProjectX.Common.Client;
  using EllaLio.Utils;
  using System;
  using System.Collections.Generic;
  using UnityEngine;

  public partial class ProjectXPlayerContext : PlayerContextBase, ILBPlayerContext, ILBPlayerContextClient, IPlayerInfoProvider, ILBClientCustomDataDCProvider, ILBPlayerContextDCProvider, ILBPlayerContextLBProvider, ILBPlayerContextLBProviderClient, ILBPlayerContextDCProviderClient
  {
    [Serializable]
    public class GuildDiplomacyInfoDataSection : DataSection
    {
      /// <summary>
      /// Replaced wholesale by Init, so after Init every Add and Remove below changes the caller's
      /// DiplomacyInfo object, not a private copy.
      /// </summary>
      protected DiplomacyInfo m_diplomacyInfo;

      public GuildDiplomacyInfoDataSection()
      {
        this.m_diplomacyInfo = new DiplomacyInfo();
      }

      public void Init(DiplomacyInfo diplomacyInfo)
      {
        this.m_diplomacyInfo = diplomacyInfo;
      }

      /// <summary>
      /// Each Add and Remove forwards straight to the matching collection on m_diplomacyInfo. No
      /// checks happen here, so behaviour for duplicates or missing ids is whatever that collection
      /// does.
      /// </summary>
      public void DiplomacyAddFriendlyPlayer(string playerGameUserId)
      {
        this.m_diplomacyInfo.m_friendlyPlayer.Add(playerGameUserId);
      }

      public void DiplomacyAddFriendlyGuild(uint guildId)
      {
        this.m_diplomacyInfo.m_friendlyGuild.Add(guildId);
      }

      public void DiplomacyAddFriendlyAllience(uint allienceId)
      {
        this.m_diplomacyInfo.m_friendlyAllience.Add(allienceId);
      }

      public void DiplomacyAddEnemyPlayer(string playerGameUserId)
      {
        this.m_diplomacyInfo.m_enemyPlayer.Add(playerGameUserId);
      }

      public void DiplomacyAddEnemyGuild(uint guildId)
      {
        this.m_diplomacyInfo.m_enemyGuild.Add(guildId);
      }

      public void DiplomacyAddEnemyAllience(uint allienceId)
      {
        this.m_diplomacyInfo.m_enemyAllience.Add(allienceId);
      }

      public void DiplomacyRemoveFriendlyPlayer(string playerGameUserId)
      {
        this.m_diplomacyInfo.m_friendlyPlayer.Remove(playerGameUserId);
      }

      public void DiplomacyRemoveFriendlyGuild(uint guildId)
      {
        this.m_diplomacyInfo.m_friendlyGuild.Remove(guildId);
      }

      public void DiplomacyRemoveFriendlyAllience(uint allienceId)
      {
        this.m_diplomacyInfo.m_friendlyAllience.Remove(allienceId);
      }

      public void DiplomacyRemoveEnemyPlayer(string playerGameUserId)
      {
        this.m_diplomacyInfo.m_enemyPlayer.Remove(playerGameUserId);
      }

      public void DiplomacyRemoveEnemyGuild(uint guildId)
      {
        this.m_diplomacyInfo.m_enemyGuild.Remove(guildId);
      }

      public void DiplomacyRemoveEnemyAllience(uint allienceId)
      {
        this.m_diplomacyInfo.m_enemyAllience.Remove(allienceId);
      }

      public DiplomacyInfo GetDiplomacyInfo()
      {
        return this.m_diplomacyInfo;
      }
    }

    [Serializable]
    public class GuildItemStoreDataSection : IGuildItemStoreDataContainer
    {
      /// <summary>
      /// Flat list indexed by item index: CreateEmptyGuildStoreItemInfo sets m_index to the list
      /// count before appending, so m_itemList[i].m_index == i holds when items are only added
      /// through this class.
      /// </summary>
      public List<GuildStoreItemInfo> m_itemList;
      /// <summary>
      /// One data section per page. Each section holds the same List object as its page's
      /// GuildStoreItemListInfo.m_itemList, so adding through either one is seen by both.
      /// </summary>
      public List<GuildStoreItemListInfoDataSection> m_dsItemStoreInfoList;
      public List<GuildStoreItemListInfo> m_itemStoreInfoList;

      public GuildItemStoreDataSection()
      {
        this.m_itemList = new List<GuildStoreItemInfo>();
        this.m_dsItemStoreInfoList = new List<GuildStoreItemListInfoDataSection>();
        this.m_itemStoreInfoList = new List<GuildStoreItemListInfo>();
      }

      /// <summary>
      /// Merges server pages into the store. A page whose start index falls inside an existing
      /// page's ten-slot range is applied item by item. Any other page is added as a new page, and
      /// its items are appended to the flat list in the order they arrive.
      /// </summary>
      public void UpdateGuildItemStoreInfo(List<GuildStoreItemListInfo> dsItemStoreList)
      {
        foreach (GuildStoreItemListInfo item in dsItemStoreList)
        {
          GuildStoreItemListInfoDataSection dataSectionItemStoreByItemIndex = this.GetDataSectionItemStoreByItemIndex(item.m_startIndex);
          if (dataSectionItemStoreByItemIndex != null)
          {
            foreach (GuildStoreItemInfo info2 in item.m_itemList)
            {
              // A missing slot gets one empty entry at index m_itemList.Count. The following
              // update reaches that entry only when info2.m_index equals that count, so incoming
              // indices must continue directly from the end of the flat list.
              if (this.GetGuildStoreItemInfoByIndex(info2.m_index) == null)
                this.CreateEmptyGuildStoreItemInfo();
              // Bumps the local item's m_version; the incoming item's version is not copied.
              this.UpdateGuildStoreItemInfo(info2.m_index, info2.m_itemInfo, info2.m_deleted, info2.m_flag);
            }
          }
          else
          {
            // A new page is built rather than storing the incoming one: it keeps the incoming
            // start index and version and holds the same item objects in a new list. Those same
            // item objects are also appended to the flat list, so later updates are seen through
            // both lists.
            GuildStoreItemListInfo storeItemInfo = new GuildStoreItemListInfo();
            storeItemInfo.m_startIndex = item.m_startIndex;
            storeItemInfo.m_version = item.m_version;
            storeItemInfo.m_itemList.AddRange(item.m_itemList);
            this.m_itemStoreInfoList.Add(storeItemInfo);
            GuildStoreItemListInfoDataSection itemListInfoDataSection = new GuildStoreItemListInfoDataSection(storeItemInfo);
            this.m_dsItemStoreInfoList.Add(itemListInfoDataSection);
            this.m_itemList.AddRange(item.m_itemList);
          }
        }
      }

      public void ClearGuildItemStore()
      {
        this.m_itemList.Clear();
        this.m_dsItemStoreInfoList.Clear();
        this.m_itemStoreInfoList.Clear();
      }

      public List<GuildStoreItemListInfo> GetGuildStoreItemInfoList()
      {
        return this.m_itemStoreInfoList;
      }

      public GuildStoreItemInfo GetGuildStoreItemInfoByIndex(int index)
      {
        // Bounds-checked lookup: a negative index or one at or past Count gives null instead of
        // throwing.
        if (index >= 0 && this.m_itemList.Count > index)
          return this.m_itemList[index];
        return null;
      }

      /// <summary>
      /// Appends a blank item at the end of the flat list and files it under the last page, or
      /// under a new page once that page is full. Example: with items 0..9 on a page starting at 0,
      /// the new item gets index 10. The last page already holds 10 items, so a new page with start
      /// index 10 is created.
      /// </summary>
      public GuildStoreItemInfo CreateEmptyGuildStoreItemInfo()
      {
        GuildStoreItemInfo guildStoreItemInfo = new GuildStoreItemInfo();
        guildStoreItemInfo.m_index = this.m_itemList.Count;
        this.m_itemList.Add(guildStoreItemInfo);
        GuildStoreItemListInfoDataSection itemListInfoDataSection = null;
        if (this.m_dsItemStoreInfoList.Count > 0)
          itemListInfoDataSection = this.m_dsItemStoreInfoList[this.m_dsItemStoreInfoList.Count - 1];
        // The threshold 10 matches the page span used by GetDataSectionItemStoreByItemIndex; both
        // must change together.
        if (itemListInfoDataSection == null || itemListInfoDataSection.GetStoreItemCount() >= 10)
        {
          GuildStoreItemListInfo storeItemInfo = new GuildStoreItemListInfo();
          storeItemInfo.m_startIndex = guildStoreItemInfo.m_index;
          // The page version is taken from the new item's version, cast to ushort.
          storeItemInfo.m_version = (ushort) guildStoreItemInfo.m_version;
          storeItemInfo.m_itemList.Add(guildStoreItemInfo);
          this.m_itemStoreInfoList.Add(storeItemInfo);
          GuildStoreItemListInfoDataSection itemListInfoDataSection1 = new GuildStoreItemListInfoDataSection(storeItemInfo);
          this.m_dsItemStoreInfoList.Add(itemListInfoDataSection1);
        }
        else
          itemListInfoDataSection.m_itemList.Add(guildStoreItemInfo);
        return guildStoreItemInfo;
      }

      public void UpdateGuildStoreItemInfo(
        int itemIndex,
        ItemInfo itemInfo,
        bool isDeleted,
        uint flag)
      {
        // Indexes the list directly, so an index outside 0..Count-1 throws
        // ArgumentOutOfRangeException rather than returning quietly. Every overload increments the
        // item's m_version after changing it.
        GuildStoreItemInfo guildStoreItemInfo = this.m_itemList[itemIndex];
        guildStoreItemInfo.m_itemInfo = itemInfo;
        guildStoreItemInfo.m_deleted = isDeleted;
        guildStoreItemInfo.m_flag = flag;
        ++guildStoreItemInfo.m_version;
      }

      public void UpdateGuildStoreItemInfo(int itemIndex, int count)
      {
        GuildStoreItemInfo guildStoreItemInfo = this.m_itemList[itemIndex];
        // Only the count inside the existing ItemInfo changes; m_itemInfo must already be
        // non-null.
        guildStoreItemInfo.m_itemInfo.m_count = count;
        ++guildStoreItemInfo.m_version;
      }

      public void UpdateGuildStoreItemInfo(int itemIndex, bool isDeleted)
      {
        GuildStoreItemInfo guildStoreItemInfo = this.m_itemList[itemIndex];
        guildStoreItemInfo.m_deleted = isDeleted;
        ++guildStoreItemInfo.m_version;
      }

      /// <summary>
      /// Linear scan for the first page covering itemIndex, where a page covers [start, start+10).
      /// Example: a page starting at 10 matches indices 10 through 19, so index 20 returns null.
      /// </summary>
      private GuildStoreItemListInfoDataSection GetDataSectionItemStoreByItemIndex(
        int itemIndex)
      {
        foreach (GuildStoreItemListInfoDataSection itemStoreInfo in this.m_dsItemStoreInfoList)
        {
          if (itemStoreInfo.GetStartIndex() <= itemIndex && itemStoreInfo.GetStartIndex() + 10 > itemIndex)
            return itemStoreInfo;
        }
        return null;
      }
    }

    [Serializable]
    public class GuildStoreItemListInfoDataSection : DataSection
    {
      public List<GuildStoreItemInfo> m_itemList;
      public int m_startIndex;

      /// <summary>
      /// Leaves m_itemList null, so GetStoreItemCount on an instance built this way throws until
      /// the list is assigned.
      /// </summary>
      public GuildStoreItemListInfoDataSection()
      {
      }

      public GuildStoreItemListInfoDataSection(GuildStoreItemListInfo info)
      {
        // Takes the page's list by reference, not a copy, which is what keeps page and section in
        // step.
        this.m_itemList = info.m_itemList;
        this.m_startIndex = info.m_startIndex;
      }

      public int GetStartIndex()
      {
        return this.m_startIndex;
      }

      public int GetStoreItemCount()
      {
        return this.m_itemList.Count;
      }
    }

    public class GuildProduceDataSection : DataSection
    {
      /// <summary>
      /// Linear-scan store keyed by m_productionLineId; AddGuildProductionLine refuses duplicate
      /// ids, but Init adopts the given list as is without checking.
      /// </summary>
      private List<GuildProductionLineInfo> m_guildProductionLineList;

      public GuildProduceDataSection()
      {
        this.m_guildProductionLineList = new List<GuildProductionLineInfo>();
      }

      public void Init(List<GuildProductionLineInfo> productionLineList)
      {
        this.m_guildProductionLineList = productionLineList;
      }

      public List<GuildProductionLineInfo> GetGuildProductionLineList()
      {
        return this.m_guildProductionLineList;
      }

      public GuildProductionLineInfo GetGuildProductionLineById(ulong lineId)
      {
        foreach (GuildProductionLineInfo productionLine in this.m_guildProductionLineList)
        {
          if (productionLine.m_productionLineId == lineId)
            return productionLine;
        }
        return null;
      }

      /// <summary>
      /// Returns true when newLine is non-null and its id is not already present. The line is then
      /// added to the list.
      /// </summary>
      public bool AddGuildProductionLine(GuildProductionLineInfo newLine)
      {
        if (newLine == null)
          return false;
        foreach (GuildProductionLineInfo productionLine in this.m_guildProductionLineList)
        {
          if (productionLine.m_productionLineId == newLine.m_productionLineId)
            return false;
        }
        this.m_guildProductionLineList.Add(newLine);
        return true;
      }

      /// <summary>
      /// Finds the position of the first line with the id and removes it; returns false and changes
      /// nothing when no line matches.
      /// </summary>
      public bool RemoveGuildProductionLine(ulong lineId)
      {
        int index = 0;
        bool flag = false;
        foreach (GuildProductionLineInfo productionLine in this.m_guildProductionLineList)
        {
          if (productionLine.m_productionLineId == lineId)
          {
            flag = true;
            break;
          }
          ++index;
        }
        if (flag)
          this.m_guildProductionLineList.RemoveAt(index);
        return flag;
      }

      /// <summary>
      /// Copies the schedule, costs and trade money from info onto the stored line with the same
      /// id. The id and m_lineLevel are kept. Nothing happens when no line matches.
      /// </summary>
      public void UpdateGuildProductionLine(GuildProductionLineInfo info)
      {
        foreach (GuildProductionLineInfo productionLine in this.m_guildProductionLineList)
        {
          if (productionLine.m_productionLineId == info.m_productionLineId)
          {
            productionLine.m_productionTempleteId = info.m_productionTempleteId;
            productionLine.m_productionCount = info.m_productionCount;
            productionLine.m_startTime = info.m_startTime;
            productionLine.m_endTime = info.m_endTime;
            productionLine.m_speedUpReduceTime = info.m_speedUpReduceTime;
            // Clear then AddRange refills the existing cost list, so references to that list held
            // elsewhere stay valid.
            productionLine.m_costList.Clear();
            productionLine.m_costList.AddRange(info.m_costList);
            productionLine.m_tradeMoneyCost = info.m_tradeMoneyCost;
            break;
          }
        }
      }

      /// <summary>
      /// Resets the line's job fields to zero or DateTime.MinValue but leaves the line in the list
      /// with its id and level, unlike RemoveGuildProductionLine.
      /// </summary>
      public void ClearGuildProductionLineData(ulong lineId)
      {
        foreach (GuildProductionLineInfo productionLine in this.m_guildProductionLineList)
        {
          if (productionLine.m_productionLineId == lineId)
          {
            productionLine.m_productionTempleteId = 0;
            productionLine.m_productionCount = 0;
            productionLine.m_startTime = DateTime.MinValue;
            productionLine.m_endTime = DateTime.MinValue;
            productionLine.m_speedUpReduceTime = 0;
            productionLine.m_costList.Clear();
            productionLine.m_tradeMoneyCost = 0UL;
            break;
          }
        }
      }

      public void UpdateProductionLineSpeedUpTime(ulong lineId, int reduceTime)
      {
        foreach (GuildProductionLineInfo productionLine in this.m_guildProductionLineList)
        {
          if (productionLine.m_productionLineId == lineId)
          {
            // Accumulates rather than sets: a line at 30 that receives 20 ends at 50.
            productionLine.m_speedUpReduceTime += reduceTime;
            break;
          }
        }
      }

      public void UpdateGuildProductionLineLevel(ulong lineId, int lineLevel)
      {
        foreach (GuildProductionLineInfo productionLine in this.m_guildProductionLineList)
        {
          if (productionLine.m_productionLineId == lineId)
          {
            // lineLevel is added as a delta: a line at level 2 updated with 1 becomes level 3, and
            // updated with 2 would become 4.
            productionLine.m_lineLevel += lineLevel;
            break;
          }
        }
      }
    }

    [Serializable]
    public class GuildCurrencyInfoDataSection : DataSection
    {
      /// <summary>
      /// Init stores the caller's object, so the Update setters below change that object directly.
      /// </summary>
      protected GuildCurrencyInfo m_currency;

      public GuildCurrencyInfoDataSection()
      {
        this.m_currency = new GuildCurrencyInfo();
      }

      public void Init(GuildCurrencyInfo info)
      {
        this.m_currency = info;
      }

      public GuildCurrencyInfo GetCurrencyInfo()
      {
        return this.m_currency;
      }

      public ulong GetTradeMoney()
      {
        return this.m_currency.m_tradeMoney;
      }

      public ulong GetInformationPoint()
      {
        return this.m_currency.m_informationPoint;
      }

      public ulong GetTacticalPoint()
      {
        return this.m_currency.m_tacticalPoint;
      }

      /// <summary>
      /// Each setter overwrites with an absolute value; callers must pass the new total, not the
      /// change.
      /// </summary>
      public void UpdateTradeMoney(ulong tradeMoney)
      {
        this.m_currency.m_tradeMoney = tradeMoney;
      }

      public void UpdateInformationPoint(ulong informationPoint)
      {
        this.m_currency.m_informationPoint = informationPoint;
      }

      public void UpdateTacticalPoint(ulong tacticalPoint)
      {
        this.m_currency.m_tacticalPoint = tacticalPoint;
      }
    }

    [Serializable]
    public partial class GuildSolarSystemInfoListDataContainer : DataSection
    {
      /// <summary>
      /// Set only by Init and not read anywhere in this class.
      /// </summary>
      private uint m_guildId;
      public List<GuildSolarSystemInfo> m_solarSystemInfoList;

      public GuildSolarSystemInfoListDataContainer()
      {
        this.m_solarSystemInfoList = new List<GuildSolarSystemInfo>();
      }

      public void Init(List<GuildSolarSystemInfo> infoList, uint guildId)
      {
        this.m_solarSystemInfoList = infoList;
        this.m_guildId = guildId;
      }

      public List<GuildSolarSystemInfo> GetGuildSolarSystemInfoList()
      {
        return this.m_solarSystemInfoList;
      }

      /// <summary>
      /// Overwrites the flourish value of the first entry with that solar system id; an unknown id
      /// leaves the list unchanged.
      /// </summary>
      public void UpdateSolarSystemFlourishValue(int solarSystemId, int value)
      {
        foreach (GuildSolarSystemInfo solarSystemInfo in this.m_solarSystemInfoList)
        {
          if (solarSystemInfo.m_solarSystemId == solarSystemId)
          {
            solarSystemInfo.m_flourishValue = value;
            break;
          }
        }
      }
    }
  }
}
