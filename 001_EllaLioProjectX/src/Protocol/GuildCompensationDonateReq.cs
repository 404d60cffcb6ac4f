/*
 * Protobuf request sending a full loss compensation object along with an unsigned instance id and
 * the integer index of an item.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildCompensationDonateReq
    {
        [ProtoMember(1)]
        public ProLossCompensation Compensation { get; set; }

        [ProtoMember(2)]
        public ulong InstanceId { get; set; }

        [ProtoMember(3)]
        public int ItemIndex { get; set; }
    }
}
