/*
 * Protobuf-net message whose one field, tag 1, is a uint sequence id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildMomentsLatestListReq
    {
        [ProtoMember(1)]
        public uint LatestSeqId { get; set; }
    }
}
