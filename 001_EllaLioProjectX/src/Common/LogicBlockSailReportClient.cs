/*
 * Collects one sail's report in memory: running combat, travel and gain totals, start time and
 * duration, and a capped list of visited solar systems, each holding timed report events. Game
 * code first registers a solar system with AddSolarSystemInfo, then opens events in it with
 * StartRecordSailReportEvent and closes or drops them with StopRecordSailReportEvent. Event
 * lookups always pick the newest matching solar system entry and the newest still-open event of a
 * type. Starting or stopping events and adding systems raise a shared unread flag, and Read clears
 * it. Entering a wormhole also pushes the system id on a stack that GetWormHoleEntranceSolarId
 * pops.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using static EllaLio.ProjectX.Common.ConfigDataHelper;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// 远航报告对象
    /// </summary>
    public class LogicBlockSailReportClient
    {
        public LogicBlockSailReportClient()
        {
            // The list and stack must exist before Clear runs, because Clear calls Clear on both
            // and would throw on null.
            m_sailReportSolarSystemInfos = new List<SailReportSolarSystemInfo>();
            m_wormHoleSolarSysStack = new Stack<int>();
            m_isNewReport = true;

            Clear();
            // Clear leaves the start time at DateTime.MinValue, so the start time is stamped
            // afterwards; the order cannot be swapped.
            RecordSailStartTime();
        }
        
        // 初始化执行者
        public virtual bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            m_lbPlayerCtx = lbPlayerCtx;
            return true;
        }

        /// <summary>
        /// Resets every statistic, the item list, the solar systems and the wormhole stack, and
        /// marks the report as new. The invade and signal ids and the player context are kept. Call
        /// RecordSailStartTime afterwards, or a later duration is measured from DateTime.MinValue.
        /// </summary>
        public void Clear()
        {
            m_totalCauseDamage = 0;
            m_totalSufferDamage = 0;
            m_totalFlyDistance = 0;
            m_totalJumpCount = 0;
            m_destroyShipCount = 0;
            m_totalEnterFightCount = 0;
            m_sailStartTime = DateTime.MinValue;
            m_sailDurationTime = 0;
            m_sailGatherExp = 0;
            m_sailGatherCredit = 0;
            m_sailGatherMoney = 0;
            m_sailGatherItems = null;
            m_sailReportSolarSystemInfos.Clear();
            m_wormHoleSolarSysStack.Clear();
            m_isNewReport = true;
        }

        /// <summary>
        /// Despite the name, only stopped events count: open events are ignored, and an empty
        /// report returns false.
        /// </summary>
        public bool IsAnySolarSystemSailReportEventExist()
        {
            foreach (SailReportSolarSystemInfo solarSystemInfo in m_sailReportSolarSystemInfos)
            {
                foreach (SailReportSolarSystemInfo.SailReportEvent sailReportEvent in solarSystemInfo.m_sailReportEvents)
                {
                    if (sailReportEvent.IsEventStoped())
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool IsNew()
        {
            return m_isNewReport;
        }

        /// <summary>
        /// Marks the report as read; the next added system or started or stopped event sets it to
        /// new again.
        /// </summary>
        public void Read()
        {
            m_isNewReport = false;
        }

        public float GetTotalCauseDamage()
        {
            return m_totalCauseDamage;
        }

        public float GetTotalSufferDamage()
        {
            return m_totalSufferDamage;
        }
        
        public double GetTotalFlyDistance()
        {
            return m_totalFlyDistance;
        } 
        
        public int GetTotalJumpCount()
        {
            return m_totalJumpCount;
        } 
        
        public int GetDestroyShipCount()
        {
            return m_destroyShipCount;
        }

        public int GetTotalEnterFightCount()
        {
            return m_totalEnterFightCount;
        }

        public DateTime GetSailStartTime()
        {
            return m_sailStartTime;
        }

        public float GetSailDurationTime()
        {
            return m_sailDurationTime;
        }

        public float GetSailGatherExp()
        {
            return m_sailGatherExp;
        }

        public float GetSailGatherCredit()
        {
            return m_sailGatherCredit;
        }

        public float GetSailGatherMoney()
        {
            return m_sailGatherMoney;
        }

        /// <summary>
        /// Returns the stored list itself, or null when no items were set.
        /// </summary>
        public List<ItemInfo> GetSailGatherItems()
        {
            return m_sailGatherItems;
        }
        
        /// <summary>
        /// Returns the live internal list, so changes made by the caller change the report.
        /// </summary>
        public List<SailReportSolarSystemInfo> GetSailReportSolarSystemInfos()
        {
            return m_sailReportSolarSystemInfos;
        }

        public void AddTotalCasueDamage(float value)
        {
            m_totalCauseDamage += value;
        }

        public void AddTotalSufferDamage(float value)
        {
            m_totalSufferDamage += value;
        }

        public void AddTotalFlyDistance(double distance)
        {
            m_totalFlyDistance += distance;
        }

        public void AddTotalJumpCount()
        {
            m_totalJumpCount += 1;
        }
        
        public void AddDestroyShipCount()
        {
            m_destroyShipCount += 1;
        }

        public void AddTotalEnterFightCount()
        {
            m_totalEnterFightCount += 1;
        }

        /// <summary>
        /// Always appends a new entry, even when the id is already present; lookups then find only
        /// this newest entry.
        /// </summary>
        public void AddSolarSystemInfo(int solarSystemId)
        {
            CreateSailReportSolarSystemInfo(solarSystemId);
        }

        /// <summary>
        /// Pops the id, so each entry is returned once, newest first; returns 0 when the stack is
        /// empty. With A then B entered, calls return B, then A, then 0.
        /// </summary>
        public int GetWormHoleEntranceSolarId()
        {
            if (m_wormHoleSolarSysStack.Count > 0)
            {
                return m_wormHoleSolarSysStack.Pop();
            }

            return 0;
        }

        public void StartRecordSailReportEvent(int solarSystemId, SailReportEventType eventType, string eventName = "")
        {
            // If the system was never added or has been dropped by the cap, nothing is recorded
            // and the unread flag is not raised.
            SailReportSolarSystemInfo solarInfo = GetSailReportSolarSystemInfo(solarSystemId);
            if (solarInfo == null)
            {
                return;
            }
            SailReportSolarSystemInfo.SailReportEvent sailReportEvent =
                new SailReportSolarSystemInfo.SailReportEvent {m_eventName = eventName, m_eventType = eventType};
            sailReportEvent.EventStart();
            solarInfo.m_sailReportEvents.Add(sailReportEvent);

            // Pushed only on start; stopping or removing a wormhole event leaves the stack
            // unchanged.
            if (eventType == SailReportEventType.SailReportEventType_EnterWormHole)
            {
                m_wormHoleSolarSysStack.Push(solarSystemId);
            }
            // A death closes the newest open event of each of these five types in the same system
            // (stop, not remove), clears the invade ids, and closes the death event at once.
            if (eventType == SailReportEventType.SailReportEventType_Death)
            {
                StopRecordSailReportEvent(solarSystemId, SailReportEventType.SailReportEventType_PvpFight, false);
                StopRecordSailReportEvent(solarSystemId, SailReportEventType.SailReportEventType_EnterWormHole, false);
                StopRecordSailReportEvent(solarSystemId, SailReportEventType.SailReportEventType_InfectFinalBattle, false);
                StopRecordSailReportEvent(solarSystemId, SailReportEventType.SailReportEventType_Invade, false);
                StopRecordSailReportEvent(solarSystemId, SailReportEventType.SailReportEventType_GuildAction, false);
                ClearInvadeId();
                //远航死亡事件，记录结束时间
                sailReportEvent.EventStop();
                ConfigDataStringTable configDataStringTable =
                    ConfigDataLoader.GetConfigDataStringTable(541);
                // The caller's eventName is replaced here and for the PvpFight, InfectFinalBattle
                // and Invade types below, with text looked up by fixed config ids.
                sailReportEvent.m_eventName = StringTableProvider.GetStringInDefaultStringTable(configDataStringTable.ValueStrKey);
            }

            if (eventType == SailReportEventType.SailReportEventType_PvpFight)
            {
                ConfigDataStringTable configDataStringTable =
                    ConfigDataLoader.GetConfigDataStringTable(543);
                sailReportEvent.m_eventName = StringTableProvider.GetStringInDefaultStringTable(configDataStringTable.ValueStrKey);
            }

            if (eventType == SailReportEventType.SailReportEventType_InfectFinalBattle)
            {
                ConfigDataStringTable configDataStringTable =
                    ConfigDataLoader.GetConfigDataStringTable(542);
                sailReportEvent.m_eventName = StringTableProvider.GetStringInDefaultStringTable(configDataStringTable.ValueStrKey);
            }

            if (eventType == SailReportEventType.SailReportEventType_Invade)
            {
                string eventNameKey = ConfigDataLoader.GetConfigDataSailReportEventSetting(10).NameStrKey;
                sailReportEvent.m_eventName = StringTableProvider.GetStringInDefaultStringTable(eventNameKey);
            }
            
            m_isNewReport = true;
        }

        public void StopRecordSailReportEvent(int solarSystemId, SailReportEventType eventType, bool isRemove = false)
        {
            // An id of 0 returns at once, without raising the unread flag.
            if (solarSystemId == 0)
            {
                return;
            }

            if (isRemove)
            {
                // Removal deletes only the newest open event of this type; stopped events are
                // never removed. The flag is raised even when nothing matched.
                RemoveSailReportEvent(solarSystemId, eventType);
            }
            else
            {
                SailReportSolarSystemInfo.SailReportEvent sailReportEvent =
                    GetSailReportEvent(solarSystemId, eventType);
                if (sailReportEvent == null)
                {
                    // Unlike the removal branch, a missing open event leaves the unread flag as it
                    // was.
                    return;
                }

                sailReportEvent.EventStop();
            }

            m_isNewReport = true;
        }

        public void AddSailGainExp(float value)
        {
            m_sailGatherExp += value;
        }

        public void AddSailGainCredit(float value)
        {
            m_sailGatherCredit += value;
        }
        
        public void AddSailGainMoney(float value)
        {
            m_sailGatherMoney += value;
        }

        public void RecordSailStartTime()
        {
            m_sailStartTime = DateTime.Now;
        }

        public void RecordSailDurationTime()
        {
            // Whole seconds plus fraction since the start, e.g. a call 2 minutes 30 seconds after
            // RecordSailStartTime stores 150. The value is only refreshed when this is called.
            m_sailDurationTime = (float)(DateTime.Now - m_sailStartTime).TotalSeconds;
        }

        /// <summary>
        /// Keeps the given list itself and replaces any earlier one; it does not append.
        /// </summary>
        public void AddSailGatherItem(List<ItemInfo> itemInfos)
        {
            m_sailGatherItems = itemInfos;
        }

        /// <summary>
        /// Builds a new list on every call, with one entry per item, copying id, type, count and
        /// bind flag; it returns an empty list rather than null.
        /// </summary>
        public List<SimpleItemInfoWithCount> GetSailGatherItemsSimple()
        {
            if (m_sailGatherItems == null)
            {
                return new List<SimpleItemInfoWithCount>();
            }
            
            List<SimpleItemInfoWithCount> currInfoList = new List<SimpleItemInfoWithCount>();
            foreach (ItemInfo itemInfo in m_sailGatherItems)
            {
                currInfoList.Add(new SimpleItemInfoWithCount
                {
                    m_id = itemInfo.m_configId,
                    m_itemType = itemInfo.m_type,
                    m_count = itemInfo.m_count,
                    m_isBind = itemInfo.m_isBind
                });
            }

            return currInfoList;
        }
        
        protected void CreateSailReportSolarSystemInfo(int solarSystemId)
        {
            SailReportSolarSystemInfo sailReportSolarSystemInfo = new SailReportSolarSystemInfo()
            {
                m_solarSystemId = solarSystemId,
                m_solarSystemName = CommonLogicUtil.GetSolarSystemName(solarSystemId)
            };
            // One add can exceed the cap by at most one, so a single removal of the oldest entry
            // keeps the count at 50: the 51st add drops index 0.
            m_sailReportSolarSystemInfos.Add(sailReportSolarSystemInfo);
            //添加新的
            m_isNewReport = true;

            if (m_sailReportSolarSystemInfos.Count > MaxSolarSystemInfoCount)
            {
                m_sailReportSolarSystemInfos.RemoveAt(0);
            }
        }

        protected SailReportSolarSystemInfo GetSailReportSolarSystemInfo(int solarSystemId)
        {
            // Searches from the end so the newest entry for a repeated id wins; returns null when
            // none matches.
            for (int index = m_sailReportSolarSystemInfos.Count - 1; index >= 0; index--)
            {
                if (m_sailReportSolarSystemInfos[index].m_solarSystemId == solarSystemId)
                {
                    return m_sailReportSolarSystemInfos[index];
                }
            }
            return null;
        }

        protected SailReportSolarSystemInfo.SailReportEvent GetSailReportEvent(int solarSystemId, SailReportEventType eventType)
        {
            SailReportSolarSystemInfo solarInfo = GetSailReportSolarSystemInfo(solarSystemId);
            if (solarInfo == null)
            {
                return null;
            }

            // Only open events match, so a stopped event of the same type is skipped and an older
            // open one can be returned.
            for (int index = solarInfo.m_sailReportEvents.Count - 1; index >= 0; index--)
            {
                SailReportSolarSystemInfo.SailReportEvent sailReportEvent = solarInfo.m_sailReportEvents[index];
                if (sailReportEvent.m_eventType == eventType && !sailReportEvent.IsEventStoped())
                {
                    return sailReportEvent;
                }
            }

            return null;
        }

        protected void RemoveSailReportEvent(int solarSystemId, SailReportEventType eventType)
        {
            SailReportSolarSystemInfo solarInfo = GetSailReportSolarSystemInfo(solarSystemId);
            if (solarInfo == null)
            {
                return;
            }

            for (int index = solarInfo.m_sailReportEvents.Count - 1; index >= 0; index--)
            {
                SailReportSolarSystemInfo.SailReportEvent sailReportEvent = solarInfo.m_sailReportEvents[index];
                if (sailReportEvent.m_eventType == eventType && !sailReportEvent.IsEventStoped())
                {
                    solarInfo.m_sailReportEvents.RemoveAt(index);
                    return;
                }
            }
        }

        /// <summary>
        /// The ids stay set until ClearInvadeId or a death event; Clear does not reset them.
        /// </summary>
        public void SetInvadeId(uint insId, int sigId)
        {
            m_invadeInstanceId = insId;
            m_relativeSignalId = sigId;
        }

        public uint GetInvadeId()
        {
            return m_invadeInstanceId;
        }

        public int GetSignalId()
        {
            return m_relativeSignalId;
        }

        public void ClearInvadeId()
        {
            m_invadeInstanceId = 0;
            m_relativeSignalId = 0;
        }

        // data
        protected ILBPlayerContext m_lbPlayerCtx;
        /// <summary>
        /// Zero for both ids means none is set, as ClearInvadeId leaves them.
        /// </summary>
        protected uint m_invadeInstanceId;
        protected int m_relativeSignalId;
        // 航行统计
        protected float m_totalCauseDamage;
        protected float m_totalSufferDamage;
        protected double m_totalFlyDistance;
        protected int m_totalJumpCount;
        protected int m_destroyShipCount;
        protected int m_totalEnterFightCount;
        // 远航时间&时长
        protected DateTime m_sailStartTime;
        /// <summary>
        /// Stays 0 after Clear until RecordSailDurationTime is called.
        /// </summary>
        protected float m_sailDurationTime;
        // 远航获得
        protected float m_sailGatherExp;
        protected float m_sailGatherCredit;
        /// <summary>
        /// The gains are plain sums of the Add calls, with no cap or rounding.
        /// </summary>
        protected float m_sailGatherMoney;
        // 远航获得道具
        protected List<ItemInfo> m_sailGatherItems;
        // 远航星系信息
        protected List<SailReportSolarSystemInfo> m_sailReportSolarSystemInfos;
        protected const int MaxSolarSystemInfoCount = 50;
        // 虫洞星系记录栈
        protected Stack<int> m_wormHoleSolarSysStack;
        // 是否有新的未读报告
        protected bool m_isNewReport;
    }
}
