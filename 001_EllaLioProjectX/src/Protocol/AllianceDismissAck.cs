/*
 * Protobuf message holding only an integer Result code in field 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AllianceDismissAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }
    }
}
