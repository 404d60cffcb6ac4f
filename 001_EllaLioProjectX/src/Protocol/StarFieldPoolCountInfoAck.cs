/*
 * Protobuf-net reply giving a star field id, an unsigned data version and a per-solar-system pool
 * count list that starts empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class StarFieldPoolCountInfoAck
    {
        [ProtoMember(1)]
        public uint DataVersion { get; set; }

        [ProtoMember(2)]
        public int StarFieldId { get; set; }

        [ProtoMember(3)]
        public List<ProSolarSystemPoolCountInfo> PoolCountInfoList { get; set; } = new List<ProSolarSystemPoolCountInfo>();
    }
}
