/*
 * Protobuf-net contract with a nested ProHiredCaptainInfo, null when absent, and an int result
 * code.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HiredCaptinAddAck
    {
        [ProtoMember(1)]
        public ProHiredCaptainInfo CaptainInfo { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }
    }
}
