/*
 * Declares monthly card storage keyed by card id, with add, a list version, a DateTime expiry
 * time, and a last-daily-reward-received flag that defaults to true.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface IRechargeMonthlyCardDataContainer
    {
        List<RechargeMonthlyCardInfo> GetRechargeMonthlyCardList();
        RechargeMonthlyCardInfo GetRechargeMonthlyCard(int cardId);
        void AddRechargeMonthlyCard(RechargeMonthlyCardInfo monthlyCard);
        int GetRechargeMonthlyCardListVersion();
        void SetMonthlyCardExpireTime(int cardId, DateTime expireTime);
        void SetMonthlyCardLastDailyRewardReceived(int cardId, bool isReceived = true);
    }
}
