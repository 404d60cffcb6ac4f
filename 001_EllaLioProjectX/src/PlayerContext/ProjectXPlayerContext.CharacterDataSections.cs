/*
 * Holds a player's character, mothership, NPC shop, level/money and space state as data sections,
 * and fills them from server notification messages. CharacterDataContainerDefault is a facade:
 * profile getters read the owning ProjectXPlayerContext directly, while level, experience and
 * currency calls read and write the DataSectionPlayerLevelMisc instance handed to Initialize. Each
 * section's Init method first stamps the section version from the message and then overwrites its
 * fields. The mail helpers append stored mail to a flat list and also group it into sections of at
 * most five mails each.
 */
namespace EllaLio.ProjectX.PlayerContext
{
    using ZendaNex.Runtime.PlayerContext;
    using Common;
    using Common.Client;
    using ConfigData;
    using Dest.Math;
    using Protocol;
    using System;
    using System.Collections.Generic;

    public partial class ProjectXPlayerContext : PlayerContextBase, ILBPlayerContext, ILBPlayerContextClient, IPlayerInfoProvider, ILBClientCustomDataDCProvider, ILBPlayerContextDCProvider, ILBPlayerContextLBProvider, ILBPlayerContextLBProviderClient, ILBPlayerContextDCProviderClient
    {
        public partial class CharacterDataContainerDefault : ICharacterDataContainer, ICharacterStaticDataContainer, ICharacterLevelMiscDataContainer, ICharacterSpaceDataContainer
        {
            /// <summary>
            /// These are references to section objects, so writes made through this container land
            /// in the same instances that any other holder of the section sees.
            /// </summary>
            private ProjectXPlayerContext.DataSectionPlayerLevelMisc m_dsPlayerLevelMisc;
            private ProjectXPlayerContext.DataSectionPlayerSpaceBasic m_dsPlayerSpaceBasic;
            private ProjectXPlayerContext m_playerCtx;

            public CharacterDataContainerDefault()
            {
            }

            /// <summary>
            /// Must run before any getter or update, or those calls dereference null fields. It
            /// stores the references without checks and returns true in every case.
            /// </summary>
            public bool Initialize(ProjectXPlayerContext playerCtx, ProjectXPlayerContext.DataSectionPlayerLevelMisc dsPlayerLevelMisc, ProjectXPlayerContext.DataSectionPlayerSpaceBasic dsPlayerSpaceBasic)
            {
                m_playerCtx = playerCtx;
                m_dsPlayerLevelMisc = dsPlayerLevelMisc;
                m_dsPlayerSpaceBasic = dsPlayerSpaceBasic;
                return true;
            }

            /// <summary>
            /// Profile getters read the player context's own fields on each call, so they reflect
            /// whatever that context holds at the moment of the call.
            /// </summary>
            public string GetName()
            {
                return m_playerCtx.m_playerName;
            }

            public ushort GetAge()
            {
                return m_playerCtx.m_age;
            }

            public GrandFaction GetMotherLand()
            {
                return m_playerCtx.m_motherLand;
            }

            public GenderType GetGender()
            {
                return m_playerCtx.m_gender;
            }

            public ProfessionType GetProfession()
            {
                return m_playerCtx.m_profession;
            }

            public string GetPlayerUserId()
            {
                return m_playerCtx.m_gameUserId;
            }

            public DateTime GetCreateTimeUtc()
            {
                return m_playerCtx.m_createTimeUtc;
            }

            public int GetAvatarId()
            {
                return m_playerCtx.m_avatarId;
            }

            /// <summary>
            /// Level, experience and currency values come from the shared level section, not from
            /// the player context.
            /// </summary>
            public int GetLevel()
            {
                return m_dsPlayerLevelMisc.m_level;
            }

            /// <summary>
            /// Adds exactly one level and leaves both experience counters untouched. No upper bound
            /// is checked here.
            /// </summary>
            public void LevelUp()
            {
                m_dsPlayerLevelMisc.m_level++;
            }

            public long GetCurrTotalExp()
            {
                return m_dsPlayerLevelMisc.m_expTotal;
            }

            /// <summary>
            /// Overwrites the stored total as given, with no validation or delta arithmetic.
            /// </summary>
            public void UpdateTotalExp(long value)
            {
                m_dsPlayerLevelMisc.m_expTotal = value;
            }

