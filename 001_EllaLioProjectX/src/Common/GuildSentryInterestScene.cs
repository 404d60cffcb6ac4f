using System;
using System.Collections.Generic;
using Dest.Math;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A scene the guild's sentries watch: where it is (a quest, signal, guild building or plain
    /// scene), how threatening the ships in it are, and which players and ship types are there.
    /// </summary>
    [Serializable]
    public class GuildSentryInterestScene
    {
        public ulong sceneInstanceId;
        public int sceneConfigId;
        public int questId;
        public int signalId;
        public GuildBuildingType buildingType;
        public int totalThreatValue;
        public int shipCount;
        public float trackingDeviationDistance;
        public Vector3D location;
        public List<GuildSentryInterestTargetInfo> m_targetList = new List<GuildSentryInterestTargetInfo>();
        public Dictionary<ShipType, int> m_shipTypeDict = new Dictionary<ShipType, int>();

        /// <summary>
        /// The sentry list finds a scene by its scene instance id.
        /// </summary>
        public ulong instanceId
        {
            get { return sceneInstanceId; }
        }
    }
}
