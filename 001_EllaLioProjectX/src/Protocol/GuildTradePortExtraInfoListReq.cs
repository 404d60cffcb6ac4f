/*
 * Protobuf-net message whose single field, tag 1, is a ushort version.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildTradePortExtraInfoListReq
    {
        [ProtoMember(1)]
        public ushort Version { get; set; }
    }
}
