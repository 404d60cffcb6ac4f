using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildLogoInfo
    {
        [ProtoMember(1)]
        public int GetBgId { get; set; }

        [ProtoMember(2)]
        public int GetPaintingId { get; set; }

        [ProtoMember(3)]
        public int LayerColor { get; set; }

        [ProtoMember(4)]
        public int LayerId { get; set; }
    }
}
