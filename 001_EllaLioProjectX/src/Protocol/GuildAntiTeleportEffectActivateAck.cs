/*
 * Protobuf acknowledgement carrying only an integer result under tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildAntiTeleportEffectActivateAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }
    }
}
