/*
 * Protobuf request carrying one unsigned version number under tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildJoinApplyListReq
    {
        [ProtoMember(1)]
        public uint Version { get; set; }
    }
}
