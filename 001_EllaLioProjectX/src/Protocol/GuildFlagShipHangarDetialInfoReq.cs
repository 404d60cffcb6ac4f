/*
 * Protobuf request holding a single hangar version info under tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFlagShipHangarDetialInfoReq
    {
        [ProtoMember(1)]
        public ProGuildFlagShipHangarVersionInfo HangarVersionInfo { get; set; }
    }
}
