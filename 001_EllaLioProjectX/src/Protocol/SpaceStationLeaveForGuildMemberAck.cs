/*
 * Protobuf-net reply with one int result under field tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class SpaceStationLeaveForGuildMemberAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }
    }
}
