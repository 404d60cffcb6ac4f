/*
 * Gives a player's logic code access to their kill records. Initialize stores the player context
 * and takes the kill record data container from it, so it must run before any other call. Lookups
 * scan the container's list linearly.
 */
using EllaLio.ConfigData;
using Dest.Math;
using System.Collections.Generic;


namespace EllaLio.ProjectX.Common
{
    public class LogicBlockKillRecordBase
    {
        protected ILBPlayerContext m_lbPlayerCtx;
        protected IKillRecordDataContainer m_killRecordDC;

        public LogicBlockKillRecordBase()
        {
        }

        /// <summary>
        /// Overridable so derived blocks can add setup; always reports success.
        /// </summary>
        public virtual bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            m_lbPlayerCtx = lbPlayerCtx;
            m_killRecordDC = m_lbPlayerCtx.GetKillRecordDC();
            return true;
        }

        public List<KillRecordInfo> GetKillRecordList()
        {
            return m_killRecordDC.GetKillRecordInfoList();
        }


        /// <summary>
        /// Returns the first record whose m_instanceId matches, or null when the list is null or
        /// nothing matches.
        /// </summary>
        public KillRecordInfo GetKillRecordByInstanceId(ulong instanceId)
        {
            var killRecordList = m_killRecordDC.GetKillRecordInfoList();
            if (killRecordList != null)
            {
                foreach (var killRecordInfo in killRecordList)
                {
                    if (killRecordInfo.m_instanceId == instanceId)
                    {
                        return killRecordInfo;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Virtual so derived blocks can add work around the container insert.
        /// </summary>
        public virtual void AddKillRecordInfo(KillRecordInfo killRecordInfo)
        {
            m_killRecordDC.AddKillRecordInfo(killRecordInfo);
        }

        /// <summary>
        /// Same linear scan as the instance id lookup, matching m_lostShipInstanceId instead; the
        /// first match wins.
        /// </summary>
        public KillRecordInfo GetKillRecordByLostShipInstanceId(ulong shipInstanceId)
        {
            var killRecordList = m_killRecordDC.GetKillRecordInfoList();
            if (killRecordList != null)
            {
                foreach (var killRecordInfo in killRecordList)
                {
                    if (killRecordInfo.m_lostShipInstanceId == shipInstanceId)
                    {
                        return killRecordInfo;
                    }
                }
            }

            return null;
        }
    }
}
