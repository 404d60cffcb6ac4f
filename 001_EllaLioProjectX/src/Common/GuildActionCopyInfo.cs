/*
 * Serializable struct naming a guild action copy by config, instance and solar system.
 */
using System;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public struct GuildActionCopyInfo
    {
        public int m_configId;
        public ulong m_instanceId;
        public int m_solarSystemId;
    }
}
