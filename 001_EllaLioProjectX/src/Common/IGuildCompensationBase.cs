/*
 * Guild loss compensation logic: list with version, add, update, close with a
 * CompensationCloseReason, and an auto-compensation switch.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildCompensationBase
    {
        List<LossCompensation> GetCompensationList();

        int GetCompensationListVersion();

        void CloseCompensation(ulong instanceId, CompensationCloseReason reason);

        void UpdateCompensation(LossCompensation compensation);

        void AddCompensation(LossCompensation compensation);

        void SetAutoCompensation(bool isAuto);
    }
}
