/*
 * Holds one player's faction credit state: credit per faction, the credit-quest completion count,
 * claimed weekly rewards, the next cancelable time, level-reward records per faction, and one
 * quest entry per NPC. InitDataSectionFactionInfo rebuilds every collection from a
 * DSFactionInfoNtf message. It clears each one before filling it, so a repeated notification
 * replaces the earlier data instead of merging with it. The getters and update methods then read
 * and patch these same in-memory maps. SetDirty is called by the level-reward setters and by
 * SetFactionCreditNpcQuestInfo; the other updates change fields without it.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        [Serializable]
        public class DataSectionFactionInfo : DataSection, ICharacterFactionDataContainer
        {
            /// <summary>
            /// Keyed by faction id. A missing key means no credit has been recorded, and
            /// GetCreditByFactionId reports that as null rather than zero.
            /// </summary>
            public Dictionary<int, float> m_factionCreditMap;
            public int m_creditQuestCompleteTimes;
            /// <summary>
            /// Holds the ids of claimed weekly credit-quest rewards. SetCreditQuestWeeklyRewardGet
            /// keeps out duplicates, but the init path copies the message list exactly as it
            /// arrives.
            /// </summary>
            public List<int> m_creditQuestWeeklyRewardGetList;
            /// <summary>
            /// Stays at DateTime.MinValue until InitDataSectionFactionInfo or
            /// UpdateNextCancelableTime sets it.
            /// </summary>
            public DateTime m_nextCancelableTime;
            /// <summary>
            /// The outer key is faction id and the inner key is reward id. The two Set...Reward
            /// methods create missing entries on demand. The field is readonly, so this map object
            /// is never replaced, only cleared and refilled.
            /// </summary>
            private readonly Dictionary<int, Dictionary<int, FactionCreditLevelRewardInfo>> m_factionCreditLevelRewardInfoMap;
            /// <summary>
            /// Keyed by NPC id, with one quest entry per NPC. Setting an entry for an NPC that
            /// already has one replaces the old entry.
            /// </summary>
            public Dictionary<int, FactionCreditNpcQuestInfo> m_factionCreditNpcQuestMap;
            
            public DataSectionFactionInfo()
            {
                m_factionCreditMap = new Dictionary<int, float>();
                m_creditQuestWeeklyRewardGetList = new List<int>();
                m_nextCancelableTime = DateTime.MinValue;
                m_factionCreditLevelRewardInfoMap = new Dictionary<int, Dictionary<int, FactionCreditLevelRewardInfo>>();
                m_factionCreditNpcQuestMap = new Dictionary<int, FactionCreditNpcQuestInfo>();
            }
            
            public void InitDataSectionFactionInfo(DSFactionInfoNtf msg)
            {
                // The message version is cast to ushort before it is handed to SetVersion.
                SetVersion((ushort)msg.Version);
                // Clearing first lets a second notification replace the data. Dictionary.Add still
                // throws if one message lists the same faction id twice.
                m_factionCreditMap.Clear();
                foreach (ProIdFloatValueInfo factionCreditInfo in msg.FactionCreditList)
                {
                    // The value is stored as sent; later updates through UpdateFactionCredit keep
                    // fractions.
                    m_factionCreditMap.Add(factionCreditInfo.Id, factionCreditInfo.Value);
                }
                m_creditQuestCompleteTimes = msg.CreditQuestCompleteTimes;
                m_creditQuestWeeklyRewardGetList.Clear();
                m_creditQuestWeeklyRewardGetList.AddRange(msg.CreditQuestWeeklyRewardGetList);
                // The message carries the time as a tick count, and the DateTime(long) constructor
                // turns it back into a DateTime. A count of 0 gives DateTime.MinValue.
                m_nextCancelableTime = new DateTime(msg.NextCancelableTime);
                m_factionCreditLevelRewardInfoMap.Clear();
                foreach (ProFactionCreditLevelRewardInfo levelInfo in msg.FactionCreditLevelRewardInfoList)
                {
                    // Each faction gets a fresh inner map. Add throws on a duplicate reward id
                    // within one faction, or on the same faction id appearing twice in the list.
                    var subMap = new Dictionary<int, FactionCreditLevelRewardInfo>();
                    foreach (ProFactionCreditLevelRewardInfoSub rewardInfo in levelInfo.RewardInfoList)
                    {
                        subMap.Add(rewardInfo.Id, new FactionCreditLevelRewardInfo()
                        {
                            m_bRewardGet = rewardInfo.RewardGet,
                            m_achievedTime = new DateTime(rewardInfo.AchievedTime)
                        });
                    }
                    m_factionCreditLevelRewardInfoMap.Add(levelInfo.FactionId, subMap);
                }
                m_factionCreditNpcQuestMap.Clear();
                foreach (ProFactionCreditNpcQuestInfo npcQuestInfo in msg.FactionCreditNpcQuestInfoList)
                {
                    // As with the other maps, Add throws if one message lists the same NPC id
                    // twice.
                    m_factionCreditNpcQuestMap.Add(npcQuestInfo.NpcId, new FactionCreditNpcQuestInfo()
                    {
                        m_questId = npcQuestInfo.QuestId,
                        m_nextRefreshTime = new DateTime(npcQuestInfo.NextRefreshTime)
                    });
                }
            }

            public Dictionary<int, float> GetFactionCreditMap()
            {
                return m_factionCreditMap;
            }

            /// <summary>
            /// Returns null for an unknown faction, so callers can tell "no record" apart from a
            /// stored 0. For example, a map holding {3: 12.5} gives 12.5 for id 3 and null for id
            /// 4.
            /// </summary>
            public float? GetCreditByFactionId(int factionId)
            {
                float credit = 0f;
                if (!m_factionCreditMap.TryGetValue(factionId, out credit))
                    return null;
                return credit;
            }

            public void UpdateFactionCredit(int factionId, float credit)
            {
                // Indexer assignment inserts or overwrites, so an unknown faction id is added
                // rather than rejected.
                m_factionCreditMap[factionId] = credit;
            }

            public int GetCreditQuestCompleteTimes()
            {
                return m_creditQuestCompleteTimes;
            }

            public void UpdateCreditQuestCompleteTimes(int totalTimes)
            {
                // Takes the new total, not an increment to add to the old count.
                m_creditQuestCompleteTimes = totalTimes;
            }

            public bool CreditQuestWeeklyRewardGet(int id)
            {
                return m_creditQuestWeeklyRewardGetList.Contains(id);
            }

            public void SetCreditQuestWeeklyRewardGet(int id)
            {
                // The Contains check means claiming the same id twice still leaves only one entry.
                if (m_creditQuestWeeklyRewardGetList.Contains(id)) return;
                m_creditQuestWeeklyRewardGetList.Add(id);
            }

            public void ClearCreditQuestWeeklyRewardGet()
            {
                m_creditQuestWeeklyRewardGetList.Clear();
            }

            public DateTime GetNextCancelableTime()
            {
                return m_nextCancelableTime;
            }

            public void UpdateNextCancelableTime(DateTime acceptableTime)
            {
                m_nextCancelableTime = acceptableTime;
            }

            /// <summary>
            /// Returns the live inner map, not a copy, so a caller's edits change this section's
            /// state. Returns null when the faction has no entry yet.
            /// </summary>
            public Dictionary<int, FactionCreditLevelRewardInfo> GetFactionCreditLevelRewardInfo(int factionId)
            {
                Dictionary<int, FactionCreditLevelRewardInfo> levelMap = null;
                if (!m_factionCreditLevelRewardInfoMap.TryGetValue(factionId, out levelMap))
                    return null;
                return levelMap;
            }

            /// <summary>
            /// Creates the faction map and the reward entry if either is missing, then marks the
            /// reward as claimed. Calling it again on a claimed reward changes nothing except
            /// marking the section dirty.
            /// </summary>
            public void SetFactionCreditLevelRewardGetIndex(int factionId, int rewardId)
            {
                Dictionary<int, FactionCreditLevelRewardInfo> levelInfo = null;
                if (!m_factionCreditLevelRewardInfoMap.TryGetValue(factionId, out levelInfo))
                {
                    levelInfo = new Dictionary<int, FactionCreditLevelRewardInfo>();
                    m_factionCreditLevelRewardInfoMap.Add(factionId, levelInfo);
                }
                FactionCreditLevelRewardInfo rewardInfo = null;
                if (!levelInfo.TryGetValue(rewardId, out rewardInfo))
                {
                    rewardInfo = new FactionCreditLevelRewardInfo();
                    levelInfo.Add(rewardId, rewardInfo);
                }
                rewardInfo.m_bRewardGet = true;
                SetDirty();
            }

            /// <summary>
            /// Creates missing entries the same way as SetFactionCreditLevelRewardGetIndex. The
            /// time is written only while it is still DateTime.MinValue, as it is after loading a
            /// zero tick count, so the first recorded time wins: if 10:00 is stored, a later call
            /// with 11:00 leaves 10:00.
            /// </summary>
            public void SetFactionCreditLevelRewardAchievedTime(int factionId, int rewardId, DateTime time)
            {
                Dictionary<int, FactionCreditLevelRewardInfo> levelInfo = null;
                if (!m_factionCreditLevelRewardInfoMap.TryGetValue(factionId, out levelInfo))
                {
                    levelInfo = new Dictionary<int, FactionCreditLevelRewardInfo>();
                    m_factionCreditLevelRewardInfoMap.Add(factionId, levelInfo);
                }
                FactionCreditLevelRewardInfo rewardInfo = null;
                if (!levelInfo.TryGetValue(rewardId, out rewardInfo))
                {
                    rewardInfo = new FactionCreditLevelRewardInfo();
                    levelInfo.Add(rewardId, rewardInfo);
                }
                if (rewardInfo.m_achievedTime == DateTime.MinValue) rewardInfo.m_achievedTime = time;
                SetDirty();
            }

            /// <summary>
            /// Returns null when the NPC has no quest entry.
            /// </summary>
            public FactionCreditNpcQuestInfo GetFactionCreditNpcQuestInfo(int npcId)
            {
                FactionCreditNpcQuestInfo questInfo;
                if (m_factionCreditNpcQuestMap.TryGetValue(npcId, out questInfo))
                {
                    return questInfo;
                }
                return null;
            }

            public void SetFactionCreditNpcQuestInfo(int npcId, FactionCreditNpcQuestInfo questInfo)
            {
                // Both branches end with the entry set to questInfo and the section marked dirty.
                // A null questInfo is stored as given.
                if (m_factionCreditNpcQuestMap.ContainsKey(npcId))
                {
                    m_factionCreditNpcQuestMap[npcId] = questInfo;
                    SetDirty();
                }
                else
                {
                    m_factionCreditNpcQuestMap.Add(npcId, questInfo);
                    SetDirty();
                }
            }

            public void ClearFactionCreditNpcQuestInfo()
            {
                m_factionCreditNpcQuestMap.Clear();
            }

            public void ClearFactionCreditNpcQuestInfo(int npcId)
            {
                // Remove returns false for an unknown id, and that result is ignored here, so
                // clearing an NPC with no entry does nothing.
                m_factionCreditNpcQuestMap.Remove(npcId);
            }
        }
    }
}
