/*
 * Declares storage for kill records: the list, adding a record, and setting a record's
 * compensation status with an optional per-item status list that defaults to null.
 */
using EllaLio.ConfigData;
using ProtoBuf;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface IKillRecordDataContainer
    {
        List<KillRecordInfo> GetKillRecordInfoList();

        void AddKillRecordInfo(KillRecordInfo killRecordInfo);

        void UpdateCompensationStatus(ulong instanceId, CompensationStatus status,
                                      List<ItemCompensationStatus> itemStatus = null);
    }
}