            public uint GetCurrLevelExp()
            {
                return m_dsPlayerLevelMisc.m_expCurr;
            }

            public void UpdateCurrLevelExp(uint value)
            {
                m_dsPlayerLevelMisc.m_expCurr = value;
            }

            public ulong GetBindMoney()
            {
                return m_dsPlayerLevelMisc.m_bindMoney;
            }

            public void UpdateBindMoney(ulong value)
            {
                m_dsPlayerLevelMisc.m_bindMoney = value;
            }

            public ulong GetTradeMoney()
            {
                return m_dsPlayerLevelMisc.m_tradeMoney;
            }

            public void UpdateTradeMoney(ulong value)
            {
                m_dsPlayerLevelMisc.m_tradeMoney = value;
            }

            public ulong GetRealMoney()
            {
                return m_dsPlayerLevelMisc.m_realMoney;
            }

            public void UpdateRealMoney(ulong value)
            {
                m_dsPlayerLevelMisc.m_realMoney = value;
            }

            public ulong GetPanGala()
            {
                return m_dsPlayerLevelMisc.m_panGala;
            }

            public void UpdatePanGala(ulong value)
            {
                m_dsPlayerLevelMisc.m_panGala = value;
            }

            public ulong GetGuildGala()
            {
                return m_dsPlayerLevelMisc.m_guildGala;
            }

            public void UpdateGuildGala(ulong value)
            {
                m_dsPlayerLevelMisc.m_guildGala = value;
            }

            /// <summary>
            /// The score field is marked NonSerialized and is not set by
            /// InitDataSectionPlayerLevelMisc, so this setter is the only shown way it gets a
            /// value.
            /// </summary>
            public void UpdateEvaluateScore(int value)
            {
                m_dsPlayerLevelMisc.m_evaluateScore = value;
            }

            public int GetEvaluateScore()
            {
                return m_dsPlayerLevelMisc.m_evaluateScore;
            }

            /// <summary>
            /// Builds a fresh list on every call by casting each int key back to CurrencyType.
            /// Editing the returned list does not change the map. Order follows dictionary
            /// enumeration.
            /// </summary>
            public List<KeyValuePair<CurrencyType, ulong>> GetCreditCurrencyList()
            {
                List<KeyValuePair<CurrencyType, ulong>> list = new List<KeyValuePair<CurrencyType, ulong>>();
                foreach (KeyValuePair<int, ulong> pair in m_dsPlayerLevelMisc.m_creditCurrencyMap)
                {
                    list.Add(new KeyValuePair<CurrencyType, ulong>((CurrencyType)pair.Key, pair.Value));
                }
                return list;
            }

            /// <summary>
            /// TryGetValue leaves the out value at 0 on a miss, so an unknown currency reads as 0
            /// rather than throwing.
            /// </summary>
            public ulong GetCreditCurrency(CurrencyType currencyType)
            {
                ulong value = 0ul;
                m_dsPlayerLevelMisc.m_creditCurrencyMap.TryGetValue((int)currencyType, out value);
                return value;
            }

            public void UpdateCreditCurrency(CurrencyType type, ulong value)
            {
                // The indexer adds the key when absent and replaces it when present, so the first
                // update of a currency creates its entry.
                m_dsPlayerLevelMisc.m_creditCurrencyMap[(int)type] = value;
            }

            /// <summary>
            /// Only a setter exists here; the value is also overwritten whenever the section is
            /// re-initialized from a message.
            /// </summary>
            public void UpdateDailyExpAchieved(long value)
            {
                m_dsPlayerLevelMisc.m_dailyExpAchieved = value;
            }
        }

        /// <summary>
        /// Mothership location state: the solar system, the station it is based at, and an optional
        /// redeploy in progress (null when none).
        /// </summary>
        [Serializable]
        public class DataSectionMotherShipBasic : DataSection, IMotherShipBasicDataContainer
        {
            private int m_solarSystemId;
            private int m_basedSpaceStationId;
            private MSRedeployInfo m_msRedeployInfo;

            public DataSectionMotherShipBasic()
            {
            }

