using System;
using System.Collections.Generic;
using Dest.Math;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A signal the player has found: a place in a solar system where a quest, a delegated
    /// mission or another player waits, until it expires. It reads the signal info it was made
    /// from and never changes it.
    /// </summary>
    public abstract class LBSignalBase
    {
        protected SignalInfo m_readOnlyInfo;
        protected ConfigDataSignalInfo m_confInfo;

        protected LBSignalBase(SignalInfo info)
        {
            m_readOnlyInfo = info;
            m_confInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSignalInfo(info.m_configId);
        }

        public ulong GetInstanceId()
        {
            return m_readOnlyInfo.m_instanceId;
        }

        /// <summary>
        /// The signal as the server describes it.
        /// </summary>
        public SignalInfo GetSignalInfo()
        {
            return m_readOnlyInfo;
        }

        public int GetConfId()
        {
            return m_readOnlyInfo.m_configId;
        }

        public ConfigDataSignalInfo GetConfInfo()
        {
            return m_confInfo;
        }

        public SignalType GetSignalType()
        {
            return m_readOnlyInfo.m_type;
        }

        public int GetSolarSystemId()
        {
            return m_readOnlyInfo.m_solarSystemId;
        }

        public Vector3D GetLocation()
        {
            return m_readOnlyInfo.m_location;
        }

        public DateTime GetExpiryTime()
        {
            return m_readOnlyInfo.m_expiryTime;
        }

        /// <summary>
        /// A signal can be used until its expiry time; one that expires at DateTime.MaxValue
        /// never does.
        /// </summary>
        public virtual bool IsValid(DateTime currTime)
        {
            return currTime < m_readOnlyInfo.m_expiryTime;
        }

        /// <summary>
        /// The signal type's own value at index, or 0 when the signal carries fewer.
        /// </summary>
        protected int GetParam(int index)
        {
            List<int> paramList = m_readOnlyInfo.m_params;
            return index >= 0 && index < paramList.Count ? paramList[index] : 0;
        }
    }
}
