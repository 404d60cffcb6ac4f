/*
 * Wraps one guild member's info record for reading and sends every change to it through the guild
 * data container. Getters read the record's basic, runtime and dynamic parts directly. Each update
 * method works out the new values here and hands them, with the record, to the container.
 * Permission checks look up each of the member's jobs in the guild job config table.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public class GuildMemberBase
    {
        /// <summary>
        /// Container that performs the writes; every update method passes it m_readOnlyInfo rather
        /// than changing the record itself.
        /// </summary>
        protected IGuildDataContainerBase m_dc;
        protected GuildMemberInfo m_readOnlyInfo;

        public GuildMemberBase(IGuildDataContainerBase dc, GuildMemberInfo readOnlyInfo)
        {
            this.m_dc = dc;
            this.m_readOnlyInfo = readOnlyInfo;
        }

        public bool IsOnline()
        {
            return this.m_readOnlyInfo.m_runtimeInfo.m_isOnline;
        }

        /// <summary>
        /// After the appoint or dismiss is applied, an empty job list triggers a Default
        /// appointment, so dismissing the last job is followed by one.
        /// </summary>
        public void UpdateMemberJobs(GuildJobType job, bool isAppoint)
        {
            this.m_dc.UpdateMemberJobInfo(this.m_readOnlyInfo, job, isAppoint);
            if (this.GetGuildJob().Count == 0)
            {
                this.m_dc.UpdateMemberJobInfo(this.m_readOnlyInfo, GuildJobType.GuildJobType_Default, true);
            }
        }

        public void UpdateMemberFleetId(ulong fleetId)
        {
            this.m_dc.UpdateMemberGuildFleetId(this.m_readOnlyInfo, fleetId);
        }

        /// <summary>
        /// The contribution delta goes into both the lifetime and the current-week total, and the
        /// trade-money delta only into today's total; e.g. contribution 100, week 30, today 500
        /// with donate 200 and add 20 stores 120, 50 and 700.
        /// </summary>
        public void OnMemberDonate(long donateTradeMoney, long contributionAdd)
        {
            long contribution = this.m_readOnlyInfo.m_dynamicInfo.m_contribution + contributionAdd;
            long contributionCurrWeek = this.m_readOnlyInfo.m_dynamicInfo.m_contributionCurrWeek + contributionAdd;
            long donateTradeMoneyToday = this.m_readOnlyInfo.m_dynamicInfo.m_donateTradeMoneyToday + donateTradeMoney;
            m_dc.UpdateMemberDynamicInfo(this.m_readOnlyInfo, contribution, donateTradeMoneyToday, contributionCurrWeek);
        }

        public void ClearDonateTradeMoneyToday()
        {
            // Resets only today's donated trade money; lifetime and weekly contribution are passed
            // back unchanged.
            m_dc.UpdateMemberDynamicInfo(this.m_readOnlyInfo, this.m_readOnlyInfo.m_dynamicInfo.m_contribution, 0L, this.m_readOnlyInfo.m_dynamicInfo.m_contributionCurrWeek);
        }

        public void ClearWeeklyContribute()
        {
            m_dc.UpdateMemberDynamicInfo(this.m_readOnlyInfo, this.m_readOnlyInfo.m_dynamicInfo.m_contribution, this.m_readOnlyInfo.m_dynamicInfo.m_donateTradeMoneyToday, 0L);
        }

        public void UpdateRuntimeInfo(GuildMemberRuntimeInfo runtimeInfo)
        {
            this.m_dc.UpdateMemberRuntimeInfo(this.m_readOnlyInfo, runtimeInfo);
        }

        public List<GuildJobType> GetGuildJob()
        {
            return this.m_readOnlyInfo.m_basicInfo.m_jobs;
        }

        /// <summary>
        /// Returns the lowest job enum value, starting from Default, so an empty list or jobs that
        /// are all above Default yield Default.
        /// </summary>
        public GuildJobType GetShowGuildJobType()
        {
            GuildJobType type = GuildJobType.GuildJobType_Default;
            using (List<GuildJobType>.Enumerator enumerator = this.GetMemberInfo().m_basicInfo.m_jobs.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    GuildJobType current = enumerator.Current;
                    if (type > current)
                    {
                        type = current;
                    }
                }
            }
            return type;
        }

        public GuildMemberInfo GetMemberInfo()
        {
            return this.m_readOnlyInfo;
        }

        public string GetMemberName()
        {
            return this.m_readOnlyInfo.m_runtimeInfo.m_name;
        }

        public int GetMemberSeq()
        {
            return this.m_readOnlyInfo.m_basicInfo.m_seq;
        }

        public DateTime GetJoinTime()
        {
            return this.m_readOnlyInfo.m_basicInfo.m_joinTime;
        }

        public DateTime GetLastOnlineTime()
        {
            return this.m_readOnlyInfo.m_runtimeInfo.m_lastOnlineTime;
        }

        public string GetMemberGameUserId()
        {
            return this.m_readOnlyInfo.m_basicInfo.m_gameUserId;
        }

        public GuildMemberDynamicInfo GetDynamicInfo()
        {
            return this.m_readOnlyInfo.m_dynamicInfo;
        }

        public bool HasPermission(GuildPermission permission)
        {
            return HasPermission(this.GetGuildJob(), permission);
        }

        /// <summary>
        /// Checks jobs in list order and returns true at the first whose config lists the
        /// permission; jobs without config are skipped, and an empty list gives false.
        /// </summary>
        public static bool HasPermission(List<GuildJobType> jobs, GuildPermission permission)
        {
            using (List<GuildJobType>.Enumerator enumerator = jobs.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ConfigDataGuildJobInfo info = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildJobInfo((int) enumerator.Current);
                    if ((info != null) && info.PermissionList.Contains(permission))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public string GameUserId =>
            this.m_readOnlyInfo.m_basicInfo.m_gameUserId;

        public ushort Seq =>
            this.m_readOnlyInfo.m_basicInfo.m_seq;
    }
}
