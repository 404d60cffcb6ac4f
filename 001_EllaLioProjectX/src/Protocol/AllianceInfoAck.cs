/*
 * Protobuf message with a Result code and nested alliance info, null when absent.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AllianceInfoAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public ProAllianceInfo AllianceInfo { get; set; }
    }
}