            /// <summary>
            /// A null redeploy block in the message clears the local one. Otherwise the timestamps
            /// are rebuilt from the message's tick counts with new DateTime(long), and the two
            /// destination ids are copied across.
            /// </summary>
            public void InitDataSectionMotherShipBasic(DSMotherShipBasicNtf msg)
            {
                SetVersion((ushort)msg.Version);
                m_solarSystemId = msg.SolarSystemId;
                m_basedSpaceStationId = msg.BasedSpaceStationId;
                if (msg.MSRedeployInfo == null)
                {
                    m_msRedeployInfo = null;
                }
                else
                {
                    // Reuses the existing object when there is one, so references previously
                    // returned by GetRedeployInfo see the new values.
                    if (m_msRedeployInfo == null)
                    {
                        m_msRedeployInfo = new MSRedeployInfo();
                    }
                    m_msRedeployInfo.m_redeployStartTime = new DateTime(msg.MSRedeployInfo.RedeployStartTime);
                    m_msRedeployInfo.m_redeployChargingEndTime = new DateTime(msg.MSRedeployInfo.RedeployChargingEndTime);
                    m_msRedeployInfo.m_redeployOriginalChargingEndTime = new DateTime(msg.MSRedeployInfo.RedeployChargingOriginalEndTime);
                    m_msRedeployInfo.m_redeployDestSolarsystemId = msg.MSRedeployInfo.RedeployDestSolarsystemId;
                    m_msRedeployInfo.m_redeployDestStationId = msg.MSRedeployInfo.RedeployDestStationId;
                }
            }

            public int GetSolarSystemId()
            {
                return m_solarSystemId;
            }

            public int GetSpaceStationId()
            {
                return m_basedSpaceStationId;
            }

            public void UpdateSolarSystemId(int solarSystemId)
            {
                m_solarSystemId = solarSystemId;
            }

            public void UpdateSpaceStationId(int spaceStationId)
            {
                m_basedSpaceStationId = spaceStationId;
            }

            /// <summary>
            /// Returns the internal instance itself, so changes made by the caller alter this
            /// section directly.
            /// </summary>
            public MSRedeployInfo GetRedeployInfo()
            {
                return m_msRedeployInfo;
            }

            /// <summary>
            /// Copies field by field instead of storing the caller's object, so later edits to the
            /// argument do not leak in. A null argument clears the redeploy state.
            /// </summary>
            public void UpdateRedeployInfo(MSRedeployInfo info)
            {
                if (info == null)
                {
                    m_msRedeployInfo = null;
                    return;
                }
                if (m_msRedeployInfo == null)
                {
                    m_msRedeployInfo = new MSRedeployInfo();
                }
                m_msRedeployInfo.m_redeployStartTime = info.m_redeployStartTime;
                m_msRedeployInfo.m_redeployOriginalChargingEndTime = info.m_redeployOriginalChargingEndTime;
                m_msRedeployInfo.m_redeployChargingEndTime = info.m_redeployChargingEndTime;
                m_msRedeployInfo.m_redeployDestSolarsystemId = info.m_redeployDestSolarsystemId;
                m_msRedeployInfo.m_redeployDestStationId = info.m_redeployDestStationId;
            }
        }

        [Serializable]
        public class DataSectionNpcShopInfo : DataSection, INpcShopDataContainer
        {
            /// <summary>
            /// Maps a shop item id to the count recorded against its sale limit.
            /// </summary>
            public Dictionary<int, int> m_saleCountLimitRecordMap;

            public DataSectionNpcShopInfo()
            {
                m_saleCountLimitRecordMap = new Dictionary<int, int>();
            }

            /// <summary>
            /// Clears the map and rebuilds it from the message. Dictionary.Add throws if the
            /// message lists the same Id twice.
            /// </summary>
            public void InitDataSectionNpcShopInfo(DSNpcShopInfoNtf msg)
            {
                SetVersion((ushort)msg.Version);
                m_saleCountLimitRecordMap.Clear();
                foreach (ProIdValueInfo info in msg.SaleCountLimitRecordList)
                {
                    m_saleCountLimitRecordMap.Add(info.Id, (int)info.Value);
                }
            }

            /// <summary>
            /// Returns a snapshot copy; changes to the list do not reach the map.
            /// </summary>
            public List<KeyValuePair<int, int>> GetSaleCountLimitRecord()
            {
                List<KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>();
                foreach (KeyValuePair<int, int> pair in m_saleCountLimitRecordMap)
                {
                    list.Add(new KeyValuePair<int, int>(pair.Key, pair.Value));
                }
                return list;
            }

