/*
 * Protobuf message holding only an int Result at field tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class TeamLeaveAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }
    }
}
