/*
 * Protobuf acknowledgement returning a loss compensation object under tag 1 and an integer result
 * under tag 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildCompensationConfirmAck
    {
        [ProtoMember(1)]
        public ProLossCompensation Compensation { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }
    }
}
