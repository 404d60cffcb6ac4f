/*
 * Keeps a per-player list of gift package wrappers built from the data container, each pairing the
 * stored package state with its config entry, trigger info and shelf window, and answers purchase
 * questions over them. Initialize must run before any query, since it binds the player context and
 * container and rebuilds the list. RechargeGiftPackageAdd writes to the container and the list
 * together so the two stay aligned. Packages can chain: a package whose config names a
 * PreGiftPackageId becomes buyable only once that predecessor has reached its per-cycle buy limit.
 */
using System;
using System.Collections.Generic;
using ConfigData = EllaLio.ConfigData;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Common
{
    public partial class LBRechargeGiftPackage
    {
        public RechargeGiftPackageInfo m_readonlyInfo;
        public ConfigData.ConfigDataGiftPackageInfo m_confInfo;
        public ConfigData.ConfigDataGiftPackageTriggerInfo m_triggerInfo;
        public DateTime m_onShelfTime;
        public DateTime m_offShelfTime;

        /// <summary>
        /// A limit of 0 or below counts as unlimited, so such a package is never sold out; with a
        /// limit of 3, a count of 3 returns true.
        /// </summary>
        public bool IsSellOut()
        {
            if (m_readonlyInfo.m_currCycleBuyCountLimit > 0 && m_readonlyInfo.m_currCycleBuyCount >= m_readonlyInfo.m_currCycleBuyCountLimit)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Without a config entry the answer is false; otherwise the first reward of guild trade
        /// money type returns true.
        /// </summary>
        public bool IsContainGuildTradeMoney()
        {
            if (m_confInfo == null)
            {
                return false;
            }

            foreach (var reward in m_confInfo.GiftPackageContent)
            {
                if (reward.RewardType == ConfigData.QuestRewardType.QuestRewardType_GuildTradeMoney)
                {
                    return true;
                }
            }

            return false;
        }
    }

    public class LogicBlockRechargeGiftPackageBase
    {
        protected ILBPlayerContext m_lbPlayerCtx;
        protected IRechargeGiftPackageDataContainer m_dc;
        /// <summary>
        /// Shared with derived classes. GetRechargeGiftPackageList without a category hands out
        /// this same instance, so a caller that changes that list changes this block's state.
        /// </summary>
        protected readonly List<LBRechargeGiftPackage> m_lbRechargeGiftPackageList;

        public LogicBlockRechargeGiftPackageBase()
        {
            m_lbRechargeGiftPackageList = new List<LBRechargeGiftPackage>();
        }

        public virtual bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            m_lbPlayerCtx = lbPlayerCtx;
            m_dc = lbPlayerCtx.GetRechargeGiftPackageDC();
            InitLBRechargeGiftPackageList();

            return true;
        }

        public virtual bool PostInitialize()
        {         
            return true;
        }

        /// <summary>
        /// The default Invalid category means "all" and returns the live list. Any other category
        /// builds a new list, filtered by the stored m_category rather than the config category.
        /// </summary>
        public List<LBRechargeGiftPackage> GetRechargeGiftPackageList(ConfigData.GiftPackageCategory category = ConfigData.GiftPackageCategory.GiftPackageCategory_Invalid)
        {
            if (category == ConfigData.GiftPackageCategory.GiftPackageCategory_Invalid)
            {
                return m_lbRechargeGiftPackageList;
            }
            else
            {
                List<LBRechargeGiftPackage> lbGiftPackageList = new List<LBRechargeGiftPackage>();
                foreach (var lbGiftPackage in m_lbRechargeGiftPackageList)
                {
                    if (lbGiftPackage.m_readonlyInfo.m_category == category)
                    {
                        lbGiftPackageList.Add(lbGiftPackage);
                    }
                }

                return lbGiftPackageList;
            }
        }

        /// <summary>
        /// Linear scan for the first package whose config names giftPackageId as its predecessor.
        /// Entries without config are skipped, and null means nothing follows.
        /// </summary>
        public LBRechargeGiftPackage GetFollowingRechargeGiftPackage(int giftPackageId)
        {
            foreach (var lbGiftPackage in m_lbRechargeGiftPackageList)
            {
                if (lbGiftPackage.m_confInfo == null)
                {
                    continue;
                }

                if (lbGiftPackage.m_confInfo.PreGiftPackageId == giftPackageId)
                {
                    return lbGiftPackage;
                }
            }

            return null;
        }

        /// <summary>
        /// Matches on the stored id and returns the first hit, or null.
        /// </summary>
        public LBRechargeGiftPackage GetRechargeGiftPackage(int giftPackageId)
        {
            foreach (var lbGiftPackage in m_lbRechargeGiftPackageList)
            {
                if (lbGiftPackage.m_readonlyInfo.m_id == giftPackageId)
                {
                    return lbGiftPackage;
                }
            }

            return null;
        }

        public virtual void RechargeGiftPackageAdd(RechargeGiftPackageInfo giftPackage)
        {
            // The container is updated before the wrapper is appended, so both hold the new
            // package.
            m_dc.RechargeGiftPackageAdd(giftPackage);
            m_lbRechargeGiftPackageList.Add(new LBRechargeGiftPackage(giftPackage));
        }

        public int GetRechargeGiftPackageListVersion()
        {
            return m_dc.GetRechargeGiftPackageListVersion();
        }

        /// <summary>
        /// Runs its checks in order and stops at the first failure. The shelf window includes the
        /// on-shelf time and excludes the off-shelf time: with an off-shelf time of 12:00, a check
        /// made at 12:00 is refused.
        /// </summary>
        public bool IsEligibleToBuy(LBRechargeGiftPackage lbGiftPackage)
        {
            if (lbGiftPackage.m_confInfo == null)
            {
                return false;
            }

            DateTime currTime = m_lbPlayerCtx.GetCurrServerTime();
            if (lbGiftPackage.m_onShelfTime > currTime || lbGiftPackage.m_offShelfTime <= currTime)
            {
                return false;
            }

            // A chained package needs its predecessor to exist, to have config, and to have a buy
            // count at or above its limit. A predecessor with a limit of 0 and a count of 0
            // passes, because 0 < 0 is false.
            if (lbGiftPackage.m_confInfo.PreGiftPackageId > 0)
            {
                var preGiftPackage = GetRechargeGiftPackage(lbGiftPackage.m_confInfo.PreGiftPackageId);
                if (preGiftPackage == null)
                {
                    return false;
                }

                if (preGiftPackage.m_confInfo == null)
                {
                    return false;
                }

                if (preGiftPackage.m_readonlyInfo.m_currCycleBuyCount < preGiftPackage.m_readonlyInfo.m_currCycleBuyCountLimit)
                {
                    return false;
                }
            }

            // Same sold-out rule as IsSellOut.
            if (lbGiftPackage.m_readonlyInfo.m_currCycleBuyCountLimit > 0 && lbGiftPackage.m_readonlyInfo.m_currCycleBuyCount >= lbGiftPackage.m_readonlyInfo.m_currCycleBuyCountLimit)
            {
                return false;
            }

            // A package must have been triggered before it can be bought.
            if (lbGiftPackage.m_readonlyInfo.m_isTriggered == false)
            {
                return false;
            }

            // Only packages with the Permanent buy-limit type check their stored expiry time; an
            // expiry at or before now refuses the purchase.
            if (lbGiftPackage.m_confInfo.BuyCountLimitType == ConfigData.GiftPackageBuyCountLimitType.GiftPackageBuyCountLimitType_Permanent)
            {
                if (lbGiftPackage.m_readonlyInfo.m_expireTime <= currTime)
                {
                    return false; 
                }
            }

            return true;
        }

        protected void InitLBRechargeGiftPackageList()
        {
            // Clearing first makes repeated calls rebuild the list rather than duplicate entries.
            m_lbRechargeGiftPackageList.Clear();
            foreach (var giftPackage in m_dc.GetRechargeGiftPackageList())
            {
                m_lbRechargeGiftPackageList.Add(new LBRechargeGiftPackage(giftPackage));
            }
        }

        /// <summary>
        /// True only for a daily or weekly package that is on shelf, whose positive per-cycle limit
        /// has been reached, and that no other package names as its predecessor. For example, a
        /// daily package with a limit of 1 and a count of 1 returns true, but false once any
        /// package in the list has a PreGiftPackageId equal to its config ID.
        /// </summary>
        protected bool IsGiftPackagePeriodAndLastAndBuyLimited(LBRechargeGiftPackage lbGiftPackage)
        {
            if (lbGiftPackage.m_confInfo == null)
            {
                return false;
            }

            DateTime currTime = m_lbPlayerCtx.GetCurrServerTime();
            if (lbGiftPackage.m_onShelfTime > currTime || lbGiftPackage.m_offShelfTime <= currTime)
            {
                return false;
            }

            if (lbGiftPackage.m_confInfo.Category != ConfigData.GiftPackageCategory.GiftPackageCategory_Weekly &&
                lbGiftPackage.m_confInfo.Category != ConfigData.GiftPackageCategory.GiftPackageCategory_Daily)
            {
                return false;
            }

            // A limit of 0 or a positive limit not yet reached both return false here.
            if (lbGiftPackage.m_readonlyInfo.m_currCycleBuyCountLimit == 0 || 
                (lbGiftPackage.m_readonlyInfo.m_currCycleBuyCountLimit > 0 && lbGiftPackage.m_readonlyInfo.m_currCycleBuyCount < lbGiftPackage.m_readonlyInfo.m_currCycleBuyCountLimit))
            {
                return false;
            }

            foreach (var e in m_lbRechargeGiftPackageList)
            {
                // Compares against the config ID, whereas the lookups above use the stored id.
                if (e.m_confInfo != null && e.m_confInfo.PreGiftPackageId == lbGiftPackage.m_confInfo.ID)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
