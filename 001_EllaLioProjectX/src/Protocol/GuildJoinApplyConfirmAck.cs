/*
 * Protobuf reply carrying only a result code under tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildJoinApplyConfirmAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }
    }
}
