/*
 * Handles two server notices about kill records. A new record is converted, stored in the
 * kill-record block, then passed to listeners. A compensation update converts the notice's
 * compensation into the stored record's loss state, then hands listeners the raw notice. Storing
 * comes before raising, so handlers read updated state.
 */
using System;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// New kill records and the guild compensation state of a record's lost items.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        public event Action<KillRecordInfo> EventOnKillRecordInfoNtf;

        public event Action<KillRecordCompensationUpdateNtf> EventOnKillRecordCompensationUpdateNtf;

        public void OnKillRecordInfoNtf(KillRecordInfoNtf ntf)
        {
            // A notice without a record is logged and dropped, and no listener is raised.
            if (ntf.KillRecordInfo == null)
            {
                Debug.LogError("OnKillRecordInfoNtf without a kill record");
                return;
            }
            KillRecordInfo recordInfo = CommonLogicUtil.Convert2KillRecordInfo(ntf.KillRecordInfo);
            m_lbKillRecord.AddKillRecordInfo(recordInfo);
            EventOnKillRecordInfoNtf?.Invoke(recordInfo);
        }

        /// <summary>
        /// The record's lost items take the compensation state the notice carries.
        /// </summary>
        public void OnKillRecordCompensationUpdateNtf(KillRecordCompensationUpdateNtf ntf)
        {
            Debug.Log(string.Format("OnKillRecordCompensationUpdateNtf instanceId {0}", ntf.InstanceId));
            // Without compensation the stored record is left unchanged, but listeners are still
            // told.
            if (ntf.Compensation != null)
            {
                m_lbKillRecord.UpdateKillRecord(CommonLogicUtil.Convert2LossCompensation(ntf.Compensation));
            }
            EventOnKillRecordCompensationUpdateNtf?.Invoke(ntf);
        }
    }
}
