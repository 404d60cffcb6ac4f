/*
 * Protobuf-net notice holding a single int space station id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class SpaceStationEnterNtf
    {
        [ProtoMember(1)]
        public int SpaceStationId { get; set; }
    }
}
