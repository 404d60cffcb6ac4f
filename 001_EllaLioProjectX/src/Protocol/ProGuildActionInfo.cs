/*
 * Describes one guild action instance: its InstanceId and ConfigId, a SolarSystemId, an int
 * Process, an IsFail flag, and completed and expiry times as longs.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildActionInfo
    {
        [ProtoMember(1)]
        public long CompletedTime { get; set; }

        [ProtoMember(2)]
        public int ConfigId { get; set; }

        [ProtoMember(3)]
        public long ExpiryTime { get; set; }

        [ProtoMember(4)]
        public ulong InstanceId { get; set; }

        [ProtoMember(5)]
        public bool IsFail { get; set; }

        [ProtoMember(6)]
        public int SolarSystemId { get; set; }

        [ProtoMember(7)]
        public int Process { get; set; }
    }
}
