/*
 * Protobuf-net request naming a star field and passing its current static and dynamic version
 * numbers as ints.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class StarMapGuildOccupyInfoReq
    {
        [ProtoMember(1)]
        public int StarFieldId { get; set; }

        [ProtoMember(2)]
        public int CurrStaticVersion { get; set; }

        [ProtoMember(3)]
        public int CurrDynamicVersion { get; set; }
    }
}
