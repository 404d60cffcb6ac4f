using System;
using System.Collections.Generic;
using Dest.Math;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A signal found in a solar system: its config, where it is and when it expires. m_params holds
    /// the signal type's own values in order.
    /// </summary>
    [Serializable]
    public class SignalInfo
    {
        public SignalType m_type;
        public int m_configId;
        public ulong m_instanceId;
        public int m_solarSystemId;
        public Vector3D m_location;
        public DateTime m_expiryTime;
        public List<int> m_params = new List<int>();
    }
}
