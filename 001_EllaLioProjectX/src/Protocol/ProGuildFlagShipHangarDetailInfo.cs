/*
 * Describes a hangar building and every ship it holds as one protobuf-net message. Ships are
 * nested as full ProGuildFlagShipDetailInfo records, so the message size grows with the ship
 * count. Two separate int version counters ride alongside the data;
 * ProGuildFlagShipHangarVersionInfo carries a same-named BasicInfoVersion and SolarSystemId
 * without the ship list.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildFlagShipHangarDetailInfo
    {
        [ProtoMember(1)]
        public ulong InstanceId { get; set; }

        [ProtoMember(2)]
        public int SolarSystemId { get; set; }

        [ProtoMember(3)]
        public ulong BuildingInstanceId { get; set; }

        [ProtoMember(4)]
        public int BuildingLevel { get; set; }

        [ProtoMember(5)]
        public bool IsDestroyed { get; set; }

        [ProtoMember(6)]
        public bool IsRecycled { get; set; }

        [ProtoMember(7)]
        public long DeployedTime { get; set; }

        /// <summary>
        /// Starts empty, so a hangar with no ships decodes to an empty list, not null.
        /// </summary>
        [ProtoMember(8)]
        public List<ProGuildFlagShipDetailInfo> ShipList { get; set; } = new List<ProGuildFlagShipDetailInfo>();

        /// <summary>
        /// Kept apart from ShipListVersion; nothing in this class ties the two counters together.
        /// </summary>
        [ProtoMember(9)]
        public int BasicInfoVersion { get; set; }

        [ProtoMember(10)]
        public int ShipListVersion { get; set; }
    }
}
