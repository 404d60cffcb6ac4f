/*
 * Protobuf request holding one unsigned sequence id, LatestSeqId, under tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFlagShipOptLogInfoReq
    {
        [ProtoMember(1)]
        public uint LatestSeqId { get; set; }
    }
}
