/*
 * Client-side guild logic that applies server acks and notifications to local caches and answers
 * queries from them. Diplomacy is kept in two places: m_guild's DiplomacyInfo, used for friend and
 * enemy checks, and separate friendly and enemy view lists, each with a version and a refresh
 * deadline; incremental notifications patch the view lists only until their deadline passes. Guild
 * messages are cached for one guild id at a time, sorted newest first, and their version is pushed
 * to m_guildDC so ExistNewMessage can spot changes. Guild actions are grouped by solar system id
 * in a dictionary whose empty groups are dropped. Store, currency and production line calls are
 * forwarded to m_guild and fall back to null, 0, false or a no-op when no guild is held.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;


namespace EllaLio.ProjectX.Common.Client
{
    public partial class LogicBlockGuildClient : LogicBlockGuildBase
    {
        /// <summary>
        /// Applies a diplomacy change first to m_guild and then to the cached view lists; nothing
        /// happens while no guild is held. An add to one list also removes the entity from the
        /// other list, so an entity moving from friend to enemy does not stay in both. A remove
        /// touches only its own list.
        /// </summary>
        public void OnGuildDiplomacyUpdateNtf(GuildDiplomacyUpdateNtf ntf)
        {
            if (m_guild != null)
            {
                m_guild.OnGuildDiplomacyUpdateNtf(ntf);

                // Each of the three infos is optional, and a null one is skipped by the add and
                // remove helpers, so one notification can concern a player, a guild, an alliance
                // or any mix of them.
                PlayerSimplestInfo player = ntf.PlayerInfo == null ? null : CommonLogicUtil.Convert2PlayerSimplestInfo(ntf.PlayerInfo);
                GuildSimplestInfo guild = ntf.GuildInfo == null ? null : CommonLogicUtil.Convert2GuildSimplestInfo(ntf.GuildInfo);
                AllianceBasicInfo alliance = ntf.AllianceInfo == null ? null : CommonLogicUtil.Convert2AllianceBasicInfo(ntf.AllianceInfo);

                // An unknown OptType falls to default and leaves the view lists unchanged,
                // although m_guild has already taken the notification.
                switch ((DeplomacyOptType)ntf.OptType)
                {
                    case DeplomacyOptType.EnemyAdd:
                        AddItemToEnemyViewInfo(player, guild, alliance);
                        RemoveItemFromFriendViewInfo(player, guild, alliance);
                        break;
                    case DeplomacyOptType.EnemyRemove:
                        RemoveItemFromEnemyViewInfo(player, guild, alliance);
                        break;
                    case DeplomacyOptType.FriendAdd:
                        AddItemToFriendViewInfo(player, guild, alliance);
                        RemoveItemFromEnemyViewInfo(player, guild, alliance);
                        break;
                    case DeplomacyOptType.FriendRemove:
                        RemoveItemFromFriendViewInfo(player, guild, alliance);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Replaces one cached view list with the full list from the server. FriendlyList is
        /// checked first, so an ack with both flags set only refreshes the friendly list. The
        /// deadline is pushed forward even when the version matches, so an unchanged reply still
        /// postpones the next refresh.
        /// </summary>
        public void OnGuildDiplomacyDetailInfoAck(GuildDiplomacyDetailInfoAck ack)
        {
            if (ack.FriendlyList)
            {
                // Example: with an interval of 30, NeedUpdateDiplomacyInfo(true, false) returns
                // false for the next 30 seconds, and during that window the add and remove helpers
                // keep patching this list.
                m_nextUpdateFriendViewInfoTime = DateTime.Now.AddSeconds(m_updateFriendViewInfoIntervalTime);
                // A matching version means the cached content is current, so the lists are kept as
                // they are. The version stored here is what GetDiplomacyDetailInfoVersion later
                // returns.
                if (m_guildDiplomacyFriendlyViewInfo.m_version != ack.Version)
                {
                    m_guildDiplomacyFriendlyViewInfo.m_version = (ushort)ack.Version;
                    // All three lists are cleared before the refill, so entities the server no
                    // longer reports do not linger.
                    m_guildDiplomacyFriendlyViewInfo.m_friendlyPlayer.Clear();
                    m_guildDiplomacyFriendlyViewInfo.m_friendlyGuild.Clear();
                    m_guildDiplomacyFriendlyViewInfo.m_friendlyAllience.Clear();

                    foreach (var item in ack.PlayerInfo)
                    {
                        m_guildDiplomacyFriendlyViewInfo.m_friendlyPlayer.Add(
                            CommonLogicUtil.Convert2PlayerSimplestInfo(item));
                    }
                    foreach (var item in ack.GuildInfo)
                    {
                        m_guildDiplomacyFriendlyViewInfo.m_friendlyGuild.Add(
                            CommonLogicUtil.Convert2GuildSimplestInfo(item));
                    }
                    foreach (var item in ack.AllianceInfo)
                    {
                        m_guildDiplomacyFriendlyViewInfo.m_friendlyAllience.Add(
                            CommonLogicUtil.Convert2AllianceBasicInfo(item));
                    }
                }
            }
            else if (ack.EnemyList)
            {
                // Mirrors the friendly branch, using the enemy list with its own deadline and
                // interval.
                m_nextUpdateEnenmyViewInfoTime = DateTime.Now.AddSeconds(m_updateEnemyViewInfoIntervalTime);
                if (m_guildDiplomacyEnemyViewInfo.m_version != ack.Version)
                {
                    m_guildDiplomacyEnemyViewInfo.m_version = (ushort)ack.Version;
                    m_guildDiplomacyEnemyViewInfo.m_enemyPlayer.Clear();
                    m_guildDiplomacyEnemyViewInfo.m_enemyGuild.Clear();
                    m_guildDiplomacyEnemyViewInfo.m_enemyAllience.Clear();

                    foreach (var item in ack.PlayerInfo)
                    {
                        m_guildDiplomacyEnemyViewInfo.m_enemyPlayer.Add(
                            CommonLogicUtil.Convert2PlayerSimplestInfo(item));
                    }
                    foreach (var item in ack.GuildInfo)
                    {
                        m_guildDiplomacyEnemyViewInfo.m_enemyGuild.Add(
                            CommonLogicUtil.Convert2GuildSimplestInfo(item));
                    }
                    foreach (var item in ack.AllianceInfo)
                    {
                        m_guildDiplomacyEnemyViewInfo.m_enemyAllience.Add(
                            CommonLogicUtil.Convert2AllianceBasicInfo(item));
                    }
                }
            }
        }

        /// <summary>
        /// Falls back to a new empty DiplomacyInfo when no guild is held, so callers can read its
        /// sets without a null check.
        /// </summary>
        public DiplomacyInfo GetGuildDiplomacyInfo()
        {
            if (m_guild != null)
            {
                return m_guild.GetDiplomacyInfo();
            }
            return new DiplomacyInfo();
        }

        /// <summary>
        /// Returns true when any one of the three identifiers is in the guild's friendly sets. An
        /// empty user id or a zero guild or alliance id counts as absent and is skipped. Example:
        /// playerUserId empty, guildId 0 and allianceId 7 with 7 in m_friendlyAllience gives true.
        /// The view lists are not consulted.
        /// </summary>
        public bool IsFriend(string playerUserId, uint guildId, uint allianceId)
        {
            if (m_guild == null)
            {
                return false;
            }

            // m_guild is non-null at this point, so each GetGuildDiplomacyInfo call returns the
            // guild's data rather than the empty fallback.
            if (!string.IsNullOrEmpty(playerUserId) &&
                GetGuildDiplomacyInfo().m_friendlyPlayer.Contains(playerUserId))
            {
                return true;
            }
            if (0 != guildId && GetGuildDiplomacyInfo().m_friendlyGuild.Contains(guildId))
            {
                return true;
            }
            if (0 != allianceId && GetGuildDiplomacyInfo().m_friendlyAllience.Contains(allianceId))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same rules as IsFriend, applied to the enemy sets of the guild's DiplomacyInfo.
        /// </summary>
        public bool IsEnemy(string playerUserId, uint guildId, uint allianceId)
        {
            if (m_guild == null)
            {
                return false;
            }

            if (!string.IsNullOrEmpty(playerUserId) &&
                GetGuildDiplomacyInfo().m_enemyPlayer.Contains(playerUserId))
            {
                return true;
            }
            if (0 != guildId && GetGuildDiplomacyInfo().m_enemyGuild.Contains(guildId))
            {
                return true;
            }
            if (0 != allianceId && GetGuildDiplomacyInfo().m_enemyAllience.Contains(allianceId))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the version stored by the last detail ack that changed the list. friendList
        /// takes precedence when both flags are set, and 0 is returned when neither is set.
        /// </summary>
        public uint GetDiplomacyDetailInfoVersion(bool friendList, bool enemyList)
        {
            if (friendList)
            {
                return m_guildDiplomacyFriendlyViewInfo.m_version;
            }
            else if (enemyList)
            {
                return m_guildDiplomacyEnemyViewInfo.m_version;
            }
            return 0;
        }

        /// <summary>
        /// Becomes true once the current time passes the deadline set by the last detail ack of
        /// that kind. friendList takes precedence, and false is returned when neither flag is set.
        /// </summary>
        public bool NeedUpdateDiplomacyInfo(bool friendList, bool enemyList)
        {
            if (friendList)
            {
                return DateTime.Now > m_nextUpdateFriendViewInfoTime;
            }
            else if (enemyList)
            {
                return DateTime.Now > m_nextUpdateEnenmyViewInfoTime;
            }
            return false;
        }

        /// <summary>
        /// Enemy is checked before friend, so a match in both, such as a player in the friendly set
        /// whose guild is in the enemy set, reports Enemy. Returns None without a guild and Neutral
        /// when nothing matches.
        /// </summary>
        public DiplomacyState GetGuildDiplomacyState(string playerId, uint guildId, uint allianceId)
        {
            if (m_guild == null)
            {
                return DiplomacyState.None;
            }

            if (IsEnemy(playerId, guildId, allianceId))
            {
                return DiplomacyState.Enemy;
            }
            else if (IsFriend(playerId, guildId, allianceId))
            {
                return DiplomacyState.Friend;
            }
            else
            {
                return DiplomacyState.Neutral;
            }
        }

        public GuildStaffingLogFullInfo GetStaffingLogListInfo()
        {
            return m_staffingLogInfo;
        }

        /// <summary>
        /// Returns a new empty GuildBasicInfo when no guild is held instead of null.
        /// </summary>
        public GuildBasicInfo GetGuildBaseInfo()
        {
            if (m_guild != null)
            {
                return m_guild.GetBasicInfo();
            }
            return new GuildBasicInfo();
        }

        /// <summary>
        /// Returns a new empty GuildDynamicInfo when no guild is held instead of null.
        /// </summary>
        public GuildDynamicInfo GetGuildDynamicInfo()
        {
            if (m_guild != null)
            {
                return m_guild.GetGuildDynamicInfo();
            }
            return new GuildDynamicInfo();
        }

        public GuildApplyListInfo GetApplyListInfo()
        {
            return m_applyForListInfo;
        }

        /// <summary>
        /// Does nothing once the refresh deadline has passed, because the list is due to be
        /// replaced wholesale by the next detail ack. Matching is by m_gameUserId, m_guild and
        /// m_allianceId. Only the first match is removed. When nothing matches, Find returns null
        /// and Remove(null) finds no entry to remove.
        /// </summary>
        private void RemoveItemFromFriendViewInfo(PlayerSimplestInfo player,
                                            GuildSimplestInfo guild, AllianceBasicInfo alliance)
        {
            if (m_nextUpdateFriendViewInfoTime < DateTime.Now)
            {
                return;
            }
            if (player != null)
            {
                m_guildDiplomacyFriendlyViewInfo.m_friendlyPlayer.Remove(
                    m_guildDiplomacyFriendlyViewInfo.m_friendlyPlayer.Find(
                     delegate (PlayerSimplestInfo item)
                     {
                         return item.m_gameUserId == player.m_gameUserId;
                     }));
            }
            if (guild != null)
            {
                m_guildDiplomacyFriendlyViewInfo.m_friendlyGuild.Remove(
                    m_guildDiplomacyFriendlyViewInfo.m_friendlyGuild.Find(
                     delegate (GuildSimplestInfo item)
                     {
                         return item.m_guild == guild.m_guild;
                     }));
            }
            if (alliance != null)
            {
                m_guildDiplomacyFriendlyViewInfo.m_friendlyAllience.Remove(
                    m_guildDiplomacyFriendlyViewInfo.m_friendlyAllience.Find(
                     delegate (AllianceBasicInfo item)
                     {
                         return item.m_allianceId == alliance.m_allianceId;
                     }));
            }
        }

        /// <summary>
        /// Same rules as the friendly removal, applied to the enemy view list and its own deadline.
        /// </summary>
        private void RemoveItemFromEnemyViewInfo(PlayerSimplestInfo player,
                                            GuildSimplestInfo guild, AllianceBasicInfo alliance)
        {
            if (m_nextUpdateEnenmyViewInfoTime < DateTime.Now)
            {
                return;
            }
            if (player != null)
            {
                m_guildDiplomacyEnemyViewInfo.m_enemyPlayer.Remove(
                    m_guildDiplomacyEnemyViewInfo.m_enemyPlayer.Find(
                     delegate (PlayerSimplestInfo item)
                     {
                         return item.m_gameUserId == player.m_gameUserId;
                     }));
            }
            if (guild != null)
            {
                m_guildDiplomacyEnemyViewInfo.m_enemyGuild.Remove(
                    m_guildDiplomacyEnemyViewInfo.m_enemyGuild.Find(
                     delegate (GuildSimplestInfo item)
                     {
                         return item.m_guild == guild.m_guild;
                     }));
            }
            if (alliance != null)
            {
                m_guildDiplomacyEnemyViewInfo.m_enemyAllience.Remove(
                    m_guildDiplomacyEnemyViewInfo.m_enemyAllience.Find(
                     delegate (AllianceBasicInfo item)
                     {
                         return item.m_allianceId == alliance.m_allianceId;
                     }));
            }
        }

        /// <summary>
        /// Also skipped after the deadline. Entries are appended without a check for an existing
        /// match, so a repeated add leaves duplicates, and each removal takes out only one of them.
        /// </summary>
        private void AddItemToFriendViewInfo(PlayerSimplestInfo player,
                                             GuildSimplestInfo guild, AllianceBasicInfo alliance)
        {
            if (m_nextUpdateFriendViewInfoTime < DateTime.Now)
            {
                return;
            }
            if (player != null)
            {
                m_guildDiplomacyFriendlyViewInfo.m_friendlyPlayer.Add(player);
            }
            if (guild != null)
            {
                m_guildDiplomacyFriendlyViewInfo.m_friendlyGuild.Add(guild);
            }
            if (alliance != null)
            {
                m_guildDiplomacyFriendlyViewInfo.m_friendlyAllience.Add(alliance);
            }
        }

        /// <summary>
        /// Same as the friendly add, applied to the enemy view list.
        /// </summary>
        private void AddItemToEnemyViewInfo(PlayerSimplestInfo player,
                                             GuildSimplestInfo guild, AllianceBasicInfo alliance)
        {
            if (m_nextUpdateEnenmyViewInfoTime < DateTime.Now)
            {
                return;
            }
            if (player != null)
            {
                m_guildDiplomacyEnemyViewInfo.m_enemyPlayer.Add(player);
            }
            if (guild != null)
            {
                m_guildDiplomacyEnemyViewInfo.m_enemyGuild.Add(guild);
            }
            if (alliance != null)
            {
                m_guildDiplomacyEnemyViewInfo.m_enemyAllience.Add(alliance);
            }
        }

        /// <summary>
        /// Merges one reply of guild messages into the cache and ignores any non-zero result. The
        /// cache is cleared when the guild changes or when CacheLastMessageTime is 0. Only that
        /// second case adopts the reply's version and publishes it; other replies append to the
        /// existing list.
        /// </summary>
        public void OnGuildMessageGetAck(GuildMessageGetAck ack)
        {
            if (ack.Result != 0)
            {
                return;
            }

            if (ack.GuildId != m_guildMessageCacheInfo.guildId)
            {
                m_guildMessageCacheInfo.Clear();
            }
            if (ack.CacheLastMessageTime == 0)
            {
                m_guildMessageCacheInfo.Clear();
            }

            m_guildMessageCacheInfo.guildId = ack.GuildId;
            // The long is read as DateTime ticks, as are the message times below.
            m_guildMessageCacheInfo.earliestGuildMessageTime = new DateTime(ack.EarliestGuildMessageTime);
            // The version is taken only on a full reload, because a partial reply appends to a
            // list that a version from an earlier reply describes.
            if (ack.CacheLastMessageTime == 0)
            {
                m_guildMessageCacheInfo.listInfo.m_version = (ushort)ack.Version;
                
                UpdateMessageVersion();
            }
            // Messages are appended without a check on instance id, so a message that arrives
            // twice is listed twice.
            foreach (var message in ack.MessageList)
            {
                GuildMessageInfo guildMessageInfo = new GuildMessageInfo
                {
                    m_instanceId = message.InstanceId,
                    m_playerUserId = message.PlayerUserId,
                    m_playerName = message.PlayerName,
                    m_playerGuildId = message.PlayerGuildId,
                    m_content = message.Content,
                    m_time = new DateTime(message.Time),
                    m_delete = message.Delete,
                    m_deleteAdminName = message.DeleteAdminName,
                    m_deleteAdminGameUserId = message.DeleteAdminGameUserId,
                };
                if (message.PlayerGuildInfo != null)
                {
                    guildMessageInfo.m_playerGuildInfo = CommonLogicUtil.Convert2GuildSimplestInfo(message.PlayerGuildInfo);
                }
                if (message.PlayerSimpleInfo != null)
                {
                    guildMessageInfo.m_playerSimpleInfo = CommonLogicUtil.Convert2PlayerSimplestInfo(message.PlayerSimpleInfo);
                }
                m_guildMessageCacheInfo.listInfo.m_messageList.Add(guildMessageInfo);
            }
            // Sorts newest first. Example: messages at 10:00 and 10:05 end up as 10:05 then 10:00.
            // Equal times compare as 0, and because List.Sort is not stable their relative order
            // may change.
            m_guildMessageCacheInfo.listInfo.m_messageList.Sort(delegate(GuildMessageInfo lhs, GuildMessageInfo rhs)
            {
                if (lhs.m_time > rhs.m_time)
                {
                    return -1;
                }
                else if (lhs.m_time < rhs.m_time)
                {
                    return 1;
                }
                return 0;
            });
        }

        /// <summary>
        /// Starts the send cooldown and republishes the cached version. Result is not checked here,
        /// so the cooldown starts on a failed write as well.
        /// </summary>
        public void OnGuildMessageWriteAck(GuildMessageWriteAck ack)
        {
            m_nextSendGuildMessageDateTime = DateTime.Now.AddSeconds(m_nextSendMessageIntervalTime);
            UpdateMessageVersion();
        }

        /// <summary>
        /// A failed delete leaves the cache as it is. On success, the cache's Remove takes the
        /// instance id together with the local character's user id and name.
        /// </summary>
        public void OnGuildMessageDeleteAck(GuildMessageDeleteAck ack)
        {
            if (ack.Result != 0)
            {
                return;
            }

            m_guildMessageCacheInfo.Remove(ack.InstanceId,
                m_playerCtx.GetLBCharacter().GetPlayerUserId(), m_playerCtx.GetLBCharacter().GetName());

            UpdateMessageVersion();
        }

        /// <summary>
        /// Returns null when the cache holds another guild's messages, so a caller has to request
        /// that guild's messages first.
        /// </summary>
        public GuildMessageCacheInfo GetGuildMessageInfo(uint guildId)
        {
            if (guildId == m_guildMessageCacheInfo.guildId)
            {
                return m_guildMessageCacheInfo;
            }
            return null;
        }

        /// <summary>
        /// Publishes only when the cache belongs to the player's own guild. Storing the same value
        /// in m_guildDC and in m_currGuildMessageVersion makes ExistNewMessage false until
        /// m_guildDC's version is changed elsewhere.
        /// </summary>
        private void UpdateMessageVersion()
        {
            if(m_guildMessageCacheInfo.guildId == GetGuildId())
            {
                m_guildDC.UpdateGuildMessageVersion(m_guildMessageCacheInfo.listInfo.m_version);
                m_currGuildMessageVersion = m_guildMessageCacheInfo.listInfo.m_version;
            }
        }

        /// <summary>
        /// Reports new messages when m_guildDC holds a different version from the one last seen
        /// here. Always false for any guild other than the player's own.
        /// </summary>
        public bool ExistNewMessage(uint guildId)
        {          
            if (guildId == GetGuildId())
            {
                return m_currGuildMessageVersion != m_guildDC.GetGuildMessageVersion();
            }

            return false;
        }

        public uint GetGuildMessageVersion()
        {
            return m_currGuildMessageVersion;
        }

        /// <summary>
        /// Store updates go to m_guild and are dropped while no guild is held.
        /// </summary>
        public void UpdateGuildItemStoreInfo(List<GuildStoreItemListInfo> itemList)
        {
            if (m_guild != null)
            {
                m_guild.UpdateGuildItemStoreInfo(itemList);
            }
        }

        /// <summary>
        /// Returns null without a guild, unlike the basic and dynamic info getters, which return
        /// empty objects.
        /// </summary>
        public List<LBStoreItem> GetGuildItemStoreInfo()
        {
            if (m_guild != null)
            {
                return m_guild.GetGuildStoreItemInfoList();
            }
            return null;
        }

        /// <summary>
        /// Returns 0 both when no guild is held and when the guild has no item of that type and
        /// config id.
        /// </summary>
        public int GetGuildItemCountByItemId(StoreItemType type, int configId)
        {
            if (m_guild != null)
            {
                LBStoreItem item = m_guild.GetItemInfoByItemId(type, configId);
                if (item != null)
                {
                    return item.GetItemCount();
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns null without a guild.
        /// </summary>
        public LBStoreItem GetGuildItemByStoreItemIndex(int storeItemIndex)
        {
            if (m_guild != null)
            {
                return m_guild.GetItemInfoByIndex(storeItemIndex);
            }
            return null;
        }

        public void UpdateGuildCurrency(GuildCurrencyInfo currency)
        {
            if (m_guild != null)
            {
                m_guild.UpdateGuildCurrencyInfo(currency);
            }
        }

        /// <summary>
        /// Returns null without a guild.
        /// </summary>
        public GuildCurrencyInfo GetGuildCurrency()
        {
            if (m_guild != null)
            {
                return m_guild.GetCurrencyInfo();
            }
            return null;
        }

        /// <summary>
        /// Returns null without a guild.
        /// </summary>
        public List<GuildCurrencyLogInfo> GetGuildCurrencyLogList()
        {
            if (m_guild != null)
            {
                return m_guild.GetGuildCurrencyLogList();
            }
            return null;
        }

        public void RefreshGuildCurrencyLogList(List<GuildCurrencyLogInfo> list)
        {
            if (m_guild != null)
            {
                m_guild.RefreshGuildCurrencyLogList(list);
            }
        }

        /// <summary>
        /// Adds the donated amount to the lifetime contribution, the weekly contribution and
        /// today's donation, then writes the record back. Example: today 100 and week 400, donating
        /// 50 gives 150 and 450.
        /// </summary>
        public void OnGuildGameGuildDonateAck(long donateTradeMoney)
        {
            var info = m_guildPlayerDC.GetSelfMemberDynamicInfo();
            info.m_contribution += donateTradeMoney;
            info.m_contributionCurrWeek += donateTradeMoney;
            info.m_donateTradeMoneyToday += donateTradeMoney;
            m_guildPlayerDC.UpdateSelfMemberDynamicInfo(info);
        }

        /// <summary>
        /// Overwrites today's donation and the weekly contribution with the server's values and
        /// leaves the lifetime contribution untouched. The weekly parameter is written to
        /// m_contributionCurrWeek.
        /// </summary>
        public void OnGuildWalletInfoAck(long DonateTradeMoneyToday,long DonateTradeMoneyWeek)
        {
            var info = m_guildPlayerDC.GetSelfMemberDynamicInfo();
            info.m_donateTradeMoneyToday = DonateTradeMoneyToday;
            info.m_contributionCurrWeek = DonateTradeMoneyWeek;
            m_guildPlayerDC.UpdateSelfMemberDynamicInfo(info);
        }

        /// <summary>
        /// Reads today's total from the self member record that the donate and wallet acks keep
        /// current.
        /// </summary>
        public long GetSelfDonateTradeMoneyToday()
        {
            return m_guildPlayerDC.GetSelfMemberDynamicInfo().m_donateTradeMoneyToday;
        }

        /// <summary>
        /// Rebuilds the whole action map, grouping actions by solar system id. A failed reply
        /// leaves the existing map unchanged.
        /// </summary>
        public void OnGuildActionInfoAck(GuildActionInfoAck ack)
        {
            if (ack.Result == 0)
            {
                m_actionInfos.Clear();
                foreach (var actionInfo in ack.GuildActionList)
                {
                    GuildActionInfo info = CommonLogicUtil.Convert2GuildActionInfo(actionInfo);
                    if (!m_actionInfos.ContainsKey(info.m_solarSystemId))
                    {
                        m_actionInfos[info.m_solarSystemId] = new List<GuildActionInfo>();
                    }
                    m_actionInfos[info.m_solarSystemId].Add(info);
                }
            }
        }

        /// <summary>
        /// A non-null info replaces the first entry with a matching instance id in place, inside
        /// the group that already holds it. A null info means the action is gone and removes it. An
        /// unknown instance id with non-null info changes nothing.
        /// </summary>
        public void OnGuildActionInfoUpdateAck(GuildActionInfoUpdateAck ack)
        {
            if (ack.GuildActionInfo != null)
            {
                foreach (var item in m_actionInfos.Values)
                {
                    for (int i = 0; i < item.Count; i++)
                    {
                        if (item[i].m_instanceId == ack.InstanceId)
                        {
                            item[i] = CommonLogicUtil.Convert2GuildActionInfo(ack.GuildActionInfo);
                            return;
                        }
                    }
                }
            }
            else
            {
                RemoveGuildActionByInstanceId(ack.InstanceId);
            }
        }

        /// <summary>
        /// A successful create appends the action to its solar system's group and creates that
        /// group on first use.
        /// </summary>
        public void OnGuildActionCreateAck(GuildActionCreateAck ack)
        {
            if (ack.Result == 0)
            {
                GuildActionInfo info = CommonLogicUtil.Convert2GuildActionInfo(ack.GuildAction);
                if (!m_actionInfos.ContainsKey(info.m_solarSystemId))
                {
                    m_actionInfos[info.m_solarSystemId] = new List<GuildActionInfo>();
                }
                m_actionInfos[info.m_solarSystemId].Add(info);
            }
        }

        /// <summary>
        /// A failed delete leaves the map unchanged.
        /// </summary>
        public void OnGuildActionDeleteAck(GuildActionDeleteAck ack)
        {
            if (ack.Result == 0)
            {
                RemoveGuildActionByInstanceId(ack.InstanceId);
            }
        }

        /// <summary>
        /// Returns the dictionary that the ack handlers update directly.
        /// </summary>
        public Dictionary<int, List<GuildActionInfo>> GetGuildActionInfos()
        {
            return m_actionInfos;
        }

        /// <summary>
        /// Scans every group in turn and returns the first action with this instance id, or null
        /// when there is none.
        /// </summary>
        public GuildActionInfo GetAcionInfoByInstanceId(ulong instanceId)
        {
            foreach (var item in m_actionInfos.Values)
            {
                foreach (var info in item)
                {
                    if (instanceId == info.m_instanceId)
                    {
                        return info;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Removes the action from its solar system's group and drops the group once it is empty,
        /// so every key in the map has at least one action.
        /// </summary>
        public void RemoveGuildActionByInstanceId(ulong instanceId)
        {
            GuildActionInfo info = GetAcionInfoByInstanceId(instanceId);

            if (info != null)
            {
                m_actionInfos[info.m_solarSystemId].Remove(info);
                if (m_actionInfos[info.m_solarSystemId].Count == 0)
                {
                    m_actionInfos.Remove(info.m_solarSystemId);
                }
            }
        }

        /// <summary>
        /// Production line calls are forwarded to m_guild; without a guild, the setters do nothing
        /// and the getters return null.
        /// </summary>
        public void RefreshProductionLineList(List<GuildProductionLineInfo> lineList)
        {
            if (m_guild != null)
            {
                m_guild.RefreshProductionLineList(lineList);
            }
        }

        public List<GuildProductionLineInfo> GetGuildProductionLineList()
        {
            if (m_guild != null)
            {
                return m_guild.GetGuildProductionLineList();
            }
            return null;
        }

        public GuildProductionLineInfo GetGuildProductionLineById(ulong lineId)
        {
            if (m_guild != null)
            {
                return m_guild.GetGuildProductionLineById(lineId);
            }
            return null;
        }

        /// <summary>
        /// Returns false without a guild; otherwise the result comes from m_guild.
        /// </summary>
        public bool AddGuildProductionLine(GuildProductionLineInfo lineInfo)
        {
            if (m_guild != null)
            {
                return m_guild.AddGuildProductionLine(lineInfo);
            }
            return false;
        }

        /// <summary>
        /// Returns false without a guild; otherwise the result comes from m_guild.
        /// </summary>
        public bool RemoveGuildProductionLine(ulong lineId)
        {
            if (m_guild != null)
            {
                return m_guild.RemoveGuildProductionLine(lineId);
            }
            return false;
        }

        public void UpdateGuildProductionLine(GuildProductionLineInfo info)
        {
            if (m_guild != null)
            {
                m_guild.UpdateGuildProductionLine(info);
            }
        }
        public void ClearGuildProductionLineData(ulong lineId)
        {
            if (m_guild != null)
            {
                m_guild.ClearGuildProductionLineData(lineId);
            }
        }

        /// <summary>
        /// Passes the line id and reduceTime through to m_guild unchanged and does nothing without
        /// a guild.
        /// </summary>
        public void UpdateProductionLineSpeedUpTime(ulong lineId, int reduceTime)
        {
            if (m_guild != null)
            {
                m_guild.UpdateProductionLineSpeedUpTime(lineId, reduceTime);
            }
        }
    }
}
