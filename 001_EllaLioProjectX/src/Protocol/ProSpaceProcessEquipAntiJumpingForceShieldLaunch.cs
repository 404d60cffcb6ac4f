/*
 * An anti-jump shield process: its InstanceId, StartTime, charge time and Duration, with the times
 * and duration as 32-bit unsigned values.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProSpaceProcessEquipAntiJumpingForceShieldLaunch
    {
        [ProtoMember(1)]
        public int ChargeTime { get; set; }

        [ProtoMember(2)]
        public uint InstanceId { get; set; }

        [ProtoMember(3)]
        public uint StartTime { get; set; }

        [ProtoMember(4)]
        public uint Duration { get; set; }
    }
}
