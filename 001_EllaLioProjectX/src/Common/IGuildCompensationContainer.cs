/*
 * Guild compensation data container: the same list, version, add, update and close calls as the
 * logic contract, plus per-item compensation records and a per-player daily donation count.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildCompensationContainer
    {
        List<LossCompensation> GetCompensationList();

        /// <summary>
        /// closeTime is optional and defaults to null.
        /// </summary>
        void CloseCompensation(ulong instanceId, CompensationCloseReason reason, DateTime? closeTime = null);

        /// <summary>
        /// Only compensation id, item index, donator type and name are required; status defaults to
        /// CompensationDone and time to null.
        /// </summary>
        void DoItemCompensation(ulong compensationId, int itemIndex, ItemCompensationDonatorType donatorType, string donatorName, ItemCompensationStatus itemCompensationStatus = ItemCompensationStatus.CompensationDone, DateTime? compensationTime = null);

        void SetGuildAutoCompensation(bool autoCompensation);

        void UpdateCompensation(LossCompensation compensation);

        void UpdateCompensationDonateToday(string playerUserId, int compensationDonateToday);

        void AddCompensation(LossCompensation c);

        int GetCompensationListVersion();
    }
}
