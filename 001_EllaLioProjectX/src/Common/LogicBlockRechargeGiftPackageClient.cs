/*
 * Client view of recharge gift packages that builds filtered per-category lists on top of the base
 * class's package data. Initialize and RechargeGiftPackageAdd shift each package's on-shelf and
 * off-shelf times from server time onto the local clock. Each list method first checks purchase
 * eligibility, then the channel filter stored by Initialize, then an optional caller filter.
 * Special packages can be marked as recommended, and the recommended list then skips them.
 * Delivery bumps the buy count in the data container, and a full refresh replaces the data and
 * rebuilds the package list.
 */
namespace EllaLio.ProjectX.Common
{
    using EllaLio.ZendaNex.Runtime;

    using EllaLio.ConfigData;
    using EllaLio.ProjectX.Common;
    using System.Collections.Generic;
    using System;

    public class LogicBlockRechargeGiftPackageClient : LogicBlockRechargeGiftPackageBase
    {
        /// <summary>
        /// Ids of special packages already marked as recommended. Only
        /// MarkVaildSpecialRechargeGiftPackageAllRecommended adds to this set and nothing in this
        /// class removes ids, so they survive a full refresh.
        /// </summary>
        private HashSet<int> m_recommendedIdSet = new HashSet<int>();
        /// <summary>
        /// Channel filter keyed by package id; when it is null, every package passes.
        /// </summary>
        private Func<int, bool> m_rechargeGiftPackageFilter;

        /// <summary>
        /// Hides the base Initialize. If the base call fails, neither the time adjustment nor the
        /// filter is applied.
        /// </summary>
        public new bool Initialize(ILBPlayerContext lbPlayerCtx, Func<int, bool> rechargeGiftPackageFilter)
        {
            if (!base.Initialize(lbPlayerCtx))
                return false;

            foreach (LBRechargeGiftPackage lbRechargeGiftPackage in m_lbRechargeGiftPackageList)
            {
                // Packages without config info keep their times unadjusted.
                if (lbRechargeGiftPackage.m_confInfo == null)
                    continue;

                AdjustTimeForConfig(lbRechargeGiftPackage);
            }

            m_rechargeGiftPackageFilter = rechargeGiftPackageFilter;

            return true;
        }

        public override void RechargeGiftPackageAdd(RechargeGiftPackageInfo giftPackage)
        {
            // The base add must run first so the package can be found by its id before its times
            // are shifted.
            base.RechargeGiftPackageAdd(giftPackage);

            var lbRechargeGiftPackage = GetRechargeGiftPackage(giftPackage.m_id);
            AdjustTimeForConfig(lbRechargeGiftPackage);
        }

        public List<LBRechargeGiftPackage> GetWeeklyRechargeGiftPackageList(Func<LBRechargeGiftPackage, bool> filter = null)
        {
            var result = new List<LBRechargeGiftPackage>();
            foreach (LBRechargeGiftPackage lbRechargeGiftPackage
                in GetRechargeGiftPackageList(GiftPackageCategory.GiftPackageCategory_Weekly))
            {
                // A weekly package is dropped only when it is both ineligible to buy and not
                // period-limited; passing either check keeps it.
                if (!IsEligibleToBuy(lbRechargeGiftPackage) &&
                    !IsGiftPackagePeriodAndLastAndBuyLimited(lbRechargeGiftPackage))
                {
                    continue;
                }

                // 根据渠道过滤
                if (m_rechargeGiftPackageFilter != null
                    && !m_rechargeGiftPackageFilter(lbRechargeGiftPackage.m_readonlyInfo.m_id))
                {
                    continue;
                }

                if (filter != null && !filter(lbRechargeGiftPackage))
                {
                    continue;
                }

                result.Add(lbRechargeGiftPackage);
            }
            return result;
        }

        public List<LBRechargeGiftPackage> GetDailyRechargeGiftPackageList(Func<LBRechargeGiftPackage, bool> filter = null)
        {
            var result = new List<LBRechargeGiftPackage>();
            foreach (LBRechargeGiftPackage lbRechargeGiftPackage
                in GetRechargeGiftPackageList(GiftPackageCategory.GiftPackageCategory_Daily))
            {
                // Same keep rule as the weekly list: either eligibility or the period limit is
                // enough.
                if (!IsEligibleToBuy(lbRechargeGiftPackage) &&
                    !IsGiftPackagePeriodAndLastAndBuyLimited(lbRechargeGiftPackage))
                {
                    continue;
                }

                // 根据渠道过滤
                if (m_rechargeGiftPackageFilter != null
                    && !m_rechargeGiftPackageFilter(lbRechargeGiftPackage.m_readonlyInfo.m_id))
                {
                    continue;
                }

                if (filter != null && !filter(lbRechargeGiftPackage))
                {
                    continue;
                }

                result.Add(lbRechargeGiftPackage);
            }
            return result;
        }

