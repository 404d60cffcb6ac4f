/*
 * Copies alliance, invite, player and recharge data field by field between the Pro* protocol
 * messages and the runtime info objects, so a field added on one side has to be added to both
 * directions by hand. Times cross as DateTime.Ticks and come back through new DateTime(ticks),
 * which keeps the instant but sets Kind to Unspecified. Enums cross as int and are cast back
 * without any range check. ConvertDoubleToInt32 and ConvertInt32ToDouble pack a double into two
 * ints and unpack it again, so they must change together. SolarSystemIdListInRange picks visible
 * solar systems within a flat radius of a centre system.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Common {
	public static partial class CommonLogicUtil
	{

        /// <summary>
        /// Returns null for a null message, so callers can pass an optional field straight through.
        /// JoinTime is read as ticks, which matches how the other converters here write times. The
        /// nested guild info goes through the shared guild converter.
        /// </summary>
        public static AllianceMemberInfo Convert2AllianceMemberInfo(ProAllianceMemberInfo proInfo)
        {
            if (proInfo == null) return null;
            var info = new AllianceMemberInfo()
            {
                m_allianceId = proInfo.AllianceId,
                m_guildId = proInfo.GuildId,
                m_joinTime = new DateTime(proInfo.JoinTime),
                m_guildEvaluateScore = proInfo.GuildEvaluateScore,
                m_guildInfo = Convert2GuildSimplestInfo(proInfo.GuildInfo)
            };
            return info;
        }

        /// <summary>
        /// Inverse of Convert2AllianceInviteInfo. Both times are sent as ticks so the receiver can
        /// rebuild them exactly.
        /// </summary>
        public static ProAllianceInviteInfo Convert2ProAllianceInviteInfo(AllianceInviteInfo info)
        {
            if (info == null) return null;
            var proInfo = new ProAllianceInviteInfo()
            {
                InstanceId = info.m_instanceId,
                InviteeGuildId = info.m_inviteeGuildId,
                AllianceId = info.m_allianceId,
                CreateTime = info.m_createTime.Ticks,
                ExpireTime = info.m_expireTime.Ticks,
            };
            return proInfo;
        }

        /// <summary>
        /// Null in gives null out. A message that leaves the time fields at 0 comes back as
        /// DateTime.MinValue.
        /// </summary>
        public static AllianceInviteInfo Convert2AllianceInviteInfo(ProAllianceInviteInfo proInfo)
        {
            if (proInfo == null) return null;
            var info = new AllianceInviteInfo()
            {
                m_instanceId = proInfo.InstanceId,
                m_allianceId = proInfo.AllianceId,
                m_createTime = new DateTime(proInfo.CreateTime),
                m_expireTime = new DateTime(proInfo.ExpireTime),
                m_inviteeGuildId = proInfo.InviteeGuildId,
            };
            return info;
        }

        /// <summary>
        /// The guild-side view of an invite carries inviter and alliance display data as well as
        /// ids. The language type int is cast straight to the enum, so an unknown number survives
        /// as an unnamed enum value instead of failing.
        /// </summary>
        public static GuildAllianceInviteInfo Convert2GuildAllianceInviteInfo(ProGuildAllianceInviteInfo proInfo)
        {
            if (proInfo == null) return null;
            var info = new GuildAllianceInviteInfo()
            {
                m_allianceId = proInfo.AllianceId,
                m_instanceId = proInfo.InstanceId,
                m_inviterGameUserId = proInfo.InviterGameUserId,
                m_inviteeGuildId = proInfo.InviteeGuildId,
                m_allianceName = proInfo.AllianceName,
                m_createTime = new DateTime(proInfo.CreateTime),
                m_expireTime = new DateTime(proInfo.ExpireTime),
                m_allianceLogo = Convert2AllianceLogoInfo(proInfo.AllianceLogo),
                m_allianceMemberGuildCount = proInfo.AllianceMemberGuildCount,
                m_allianceLanguageType = (GuildAllianceLanguageType)proInfo.AllianceLanguageType,
                m_inviterGameUserName = proInfo.InviterGameUserName,
                m_inviterGuildCode = proInfo.InviterGuildCode,
                m_inviterGuildId = proInfo.InviterGuildId,
                m_inviterGuildName = proInfo.InviterGuildName,
            };
            return info;
        }

        /// <summary>
        /// Mirror of Convert2GuildAllianceInviteInfo. Any field added there needs the same line
        /// here, or it is lost on a round trip.
        /// </summary>
        public static ProGuildAllianceInviteInfo Convert2ProGuildAllianceInviteInfo(GuildAllianceInviteInfo info)
        {
            if (info == null) return null;
            var proInfo = new ProGuildAllianceInviteInfo()
            {
                AllianceId = info.m_allianceId,
                InstanceId = info.m_instanceId,
                InviterGameUserId = info.m_inviterGameUserId,
                InviteeGuildId = info.m_inviteeGuildId,
                AllianceName = info.m_allianceName,
                CreateTime = info.m_createTime.Ticks,
                ExpireTime = info.m_expireTime.Ticks,
                AllianceLogo = Convert2ProAllianceLogoInfo(info.m_allianceLogo),
                AllianceMemberGuildCount = info.m_allianceMemberGuildCount,
                AllianceLanguageType = (int)info.m_allianceLanguageType,
                InviterGameUserName = info.m_inviterGameUserName,
                InviterGuildCode = info.m_inviterGuildCode,
                InviterGuildId = info.m_inviterGuildId,
                InviterGuildName = info.m_inviterGuildName,
            };
            return proInfo;
        }

        /// <summary>
        /// There is no null guard, unlike the invite converters, so info must not be null. The logo
        /// goes through the shared logo converter.
        /// </summary>
        public static ProAllianceSimplestInfo Convert2ProAllianceSimplestInfo(AllianceSimplestInfo info)
        {
            var proInfo = new ProAllianceSimplestInfo()
            {
                AllianceId = info.m_allianceId,
                LeaderGuildId = info.m_leaderGuildId,
                LeaderGuildName = info.m_leaderGuildName,
                LeaderGuildCode = info.m_leaderGuildCode,
                Name = info.m_name,
                LogoInfo = Convert2ProAllianceLogoInfo(info.m_logoInfo)
            };
            return proInfo;
        }
        /// <summary>
        /// Inverse of Convert2ProAllianceSimplestInfo. This one also needs a non-null message.
        /// </summary>
        public static AllianceSimplestInfo Convert2AllianceSimplestInfo(ProAllianceSimplestInfo proInfo)
        {
            var info = new AllianceSimplestInfo()
            {
                m_allianceId = proInfo.AllianceId,
                m_leaderGuildId = proInfo.LeaderGuildId,
                m_leaderGuildName = proInfo.LeaderGuildName,
                m_leaderGuildCode = proInfo.LeaderGuildCode,
                m_name = proInfo.Name,
                m_logoInfo = Convert2AllianceLogoInfo(proInfo.LogoInfo)
            };
            return info;
        }

        /// <summary>
        /// Goods type and status go out as their int values. The local m_customizedField1 maps to
        /// the message's CustomizedField. All three order timestamps are sent as ticks.
        /// </summary>
        public static ProRechargeOrder Convert2ProRechargeOrder(RechargeOrderInfo info)
        {
            var proInfo = new ProRechargeOrder()
            {
                OrderInstanceId = info.m_orderInstanceId,
                GoodsType = (int)info.m_goodsType,
                GoodsId = info.m_goodsId,
                OrderCreateTime = info.m_orderCreateTime.Ticks,
                OrderPaymentTime = info.m_orderPaymentTime.Ticks,
                OrderDeliverTime = info.m_orderDeliverTime.Ticks,
                OrderStatus = (int)info.m_status,
                CustomizedField = info.m_customizedField1
            };
            return proInfo;
        }
        /// <summary>
        /// Sends the per-cycle purchase count and limit along with the next refresh time, so the
        /// receiver can rebuild the package state without recomputing it.
        /// </summary>
        public static ProRechargeGiftPackage Convert2ProRechargeGiftPackage(RechargeGiftPackageInfo info)
        {
            var proInfo = new ProRechargeGiftPackage()
            {
                Id = info.m_id,
                Category = (int)info.m_category,
                BuyCountLimitType = (int)info.m_buyCountLimitType,
                CurrCycleBuyCountLimit = info.m_currCycleBuyCountLimit,
                CurrCycleBuyCount = info.m_currCycleBuyCount,
                NextRefreshTime = info.m_nextRefreshTime.Ticks,
                ExpireTime = info.m_expireTime.Ticks,
                IsTriggered = info.m_isTriggered,
            };
            return proInfo;
        }
        /// <summary>
        /// The three flags record whether the daily reward and the expiry events have already
        /// happened, so they survive a save or a sync.
        /// </summary>
        public static ProRechargeMonthlyCard Convert2ProRechargeMonthlyCard(RechargeMonthlyCardInfo info)
        {
            var proInfo = new ProRechargeMonthlyCard()
            {
                Id = info.m_id,
                ExpireTime = info.m_expireTime.Ticks,
                IsDailyRewardReceived = info.m_isDailyRewardReceived,
                IsExpireEventFired = info.m_isExpireEventFired,
                IsNearExpireEventFired = info.m_isNearExpireEventFired
            };
            return proInfo;
        }
        /// <summary>
        /// Only the id and whether it was bought before are sent.
        /// </summary>
        public static ProRechargeItem Convert2ProRechargeItem(RechargeItemInfo info)
        {
            var proInfo = new ProRechargeItem()
            {
                Id = info.m_id,
                IsBoughtBefore = info.m_isBoughtBefore
            };
            return proInfo;
        }
        /// <summary>
        /// Inverse of Convert2ProRechargeOrder. The ints are cast back to RechargeGoodsType and
        /// RechargeOrderInfoStatus unchecked.
        /// </summary>
        public static RechargeOrderInfo Convert2RechargeOrder(ProRechargeOrder proInfo)
        {
            var info = new RechargeOrderInfo()
            {
                m_orderInstanceId = proInfo.OrderInstanceId,
                m_goodsType = (RechargeGoodsType)proInfo.GoodsType,
                m_goodsId = proInfo.GoodsId,
                m_orderCreateTime = new DateTime(proInfo.OrderCreateTime),
                m_orderPaymentTime = new DateTime(proInfo.OrderPaymentTime),
                m_orderDeliverTime = new DateTime(proInfo.OrderDeliverTime),
                m_status = (RechargeOrderInfoStatus)proInfo.OrderStatus,
                m_customizedField1 = proInfo.CustomizedField
            };
            return info;
        }
        /// <summary>
        /// Inverse of Convert2ProRechargeGiftPackage. Category and limit type are cast back from
        /// int.
        /// </summary>
        public static RechargeGiftPackageInfo Convert2RechargeGiftPackage(ProRechargeGiftPackage proInfo)
        {
            var info = new RechargeGiftPackageInfo()
            {
                m_id = proInfo.Id,
                m_expireTime = new DateTime(proInfo.ExpireTime),
                m_buyCountLimitType = (GiftPackageBuyCountLimitType)proInfo.BuyCountLimitType,
                m_nextRefreshTime = new DateTime(proInfo.NextRefreshTime),
                m_currCycleBuyCount = proInfo.CurrCycleBuyCount,
                m_isTriggered = proInfo.IsTriggered,
                m_category = (GiftPackageCategory)proInfo.Category,
                m_currCycleBuyCountLimit = proInfo.CurrCycleBuyCountLimit
            };
            return info;
        }
        /// <summary>
        /// Inverse of Convert2ProRechargeMonthlyCard.
        /// </summary>
        public static RechargeMonthlyCardInfo Convert2RechargeMonthlyCard(ProRechargeMonthlyCard proInfo)
        {
            var info = new RechargeMonthlyCardInfo()
            {
                m_expireTime = new DateTime(proInfo.ExpireTime),
                m_id = proInfo.Id,
                m_isDailyRewardReceived = proInfo.IsDailyRewardReceived,
                m_isExpireEventFired = proInfo.IsExpireEventFired,
                m_isNearExpireEventFired = proInfo.IsNearExpireEventFired
            };
            return info;
        }
        /// <summary>
        /// Inverse of Convert2ProRechargeItem.
        /// </summary>
        public static RechargeItemInfo Convert2RechargeItem(ProRechargeItem proInfo)
        {
            var info = new RechargeItemInfo()
            {
                m_id = proInfo.Id,
                m_isBoughtBefore = proInfo.IsBoughtBefore
            };
            return info;
        }

        /// <summary>
        /// One-way conversion with no reverse in this class. Null gives null, and profession is
        /// sent as its int value.
        /// </summary>
        public static ProPlayerSimplestInfo Convert2ProPlayerSimplestInfo(PlayerSimpleInfo info)
        {
            if (info == null) return null;
            return new ProPlayerSimplestInfo()
            {
                PlayerGameUserId = info.m_playerGameUserId,
                Name = info.m_playerName,
                AvatarId = info.m_avatarId,
                Level = info.m_level,
                Profession = (int)info.m_profession,
                GuildId = info.m_guildId,
                GuildCodeName = info.m_guildCodeName,
                AllianceId = info.m_allianceId,
                AllianceName = info.m_allianceName
            };
        }

        /// <summary>
        /// Packs src as fractionPart × 10^expPart / 100, keeping two decimals. For example,
        /// 30,000,000.5 scales to 3,000,000,050, which is above int.MaxValue. At i=1 the loop gives
        /// 300,000,005 with diff 0, and at i=2 it gives 30,000,000 with diff 50, so it stops with
        /// (300000005, 1). Small values are truncated: 1.239 gives (123, 0), which reads back as
        /// 1.23.
        /// </summary>
        public static void ConvertDoubleToInt32(double src, out int fractionPart, out int expPart)
        {
            double a = src;
            // The search below works on the magnitude only. The sign is put back on fractionPart
            // at the end, and expPart is never negative.
            bool isNeg = a < 0;
            if (isNeg)
            {
                a = -a;
            }

            // Scaling by 100 is what keeps two decimal places. ConvertInt32ToDouble undoes it with
            // its factor of 0.01.
            a *= 100d;

            // default fractionPart is truncation.
            fractionPart = (int)a;
            // If the scaled value fits in an int, this pair is the answer and the loop below never
            // runs.
            expPart = 0;
            // Starting at MaxValue means the first divisor that fits is always accepted.
            double remain = double.MaxValue;
            if (a > int.MaxValue)
            {
                // if a is too large, we need to shrink it
                // because int.MaxValue = 2.147 * 10e9 (approximately), we start compare from 1.

                // 309 here comes from 308 + 1.
                for (int i = 1; i < 309; i++)
                {
                    // Each step divides by one more power of ten. Once the quotient fits in an int
                    // it keeps fitting, so the search compares the rounding errors of the fitting
                    // candidates.
                    double mod = System.Math.Pow(10d, i);
                    double lowing = a / mod;
                    if (lowing <= int.MaxValue)
                    {
                        int lowed = (int)lowing;
                        // get remain and shrink it
                        double diff = lowed * mod - a;
                        // The diff is the absolute error that dividing by 10^i would bring.
                        if (diff < 0)
                        {
                            diff = -diff;
                        }
                        // A smaller error replaces the best candidate. The first one that does not
                        // improve ends the search, so the smallest exponent with the least error
                        // wins.
                        if (diff < remain)
                        {
                            fractionPart = lowed;
                            expPart = i;
                            remain = diff;
                        }
                        else
                        {
                            // found the first min diff. finish search. 
                            break;
                        }
                    }
                    else
                    {
                        // continue to shrink
                    }
                }
            }

            // Only fractionPart carries the sign. For example, -2.5 gives (-250, 0).
            if (isNeg)
            {
                fractionPart = -fractionPart;
            }
        }

        /// <summary>
        /// Reverses ConvertDoubleToInt32: 0.01 × 300000005 × 10^1 is about 30,000,000.5. The result
        /// is approximate because of double arithmetic and any truncation during packing.
        /// </summary>
        public static double ConvertInt32ToDouble(int fractionPart, int expPart)
        {
            return 0.01 * fractionPart * System.Math.Pow(10, expPart);
        }

        // 获取处于以恒星系id为圆心，指定范围内的恒星系id列表
        public static IEnumerable<T> SolarSystemIdListInRange<T>(int centerSolaySystemId, float Range, bool includeSelf, Func<GDBSolarSystemSimpleInfo, T> selector)
        {
            // 获取中心恒星系信息
            var centerSolarSystem = ConfigDataHelper.GDBDataLoader.GetAllGDBSolarSystemSimpleInfo()[centerSolaySystemId];
            // Comparing squared distances avoids a square root. A negative Range squares to the
            // same value as its positive, so -5 acts like 5.
            var sqrRange = Range * Range;
            // Uses only X and Z, with the boundary included. With the centre at (0,0), a system at
            // (3,4) and Range 5, 9+16=25 ≤ 25, so it is selected. Hidden systems are always
            // dropped, even the centre when includeSelf is true. The query is lazy and is
            // evaluated only when the caller enumerates it.
            return ConfigDataHelper.GDBDataLoader.GetAllGDBSolarSystemSimpleInfo()
                .Where(kv => 
                (kv.Value.IsHide == false)
                && Math.Pow(kv.Value.GLocationX - centerSolarSystem.GLocationX, 2) + Math.Pow(kv.Value.GLocationZ - centerSolarSystem.GLocationZ, 2) <= sqrRange
                && (kv.Key != centerSolaySystemId || includeSelf))
                .Select(kv => selector(kv.Value));
        }


    }
}
