/*
 * Protobuf-net request naming a star field and a data version. It adds two bool flags, one for
 * each gate list in the matching reply.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class StarFieldWormholeGateInfoReq
    {
        [ProtoMember(1)]
        public bool NeedWormholeInfo { get; set; }

        [ProtoMember(2)]
        public bool NeedRareWormholeInfo { get; set; }

        [ProtoMember(3)]
        public int StarFieldId { get; set; }

        [ProtoMember(4)]
        public uint DataVersion { get; set; }
    }
}