            /// <summary>
            /// Items with no record read as 0, because TryGetValue sets the out value to default on
            /// a miss.
            /// </summary>
            public int GetSaleCountLimitRecordByShopItemId(int shopItemId)
            {
                int count = 0;
                m_saleCountLimitRecordMap.TryGetValue(shopItemId, out count);
                return count;
            }

            /// <summary>
            /// Inserts or overwrites the record, so the same id never causes an Add conflict here.
            /// </summary>
            public void UpdateSaleCountLimitRecord(int shopItemId, int count)
            {
                if (m_saleCountLimitRecordMap.ContainsKey(shopItemId))
                {
                    m_saleCountLimitRecordMap[shopItemId] = count;
                }
                else
                {
                    m_saleCountLimitRecordMap.Add(shopItemId, count);
                }
            }

            public void ClearSaleCountLimitRecord()
            {
                m_saleCountLimitRecordMap.Clear();
            }
        }

        /// <summary>
        /// Level, experience, money and credit-currency state shared with
        /// CharacterDataContainerDefault.
        /// </summary>
        [Serializable]
        public class DataSectionPlayerLevelMisc : DataSection
        {
            public int m_level;
            public long m_expTotal;
            public uint m_expCurr;
            public ulong m_bindMoney;
            public ulong m_tradeMoney;
            public ulong m_realMoney;
            public ulong m_panGala;
            public ulong m_guildGala;
            public long m_dailyExpAchieved;
            public long m_AFKExp;
            /// <summary>
            /// Serialization skips this field, so a deserialized section carries the int default of
            /// 0 for it.
            /// </summary>
            [NonSerialized]
            public int m_evaluateScore;
            /// <summary>
            /// Keys are CurrencyType values stored as int and are cast back on read.
            /// </summary>
            public Dictionary<int, ulong> m_creditCurrencyMap;

            /// <summary>
            /// Level starts at 1 so that a section not yet initialized from a message still reports
            /// a valid level.
            /// </summary>
            public DataSectionPlayerLevelMisc()
            {
                m_creditCurrencyMap = new Dictionary<int, ulong>();
                m_level = 1;
            }

            /// <summary>
            /// m_expTotal and m_evaluateScore are not carried by the message and keep whatever
            /// values they held before this call.
            /// </summary>
            public void InitDataSectionPlayerLevelMisc(DSPlayerLevelMiscNtf msg)
            {
                SetVersion((ushort)msg.Version);
                m_expCurr = msg.ExpCurr;
                m_level = msg.Level;
                m_bindMoney = msg.BindMoney;
                m_tradeMoney = msg.TradeMoney;
                m_realMoney = msg.RealMoney;
                m_panGala = msg.PanGala;
                m_guildGala = msg.GuildGala;
                m_dailyExpAchieved = msg.DailyExpAchieved;
                m_AFKExp = msg.AFKExp;
                // Clearing first makes the map match the message exactly; Add throws if the
                // message repeats a currency Id.
                m_creditCurrencyMap.Clear();
                foreach (ProCreditCurrencyInfo info in msg.CreditCurrencyList)
                {
                    m_creditCurrencyMap.Add(info.Id, info.Value);
                }
            }
        }

        /// <summary>
        /// Where the player is: solar system, station, whether they are in space, the active ship
        /// instance, pose, and wormhole gate system.
        /// </summary>
        [Serializable]
        public class DataSectionPlayerSpaceBasic : DataSection
        {
            public int m_solarSystemId;
            public bool m_isInSpace;
            public int m_basedSpaceStationId;
            public ulong m_shipInstanceId;
            public Vector3D m_location;
            public Vector3D m_rotation;
            public bool m_isInDuplicate;
            public int m_wormholeGateSolarsystemId;

            public DataSectionPlayerSpaceBasic()
            {
            }

            /// <summary>
            /// Copies only ids and flags from the message. m_location, m_rotation and
            /// m_isInDuplicate are not assigned here and keep their previous values.
            /// </summary>
            public void InitDataSectionPlayerSpaceBasic(DSPlayerSpaceBasicNtf msg, bool isReinit = false)
            {
                SetVersion((ushort)msg.Version);
                m_solarSystemId = msg.SolarSystemId;
                m_isInSpace = msg.IsInSpace;
                m_basedSpaceStationId = msg.BasedSpaceStationId;
                m_shipInstanceId = msg.ShipInstanceId;
                m_wormholeGateSolarsystemId = msg.WormholeGateSolarSystemId;
            }
        }

