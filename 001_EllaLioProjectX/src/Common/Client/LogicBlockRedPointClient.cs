/*
 * Decides whether client UI red-point badges should show, reading player state through a shared
 * player context. Initialize must run first, since every query dereferences the stored context.
 * Branch-story badges compare a current process quest id against one saved in the client's custom
 * data, and SetBranchStoryProcessQuestId writes that saved value, so the badge stays off until the
 * id grows again. Guild and monthly-card checks fetch their logic blocks from the context, cast
 * them to client types, and combine membership, permission and reward-state tests into booleans.
 */
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockRedPointClient
    {
        /// <summary>
        /// Set only by Initialize; the query methods read it with no null check.
        /// </summary>
        protected ILBPlayerContextClient m_lbPlayerCtx;

        public LogicBlockRedPointClient()
        {
        }

        public bool Initialize(ILBPlayerContextClient lbPlayerCtx)
        {
            m_lbPlayerCtx = lbPlayerCtx;

            return true;
        }

        public bool PostInitialize()
        {
            return true;
        }



        /// <summary>
        /// A badge shows when the key has no saved id yet, or when the current id is larger than
        /// the saved one.
        /// </summary>
        public bool IsBranchStoryNeedRedPoint(string key, long currProcessQuestId)
        {
            LogicBlockClientCustomData localData = m_lbPlayerCtx.GetLBClientCustomData();

            long savedProcessQuestId;
            if (localData.TryGetCustomData(key, out savedProcessQuestId))
            {
                // Example: saved 1005 and current 1010 gives true; current 1005 gives false, so an
                // unchanged quest stays quiet.
                return currProcessQuestId > savedProcessQuestId;
            }

            return true;
        }

        /// <summary>
        /// Stores the id that IsBranchStoryNeedRedPoint compares against, adding the key if absent
        /// or overwriting it.
        /// </summary>
        public void SetBranchStoryProcessQuestId(string key, long currProcessQuestId)
        {
            LogicBlockClientCustomData localData = m_lbPlayerCtx.GetLBClientCustomData();

            localData.AddOrUpdateCustomData(key, currProcessQuestId);
        }

        /// <summary>
        /// Each pair is a key and its current process quest id; null or empty lists give 0, and
        /// duplicate keys are each counted.
        /// </summary>
        public int GetBranchStoryTipRedPointCount(List<KeyValuePair<string, long>> keyValueList)
        {
            if (keyValueList == null || keyValueList.Count == 0)
            {
                return 0;
            }

            int needRedPointCount = 0;
            foreach (var pair in keyValueList)
            {
                if (IsBranchStoryNeedRedPoint(pair.Key, pair.Value))
                {
                    needRedPointCount++;
                }
            }

            return needRedPointCount;
        }



        // 公会

        public bool IsRedPointVisibleForGuildBenefits()
        {
            LogicBlockGuildClient lbGuild = m_lbPlayerCtx.GetLBGuild() as LogicBlockGuildClient;

            if (lbGuild.GetSelfGuild() == null)
            {
                return false;
            }

            return lbGuild.GetSelfGuild().HasBenefitsAvailable(m_lbPlayerCtx.GetCurrServerTime(),
                                                               m_lbPlayerCtx.GetPlayerGuildDC().GetSelfMemberBasicInfo().m_joinTime);
        }

        /// <summary>
        /// Reports each benefit category separately: a list category shows when at least one entry
        /// has an empty received-user list. It uses GetSelfGuild() directly, so it expects the
        /// player to be in a guild.
        /// </summary>
        public void IsRedPointVisibleForEveryGuildBenefitsType(out bool commonBenefitsRedPointVisible,
                                                               out bool sovereigntyBenefitsVisible,
                                                               out bool informationPointBenefitsVisible)
        {
            LogicBlockGuildClient lbGuild = m_lbPlayerCtx.GetLBGuild() as LogicBlockGuildClient;

            List<GuildCommonBenefitsInfo> commonBenefitsInfo;
            GuildSovereigntyBenefitsInfo sovereigntyBenefitsInfo;
            List<GuildInformationPointBenefitsInfo> informationPointBenefitsInfo;
            int day;

            lbGuild.GetSelfGuild().GetBenefitsList(out commonBenefitsInfo,
                                                   out sovereigntyBenefitsInfo,
                                                   out informationPointBenefitsInfo,
                                                   m_lbPlayerCtx.GetPlayerGuildDC().GetSelfMemberBasicInfo().m_joinTime,
                                                   out day);

            commonBenefitsRedPointVisible = commonBenefitsInfo.Exists(elem =>
            {
                return elem.m_receivedGameUserIdList.Count == 0;
            });

            // The sovereignty category is a single entry rather than a list.
            sovereigntyBenefitsVisible = sovereigntyBenefitsInfo.m_receivedGameUserIdList.Count == 0;

            informationPointBenefitsVisible = informationPointBenefitsInfo.Exists(elem =>
            {
                return elem.m_receivedGameUserIdList.Count == 0;
            });
        }

        public bool IsRedPointVisibleForGuildApplication()
        {
            LogicBlockGuildClient lbGuild = m_lbPlayerCtx.GetLBGuild() as LogicBlockGuildClient;

            if (lbGuild.GetSelfGuild() == null)
            {
                return false;
            }

            // Only members with the join-apply audit permission see pending applications.
            if (!lbGuild.CheckGuildPermission(GuildPermission.GuildPermission_JoinApplyAudit))
            {
                return false;
            }

            return 0 < lbGuild.GetApplyListInfo().applyList.Count;
        }

        public bool IsRedPointVisibleForGuildMessage()
        {
            LogicBlockGuildClient lbGuild = m_lbPlayerCtx.GetLBGuild() as LogicBlockGuildClient;

            if (lbGuild.GetSelfGuild() == null)
            {
                return false;
            }

            return lbGuild.ExistNewMessage(lbGuild.GetGuildId());
        }

        public bool IsRedPointVisibleForGuildShowDownTime()
        {
            LogicBlockGuildClient lbGuild = m_lbPlayerCtx.GetLBGuild() as LogicBlockGuildClient;

            if (lbGuild.GetSelfGuild() == null)
            {
                return false;
            }

            if (!lbGuild.CheckGuildPermission(GuildPermission.GuildPermission_BattleSet))
            {
                return false;
            }

            // For members allowed to set battles, the badge shows while the reinforcement end time
            // is unset and clears once it is set.
            return !lbGuild.GetSelfGuild().GetCompBattle().HasReinforcementEndTimeSetted();
        }

        public bool IsRedPointVisibleForGuild()
        {
            LogicBlockGuildClient lbGuild = m_lbPlayerCtx.GetLBGuild() as LogicBlockGuildClient;

            if (lbGuild.GetSelfGuild() == null)
            {
                return false;
            }

            // The overall guild badge combines only these two checks; each repeats the membership
            // test.
            return IsRedPointVisibleForGuildShowDownTime() ||
                   IsRedPointVisibleForGuildBenefits();
        }



        // 月卡

        public bool IsRedPointVisibleForRechargeMonthCard()
        {
            LogicBlockRechargeMonthlyCardClient lbRMC = m_lbPlayerCtx.GetLBRechargeMonthlyCard() as LogicBlockRechargeMonthlyCardClient;
            List<LBRechargeMonthlyCard> lbInfoList = lbRMC.GetRechargeMonthlyCardList(null);
            // Returns on the first card matching either rule below; with no cards the result is
            // false.
            foreach (LBRechargeMonthlyCard lbInfo in lbInfoList)
            {
                // First rule: a bought card that has daily reward content whose reward is not yet
                // received.
                if (lbRMC.IsRechargeMonthlyCardBought(lbInfo) &&
                    lbInfo.m_confInfo.DailyRewardContent.Count > 0 &&
                    !lbInfo.m_readonlyInfo.m_isDailyRewardReceived)
                {
                    return true;
                }

                // Second rule: a bought card nearing expiry, excluding subscription cards.
                if (lbRMC.IsRechargeMonthlyCardBought(lbInfo) &&
                    lbInfo.m_confInfo.PaymentType != MonthlyCardPaymentType.MonthlyCardPaymentType_Subscribe &&
                    lbRMC.IsRechargeMonthlyCardNearlyExpireTime(lbInfo))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
