/*
 * Protobuf-net contract naming a captain by instance id and a feats book item index.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HiredCaptainLearnFeatsBookReq
    {
        [ProtoMember(1)]
        public ulong CaptainInstanceId { get; set; }

        [ProtoMember(2)]
        public int FeatsBookItemIndex { get; set; }
    }
}
