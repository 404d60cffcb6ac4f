/*
 * Protobuf-net reply carrying only an int result code.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class TeamCreateAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }
    }
}
