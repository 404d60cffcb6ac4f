using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Space signals: the public signals a scanner equip finds in a solar system. Each of the
    /// three scanners finds its own kind of signal.
    /// </summary>
    [Serializable]
    public class LogicBlockSpaceSignalBase
    {
        protected ILBPlayerContext m_playerCtx;
        protected ISpaceSignalDataContainer m_dc;
        protected Func<ulong> m_instanceIdAllocator;

        public virtual bool Initialize(ILBPlayerContext playerCtx, Func<ulong> instanceIdAllocator)
        {
            m_playerCtx = playerCtx;
            m_dc = playerCtx.GetSpaceSignalDC();
            m_instanceIdAllocator = instanceIdAllocator;
            return true;
        }

        /// <summary>
        /// The kind of space signal a scanner equip finds; SignalType.None for any other equip.
        /// </summary>
        public SignalType MapEquipTypeToSignalType(EquipType equipType)
        {
            switch (equipType)
            {
                case EquipType.EquipType_SpaceSignalGravityScanner:
                    return SignalType.SignalType_SpaceSignalGravity;
                case EquipType.EquipType_SpaceSignalMicroWaveScanner:
                    return SignalType.SignalType_SpaceSignalMicroWave;
                case EquipType.EquipType_SpaceSignalRadiationScanner:
                    return SignalType.SignalType_SpaceSignalRadiation;
                default:
                    return SignalType.None;
            }
        }

        /// <summary>
        /// The signals of every type still unexpired in the solar system; null when the system has
        /// no space signal info at all.
        /// </summary>
        public List<SignalInfo> GetSpaceSignalListBySolarSystemId(int solarSystemId)
        {
            SolarSystemSpaceSignalInfo ssssi = m_dc.GetSolarSystemSpaceSignalInfo(solarSystemId);
            if (ssssi == null)
            {
                return null;
            }
            DateTime now = m_playerCtx.GetCurrServerTime();
            List<SignalInfo> result = new List<SignalInfo>();
            foreach (SpaceSignalResultInfo resultInfo in ssssi.m_spaceSignalResultInfoMap.Values)
            {
                if (resultInfo == null || resultInfo.m_expiryTime <= now)
                {
                    continue;
                }
                foreach (SignalInfo signal in resultInfo.m_infoList)
                {
                    if (signal.m_expiryTime > now)
                    {
                        result.Add(signal);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Whether the solar system holds a scan result of the signal type that has not expired
        /// yet.
        /// </summary>
        public bool CheckSpaceSignalNotExpiredBySolarSystemId(int solarSystemId, SignalType signalType)
        {
            SolarSystemSpaceSignalInfo ssssi;
            SpaceSignalResultInfo resultInfo;
            m_dc.GetSolarSystemSpaceSignalInfo(solarSystemId, signalType, out ssssi, out resultInfo);
            return resultInfo != null && resultInfo.m_expiryTime > m_playerCtx.GetCurrServerTime();
        }
    }
}
