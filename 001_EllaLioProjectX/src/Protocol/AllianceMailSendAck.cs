/*
 * Protobuf message whose one field is an integer Result code, tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AllianceMailSendAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }
    }
}
