/*
 * Protobuf-net message with four tagged fields: a player id string, an int result, an IsAppoint
 * flag and a Jobs int.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildMemberJobUpdateAck
    {
        [ProtoMember(1)]
        public string PlayerGameUserId { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }
        [ProtoMember(3)]
        public bool IsAppoint { get; set; }
        [ProtoMember(4)]
        public int Jobs { get; set; }
    }
}
