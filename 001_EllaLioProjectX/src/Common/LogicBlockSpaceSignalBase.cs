using System;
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
    }
}
