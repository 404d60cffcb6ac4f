/*
 * Builds star-map display data for the client from the player context that Initialize stores, so
 * Initialize must run before any other call. CalcLocationItemInfos merges several sources into one
 * entry per solar system id: the mother ship, the player's own ship, team members, rescues,
 * emergency signals, the guild base, trade ships and flag ship hangars. The mother ship always
 * creates its entry; each later source either creates an entry or sets flags on one that already
 * exists. GetVirtualBuffsFromSolarSystem collects up to three virtual buff descriptions for a
 * system. Each comes from a helper that returns null when its bonus is missing or effectively
 * zero. Each description carries parallel lists of format strings and values for the UI.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using UnityEngine;

namespace EllaLio.ProjectX.Common.Client
{
    [HotFix]
    public class LogicBlockStarMapInfoClient
    {
        /// <summary>
        /// Client view of the player context. It is null if Initialize received a context of
        /// another type, and every method here dereferences it.
        /// </summary>
        protected ILBPlayerContextClient m_playerCtx;
        protected LBGalaxyGuildOccupyClient m_occupyInfo;
        #region LocationSolarSystemUI

        /// <summary>
        /// One star-map marker per solar system. A field left at its default (false, zero, a null
        /// list or a hangar id of 0) means that source is absent there.
        /// </summary>
        public class LocationItemInfo
        {
            public int m_solarSystemId;

            public bool m_isMotherShipPos;
            /// <summary>
            /// Counts the player's own ship plus team members located here. The mother ship entry
            /// starts at 0 and does not add to it.
            /// </summary>
            public int m_playerCount;
            public bool m_isSelfShipHere;
            public bool m_rescueExistForSelf;
            public bool m_rescueExistForAlliance;
            public bool m_emegencySignalExist;
            public bool m_isGuildBase;
            public bool m_isTeamMember;
            /// <summary>
            /// Holds only team members other than the local player. It is null when there are none.
            /// </summary>
            public List<string> m_teamMemberGameUserId;
            /// <summary>
            /// Each pair is a trade ship instance id and that ship's purchase solar system id.
            /// </summary>
            public List<KeyValuePair<UInt64, int>> m_tradeShipList;
            public UInt64 m_flagShipHangarInstId;
            
            public float m_uiLayerPositionX;
            public float m_uiLayerPositionY;

            /// <summary>
            /// True for the mother ship location, any counted player, or the player's own ship.
            /// Entries holding only rescue, signal, guild base, trade ship or hangar data return
            /// false.
            /// </summary>
            public bool IsExistShipOrMotherShipInfo()
            {
                return this.m_isMotherShipPos || this.m_playerCount != 0 || this.m_isSelfShipHere;
            }
        }    

        #endregion

        /// <summary>
        /// Must run before the other calls. It always returns true; a context that is not
        /// ILBPlayerContextClient leaves m_playerCtx null without failing here.
        /// </summary>
        public bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            this.m_playerCtx = lbPlayerCtx as ILBPlayerContextClient;
            return true;
        }
        
        /// <summary>
        /// Results are ordered quest pool, then delegate mission pool, then guild sovereignty. Null
        /// descriptions are dropped, so the list is empty, never null, when no helper produces one.
        /// </summary>
        public List<VirtualBuffDesc> GetVirtualBuffsFromSolarSystem(int solarSystemId)
        {
            List<VirtualBuffDesc> ret = new List<VirtualBuffDesc>();
            var bufInfoQuest = GetVirtualBuffDescForQuestPoolCount(solarSystemId);
            if (bufInfoQuest != null)
            {
                ret.Add(bufInfoQuest);
            }
            var bufInfoDel = GetVirtualBuffDescForDelegateMissionPoolCount(solarSystemId);
            if (bufInfoDel != null)
            {
                ret.Add(bufInfoDel);
            }
            var bufInfoGuild = GetVirtualBuffDescForSolarSystemDelegateMissionRewardMulti(solarSystemId);
            if (bufInfoGuild != null)
            {
                ret.Add(bufInfoGuild);
            }
            return ret;
        }

        public void UpdateGalaxyGuildOccupyInfo(StarMapGuildOccupyStaticInfo info)
        {

        }

        /// <summary>
        /// Reuses the caller's dictionary when one is given, clearing it first so its earlier
        /// contents are lost, and returns that same instance. Sources are applied in a fixed order,
        /// and later ones only add flags or counts to earlier entries. Example: the mother ship and
        /// own ship both in system 100 and a teammate in 200 give {100: mother ship, own ship,
        /// count 1; 200: team member, count 1}.
        /// </summary>
        public Dictionary<int, LocationItemInfo> CalcLocationItemInfos(Dictionary<int, LocationItemInfo> locationUIInfoDict, bool displayTradeShip, bool displayFlagShipHangar)
        {
            if (locationUIInfoDict == null)
            {
                locationUIInfoDict = new Dictionary<int, LocationItemInfo>();
            }
            // Clearing guarantees the mother ship Add below cannot hit a duplicate key.
            locationUIInfoDict.Clear();
            // The as casts give null on a type mismatch, so these calls expect the client logic
            // blocks. playerUserId is read once here and reused in the rescue check.
            var mothership = this.m_playerCtx.GetLBMotherShipBasic() as LogicBlockMotherShipClient;
            var lbCharacter = this.m_playerCtx.GetLBCharacter() as LogicBlockCharacterClient;
            var playerUserId = lbCharacter.GetPlayerUserId();
            var motherShipSolarSystemId = mothership.GetSolarSystemId();
            // Added without a hidden-area check, so the mother ship location always appears.
            locationUIInfoDict.Add(motherShipSolarSystemId, new LocationItemInfo
            {
                m_isMotherShipPos = true,
                m_solarSystemId = motherShipSolarSystemId,
                m_playerCount = 0,
            });
            // for self
            var selfSolarSystemId = lbCharacter.GetSolarSystemId();
            // The player's own ship is left off the map while it is in a hidden-area system.
            if (lbCharacter.GetCurrGDBSolarSystemInfo().SolarsystemType != SolarSystemType.SolarSystemEnum_hiddenArea)
            {
                LocationItemInfo locationItemInfo;
                if (!locationUIInfoDict.TryGetValue(selfSolarSystemId, out locationItemInfo))
                {
                    locationUIInfoDict.Add(selfSolarSystemId, new LocationItemInfo()
                    {
                        m_isMotherShipPos = false,
                        m_solarSystemId = selfSolarSystemId,
                        m_playerCount = 1,
                        m_isSelfShipHere = true
                    });
                }
                else
                {
                    // At this point the only possible entry is the mother ship one, so the count
                    // goes from 0 to 1.
                    locationItemInfo.m_playerCount++;
                    locationItemInfo.m_isSelfShipHere = true;
                }
            }
            // for team
            var team = this.m_playerCtx.GetLBTeam() as LogicBlockTeamClient;
            // Without a team the member loop is skipped entirely.
            if (team.HasTeam())
            {
                var teamMemberInfoList = team.GetTeamMemberList();
                foreach (var tm in teamMemberInfoList)
                {
                    // Skips the local player, who was already placed from the character's own
                    // location above.
                    if (tm.m_playerGameUserId == lbCharacter.GetPlayerUserId())
                    {
                        continue;
                    }
                    var ssInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(tm.m_currSolarSystemId);
                    // Teammates in hidden-area systems are left off the map.
                    if (ssInfo.SolarsystemType == SolarSystemType.SolarSystemEnum_hiddenArea)
                    {
                        continue;
                    }
                    LocationItemInfo locationItemInfo;
                    if (!locationUIInfoDict.TryGetValue(tm.m_currSolarSystemId, out locationItemInfo))
                    {
                        locationUIInfoDict.Add(tm.m_currSolarSystemId, new LocationItemInfo()
                        {
                            m_isMotherShipPos = false,
                            m_solarSystemId = tm.m_currSolarSystemId,
                            m_playerCount = 1,
                            m_isTeamMember = true,
                            m_teamMemberGameUserId = new List<string>() { tm.m_playerGameUserId }
                        });
                    }
                    else
                    {
                        if (locationItemInfo.m_teamMemberGameUserId == null)
                        {
                            locationItemInfo.m_teamMemberGameUserId = new List<string>();
                        }
                        locationItemInfo.m_teamMemberGameUserId.Add(tm.m_playerGameUserId);
                        locationItemInfo.m_isTeamMember = true;
                        // A teammate in the same system as the player's own ship raises the count
                        // to 2 or more.
                        locationItemInfo.m_playerCount++;
                    }
                }
            }
            // for rescue
            var lbPVPInvadeAndRescue = this.m_playerCtx.GetLBPVPInvadeRescue();
            var rescueList = lbPVPInvadeAndRescue.GetInvadeRescueList();
            if (rescueList.Count != 0)
            {
                foreach (var rescue in rescueList)
                {
                    // Rescues are placed at their destination system.
                    var ssInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(rescue.GetDestSolarSystemId());
                    if (ssInfo == null || ssInfo.SolarsystemType == SolarSystemType.SolarSystemEnum_hiddenArea)
                    {
                        continue;
                    }
                    // A rescue raised by the local player sets the self flag; any other rescue
                    // sets the alliance flag.
                    var isForSelf = rescue.GetSourcePlayerInfo().m_playerGameUserId == playerUserId;
                    LocationItemInfo locationItemInfo;
                    if (!locationUIInfoDict.TryGetValue(ssInfo.Id, out locationItemInfo))
                    {
                        // A new entry sets exactly one of the two flags. An existing entry can end
                        // up with both when self and alliance rescues share a system.
                        locationUIInfoDict.Add(ssInfo.Id, new LocationItemInfo()
                        {
                            m_solarSystemId = ssInfo.Id,
                            m_rescueExistForSelf = isForSelf,
                            m_rescueExistForAlliance = !isForSelf
                        });
                    }
                    else
                    {
                        if (isForSelf)
                        {
                            locationItemInfo.m_rescueExistForSelf = true;
                        }
                        else
                        {
                            locationItemInfo.m_rescueExistForAlliance = true;
                        }
                    }
                }
            }
            // for signal
            var logicBlockSignal = this.m_playerCtx.GetLBSignal() as LogicBlockSignalClient;
            var emergencySignalList = logicBlockSignal.GetEmergencySignalList();
            if (emergencySignalList.Count != 0)
            {
                foreach (var signal in emergencySignalList)
                {
                    var ssInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(signal.GetSolarSystemId());
                    if (ssInfo == null || ssInfo.SolarsystemType == SolarSystemType.SolarSystemEnum_hiddenArea)
                    {
                        continue;
                    }
                    LocationItemInfo locationItemInfo;
                    if (!locationUIInfoDict.TryGetValue(ssInfo.Id, out locationItemInfo))
                    {
                        locationUIInfoDict.Add(ssInfo.Id, new LocationItemInfo()
                        {
                           m_solarSystemId = ssInfo.Id,
                           m_emegencySignalExist = true
                        });
                    }
                    else
                    {
                        // Several signals in one system collapse into this single flag.
                        locationItemInfo.m_emegencySignalExist = true;
                    }
                }
            }
            // for guild
            var logicBlockGuild = this.m_playerCtx.GetLBGuild() as LogicBlockGuildClient;
            // Players without a guild get no guild-base entry. The trade ship and hangar steps
            // below still query the guild block.
            var selfGuild = logicBlockGuild.GetSelfGuild();
            if (selfGuild != null)
            {
                var guildBaseSolarSystemId = selfGuild.GetBasicInfo().m_baseSolarSystem;
                var ssInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(guildBaseSolarSystemId);
                // No guild base is shown when the base system is unknown to the loader or is a
                // hidden area.
                if (ssInfo != null && ssInfo.SolarsystemType != SolarSystemType.SolarSystemEnum_hiddenArea)
                {
                    LocationItemInfo locationItemInfo;
                    if (!locationUIInfoDict.TryGetValue(ssInfo.Id, out locationItemInfo))
                    {
                        locationUIInfoDict.Add(ssInfo.Id, new LocationItemInfo()
                        {
                            m_solarSystemId = ssInfo.Id,
                            m_isGuildBase = true
                        });
                    }
                    else
                    {
                        locationItemInfo.m_isGuildBase = true;
                    }
                }
            }
            // for trade ship
            if (displayTradeShip)
            {
                // Trade ships are keyed by their current solar system with no hidden-area filter.
                // Several ships in one system append to the same list.
                foreach (var pair in logicBlockGuild.GetSelfGuildTradeTransportInfoDict())
                {
                    LocationItemInfo locationItemInfo;
                    if (!locationUIInfoDict.TryGetValue(pair.Value.m_currSolarSystem, out locationItemInfo))
                    {
                        locationUIInfoDict.Add(pair.Value.m_currSolarSystem, new LocationItemInfo()
                        {
                            m_solarSystemId = pair.Value.m_currSolarSystem,
                            m_tradeShipList = new List<KeyValuePair<UInt64, int>>()
                            {
                                new KeyValuePair<UInt64, int>(pair.Value.m_instanceId, pair.Value.m_purchaseSolarSystemId)
                            }
                        });
                    }
                    else if (locationItemInfo.m_tradeShipList == null)
                    {
                        // The entry came from another source and has no trade ship list yet.
                        locationItemInfo.m_tradeShipList = new List<KeyValuePair<UInt64, int>>()
                        {
                            new KeyValuePair<UInt64, int>(pair.Value.m_instanceId, pair.Value.m_purchaseSolarSystemId)
                        };
                    }
                    else
                    {
                        locationItemInfo.m_tradeShipList.Add(new KeyValuePair<UInt64, int>(pair.Value.m_instanceId, pair.Value.m_purchaseSolarSystemId));
                    }
                }
            }
            // for flag ship hangar
            if (displayFlagShipHangar)
            {
                var dataContainerList = logicBlockGuild.GetAllFlagShipHangarList();
                // A null hangar list is tolerated and adds nothing.
                if (dataContainerList != null)
                {
                    foreach (var dataContainer in dataContainerList)
                    {
                        // Hangars are placed without a hidden-area check.
                        var solarSystemId = dataContainer.GetReadOnlyBasicInfo().m_solarSystemId;
                        LocationItemInfo locationItemInfo;
                        if (!locationUIInfoDict.TryGetValue(solarSystemId, out locationItemInfo))
                        {
                            locationUIInfoDict.Add(solarSystemId, new LocationItemInfo()
                            {
                                m_solarSystemId = solarSystemId,
                                m_flagShipHangarInstId = dataContainer.GetReadOnlyBasicInfo().m_buildingInstanceId
                            });
                        }
                        else
                        {
                            // Only one hangar id is kept per entry, so a later hangar in the same
                            // system replaces the earlier id.
                            locationItemInfo.m_flagShipHangarInstId = dataContainer.GetReadOnlyBasicInfo().m_buildingInstanceId;
                        }
                    }
                }
            }
            return locationUIInfoDict;
        }

        #region VirtualBuffs

        /// <summary>
        /// Returns null once today's free quest completions reach the burst reward count. Otherwise
        /// it builds three effect lines from the raw values divided by 100, so 50 becomes 0.5.
        /// m_paramList holds the completed count, then the required count, for example [3, 5].
        /// </summary>
        private VirtualBuffDesc GetVirtualBuffDescForDailyExtraRewardQuest()
        {
            var burstRewardCount = this.m_playerCtx.GetLBQuest().GetDailyFreeQuestBurstRewardCompleteCount();
            var curCompleteCount = this.m_playerCtx.GetLBQuest().GetDailyFreeQuestCompleteCount();
            if (curCompleteCount >= burstRewardCount)
            {
                return null;
            }
            var bufInfo = new VirtualBuffDesc()
            {
                m_bufType = VirtualBufType.DailyExtraRewardQuest,
            };
            var key = CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_DailyFreeQuestBurstReward);
            bufInfo.m_bufTitleText = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(key);
            key = CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_DailyFreeQuestDesc);
            bufInfo.m_bufDetailDesc = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(key);
            // 经验加成
            var effectFormatStr = CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_QuestExpRewardBonus);
            // 星币加成
            var effectFormatStr1 = CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_QuestBindMoneyRewardBonus);
            // 道具加成
            var effectFormatStr2 = CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_QuestItemRewardBonus);
            bufInfo.m_bufEffectFormatStrList.Add(ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(effectFormatStr));
            bufInfo.m_bufEffectFormatStrList.Add(ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(effectFormatStr1));
            bufInfo.m_bufEffectFormatStrList.Add(ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(effectFormatStr2));
            bufInfo.m_bufEffectValueList.Add(this.m_playerCtx.GetLBQuest().GetDailyFreeQuestBurstRewardForExp() / 100.0f);
            bufInfo.m_bufEffectValueList.Add(this.m_playerCtx.GetLBQuest().GetDailyFreeQuestBurstRewardForCurrency() / 100.0f);
            bufInfo.m_bufEffectValueList.Add(this.m_playerCtx.GetLBQuest().GetDailyFreeQuestBurstRewardForItemCount() / 100.0f);
            bufInfo.m_bufIconPath = "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_VirtualBuff_DailyExtraRewardQuest.png@Icon_VirtualBuff_DailyExtraRewardQuest";
            bufInfo.m_paramList.Add(curCompleteCount);
            bufInfo.m_paramList.Add(burstRewardCount);
            return bufInfo;
        }

        /// <summary>
        /// Returns null when the system has no quest pool config, or when both reductions are
        /// within 0.00001 of zero.
        /// </summary>
        private VirtualBuffDesc GetVirtualBuffDescForQuestPoolCount(int solarSystemId)
        {
            ConfigDataSolarSystemQuestPoolCountInfo configDataInfo;
            // The pool info block decides which systems have config; missing config means no buff.
            if (!this.m_playerCtx.GetLBSolarSystemPoolInfo().TryGetSolarSystemQuestPoolCountInfo(solarSystemId, out configDataInfo))
            {
                return null;
            }
            var expReduce = configDataInfo.ExpReduce;
            var currencyReduce = configDataInfo.CurrencyReduce;
            // The tolerance treats tiny float config values as zero.
            var isExpReduceValid = Math.Abs(expReduce) > 0.00001;
            var isCurrencyReduceValid = Math.Abs(currencyReduce) > 0.00001;
            if (isExpReduceValid || isCurrencyReduceValid)
            {
                var bufInfo = new VirtualBuffDesc()
                {
                    m_bufType = VirtualBufType.QuestPoolCount,
                    m_bufTitleText = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(configDataInfo.NameStrKey),
                    m_bufDetailDesc = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(configDataInfo.DescStrKey)
                };
                // Only the non-zero reductions get a line, so a description may hold one or two
                // effects.
                if (isExpReduceValid)
                {
                    // 经验加成
                    var effectFormatStr = CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_QuestExpRewardBonus);
                    bufInfo.m_bufEffectFormatStrList.Add(ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(effectFormatStr));
                    // The reduction is negated and scaled: ExpReduce 20 becomes -0.2, and a
                    // reduction of -10 becomes 0.1. Each format string and value are added as a
                    // pair, so the two lists stay aligned by index.
                    bufInfo.m_bufEffectValueList.Add(-expReduce / 100.0f);
                }
                if (isCurrencyReduceValid)
                {
                    // 星币加成
                    var effectFormatStr = CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_QuestBindMoneyRewardBonus);
                    bufInfo.m_bufEffectFormatStrList.Add(ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(effectFormatStr));
                    bufInfo.m_bufEffectValueList.Add(-currencyReduce / 100.0f);
                }
                // The icon path comes from the config IconResString, while the daily quest and
                // sovereignty buffs use a fixed path.
                bufInfo.m_bufIconPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/",
                    configDataInfo.IconResString);
                return bufInfo;
            }
            return null;
        }

        /// <summary>
        /// Same shape as the quest pool helper, but uses the fight and mineral signal reductions.
        /// Either one being non-zero is enough to produce a description.
        /// </summary>
        private VirtualBuffDesc GetVirtualBuffDescForDelegateMissionPoolCount(int solarSystemId)
        {
            ConfigDataSolarSystemDelegateMissionPoolCountInfo configDataInfo;
            if (!this.m_playerCtx.GetLBSolarSystemPoolInfo().TryGetSolarSystemDelegateMissionPoolCountInfo(solarSystemId, out configDataInfo))
            {
                return null;
            }
            var fightReduce = configDataInfo.FightSignalReduce;
            var mineralReduce = configDataInfo.MineralSignalReduce;
            var isFightReduceValid = Math.Abs(fightReduce) > 0.00001;
            var isMineralReduceValid = Math.Abs(mineralReduce) > 0.00001;
            if (isFightReduceValid || isMineralReduceValid)
            {
                var bufInfo = new VirtualBuffDesc()
                {
                    m_bufType = VirtualBufType.DelegateMissionPoolCount,
                    m_bufTitleText = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(configDataInfo.NameStrKey),
                    m_bufDetailDesc = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(configDataInfo.DescStrKey)
                };
                if (isFightReduceValid)
                {
                    // 军方任务奖励加成
                    var effectFormatStr = CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_DelegateFightMissionRewardBonus);
                    bufInfo.m_bufEffectFormatStrList.Add(ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(effectFormatStr));
                    // FightSignalReduce 15 yields -0.15.
                    bufInfo.m_bufEffectValueList.Add(-fightReduce / 100.0f);
                }
                if (isMineralReduceValid)
                {
                    // 挖矿任务奖励加成
                    var effectFormatStr = CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_DelegateMineralMissionRewardBonus);
                    bufInfo.m_bufEffectFormatStrList.Add(ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(effectFormatStr));
                    bufInfo.m_bufEffectValueList.Add(-mineralReduce / 100.0f);
                }
                bufInfo.m_bufIconPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/",
                    configDataInfo.IconResString);
                return bufInfo;
            }
            return null;
        }

        /// <summary>
        /// The direct cast throws InvalidCastException if the guild block is not a
        /// LogicBlockGuildClient.
        /// </summary>
        public VirtualBuffDesc GetVirtualBuffDescForSolarSystemDelegateMissionRewardMulti(int solarSystemId)
        {
            // 联盟势力区域-委托任务奖励
            var valueReduce = ((LogicBlockGuildClient)this.m_playerCtx.GetLBGuild())
                .GetGuildSolarSystemDelegateMissionRewardMulti(solarSystemId);
            // Returns null when the guild multiplier is within 0.00001 of zero.
            if (Math.Abs(valueReduce) <= 0.00001)
            {
                return null;
            }
            // Title, description and icon are fixed here, whereas the pool buffs take them from
            // config.
            var bufInfo = new VirtualBuffDesc()
            {
                m_bufType = VirtualBufType.PlayerSovereignty
            };
            var key = CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_PlayerSovereigntyReward);
            bufInfo.m_bufTitleText = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(key);
            key = CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_PlayerSovereigntyRewardDesc);
            bufInfo.m_bufDetailDesc = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(key);
            // 军方任务奖励加成
            var effectFormatStr = CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_DelegateFightMissionRewardBonus);
            bufInfo.m_bufEffectFormatStrList.Add(ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(effectFormatStr));
            // The value is used as is, without the negation or division by 100 that the pool
            // helpers apply, and the same value fills both the fight and mineral lines.
            bufInfo.m_bufEffectValueList.Add(valueReduce);
            // 挖矿任务奖励加成
            var effectFormatStr1 = CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_DelegateMineralMissionRewardBonus);
            bufInfo.m_bufEffectFormatStrList.Add(ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(effectFormatStr1));
            bufInfo.m_bufEffectValueList.Add(valueReduce);

            bufInfo.m_bufIconPath = "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_VirtualBuff_PlayerSovereignty.png@Icon_VirtualBuff_PlayerSovereignty";
            return bufInfo;
        }
        #endregion
    }
}