        public List<LBRechargeGiftPackage> GetSpecialRechargeGiftPackageList(Func<LBRechargeGiftPackage, bool> filter = null)
        {
            var result = new List<LBRechargeGiftPackage>();
            foreach (LBRechargeGiftPackage lbRechargeGiftPackage
                in GetRechargeGiftPackageList(GiftPackageCategory.GiftPackageCategory_Special))
            {
                // Special packages have no period-limit exception, so ineligible ones are always
                // dropped.
                if (!IsEligibleToBuy(lbRechargeGiftPackage))
                {
                    continue;
                }

                // 根据渠道过滤
                if (m_rechargeGiftPackageFilter != null
                    && !m_rechargeGiftPackageFilter(lbRechargeGiftPackage.m_readonlyInfo.m_id))
                {
                    continue;
                }

                if (filter != null && !filter(lbRechargeGiftPackage))
                {
                    continue;
                }

                result.Add(lbRechargeGiftPackage);
            }
            return result;
        }

        public List<LBRechargeGiftPackage> GetRecommedSpecialRechargeGiftPackageList(Func<LBRechargeGiftPackage, bool> filter = null)
        {
            var result = new List<LBRechargeGiftPackage>();
            foreach (LBRechargeGiftPackage lbRechargeGiftPackage
                in GetRechargeGiftPackageList(GiftPackageCategory.GiftPackageCategory_Special))
            {
                // Skips ineligible packages and those already marked. After a marking pass, only
                // specials that were not eligible at marking time can appear here.
                if (!IsEligibleToBuy(lbRechargeGiftPackage) ||
                    m_recommendedIdSet.Contains(lbRechargeGiftPackage.m_readonlyInfo.m_id))
                {
                    continue;
                }

                // 根据渠道过滤
                if (m_rechargeGiftPackageFilter != null
                    && !m_rechargeGiftPackageFilter(lbRechargeGiftPackage.m_readonlyInfo.m_id))
                {
                    continue;
                }

                if (filter != null && !filter(lbRechargeGiftPackage))
                {
                    continue;
                }

                result.Add(lbRechargeGiftPackage);
            }
            return result;
        }

        /// <summary>
        /// 标记特殊礼包都被推荐过
        /// </summary>
        public void MarkVaildSpecialRechargeGiftPackageAllRecommended()
        {
            foreach (LBRechargeGiftPackage lbRechargeGiftPackage
                in GetRechargeGiftPackageList(GiftPackageCategory.GiftPackageCategory_Special))
            {
                // Only currently eligible packages are marked, so an ineligible one can still
                // reach the recommended list once it becomes eligible.
                if(IsEligibleToBuy(lbRechargeGiftPackage))
                    m_recommendedIdSet.Add(lbRechargeGiftPackage.m_readonlyInfo.m_id);
            }
        }

        public void OnRechargeGiftPackageBuy(RechargeOrderInfo order)
        {
            if (order.m_goodsType != RechargeGoodsType.GiftPackage)
                return;

            var lbRechargeGiftPackage = GetRechargeGiftPackage(order.m_goodsId);
            if (lbRechargeGiftPackage == null)
                return;
        }

        public void OnRechargeGiftPackageBuyCancel(ulong orderInstanceId)
        {
        }

        public void OnRechargeGiftPackageDeliver(int giftPackageId)
        {
            var lbRechargeGiftPackage = GetRechargeGiftPackage(giftPackageId);
            if (lbRechargeGiftPackage != null)
            {
                // Increments the current-cycle buy count by one, for example from 2 to 3. Unknown
                // ids are ignored.
                DC.SetGiftPackageCurrCycleBuyCount(giftPackageId, lbRechargeGiftPackage.m_readonlyInfo.m_currCycleBuyCount + 1);
            }
        }

        public void RefreshAllRechargeGiftPackages(List<RechargeGiftPackageInfo> giftPackageList, int version)
		{
            // The data is replaced before InitLBRechargeGiftPackageList runs, so the rebuilt list
            // reads the new packages and version.
            DC.RefreshAllData(giftPackageList, version);
            InitLBRechargeGiftPackageList();
		}

        /// <summary>
        /// 调整时间和.data中读配置的时间差  
        /// 这里不直接和配置比较，是为了给自由设置服务器有效时间
        /// </summary>
        /// <param name="lbRechargeGiftPackage"></param>
        private void AdjustTimeForConfig(LBRechargeGiftPackage lbRechargeGiftPackage)
        {
            // The span is positive when the local clock is ahead of the server. For example, local
            // 10:05 against server 10:00 gives +5 minutes, so an off-shelf time of 12:00 becomes
            // 12:05. Calling this twice on one package shifts its times twice.
            TimeSpan timeAdvanceSpan = DateTime.Now - m_lbPlayerCtx.GetCurrServerTime();

            // MaxValue and MinValue mark open-ended times and are left as they are; adding a span
            // to them could also leave the DateTime range and throw.
            if (lbRechargeGiftPackage.m_onShelfTime != DateTime.MaxValue
                && lbRechargeGiftPackage.m_onShelfTime != DateTime.MinValue)
                lbRechargeGiftPackage.m_onShelfTime = lbRechargeGiftPackage.m_onShelfTime.Add(timeAdvanceSpan);
            if (lbRechargeGiftPackage.m_offShelfTime != DateTime.MaxValue
                && lbRechargeGiftPackage.m_offShelfTime != DateTime.MinValue)
                lbRechargeGiftPackage.m_offShelfTime = lbRechargeGiftPackage.m_offShelfTime.Add(timeAdvanceSpan);
        }

        private IRechargeGiftPackageDataContainerClient DC
        {
			get
			{
                // Null when m_dc does not implement the client interface.
                return m_dc as IRechargeGiftPackageDataContainerClient;
			}
        }
    }
}
