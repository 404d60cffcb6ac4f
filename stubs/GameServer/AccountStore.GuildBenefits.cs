// Stand-in for the game server: a guild's benefits (what its members may each take once), kept in
// memory for the server's run.
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    public partial class AccountStore
    {
        public partial class Guild
        {
            // The common benefits, oldest first, and who took each (by instance id).
            public readonly List<ProGuildBenefitsCommon> Benefits = new List<ProGuildBenefitsCommon>();
            public readonly Dictionary<ulong, HashSet<string>> BenefitsReceived = new Dictionary<ulong, HashSet<string>>();
            public int BenefitsListVersion = 1;
        }

        // How long a benefit may be taken (the stand-in's; the config gives none).
        private static readonly TimeSpan GuildBenefitsLifetime = TimeSpan.FromDays(7);
        private ulong m_lastBenefitsId;

        /// <summary>
        /// The guild earns the common benefits its config rows (ConfigDataGuildBenefitsConfigInfo)
        /// give for the deed: one benefit each, with the rows' items, for every member to take.
        /// What a finished production (BuildingProduce), an action or a battle brings.
        /// </summary>
        public int AddGuildBenefits(Guild guild, GuildBenefitsSubType subType, DateTime now)
        {
            lock (m_lock)
            {
                var added = 0;
                foreach (var row in ConfigDataFiles.ReadRows<ConfigDataGuildBenefitsConfigInfo>(m_settings.FindDataRoot(), "ConfigDataGuildBenefitsConfigInfo.asset", line => { }))
                {
                    if (row.Type != GuildBenefitsType.GuildBenefitsType_Common || row.SubType != subType)
                    {
                        continue;
                    }
                    var benefits = new ProGuildBenefitsCommon
                    {
                        ConfigId = row.ID,
                        ContentTemplateId = row.TextTemplateId,
                        CreateTime = now.Ticks,
                        ExpireTime = (now + GuildBenefitsLifetime).Ticks,
                        GuildId = guild.Id,
                        InstanceId = ++m_lastBenefitsId,
                        SubType = (int)subType,
                    };
                    foreach (var reward in row.Benefits)
                    {
                        if (reward.RewardType == QuestRewardType.QuestRewardType_Item || reward.RewardType == QuestRewardType.QuestRewardType_BindItem)
                        {
                            benefits.ItemList.Add(new ProSimpleItemInfoWithCount { ItemType = reward.P1, ConfigId = reward.P2, Count = reward.P3 });
                        }
                    }
                    guild.Benefits.Add(benefits);
                    guild.BenefitsReceived[benefits.InstanceId] = new HashSet<string>();
                    added++;
                }
                guild.BenefitsListVersion++;
                return added;
            }
        }

        /// <summary>
        /// The member's guild's benefits, those the member took marked so. 0 or the client's "you
        /// have no guild".
        /// </summary>
        public int ListGuildBenefits(Account account, GuildBenefitsListAck ack)
        {
            lock (m_lock)
            {
                Guild guild;
                if (!m_guilds.TryGetValue(account.Character.GuildId, out guild))
                {
                    return ErrorCode.ErrCodeGuildYouHaveNoGuild;
                }
                foreach (var benefits in guild.Benefits)
                {
                    var copy = ProtoBuf.Serializer.DeepClone(benefits);
                    copy.IsReceived = guild.BenefitsReceived[benefits.InstanceId].Contains(account.GameUserId);
                    ack.CommonBenefitsList.Add(copy);
                }
                // The member's version, as the client counts it: the list's and the benefits he took.
                ack.BenefitsListVersion = guild.BenefitsListVersion + ack.CommonBenefitsList.FindAll(b => b.IsReceived).Count;
                return 0;
            }
        }

        /// <summary>
        /// The member takes a benefit once, before it expires: its items enter his item store (his
        /// updates). 0 or the client's codes (-2400 not found, -2401 taken, -2402 expired).
        /// </summary>
        public int ReceiveGuildBenefits(Account account, ulong instanceId, DateTime now, List<ProStoreItemUpdateInfo> updates)
        {
            lock (m_lock)
            {
                Guild guild;
                if (!m_guilds.TryGetValue(account.Character.GuildId, out guild))
                {
                    return ErrorCode.ErrCodeGuildYouHaveNoGuild;
                }
                var benefits = guild.Benefits.Find(b => b.InstanceId == instanceId);
                if (benefits == null)
                {
                    return ErrorCode.ErrCodeGuildBenefitsNotFound;
                }
                if (guild.BenefitsReceived[instanceId].Contains(account.GameUserId))
                {
                    return ErrorCode.ErrCodeGuildBenefitsAlreadyReceived;
                }
                if (now.Ticks >= benefits.ExpireTime)
                {
                    return ErrorCode.ErrCodeGuildBenefitsExpired;
                }
                foreach (var item in benefits.ItemList)
                {
                    updates.AddRange(account.Character.ChangeItemCount((StoreItemType)item.ItemType, item.ConfigId, item.Count));
                }
                guild.BenefitsReceived[instanceId].Add(account.GameUserId);
                return 0;
            }
        }

        /// <summary>
        /// The benefits tab's figures: the guild's and the member's gifts to the wallet (all, this
        /// week from Monday, today) as contribution, and the week's earned information points (none:
        /// the stand-in runs no held system's income). 0 or the client's "you have no guild".
        /// </summary>
        public int BuildGuildAndSelfDynamicInfo(Account account, DateTime now, GuildAndSelfDynamicInfoAck ack)
        {
            lock (m_lock)
            {
                Guild guild;
                if (!m_guilds.TryGetValue(account.Character.GuildId, out guild))
                {
                    return ErrorCode.ErrCodeGuildYouHaveNoGuild;
                }
                var weekStart = now.Date.AddDays(-(((int)now.DayOfWeek + 6) % 7));
                ack.GuildDynamicInfo = new ProGuildDynamicInfo { Seq = guild.Version };
                foreach (var member in guild.Members)
                {
                    ack.GuildDynamicInfo.Contribution += DonatedSince(guild, member, DateTime.MinValue);
                    ack.GuildDynamicInfo.ContributionCurrWeek += DonatedSince(guild, member, weekStart);
                    ack.GuildDynamicInfo.DonateTradeMoneyToday += (ulong)DonatedSince(guild, member, now.Date);
                }
                ack.SelfDynamicInfo = new ProGuildMemberDynamicInfo
                {
                    Seq = guild.Version,
                    Contribution = DonatedSince(guild, account.GameUserId, DateTime.MinValue),
                    ContributionCurrWeek = DonatedSince(guild, account.GameUserId, weekStart),
                    DonateTradeMoneyToday = DonatedSince(guild, account.GameUserId, now.Date),
                };
                return 0;
            }
        }
    }
}
