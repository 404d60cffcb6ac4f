/*
 * Protobuf acknowledgement returning a loss compensation object, an integer result and a 64-bit
 * contribution gain in ContributionAdd.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildCompensationDonateAck
    {
        [ProtoMember(1)]
        public ProLossCompensation Compensation { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }

        [ProtoMember(3)]
        public long ContributionAdd { get; set; }
    }
}
