// Stand-in for the game server: the station NPC, dialog, shop and item rows of the config data the client ships.
using System;
using System.Collections.Generic;
using System.IO;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    /// <summary>
    /// The rows the station's NPCs, their dialogs and shops and the item store answer from: the
    /// stations' NPC lists (GDBSolarSystemInfoList_*.asset; a global NPC's row is in
    /// ConfigDataNpcTalkerInfo), ConfigDataDialogInfo, ConfigDataNpcShopItemListInfo,
    /// ConfigDataNpcShopItemInfo, ConfigDataNormalItemInfo and ConfigDataItemDropInfo.
    /// </summary>
    public class StationConfigRows
    {
        private readonly Dictionary<int, GDBSpaceStationInfo> m_stations = new Dictionary<int, GDBSpaceStationInfo>();
        private readonly Dictionary<int, ConfigDataNpcTalkerInfo> m_npcTalkers = new Dictionary<int, ConfigDataNpcTalkerInfo>();
        private readonly Dictionary<int, ConfigDataDialogInfo> m_dialogs = new Dictionary<int, ConfigDataDialogInfo>();
        private readonly Dictionary<int, ConfigDataNpcShopItemListInfo> m_shopItemLists = new Dictionary<int, ConfigDataNpcShopItemListInfo>();
        private readonly Dictionary<int, ConfigDataNpcShopItemInfo> m_shopItems = new Dictionary<int, ConfigDataNpcShopItemInfo>();
        private readonly Dictionary<int, ConfigDataNormalItemInfo> m_normalItems = new Dictionary<int, ConfigDataNormalItemInfo>();
        private readonly Dictionary<int, ConfigDataItemDropInfo> m_itemDrops = new Dictionary<int, ConfigDataItemDropInfo>();

        public static StationConfigRows Load(string dataRoot, Action<string> log)
        {
            var rows = new StationConfigRows();
            if (string.IsNullOrEmpty(dataRoot))
            {
                return rows;
            }
            var folder = Path.Combine(dataRoot, GalaxyStartLocations.ConfigDataFolder);
            if (Directory.Exists(folder))
            {
                foreach (var file in Directory.GetFiles(folder, "GDBSolarSystemInfoList_*.asset"))
                {
                    foreach (var system in ConfigDataFiles.ReadFile<GDBSolarSystemInfo>(file, "galaxy", log))
                    {
                        foreach (var station in system.SpaceStations)
                        {
                            rows.m_stations[station.Id] = station;
                        }
                    }
                }
            }
            foreach (var row in ConfigDataFiles.ReadRows<ConfigDataNpcTalkerInfo>(dataRoot, "ConfigDataNpcTalkerInfo.asset", log))
            {
                rows.m_npcTalkers[row.ID] = row;
            }
            foreach (var row in ConfigDataFiles.ReadRows<ConfigDataDialogInfo>(dataRoot, "ConfigDataDialogInfo.asset", log))
            {
                rows.m_dialogs[row.ID] = row;
            }
            foreach (var row in ConfigDataFiles.ReadRows<ConfigDataNpcShopItemListInfo>(dataRoot, "ConfigDataNpcShopItemListInfo.asset", log))
            {
                rows.m_shopItemLists[row.ID] = row;
            }
            foreach (var row in ConfigDataFiles.ReadRows<ConfigDataNpcShopItemInfo>(dataRoot, "ConfigDataNpcShopItemInfo.asset", log))
            {
                rows.m_shopItems[row.ID] = row;
            }
            foreach (var row in ConfigDataFiles.ReadRows<ConfigDataNormalItemInfo>(dataRoot, "ConfigDataNormalItemInfo.asset", log))
            {
                rows.m_normalItems[row.ID] = row;
            }
            foreach (var row in ConfigDataFiles.ReadRows<ConfigDataItemDropInfo>(dataRoot, "ConfigDataItemDropInfo.asset", log))
            {
                rows.m_itemDrops[row.ID] = row;
            }
            return rows;
        }

        /// <summary>
        /// The NPC of the station's list with that id, as the client's station context reads it
        /// (a global NPC from its config row); null when the station has none.
        /// </summary>
        public ConfigDataNpcTalkerInfo FindStationNpc(int stationId, int npcId)
        {
            GDBSpaceStationInfo station;
            if (!m_stations.TryGetValue(stationId, out station))
            {
                return null;
            }
            var gdbNpc = station.NpcList.Find(npc => npc.ID == npcId);
            if (gdbNpc == null)
            {
                return null;
            }
            ConfigDataNpcTalkerInfo row;
            if (gdbNpc.IsGlobalNpc)
            {
                return m_npcTalkers.TryGetValue(npcId, out row) ? row : null;
            }
            return new ConfigDataNpcTalkerInfo
            {
                ID = gdbNpc.ID,
                FunctionType = (NpcFunctionType)gdbNpc.FunctionType,
                HelloDialogId = gdbNpc.HelloDialogId,
                RoomType = (SpaceStationRoomType)gdbNpc.RoomType,
            };
        }

        public ConfigDataDialogInfo GetDialog(int dialogId)
        {
            ConfigDataDialogInfo row;
            return m_dialogs.TryGetValue(dialogId, out row) ? row : null;
        }

        /// <summary>
        /// The goods list an NPC sells: the stand-in's shops are the lists whose id is the NPC's.
        /// </summary>
        public ConfigDataNpcShopItemListInfo GetNpcShopItemList(int npcId)
        {
            ConfigDataNpcShopItemListInfo row;
            return m_shopItemLists.TryGetValue(npcId, out row) ? row : null;
        }

        public ConfigDataNpcShopItemInfo GetShopItem(int shopItemId)
        {
            ConfigDataNpcShopItemInfo row;
            return m_shopItems.TryGetValue(shopItemId, out row) ? row : null;
        }

        public ConfigDataNormalItemInfo GetNormalItem(int itemId)
        {
            ConfigDataNormalItemInfo row;
            return m_normalItems.TryGetValue(itemId, out row) ? row : null;
        }

        public ConfigDataItemDropInfo GetItemDrop(int dropId)
        {
            ConfigDataItemDropInfo row;
            return m_itemDrops.TryGetValue(dropId, out row) ? row : null;
        }

        /// <summary>
        /// The NPC's greeting and what the player may answer: a trade buyer (its talker's script
        /// is the trade sale shop, as the client finds it) opens its trade shop, a shop NPC (one
        /// whose id names a goods list) its shop, an auction or black market NPC its market; every
        /// dialog can be closed.
        /// </summary>
        public ProNpcDialogInfo BuildHelloDialog(ConfigDataNpcTalkerInfo npc)
        {
            var dialog = new ProNpcDialogInfo { DialogId = npc.HelloDialogId };
            if (npc.ScriptType == NpcTalkerScriptType.NpcTalkerScriptType_TradeSaleNpcShop)
            {
                dialog.OptList.Add(new ProNpcDialogOptInfo { OptType = (int)NpcDialogOptType.OpenTradeLegalNpcShop, P1 = npc.ID });
            }
            else if (GetNpcShopItemList(npc.ID) != null)
            {
                dialog.OptList.Add(new ProNpcDialogOptInfo
                {
                    OptType = (int)NpcDialogOptType.OpenShop,
                    P1 = npc.ID,
                    P3 = (int)NpcShopFlag.NpcShopFlag_DefaultNpcShop,
                });
            }
            else if (npc.FunctionType == NpcFunctionType.NpcFunctionType_Auction || npc.FunctionType == NpcFunctionType.NpcFunctionType_BlackMarket)
            {
                dialog.OptList.Add(new ProNpcDialogOptInfo { OptType = (int)(npc.FunctionType == NpcFunctionType.NpcFunctionType_Auction ? NpcDialogOptType.OpenAuction : NpcDialogOptType.OpenBlackMarket) });
            }
            dialog.OptList.Add(new ProNpcDialogOptInfo { OptType = (int)NpcDialogOptType.Close });
            return dialog;
        }
    }
}