        public partial class MailDataContainerDefault : IMailDataContainer
        {
            /// <summary>
            /// The new mail's index is the list count before insertion, so m_index always equals
            /// its position in m_mailList. A new section is opened when none exists or the last one
            /// holds five mails, and that section's start index is the mail's index. Example: mails
            /// 0–4 fill the first section, mail 5 opens a section with start 5, and mail 7 joins
            /// that one.
            /// </summary>
            public StoredMailInfo CreateEmptyStoredMailInfo()
            {
                StoredMailInfo mail = new StoredMailInfo();
                mail.m_index = m_mailList.Count;
                m_mailList.Add(mail);
                ProjectXPlayerContext.DataSectionMailInfo lastSection = null;
                if (m_dsMailInfoList.Count > 0)
                {
                    lastSection = m_dsMailInfoList[m_dsMailInfoList.Count - 1];
                }
                if (lastSection == null || lastSection.m_mailList.Count >= 5)
                {
                    ProjectXPlayerContext.DataSectionMailInfo newSection = new ProjectXPlayerContext.DataSectionMailInfo();
                    newSection.m_startIndex = mail.m_index;
                    newSection.m_mailList.Add(mail);
                    m_dsMailInfoList.Add(newSection);
                }
                else
                {
                    lastSection.m_mailList.Add(mail);
                }
                return mail;
            }

            /// <summary>
            /// The index must be valid in m_mailList, or the List indexer throws
            /// ArgumentOutOfRangeException. Each update bumps m_version so the change can be
            /// detected.
            /// </summary>
            public void UpdateStoredMailInfo(int index, bool isDeleted, MailInfo mailInfo)
            {
                StoredMailInfo mail = m_mailList[index];
                mail.m_mailInfo = mailInfo;
                mail.m_deleted = isDeleted;
                mail.m_version++;
            }

            public void UpdateStoredMailInfo(int index, bool isDeleted)
            {
                StoredMailInfo mail = m_mailList[index];
                mail.m_deleted = isDeleted;
                mail.m_version++;
            }

            /// <summary>
            /// When m_readedExpiredTime is non-zero, the timeout is reset to local now plus that
            /// many seconds; for example, 3600 makes the mail expire one hour after it is marked
            /// read. A value of 0 leaves the existing timeout as it was.
            /// </summary>
            public void UpdateStoredMailInfoForReaded(int index, bool isReaded)
            {
                StoredMailInfo mail = m_mailList[index];
                mail.m_mailInfo.m_isReaded = isReaded;
                if (mail.m_mailInfo.m_readedExpiredTime != 0)
                {
                    mail.m_mailInfo.m_timeoutTime = DateTime.Now.AddSeconds(mail.m_mailInfo.m_readedExpiredTime);
                }
                mail.m_version++;
            }

            /// <summary>
            /// When the attachment list is null, m_hasAttachment is left unchanged, but the version
            /// is still bumped.
            /// </summary>
            public void ClearStoredMailAttachment(int index)
            {
                StoredMailInfo mail = m_mailList[index];
                if (mail.m_mailInfo.m_attachmentList != null)
                {
                    mail.m_mailInfo.m_attachmentList.Clear();
                    mail.m_mailInfo.m_hasAttachment = false;
                }
                mail.m_version++;
            }

            /// <summary>
            /// Scans the sections linearly for the one whose half-open range [start, start+5) holds
            /// the index. For index 7, the section starting at 5 matches because 5 ≤ 7 &lt; 10.
            /// Returns null when no section covers the index.
            /// </summary>
            private ProjectXPlayerContext.DataSectionMailInfo GetDataSectionMailByIndex(int mailIndex)
            {
                foreach (ProjectXPlayerContext.DataSectionMailInfo section in m_dsMailInfoList)
                {
                    if (section.m_startIndex <= mailIndex && section.m_startIndex + 5 > mailIndex)
                    {
                        return section;
                    }
                }
                return null;
            }
        }
    }
}
