/*
 * Protobuf request carrying the boolean IsAuto setting under tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildCompensationSetAutoReq
    {
        [ProtoMember(1)]
        public bool IsAuto { get; set; }
    }
}
