/*
 * Client-side kill record block that remembers the server time of its last local change and
 * patches stored records in place. Initialize and AddKillRecordInfo stamp that time, while the
 * UpdateKillRecord overloads replace a record matched by instance id or pass compensation statuses
 * to the data container when one is present.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockKillRecordClient : LogicBlockKillRecordBase
    {
        protected DateTime m_lastUpdateKillRecordTime;

        public LogicBlockKillRecordClient()
        {
        }

        public override bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            var ret = base.Initialize(lbPlayerCtx);
            m_lastUpdateKillRecordTime = m_lbPlayerCtx.GetCurrServerTime();
            return ret;
        }

        public override void AddKillRecordInfo(KillRecordInfo killRecordInfo)
        {
            base.AddKillRecordInfo(killRecordInfo);
            m_lastUpdateKillRecordTime = m_lbPlayerCtx.GetCurrServerTime();
        }

        public void UpdateKillRecord(KillRecordInfo killRecordInfo)
        {
            var list = GetKillRecordList();
            int indexToUpdate = -1;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].m_instanceId == killRecordInfo.m_instanceId)
                {
                    indexToUpdate = i;
                    break;
                }
            }
            // Only the first record with a matching instance id is replaced, and it keeps its
            // position; a record with no match is dropped rather than added, and the timestamp is
            // not touched.
            if (indexToUpdate > -1)
            {
                list.RemoveAt(indexToUpdate);
                list.Insert(indexToUpdate, killRecordInfo);
            }
        }

        public void UpdateKillRecord(LossCompensation compensation)
        {
            // Collects one status per lost item, in the compensation's list order.
            List<ItemCompensationStatus> lostItemList = new List<ItemCompensationStatus>();
            foreach (LostItem lostItem in compensation.m_lostItemList)
            {
                lostItemList.Add(lostItem.m_compensationStatus);
            }
            // Without a data container the collected statuses are discarded.
            if (m_killRecordDC != null)
            {
                m_killRecordDC.UpdateCompensationStatus(compensation.m_InstanceId, compensation.m_compensationStatus, lostItemList);
            }
        }

        public DateTime GetLastUpdateKillRecordTime()
        {
            return m_lastUpdateKillRecordTime;
        }
    }
}
