/*
 * Protobuf-net reply for one star field. It holds an unsigned data version, next refresh and self
 * healing times as 64-bit values, and an infect info list that defaults to empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class StarFieldInfectInfoAck
    {
        [ProtoMember(1)]
        public uint DataVersion { get; set; }

        [ProtoMember(2)]
        public long NextRefreshTime { get; set; }

        [ProtoMember(3)]
        public long SelfHealingTime { get; set; }

        [ProtoMember(4)]
        public int StarFieldId { get; set; }

        [ProtoMember(5)]
        public List<ProInfectInfo> InfectInfoList { get; set; } = new List<ProInfectInfo>();
    }
}
