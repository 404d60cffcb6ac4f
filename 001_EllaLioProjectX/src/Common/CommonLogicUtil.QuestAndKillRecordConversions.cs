/*
 * Translates game-side records for production lines, ship fit templates, store item moves, quests,
 * quest rewards, NPC identifiers, kill records and PVP status to and from their protocol message
 * forms, field by field, with one method for each direction. Dates cross the boundary as tick
 * counts and enums as ints, so each pair of converters must keep matching fields and casts for a
 * value to round-trip. Nested parts go through sibling converters: kill records call the opponent
 * and lost item converters, and those call the simple item converter. It also merges items and
 * currencies into running totals and resolves NPC display names through config loaders and string
 * tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;
using ConfigData = global::EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// 有状态的工具包, 用到一些公共数据
    /// </summary>
    public static partial class CommonLogicUtil
    {
        #region 生产

        /// <summary>
        /// Copies each scalar field straight across and turns the start and end times into tick
        /// counts. Cost entries are converted one at a time in list order, so the protocol cost
        /// list keeps the source order.
        /// </summary>
        public static ProProductionLineInfo Convert2ProProductionLineInfo(ProductionLineInfo info)
        {
            ProProductionLineInfo proInfo = new ProProductionLineInfo();

            proInfo.Index = info.m_index;
            proInfo.BlueprintId = info.m_blueprintId;
            proInfo.BlueprintIsBind = info.m_blueprintBind;
            proInfo.BlueprintCount = info.m_blueprintCount;
            proInfo.StartTime = info.m_startTime.Ticks;
            proInfo.EndTime = info.m_endTime.Ticks;
            proInfo.WorkingCaptain = info.m_workingCaptain;
            proInfo.IsCompleteNotified = info.m_isCompleteNotified;

            foreach (var item in info.m_costList)
            {
                proInfo.CostList.Add(Convert2ProCostInfo(item));
            }

            return proInfo;
        }

        /// <summary>
        /// Inverse of Convert2ProProductionLineInfo. Ticks become DateTime values through the tick
        /// constructor, which gives DateTimeKind.Unspecified, so a Utc or Local kind on the
        /// original time is not restored.
        /// </summary>
        public static ProductionLineInfo Convert2ProductionLineInfo(ProProductionLineInfo proInfo)
        {
            ProductionLineInfo info = new ProductionLineInfo();

            info.m_index = proInfo.Index;
            info.m_blueprintId = proInfo.BlueprintId;
            info.m_blueprintBind = proInfo.BlueprintIsBind;
            info.m_blueprintCount = proInfo.BlueprintCount;
            info.m_startTime = new DateTime(proInfo.StartTime);
            info.m_endTime = new DateTime(proInfo.EndTime);
            info.m_workingCaptain = proInfo.WorkingCaptain;
            // A fresh cost list is built here, and each protocol cost entry is converted into it
            // in order.
            info.m_costList = new List<CostInfo>();
            info.m_isCompleteNotified = proInfo.IsCompleteNotified;

            foreach (var item in proInfo.CostList)
            {
                info.m_costList.Add(Convert2CostInfo(item));
            }

            return info;
        }

        #endregion

        #region 宇宙使徒自定义

        /// <summary>
        /// Builds the protocol form of a custom ship fit template.
        /// </summary>
        public static ProShipCustomTemplateInfo Convert2ProShipCustomTemplateInfo(ShipCustomTemplateInfo info)
        {
            ProShipCustomTemplateInfo proInfo = new ProShipCustomTemplateInfo();
            proInfo.Index = info.m_index;
            proInfo.ShipConfId = info.m_shipConfId;
            proInfo.Name = info.m_name;
            proInfo.CanBeDelete = info.m_canBeDelete;

            // Every high slot produces exactly one protocol entry, empty slots included, so slot
            // positions stay aligned. For example, slots [gun, null, launcher] give three entries,
            // and the middle one is left at its defaults.
            foreach (var item in info.m_highSlot)
            {
                if (item != null)
                {
                    // The item and ammo store item types are sent as ints and cast back to
                    // StoreItemType by Convert2ShipCustomTemplateInfo.
                    proInfo.HighSlot.Add(new ProShipTemplateHighSlotInfo()
                    {
                        ItemType = (int)item.ItemType,
                        ItemId = item.ItemId,
                        AmmoItemType = (int)item.AmmoItemType,
                        AmmoItemId = item.AmmoItemId,
                    });
                }
                else
                {
                    proInfo.HighSlot.Add(new ProShipTemplateHighSlotInfo());
                }
            }

            // Middle and low slots are appended as they are, with no per-entry conversion or null
            // handling.
            proInfo.MiddleSlot.AddRange(info.m_middleSlot);
            proInfo.LowSlot.AddRange(info.m_lowSlot);
            return proInfo;
        }

        /// <summary>
        /// Reverses Convert2ProShipCustomTemplateInfo, appending into the slot lists of the newly
        /// created info object.
        /// </summary>
        public static ShipCustomTemplateInfo Convert2ShipCustomTemplateInfo(ProShipCustomTemplateInfo proInfo)
        {
            ShipCustomTemplateInfo info = new ShipCustomTemplateInfo();
            info.m_index = proInfo.Index;
            info.m_shipConfId = proInfo.ShipConfId;
            info.m_name = proInfo.Name;
            info.m_canBeDelete = proInfo.CanBeDelete;

            foreach (var item in proInfo.HighSlot)
            {
                // An entry with ItemId 0 is treated like a missing one and becomes a default
                // ConfHighSlotInfo. A default protocol entry has an int ItemId of 0, so an empty
                // slot written by the forward converter comes back empty. The slot count is kept
                // either way.
                if (item != null && item.ItemId != 0)
                {
                    info.m_highSlot.Add(new ConfigData.ConfHighSlotInfo()
                    {
                        ItemType = (ConfigData.StoreItemType)item.ItemType,
                        ItemId = item.ItemId,
                        AmmoItemType = (ConfigData.StoreItemType)item.AmmoItemType,
                        AmmoItemId = item.AmmoItemId,
                    });
                }
                else
                {
                    info.m_highSlot.Add(new ConfigData.ConfHighSlotInfo());
                }
            }

            info.m_middleSlot.AddRange(proInfo.MiddleSlot);
            info.m_lowSlot.AddRange(proInfo.LowSlot);

            return info;
        }

        #endregion

        #region 仓库

        /// <summary>
        /// Copies the three fields of a store item move into its protocol form;
        /// Convert2StoreItemTransformInfo maps them back one to one.
        /// </summary>
        public static ProStoreItemTransformInfo Convert2ProStoreItemTransformInfo(StoreItemTransformInfo info)
        {
            ProStoreItemTransformInfo proInfo = new ProStoreItemTransformInfo
            {
                FromIndex = info.m_fromIndex,
                ToIndex = info.m_toIndex,
                ToInstanceId = info.m_toInstanceId,
            };

            return proInfo;
        }

        public static StoreItemTransformInfo Convert2StoreItemTransformInfo(ProStoreItemTransformInfo proInfo)
        {
            StoreItemTransformInfo info = new StoreItemTransformInfo
            {
                m_fromIndex = proInfo.FromIndex,
                m_toIndex = proInfo.ToIndex,
                m_toInstanceId = proInfo.ToInstanceId,
            };

            return info;
        }

        #endregion

        #region Quest

        /// <summary>
        /// Flattens an in-progress quest. The scene location goes through Convert2ProVectorDouble,
        /// the accept time becomes ticks, the source type enum becomes an int, and
        /// m_guildRewardBonusMulti is written to GuildRewardMulti.
        /// </summary>
        public static ProQuestProcessingInfo Convert2ProQuestProcessingInfo(QuestProcessingInfo info)
        {
            ProQuestProcessingInfo proInfo = new ProQuestProcessingInfo
            {
                QuestId = info.m_questId,
                InstanceId = info.m_instanceId,
                SceneSolarSystemId = info.m_sceneSolarSystemId,
                SceneLocation = Convert2ProVectorDouble(info.m_sceneLocation),
                AcceptTime = info.m_acceptTime.Ticks,
                CompletedWaitConfirm = info.m_completedWaitConfirm,
                QuestFactionId = info.m_questFactionId,
                IsFail = info.m_isFail,
                Level = info.m_level,
                RewardBonusMulti = info.m_rewardBonusMulti,
                QuestSrcType = (int)info.m_questSrcType,
                CurrQuestPoolCount = info.m_currQuestPoolCount,
                GuildRewardMulti = info.m_guildRewardBonusMulti
            };

            // Condition parameters are appended in order, so each index keeps its meaning on the
            // receiving side.
            proInfo.CompleteCondParamList.AddRange(info.m_completeCondParamList);

            return proInfo;
        }

        /// <summary>
        /// Inverse of Convert2ProQuestProcessingInfo; the accept time is rebuilt from ticks with an
        /// unspecified DateTimeKind.
        /// </summary>
        public static QuestProcessingInfo Convert2QuestProcessingInfo(ProQuestProcessingInfo proInfo)
        {
            // The condition parameter list is copied into a new List, so the result does not share
            // the message's collection.
            QuestProcessingInfo info = new QuestProcessingInfo
            {
                m_questId = proInfo.QuestId,
                m_instanceId = proInfo.InstanceId,
                m_sceneSolarSystemId = proInfo.SceneSolarSystemId,
                m_sceneLocation = Convert2MathLibVector(proInfo.SceneLocation),
                m_acceptTime = new DateTime(proInfo.AcceptTime),
                m_completedWaitConfirm = proInfo.CompletedWaitConfirm,
                m_questFactionId = proInfo.QuestFactionId,
                m_isFail = proInfo.IsFail,
                m_level = proInfo.Level,
                m_rewardBonusMulti = proInfo.RewardBonusMulti,
                m_questSrcType = (QuestSrcType)proInfo.QuestSrcType,
                m_currQuestPoolCount = proInfo.CurrQuestPoolCount,
                m_guildRewardBonusMulti = proInfo.GuildRewardMulti,
                m_completeCondParamList = new List<int>(proInfo.CompleteCondParamList)
            };

            return info;
        }

        /// <summary>
        /// Field names differ between the two sides: m_factionId maps to QuestFactionId,
        /// m_fromCancelQuest to FromQuestCancel, m_level to QuestLevel, and m_sceneSolarSystemId to
        /// QuestSolarSystemId. Convert2QuestWaitForAcceptInfo maps them back the same way.
        /// </summary>
        public static ProQuestWaitForAcceptInfo Convert2ProQuestWaitForAcceptInfo(QuestWaitForAcceptInfo info)
        {
            ProQuestWaitForAcceptInfo proInfo = new ProQuestWaitForAcceptInfo
            {
                QuestId = info.m_questId,
                QuestFactionId = info.m_factionId,
                FromQuestCancel = info.m_fromCancelQuest,
                QuestLevel = info.m_level,
                QuestSolarSystemId = info.m_sceneSolarSystemId
            };

            return proInfo;
        }

        public static QuestWaitForAcceptInfo Convert2QuestWaitForAcceptInfo(ProQuestWaitForAcceptInfo proInfo)
        {
            QuestWaitForAcceptInfo info = new QuestWaitForAcceptInfo
            {
                m_questId = proInfo.QuestId,
                m_factionId = proInfo.QuestFactionId,
                m_fromCancelQuest = proInfo.FromQuestCancel,
                m_level = proInfo.QuestLevel,
                m_sceneSolarSystemId = proInfo.QuestSolarSystemId
            };

            return info;
        }

        /// <summary>
        /// Extension method that packs the reward parameters into a positional list, always three
        /// entries in the order P1, P2, P3, so receivers read them by index.
        /// </summary>
        public static ProQuestRewardInfo Convert2ProQuestRewardInfo(this QuestRewardInfo rewardInfo)
        {
            ProQuestRewardInfo pro = new ProQuestRewardInfo { RewardType = (int)rewardInfo.RewardType };
            pro.RewardParamList.Add(rewardInfo.P1);
            pro.RewardParamList.Add(rewardInfo.P2);
            pro.RewardParamList.Add(rewardInfo.P3);
            return pro;
        }

        /// <summary>
        /// Reads parameters by position and tolerates a short list. With two entries, P3 keeps its
        /// default; with an empty list, only RewardType is set. Entries past the third are ignored.
        /// </summary>
        public static QuestRewardInfo Convert2QuestRewardInfo(this ProQuestRewardInfo pro)
        {
            QuestRewardInfo info = new QuestRewardInfo { RewardType = (QuestRewardType)pro.RewardType };
            if (pro.RewardParamList.Count > 0) info.P1 = pro.RewardParamList[0];
            if (pro.RewardParamList.Count > 1) info.P2 = pro.RewardParamList[1];
            if (pro.RewardParamList.Count > 2) info.P3 = pro.RewardParamList[2];

            return info;
        }

        #endregion

        #region Npc

        /// <summary>
        /// A null identifier maps to null instead of throwing, so optional NPC references pass
        /// through. Otherwise the solar system, space station and NPC ids are copied.
        /// </summary>
        public static ProNpcDNId Convert2ProNpcDNId(NpcDNId info)
        {
            if (info == null)
            {
                return null;
            }

            ProNpcDNId proNpcDNId = new ProNpcDNId();
            proNpcDNId.SolarSystemId = info.SolarSystemId;
            proNpcDNId.SpaceStationId = info.SpaceStationId;
            proNpcDNId.NpcId = info.NpcId;
            return proNpcDNId;
        }

        /// <summary>
        /// Same null passthrough in the other direction. The NpcDNId is built with its
        /// four-argument constructor, passing false as the last argument.
        /// </summary>
        public static NpcDNId Convert2NpcDNId(ProNpcDNId proInfo)
        {
            if (proInfo == null)
            {
                return null;
            }

            NpcDNId npcDNId = new NpcDNId(
                proInfo.SolarSystemId, proInfo.SpaceStationId, proInfo.NpcId, false);
            return npcDNId;
        }
        #endregion

        #region Reward


        /// <summary>
        /// Merges an item into a list of totals and ignores a null item. If an entry already holds
        /// the same item according to IsContainSameItem, that entry's count grows. Otherwise the
        /// passed object itself is appended, so it becomes shared with the list and later merges
        /// change its m_count.
        /// </summary>
        public static void AddItemInfo2ItemList(List<ItemInfo> itemList,  ItemInfo item)
        {
            if (item == null)
            {
                return;
            }

            if (itemList == null)
            {
                itemList = new List<ItemInfo>();
            }

            bool isContian = false;

            foreach (var j in itemList)
            {
                if (j.IsContainSameItem(item))
                {
                    // Only the first match is increased before the loop breaks. For example,
                    // adding 3 of an item already listed with 5 leaves a single entry with count
                    // 8.
                    j.m_count += item.m_count;
                    isContian = true;
                    break;
                }
            }

            if (isContian == false)
            {
                itemList.Add(item);
            }

        }

        /// <summary>
        /// Keeps one running total per currency type in a list of pairs. KeyValuePair is immutable,
        /// so an existing total is replaced by removing the old pair and appending a new one, which
        /// moves that currency to the end: [(A,5),(B,3)] plus 2 of A becomes [(B,3),(A,7)].
        /// </summary>
        public static void AddCurrency2CurrencyList(
            List<KeyValuePair<CurrencyType, int>> currencyList,
            CurrencyType type,
            int count)
        {
            if (currencyList == null)
            {
                currencyList = new List<KeyValuePair<CurrencyType, int>>();
            }

            bool isContian = false;

            foreach (var item in currencyList)
            {
                if (item.Key == type)
                {
                    int oldCount = item.Value;
                    // The list changes inside the foreach, so the break right after is required;
                    // resuming the enumeration after Remove or Add would throw
                    // InvalidOperationException.
                    currencyList.Remove(item);
                    currencyList.Add(new KeyValuePair<CurrencyType, int>(type, oldCount + count));
                    isContian = true;
                    break;
                }
            }

            if (!isContian)
            {
                currencyList.Add(new KeyValuePair<CurrencyType, int>(type, count));
            }
        }
        #endregion

        #region SolarDiaspora
        /// <summary>
        /// Builds an NPC display name from name pool ids. A missing first name entry gives an empty
        /// string. A missing last name entry or an empty last name key gives the first name alone.
        /// </summary>
        public static string GetNpcNameByNameId(int firstNameId, int lastNameId, GrandFaction faction)
        {
            var firstName = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcFirstNamePool(firstNameId);
            if (firstName == null)
            {
                return string.Empty;
            }

            string first = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(firstName.NameStrKey);
            string result = first;
            var lastName = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcLastNamePool(lastNameId);
            if (lastName != null && !string.IsNullOrEmpty(lastName.NameStrKey))
            {
                string last = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(lastName.NameStrKey);
                // With a last name, both branches call string.Format with the last name as
                // argument 0 and the first name as argument 1. Only the pattern differs: it comes
                // from string table entry 282 or 1258, depending on whether the faction is
                // GrandFaction_ECD. The localized pattern therefore decides the word order.
                if (faction != EllaLio.ConfigData.GrandFaction.GrandFaction_ECD)
                {
                    string pattern = ConfigDataHelper.ConfigDataLoader.GetConfigDataStringTable(282).ValueStrKey;
                    string format = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(pattern);
                    result = string.Format(format, last, first);
                }
                else
                {
                    string pattern = ConfigDataHelper.ConfigDataLoader.GetConfigDataStringTable(1258).ValueStrKey;
                    string format = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(pattern);
                    result = string.Format(format, last, first);
                }
            }

            return result;
        }

        /// <summary>
        /// Resolves an NPC name from its identifier. A solar system id of 0 takes the name from the
        /// talker config in the story string table. A positive id looks the NPC up in its space
        /// station's NPC list. A negative id, or any lookup that finds nothing, gives an empty
        /// string.
        /// </summary>
        public static string GetNpcNameByNpcDNId(NpcDNId npc)
        {
            if (npc.SolarSystemId == 0)
            {
                var npcInfo =
                    ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerInfo(npc.NpcId);

                if (npcInfo != null)
                {
                    return ConfigDataHelper.StringTableProvider.GetStringInStoryStringTable(npcInfo.NameStrKey);
                }
            }
            else if (npc.SolarSystemId > 0)
            {
                // The station is looked up within the solar system record; if it is not found, the
                // method ends with an empty string.
                var gdbSolarSystemInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemInfo(npc.SolarSystemId);
                var spaceStation = ConfigDataHelper.GDBDataLoader.GetGDBSpaceStationInfo(
                    gdbSolarSystemInfo, npc.SpaceStationId);
                if (spaceStation != null)
                {
                    // The first matching station NPC that resolves a name returns at once. A
                    // global NPC whose talker config is missing does not end the loop, so later
                    // entries with the same ID are still tried.
                    foreach (var respawnNpc in spaceStation.NpcList)
                    {
                        if (respawnNpc.ID != npc.NpcId)
                        {
                            continue;
                        }

                        // Station-local NPCs use generated first and last names formatted by the
                        // station's grand faction. Global NPCs use the talker config, as in the
                        // id-0 case.
                        if (!respawnNpc.IsGlobalNpc)
                        {
                            var first = respawnNpc.FirstNameId;
                            var last = respawnNpc.LastNameId;
                            return GetNpcNameByNameId(first, last, spaceStation.GrandFaction);
                        }
                        else
                        {
                            var npcInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerInfo(npc.NpcId);

                            if (npcInfo != null)
                            {
                                return ConfigDataHelper.StringTableProvider.GetStringInStoryStringTable(
                                    npcInfo.NameStrKey);
                            }
                        }
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds a kill record message. The time becomes ticks, the winner and loser go through
        /// Convert2ProKillRecordOpponentInfo, and the compensation status enum becomes an int.
        /// </summary>
        public static ProKillRecordInfo Convert2ProKillRecordInfo(KillRecordInfo killRecordInfo)
        {
            var prokillRecordInfo = new ProKillRecordInfo
            {
                SolarSystemId = killRecordInfo.m_solarSystemId,                         
                LostBindMoney = killRecordInfo.m_lostBindMoney,                         
                Time = killRecordInfo.m_time.Ticks,                                     
                WinnerInfo = Convert2ProKillRecordOpponentInfo(killRecordInfo.m_winnerInfo),
                LosserInfo = Convert2ProKillRecordOpponentInfo(killRecordInfo.m_losserInfo),
                InstanceId = killRecordInfo.m_instanceId,                               
                LostShipInstanceId = killRecordInfo.m_lostShipInstanceId,               
                CompensationStatus = (int)killRecordInfo.m_compensationStatus,          
            };


            // Lost items are copied only when the list exists and has entries; otherwise the
            // message's list is left untouched.
            if (killRecordInfo.m_lostItemList != null && killRecordInfo.m_lostItemList.Count > 0)
            {
                foreach (var item in killRecordInfo.m_lostItemList)
                {
                    prokillRecordInfo.LostItemList.Add(Convert2ProLostItemInfo(item));
                }
            } 
            
            // Per-item compensation statuses are written as ints in their stored order, and only
            // when that list is not null.
            if ((killRecordInfo.m_itemCompensationStatus != null))
            {
                foreach (var item in killRecordInfo.m_itemCompensationStatus)
                {
                    prokillRecordInfo.ItemCompensationStatus.Add((int)item);
                }
            }

            return prokillRecordInfo;
        }

        /// <summary>
        /// Copies the eleven opponent fields and casts the profession enum to int;
        /// Convert2KillRecordOpponentInfo casts it back.
        /// </summary>
        public static ProKillRecordOpponentInfo Convert2ProKillRecordOpponentInfo(KillRecordOpponentInfo opponentInfo)
        {
            ProKillRecordOpponentInfo info = new ProKillRecordOpponentInfo
            {
                PlayerName = opponentInfo.m_playerName,                             
                CaptainFirstNameId = opponentInfo.m_captainFirstNameId,             
                CaptainLastNameId = opponentInfo.m_captainLastNameId,               
                PlayerAvatarId = opponentInfo.m_playerAvatarId,                     
                ShipId = opponentInfo.m_shipId,                                     
                GuildCodeName = opponentInfo.m_guildCodeName,                       
                GuildId = opponentInfo.m_guildId,                                   
                AllianceName = opponentInfo.m_allianceName,                         
                PlayerGameUserId = opponentInfo.m_playerGameUserId,                 
                Level = opponentInfo.m_level,                                       
                Profession = (int)opponentInfo.m_profession,                        
            };
            return info;
        }

        /// <summary>
        /// Converts each element in order into a new list; an empty input gives an empty list.
        /// </summary>
        public static List<ProSimpleItemInfoWithCount> Convert2ProSimpleItemInfoWithCountList(
            List<SimpleItemInfoWithCount> itemInfoList)
        {
            var proItemInfoList = new List<ProSimpleItemInfoWithCount>();
            foreach (var item in itemInfoList)
            {
                proItemInfoList.Add(Convert2ProSimpleItemInfoWithCount(item));
            }

            return proItemInfoList;
        }

        /// <summary>
        /// Wraps a lost item: the ship store flag and bound money are copied, and the inner item
        /// goes through Convert2ProSimpleItemInfoWithCount.
        /// </summary>
        public static ProLostItemInfo Convert2ProLostItemInfo(LostItemInfo itemInfo)
        {
            ProLostItemInfo proItemInfo = new ProLostItemInfo
            {
                IsShipStoreItem = itemInfo.m_isShipStoreItem,                           
                LostBindMoney = itemInfo.m_lostBindMoney,                               
                Item = Convert2ProSimpleItemInfoWithCount(itemInfo.m_item),             
            };

            return proItemInfo;
        }

        /// <summary>
        /// Inverse of Convert2ProLostItemInfo; the inner item is converted with
        /// Convert2SimpleItemInfoWithCount.
        /// </summary>
        public static LostItemInfo Convert2LostItemInfo(ProLostItemInfo itemInfo)
        {
            LostItemInfo proItemInfo = new LostItemInfo
            {
                m_isShipStoreItem = itemInfo.IsShipStoreItem,
                m_lostBindMoney = itemInfo.LostBindMoney,
                m_item = Convert2SimpleItemInfoWithCount(itemInfo.Item),
            };

            return proItemInfo;
        }

        /// <summary>
        /// The item's m_id is sent as ConfigId, and the store item type is sent as an int.
        /// </summary>
        public static ProSimpleItemInfoWithCount Convert2ProSimpleItemInfoWithCount(SimpleItemInfoWithCount itemInfo)
        {
            ProSimpleItemInfoWithCount proItemInfo = new ProSimpleItemInfoWithCount
            {
                ConfigId = itemInfo.m_id,
                Count = itemInfo.m_count,
                ItemType = (int)itemInfo.m_itemType,
                IsBind = itemInfo.m_isBind,
            };

            return proItemInfo;
        }

        /// <summary>
        /// Inverse of Convert2ProKillRecordInfo. The time is rebuilt from ticks, and status ints
        /// are cast back to CompensationStatus and ItemCompensationStatus without range checks, so
        /// an unknown int becomes an unnamed enum value.
        /// </summary>
        public static KillRecordInfo Convert2KillRecordInfo(ProKillRecordInfo prokillRecordInfo)
        {
            var killRecordInfo = new KillRecordInfo
            {
                m_solarSystemId = prokillRecordInfo.SolarSystemId,
                m_lostBindMoney = prokillRecordInfo.LostBindMoney,
                m_time = new DateTime(prokillRecordInfo.Time),
                m_winnerInfo = Convert2KillRecordOpponentInfo(prokillRecordInfo.WinnerInfo),
                m_losserInfo = Convert2KillRecordOpponentInfo(prokillRecordInfo.LosserInfo),
                m_instanceId = prokillRecordInfo.InstanceId,
                m_lostShipInstanceId = prokillRecordInfo.LostShipInstanceId,
                m_compensationStatus = (CompensationStatus)prokillRecordInfo.CompensationStatus,
            };

            // This direction has no emptiness check; an empty list simply adds nothing.
            if (prokillRecordInfo.LostItemList != null)
            {
                foreach (var item in prokillRecordInfo.LostItemList)
                {
                    killRecordInfo.m_lostItemList.Add(Convert2LostItemInfo(item));
                }
            }
            
            if (prokillRecordInfo.ItemCompensationStatus != null)
            {
                foreach (var item in prokillRecordInfo.ItemCompensationStatus)
                {
                    killRecordInfo.m_itemCompensationStatus.Add((ItemCompensationStatus)item);
                }
            }

            return killRecordInfo;
        }

        public static KillRecordOpponentInfo Convert2KillRecordOpponentInfo(ProKillRecordOpponentInfo proOpponentInfo)
        {
            KillRecordOpponentInfo info = new KillRecordOpponentInfo
            {
                m_playerName = proOpponentInfo.PlayerName,
                m_captainFirstNameId = proOpponentInfo.CaptainFirstNameId,
                m_captainLastNameId = proOpponentInfo.CaptainLastNameId,
                m_playerAvatarId = proOpponentInfo.PlayerAvatarId,
                m_shipId = proOpponentInfo.ShipId,
                m_guildCodeName = proOpponentInfo.GuildCodeName,
                m_guildId = proOpponentInfo.GuildId,
                m_allianceName = proOpponentInfo.AllianceName,
                m_playerGameUserId = proOpponentInfo.PlayerGameUserId,
                m_level = proOpponentInfo.Level,
                m_profession = (ProfessionType)proOpponentInfo.Profession,
            };

            return info;
        }
                                                                                  
        /// <summary>
        /// Mirror of Convert2ProSimpleItemInfoWithCountList, keeping element order.
        /// </summary>
        public static List<SimpleItemInfoWithCount> Convert2SimpleItemInfoWithCountList(
            List<ProSimpleItemInfoWithCount> proItemInfoList)
        {
            var itemInfoList = new List<SimpleItemInfoWithCount>();
            foreach (var item in proItemInfoList)
            {
                itemInfoList.Add(Convert2SimpleItemInfoWithCount(item));
            }

            return itemInfoList;
        }

        public static SimpleItemInfoWithCount Convert2SimpleItemInfoWithCount(ProSimpleItemInfoWithCount proItemInfo)
        {
            SimpleItemInfoWithCount itemInfo = new SimpleItemInfoWithCount
            {
                m_itemType = (StoreItemType)proItemInfo.ItemType,
                m_count = proItemInfo.Count,
                m_id = proItemInfo.ConfigId,
                m_isBind = proItemInfo.IsBind,
            };

            return itemInfo;
        }

        /// <summary>
        /// Builds the PVP state message. Both timeouts are nullable on the game side and are
        /// written only when their flag is set and a value is present; otherwise the message
        /// timeout is left unset.
        /// </summary>
        public static ProPlayerPVPInfo Convert2ProPlayerPVPInfo(PlayerPVPInfo info)
        {
            var proInfo = new ProPlayerPVPInfo
            {
                CriminalLevel = info.m_criminalLevel,                           
                IsJustCrime = info.m_isJustCrime,                               
                LastAidLeaveSolarSystemLimitTargetTime = info.m_lastAidLeaveSolarSystemLimitTargetTime,
                LastPVPFireTime = info.m_lastPVPFireTime,                       
            };

            if (info.m_isJustCrime)
            {
                if (info.m_justCrimeTimeOut != null)
                {
                    proInfo.JustCrimeTimeOut = info.m_justCrimeTimeOut.Value.Ticks;
                }
            }

            proInfo.IsCriminalHunter = info.m_isCriminalHunter;
            if (info.m_isCriminalHunter)
            {
                if (info.m_criminalHunterTimeOut != null)
                {
                    proInfo.CriminalHunterTimeOut = info.m_criminalHunterTimeOut.Value.Ticks;
                }
            }

            return proInfo;
        }

        /// <summary>
        /// Inverse of Convert2ProPlayerPVPInfo. Each timeout is rebuilt whenever its flag is set,
        /// from whatever tick value the message holds, so a zero tick value gives DateTime.MinValue
        /// rather than null. When a flag is off, that timeout keeps the default from the new
        /// PlayerPVPInfo.
        /// </summary>
        public static PlayerPVPInfo Convert2PlayerPVPInfo(EllaLio.ProjectX.Protocol.ProPlayerPVPInfo proInfo)
        {
            var info = new PlayerPVPInfo();
            info.m_isJustCrime = proInfo.IsJustCrime;
            if (proInfo.IsJustCrime)
            {
                info.m_justCrimeTimeOut = new DateTime(proInfo.JustCrimeTimeOut);
            }

            info.m_criminalLevel = proInfo.CriminalLevel;
            info.m_isCriminalHunter = proInfo.IsCriminalHunter;
            info.m_lastAidLeaveSolarSystemLimitTargetTime = proInfo.LastAidLeaveSolarSystemLimitTargetTime;
            info.m_lastPVPFireTime = proInfo.LastPVPFireTime;

            if (proInfo.IsCriminalHunter)
            {
                info.m_criminalHunterTimeOut = new DateTime(proInfo.CriminalHunterTimeOut);
            }

            return info;
        }

        #endregion
    }
}
