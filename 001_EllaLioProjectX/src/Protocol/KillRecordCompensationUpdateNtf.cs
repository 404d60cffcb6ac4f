/*
 * Protobuf-net contract pairing a ulong instance id with a nested ProLossCompensation.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class KillRecordCompensationUpdateNtf
    {
        [ProtoMember(1)]
        public ulong InstanceId { get; set; }

        [ProtoMember(2)]
        public ProLossCompensation Compensation { get; set; }
    }
}
