/*
 * Adds client-side replacement of the whole card list with its version, and replacing one card
 * from a full info.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface IRechargeMonthlyCardDataContainerClient : IRechargeMonthlyCardDataContainer
    {
        void RefreshAllData(List<RechargeMonthlyCardInfo> montlyCardList, int version);
        void UpdateMonthlyCard(RechargeMonthlyCardInfo monthlyCard);
    }
}
