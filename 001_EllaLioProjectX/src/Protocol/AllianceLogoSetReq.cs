/*
 * Protobuf message with four integer ids, BgId, PaintingId, BgColorId and PaintingColorId, tagged
 * 1 to 4 in that order.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AllianceLogoSetReq
    {
        [ProtoMember(1)]
        public int BgId { get; set; }

        [ProtoMember(2)]
        public int PaintingId { get; set; }

        [ProtoMember(3)]
        public int BgColorId { get; set; }

        [ProtoMember(4)]
        public int PaintingColorId { get; set; }
    }
}
