/*
 * Protobuf request carrying an integer version number under tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildAntiTeleportEffectInfoReq
    {
        [ProtoMember(1)]
        public int Version { get; set; }
    }
}
