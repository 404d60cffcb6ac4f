/*
 * Describes one sentry scene: building type, per-player entries, quest, scene config and instance
 * ids, ship count, signal id, total threat, a double-precision location, per-type ship counts and
 * a tracking deviation distance.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildSentrySceneInfo
    {
        [ProtoMember(1)]
        public int BuildingType { get; set; }

        /// <summary>
        /// Starts empty; each entry carries its own ThreatValue.
        /// </summary>
        [ProtoMember(2)]
        public List<ProGuildSentryPlayerInfo> GuildSentryPlayerInfoList { get; set; } = new List<ProGuildSentryPlayerInfo>();

        [ProtoMember(3)]
        public int QuestId { get; set; }

        [ProtoMember(4)]
        public int SceneConfigId { get; set; }

        [ProtoMember(5)]
        public ulong SceneInstanceId { get; set; }

        /// <summary>
        /// Sent as its own int; nothing here sums ShipTypeList to produce it.
        /// </summary>
        [ProtoMember(6)]
        public int ShipCount { get; set; }

        [ProtoMember(7)]
        public int SignalId { get; set; }

        /// <summary>
        /// Not computed from GuildSentryPlayerInfoList here; the sender sets it directly.
        /// </summary>
        [ProtoMember(8)]
        public int TotalThreatValue { get; set; }

        /// <summary>
        /// Nested ProVectorDouble; stays null when field 9 is absent.
        /// </summary>
        [ProtoMember(9)]
        public ProVectorDouble Location { get; set; }

        [ProtoMember(10)]
        public List<ProGuildSentryInterestSceneShipTypeInfo> ShipTypeList { get; set; } = new List<ProGuildSentryInterestSceneShipTypeInfo>();

        /// <summary>
        /// A float, so it keeps less precision than the double location.
        /// </summary>
        [ProtoMember(11)]
        public float TrackingDeviationDistance { get; set; }
    }
}
