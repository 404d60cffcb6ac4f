/*
 * Protobuf-net reply holding a single int result under tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class SpaceStationLeaveForTeamMemberAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }
    }
}
