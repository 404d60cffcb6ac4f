/*
 * Static helpers for the trade screens. They measure jump distances between solar systems and
 * build location and port labels. They also look up trade config records, count how many of an
 * item the player or guild holds, and build comparison delegates for sorting trade list rows.
 * Nearly every method reads the player context from GameManager.Instance.PlayerContext. Some
 * methods guard a missing context or helper by logging an error and returning -1, UnknownStr or 0.
 * Others dereference the context directly, so they need a loaded ProjectXPlayerContext. The
 * Distance sorters call GetJumpNum on every comparison, so a sort recomputes jump distances from
 * the player's current system many times.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.PlayerContext;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Row data for the sell list. The sell sorter reads m_price for Price ordering and
    /// m_tradeBuyNpcShopInfo.SolarSystemId for Distance ordering, so m_tradeBuyNpcShopInfo must be
    /// set before a Distance sort.
    /// </summary>
    public class TradeListItemSellInfo
    {
        public int m_tradeItemId;
        public int m_price;
        public ConfigDataTradeBuyNpcShopInfo m_tradeBuyNpcShopInfo;
    }

    public static class TradeUIHelper
    {
        /// <summary>
        /// Placeholder label that both GetTradeNpcLocationStr overloads return when the context,
        /// the GDB helper or the destination system info cannot be obtained.
        /// </summary>
        public const string UnknownStr = "???";

        /// <summary>
        /// Jump count from the system the player's character is in now to the destination. A
        /// missing context or helper is logged and gives -1 instead of a distance.
        /// </summary>
        public static int GetJumpNum(int destinationSolarSystemId)
        {
            ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (context == null)
            {
                Debug.LogError("TradeUIHelp:GetJumpNum PlayerContex is Null");
                return -1;
            }
            GDBHelper gdbHelper = context.GetGDBHelper();
            if (gdbHelper == null)
            {
                Debug.LogError("TradeUIHelp:GetJumpNum gdbHelper is Null");
                return -1;
            }
            //获取所在星系
            int shipSolarSystemId = context.GetLBCharacter().GetSolarSystemId();
            // No destination lookup is done here, so an unknown destination id goes straight to
            // CalcSolarSystemJumpDistance and its result is returned as is.
            int jumpNum = gdbHelper.CalcSolarSystemJumpDistance(shipSolarSystemId, destinationSolarSystemId);
            return jumpNum;
        }

        /// <summary>
        /// Same as the one-argument overload, but the start system is given by the caller instead
        /// of read from the character. It returns -1 under the same missing-context or
        /// missing-helper conditions.
        /// </summary>
        public static int GetJumpNum(int startSolarSystemId,int targetSolarSystemId)
        {
            ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (context == null)
            {
                Debug.LogError("TradeUIHelp:GetJumpNum PlayerContex is Null");
                return -1;
            }
            GDBHelper gdbHelper = context.GetGDBHelper();
            if (gdbHelper == null)
            {
                Debug.LogError("TradeUIHelp:GetJumpNum gdbHelper is Null");
                return -1;
            }
            int jumpNum = gdbHelper.CalcSolarSystemJumpDistance(startSolarSystemId, targetSolarSystemId);
            return jumpNum;
        }

        /// <summary>
        /// 获取交易npc位置跳数描述
        /// </summary>
        /// <param name="npcLocateSolarSystemId">交易商位置</param>
        /// <returns></returns>
        public static string GetTradeNpcLocationStr(int npcLocateSolarSystemId)
        {
            // Builds a "name-jumps" label for a trader NPC, measured from the player's current
            // system. The destination is resolved before the distance is computed, so an unknown
            // system id yields UnknownStr rather than a bare number.
            ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (context == null)
            {
                Debug.LogError("TradeUIHelp:GetTradeNpcLocation PlayerContex is Null");
                return UnknownStr;
            }
            GDBHelper gdbHelper = context.GetGDBHelper();
            if (gdbHelper == null)
            {
                Debug.LogError("TradeUIHelp:GetTradeNpcLocation gdbHelper is Null");
                return UnknownStr;
            }
            GDBSolarSystemSimpleInfo destinationSolarSystem = gdbHelper.GetGDBSolarSystemSimpleInfo(npcLocateSolarSystemId);
            if (destinationSolarSystem == null)
            {
                Debug.LogError("TradeUIHelp:GetTradeNpcLocation destinationSolarSystem is Null");
                return UnknownStr;
            }
            //获取所在星系
            int shipSolarSystemId = context.GetLBCharacter().GetSolarSystemId();
            int jumpNum = gdbHelper.CalcSolarSystemJumpDistance(shipSolarSystemId, npcLocateSolarSystemId);
            // Name, a hyphen, the jump count, then the localized jump unit with no space between
            // them. For example, a system named Vega three jumps away gives "Vega-3" followed by
            // the unit text.
            return string.Format("{0}-{1}{2}",
                StarMapUIHelper.GetSolarSystemName(destinationSolarSystem),
                jumpNum, StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DistanceUnitJump));

        }

        /// <summary>
        /// 获取交易npc位置跳数描述
        /// </summary>
        /// <param name="startSolarSystemId">起点星系ID</param>
        /// <param name="npcLocateSolarSystemId">交易商位置</param>
        /// <returns></returns>
        public static string GetTradeNpcLocationStr(int startSolarSystemId,int npcLocateSolarSystemId)
        {
            // Overload that measures from an explicit start system instead of the character's
            // location. It applies the same three guards and builds the same label format.
            ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (context == null)
            {
                Debug.LogError("TradeUIHelp:GetTradeNpcLocation PlayerContex is Null");
                return UnknownStr;
            }
            GDBHelper gdbHelper = context.GetGDBHelper();
            if (gdbHelper == null)
            {
                Debug.LogError("TradeUIHelp:GetTradeNpcLocation gdbHelper is Null");
                return UnknownStr;
            }
            GDBSolarSystemSimpleInfo destinationSolarSystem = gdbHelper.GetGDBSolarSystemSimpleInfo(npcLocateSolarSystemId);
            if (destinationSolarSystem == null)
            {
                Debug.LogError("TradeUIHelp:GetTradeNpcLocation destinationSolarSystem is Null");
                return UnknownStr;
            }
            int jumpNum = gdbHelper.CalcSolarSystemJumpDistance(startSolarSystemId, npcLocateSolarSystemId);
            return string.Format("{0}-{1}{2}",
                StarMapUIHelper.GetSolarSystemName(destinationSolarSystem),
                jumpNum, StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DistanceUnitJump));

        }

        /// <summary>
        /// 获取贸易港口名字
        /// </summary>
        /// <param name="solarSystemId"></param>
        /// <returns></returns>
        public static string GetTradePortName(int solarSystemId)
        {
            // The string-table entry is used as a format string, and the system name is filled
            // into its {0} placeholder. The entry's text decides where the name appears.
            string solarSystemName = GetSolarSystemName(solarSystemId);
            string tradePortString = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildTradePortName);
            string tradePortText = string.Format(tradePortString, solarSystemName);
            return tradePortText;
        }

        public static string GetSolarSystemName(int solarSystemId)
        {
            // Unlike the location-string methods, there are no null guards here. This uses the
            // full GDBSolarSystemInfo rather than the simple info.
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            GDBHelper gdbHelper = playerCtx.GetGDBHelper();
            GDBSolarSystemInfo destinationSolarSystem = gdbHelper.GetGDBSolarSystemInfo(solarSystemId);
            string solarSystemName = StarMapUIHelper.GetSolarSystemName(destinationSolarSystem);
            return solarSystemName;
        }

        public static bool IsPlayerAt(int solarSystemId,int stationId)
        {
            // True only when docked at exactly this station in this system. While the character is
            // in space the ids are not compared and the answer is false.
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockCharacterBase character = playerCtx.GetLBCharacter();
            if (character.IsInSpace())
            {
                return false;
            }
            if (character.GetSolarSystemId() == solarSystemId && character.GetSpaceStationId() == stationId)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        ///  获取公会贸易道具配置信息
        /// </summary>
        /// <param name="storeItemType"></param>
        /// <param name="itemId"></param>
        /// <returns></returns>
        public static ConfigDataGuildTradeItemInfo GetGuildTradeItemInfo(StoreItemType storeItemType,int itemId)
        {
            // Linear scan over every guild trade item config. It returns the first entry whose
            // type and item id both match, or null when none does.
            foreach (var kv in ConfigDataLoader.GetAllConfigDataGuildTradeItemInfo())
            {
                if (kv.Value.ItemType == storeItemType)
                {
                    if (kv.Value.ItemId == itemId)
                    {
                        return kv.Value;
                    }
                }
            }
            return null;
        }

        public static bool IsPersonalTradeItemLegal(int tradeItemId)
        {
            // The config entry is dereferenced directly. The item counts as legal only when its
            // type is one of the five TradeLegalGood types listed.
            ConfigDataNormalItemInfo normalItemInfo = ConfigDataLoader.GetConfigDataNormalItemInfo(tradeItemId);
            return normalItemInfo.NormalItemType == NormalItemType.NormalItemType_TradeLegalGood_ECD
                || normalItemInfo.NormalItemType == NormalItemType.NormalItemType_TradeLegalGood_NEF
                || normalItemInfo.NormalItemType == NormalItemType.NormalItemType_TradeLegalGood_OE
                || normalItemInfo.NormalItemType == NormalItemType.NormalItemType_TradeLegalGood_RS
                || normalItemInfo.NormalItemType == NormalItemType.NormalItemType_TradeLegalGood_USG;
        }

        public static List<TradeListItemInfo> GetTradeIllegalListItemInfosByItemId(List<TradeListItemInfo> tradeIllegaListItemInfos, int tradeItemId)
        {
            // Returns a new list holding the rows with the given trade item id, in their original
            // order. If no row matches, the list is empty, and the input list is not modified.
            List<TradeListItemInfo> tradeListItems = new List<TradeListItemInfo>();
            foreach (TradeListItemInfo listItem in tradeIllegaListItemInfos)
            {
                if (listItem.m_tradeItemId == tradeItemId)
                {
                    tradeListItems.Add(listItem);
                }
            }
            return tradeListItems;
        }

        /// <summary>
        /// Returns a comparison delegate: negative means item1 sorts first. With isUp set, smaller
        /// values come first. Sort types without a case here get null, so callers must check for it
        /// before sorting.
        /// </summary>
        public static Func<TradeListItemInfo, TradeListItemInfo, int> GetTradeListItemBasicSorter(TradeItemSortType sortType, bool isUp)
        {
            switch (sortType)
            {
                case TradeItemSortType.Distance:
                    return (TradeListItemInfo item1, TradeListItemInfo item2) =>
                    {
                        // Both distances are measured from the player's current system on every
                        // call. A -1 from a missing context therefore sorts ahead of all real
                        // distances when ascending.
                        int d1 = GetJumpNum(item1.m_tradeNpcDNId.SolarSystemId);
                        int d2 = GetJumpNum(item2.m_tradeNpcDNId.SolarSystemId);
                        return isUp ? d1 - d2 : d2 - d1;
                    };
                case TradeItemSortType.Price:
                    return (TradeListItemInfo item1, TradeListItemInfo item2) =>
                    {
                        // The price difference is cast to int before it is returned. If prices
                        // carry fractions, a gap smaller than 1 truncates to 0 and the two rows
                        // compare as equal.
                        return isUp ? (int)(item1.m_currPrice - item2.m_currPrice) : (int)(item2.m_currPrice - item1.m_currPrice);
                    };
                case TradeItemSortType.DeltaPrice:
                    return (TradeListItemInfo item1, TradeListItemInfo item2) =>
                    {
                        // The relative change is (current - old) / old. For example, old 100 and
                        // current 120 give 0.2. When the old price is 0 the divisor becomes 1, so
                        // the delta is the raw difference. Math.Sign then reduces the comparison
                        // to -1, 0 or 1.
                        float delta1 = (item1.m_currPrice - item1.m_oldPrice) / (item1.m_oldPrice != 0 ? item1.m_oldPrice : 1f);
                        float delta2 = (item2.m_currPrice - item2.m_oldPrice) / (item2.m_oldPrice != 0 ? item2.m_oldPrice : 1f);
                        return isUp ? Math.Sign(delta1 - delta2) : Math.Sign(delta2 - delta1);
                    };
            }
            return null;
        }

        public static Func<TradeListItemSellInfo, TradeListItemSellInfo, int> GetTradeListSellItemBasicSorter(TradeItemSortType sortType, bool isUp)
        {
            switch (sortType)
            {
                case TradeItemSortType.Distance:
                    return (TradeListItemSellInfo item1, TradeListItemSellInfo item2) =>
                    {
                        int d1 = GetJumpNum(item1.m_tradeBuyNpcShopInfo.SolarSystemId);
                        int d2 = GetJumpNum(item2.m_tradeBuyNpcShopInfo.SolarSystemId);
                        return isUp ? d1 - d2 : d2 - d1;
                    };
                case TradeItemSortType.Price:
                    return (TradeListItemSellInfo item1, TradeListItemSellInfo item2) =>
                    {
                        // Plain int subtraction of the stored prices, reversed for descending
                        // order.
                        return isUp ? item1.m_price - item2.m_price : item2.m_price - item1.m_price;
                    };
            }
            return null;
        }

        /// <summary>
        /// Counts the held quantity of one item, with different sources depending on where the
        /// character is. While staying with the mothership, the mothership store and the current
        /// ship's store are added together. Otherwise only a single ship store is read. Any store
        /// or item that cannot be found counts as 0.
        /// </summary>
        public static int GetPersonalTradeItemOwnNum(StoreItemType itemType, int configId)
        {
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx == null)
            {
                Debug.LogError("TradeUIHelp:GetTradeItemOwnNum PlayerContex is Null");
                return 0;
            }
            LogicBlockCharacterBase character = playerCtx.GetLBCharacter();
            if (character.IsStayWithMotherShip())
            {
                LogicBlockItemStoreClient lbItemStore = playerCtx.GetLBItemStore() as LogicBlockItemStoreClient;
                int msOwnNum = 0;
                if (lbItemStore != null)
                {
                    LBStoreItem msStoreItem = lbItemStore.GetMSStoreItemById(itemType, configId, true, false);
                    // A missing store entry means none held, not an error.
                    msOwnNum = msStoreItem == null ? 0 : msStoreItem.GetItemCount();
                }
                // The ship's cargo is added only when a current ship exists and its store is a
                // client ship store.
                if (character.GetCurrShip() != null)
                {
                    LogicBlockShipCompItemStoreClient curShipLbItemStore = character.GetCurrShip().GetLBShipItemStore() as LogicBlockShipCompItemStoreClient;
                    if (curShipLbItemStore != null)
                    {
                        LBShipStoreItemBase shipStoreItem = curShipLbItemStore.GetShipStoreItemByConfigId(itemType, configId, true, false);
                        int shipOwnNum = shipStoreItem == null ? 0 : shipStoreItem.GetItemCount();
                        msOwnNum += shipOwnNum;
                    }                    
                }
                return msOwnNum;
            }
            else
            {
                LogicBlockShipCompItemStoreClient curShipLbItemStore = null;
                int ownNum = 0;
                // In space, the count comes from playerCtx.SelfShip. Docked away from the
                // mothership, it comes from the character's current ship. If neither applies, the
                // result is 0.
                if (character.IsInSpace())
                {
                    curShipLbItemStore = playerCtx.SelfShip.GetLBShipItemStore() as LogicBlockShipCompItemStoreClient;
                }
                else if (character.GetCurrShip() != null)
                {
                    curShipLbItemStore = character.GetCurrShip().GetLBShipItemStore() as LogicBlockShipCompItemStoreClient;
                }
                if (curShipLbItemStore != null)
                {
                    LBShipStoreItemBase shipStoreItem = curShipLbItemStore.GetShipStoreItemByConfigId(itemType, configId, true, false);
                    ownNum = shipStoreItem == null ? 0 : shipStoreItem.GetItemCount();
                }
                return ownNum;
            }
        }
        /// <summary>
        /// 获取军团仓库道具数量
        /// </summary>
        /// <param name="itemType"></param>
        /// <param name="configId"></param>
        /// <returns></returns>
        public static int GetGuildTradeItemOwnNum(StoreItemType itemType, int configId)
        {
            // Guild storage count taken straight from the guild logic block, with no null guards
            // on the context or the guild.
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockGuildClient lbGuild = playerCtx.GetLBGuild();
            int guildItemCnt = lbGuild.GetGuildItemCountByItemId(itemType, configId);
            return guildItemCnt;
        }

        /// <summary>
        /// 获取道具单体占体积大小
        /// </summary>
        /// <param name="configId"></param>
        /// <param name="itemType"></param>
        /// <returns></returns>
        public static float GetSingleItemOccupySize(int configId,StoreItemType itemType)
        {
            // Resolves the item's config object for its store type, then asks LBStoreItem for the
            // volume one unit occupies.
            object itemObj = LBStoreItem.GetStoreItemConfigData(configId, itemType);
            return LBStoreItem.GetOneSingleStoreItemOccupySize(itemObj);
        }


        public static int GetMaxTransportNumBySpace(float singleSize,float maxSize)
        {
            // Whole units that fit: the quotient is rounded down. For example, maxSize 100 with
            // singleSize 30 gives 3.33, floored to 3.
            return Mathf.FloorToInt(maxSize / singleSize);
        }

        /// <summary>
        /// 获取公会贸易港级别
        /// </summary>
        /// <param name="solarSystemId"></param>
        /// <returns></returns>
        public static int GetGuildTradePortLevel(int solarSystemId)
        {
            // Level of the guild trade port building in the given system. When the guild has no
            // info for that system, or no trade port building there, the error is logged and 0 is
            // returned.
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockGuildClient lbGuild = playerCtx.GetLBGuild();
            GuildSolarSystemInfoClient guildSolarSystemInfo = lbGuild.GetGuildSolarSystemInfo(solarSystemId);
            if (guildSolarSystemInfo == null)
            {
                Debug.LogError("TradeUIHelper:GetGuildTradePortLevel guildSolarSystemInfo is null");
                return 0;
            }
            GuildBuildingInfo guildBuilding = guildSolarSystemInfo.GetGuildBuildingByType(GuildBuildingType.GuildBuildingType_GuildTradePort, false);
            if (guildBuilding == null)
            {
                Debug.LogError("TradeUIHelper:GetGuildTradePortLevel guildBuilding is null");
                return 0;
            }
            return guildBuilding.m_level;
        }

        public static int GetGuildTradePortShipCapacity(int solarSystemId)
        {
            // Capacity is the StoreSize of the ship config that the guild associates with this
            // port's system. The returned config is used without a null check.
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockGuildClient lbGuild = playerCtx.GetLBGuild();
            ConfigDataSpaceShipInfo spaceShipInfo = lbGuild.GetSpaceShipConfigInfoByTradePortSolarSystemId(solarSystemId);
            return spaceShipInfo.StoreSize;
        }

        public static ConfigDataFactionCreditLevelInfo GetFactionCreditLevelInfoFromCreditLevel(FactionCreditLevel lv)
        {
            // Scans all faction credit level configs. It returns the first entry whose
            // FactionCreditLevel equals lv, or null when none does.
            Dictionary<int, ConfigDataFactionCreditLevelInfo> factionCreditLevelInfos = ConfigDataLoader.GetAllConfigDataFactionCreditLevelInfo();
            foreach (var kv in factionCreditLevelInfos)
            {
                if (kv.Value.FactionCreditLevel == lv)
                {
                    return kv.Value;
                }
            }
            return null;
        }

    }
}
