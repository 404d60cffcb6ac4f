/*
 * Protobuf acknowledgement returning one loss compensation object under tag 1 and an integer
 * result under tag 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildCompensationAck
    {
        [ProtoMember(1)]
        public ProLossCompensation LossCompensation { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }
    }
}
