using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildCompensationCreateAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public ProLossCompensation Compensation { get; set; }

        // The kill record the request named (GuildCompensationCreateReq.InstanceId), echoed back.
        [ProtoMember(3)]
        public ulong InstanceId { get; set; }
    }
}
