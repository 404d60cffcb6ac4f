/*
 * Client-side monthly cards whose state changes go straight to the data container. Delivery stores
 * the expiry given by the caller, the daily reward sets a received flag, and a full refresh
 * replaces the data and rebuilds the card list. Expiry checks compare each card's expire time with
 * server time. Card lists pass through the channel filter stored by Initialize and then an
 * optional caller filter.
 */
namespace EllaLio.ProjectX.Common
{
    using EllaLio.ZendaNex.Runtime;

    using EllaLio.ConfigData;
    using EllaLio.ProjectX.Common;
    using System.Collections.Generic;
    using System;

    public class LogicBlockRechargeMonthlyCardClient : LogicBlockRechargeMonthlyCardBase
    {
        private Func<int, bool> m_rechargeMonthlyCardFilter;

        /// <summary>
        /// Hides the base Initialize; the filter is stored only after the base call succeeds.
        /// </summary>
        public new bool Initialize(ILBPlayerContext lbPlayerCtx, Func<int, bool> rechargeMonthlyCardFilter)
        {
            if (!base.Initialize(lbPlayerCtx))
                return false;

            m_rechargeMonthlyCardFilter = rechargeMonthlyCardFilter;

            return true;
        }

        public void OnRechargeMonthlyCardDeliver(int monthlyCardId, DateTime newExpireTime)
        {
            // The new expiry is computed by the caller and stored as given.
            m_dc.SetMonthlyCardExpireTime(monthlyCardId, newExpireTime);
        }

        public void OnRechargeMonthlyCardBuy(RechargeOrderInfo order)
        {
        }

        public void OnRechargeMonthlyCardBuyCancel(ulong orderInstanceId)
        {
        }

        public void OnRechargeMonthlyCardDailyRewardReceive(int monthlyCardId)
        {
            m_dc.SetMonthlyCardLastDailyRewardReceived(monthlyCardId, true);
        }

        public void RefreshAllRechargeMonthlyCards(List<RechargeMonthlyCardInfo> monthlyCardList, int version)
        {
            DC.RefreshAllData(monthlyCardList, version);
            InitLBRechargeMonthlyCardList();
        }

        /// <summary>
        /// 设置月卡过期
        /// </summary>
        /// <param name="monthlyCardId"></param>
        public void RechargeMonthlyCardSetExpired(int monthlyCardId)
        {
            DateTime nowTime = m_lbPlayerCtx.GetCurrServerTime();
            LBRechargeMonthlyCard card = GetRechargeMonthlyCard(monthlyCardId);
            // Unknown cards and cards without config are ignored.
            if (card == null || card.m_confInfo == null)
            {
                return;
            }

            // This only moves the expiry earlier; a card that has already expired keeps its older
            // expire time.
            if (card.m_readonlyInfo.m_expireTime > nowTime)
            {
                DC.SetMonthlyCardExpireTime(monthlyCardId, nowTime);
            }
        }

        public List<LBRechargeMonthlyCard> GetRechargeMonthlyCardList(Func<LBRechargeMonthlyCard, bool> filter = null)
        {
            List<LBRechargeMonthlyCard> ret = new List<LBRechargeMonthlyCard>();
            // Calls the parameterless base method explicitly. An unqualified call would bind to
            // this overload through its optional parameter and recurse.
            List<LBRechargeMonthlyCard> listOrg = base.GetRechargeMonthlyCardList();
            for (int i = 0; i < listOrg.Count; i++)
            {
                LBRechargeMonthlyCard monthCard = listOrg[i];
                if (m_rechargeMonthlyCardFilter != null
                    && !m_rechargeMonthlyCardFilter(monthCard.m_readonlyInfo.m_id))
                {
                    continue;
                }

                if (filter != null && !filter(monthCard))
					continue;

                ret.Add(monthCard);
            }

            return ret;
        }

        public bool IsRechargeMonthlyCardBought(LBRechargeMonthlyCard monthCard)
        {
            TimeSpan ts = monthCard.m_readonlyInfo.m_expireTime - m_lbPlayerCtx.GetCurrServerTime();
            // Any time left counts, so a card expiring one minute from now still reports as
            // bought.
            if (ts.TotalHours > 0)
                return true;
            return false;
        }


        public bool IsRechargeMonthlyCardNearlyExpireTime(LBRechargeMonthlyCard monthCard)
        {
            // Subscription cards never report nearing expiry. m_confInfo must be non-null.
            if (monthCard.m_confInfo.PaymentType == MonthlyCardPaymentType.MonthlyCardPaymentType_Subscribe)
                return false;

            TimeSpan ts = monthCard.m_readonlyInfo.m_expireTime - m_lbPlayerCtx.GetCurrServerTime();
            // Already expired cards also return true, because a negative span is below 72. For
            // example, 80 hours left gives false, while 72 or -5 hours give true.
            if (ts.TotalHours <= 72)
                return true;
            return false;
        }

        public void UpdateMonthlyCard(RechargeMonthlyCardInfo monthlyCard)
        {
            DC.UpdateMonthlyCard(monthlyCard);
        }

        private IRechargeMonthlyCardDataContainerClient DC
        {
            get
            {
                return m_dc as IRechargeMonthlyCardDataContainerClient;
            }
        }
    }
}
