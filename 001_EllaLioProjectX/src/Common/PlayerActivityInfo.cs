/*
 * Serializable pairing of an activity type with a played count.
 */
using System;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public struct PlayerActivityInfo
    {
        public EllaLio.ConfigData.ActivityType m_type;
        public Int32 m_playedCount;
    }
}
