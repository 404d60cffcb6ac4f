/*
 * Protobuf-net reply for one star field with an unsigned data version and two id-level lists, rare
 * and ordinary wormhole gates, each empty by default.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class StarFieldWormholeGateInfoAck
    {
        [ProtoMember(1)]
        public uint DataVersion { get; set; }

        [ProtoMember(2)]
        public List<ProIdLevelInfo> RareWormholeGateInfo { get; set; } = new List<ProIdLevelInfo>();

        [ProtoMember(3)]
        public int StarFieldId { get; set; }

        [ProtoMember(4)]
        public List<ProIdLevelInfo> WormholeGateInfo { get; set; } = new List<ProIdLevelInfo>();
    }
}
