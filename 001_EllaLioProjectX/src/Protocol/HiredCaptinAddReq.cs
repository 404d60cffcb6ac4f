/*
 * Protobuf-net contract with a PredefineNpcCaptainId int and a RandomAdd bool.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HiredCaptinAddReq
    {
        [ProtoMember(1)]
        public int PredefineNpcCaptainId { get; set; }

        [ProtoMember(2)]
        public bool RandomAdd { get; set; }
    }
}
