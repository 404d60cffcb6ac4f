/*
 * Carries the timing of a periodic-damage equipment launch: charge time, start time, total time
 * and PeriodicCD, keyed by the launch's instance id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProLBSpaceProcessEquipPeriodicDamageLaunch
    {
        [ProtoMember(1)]
        public int ChargeTime { get; set; }

        [ProtoMember(2)]
        public uint InstanceId { get; set; }

        [ProtoMember(3)]
        public uint PeriodicCD { get; set; }

        [ProtoMember(4)]
        public uint StartTime { get; set; }

        [ProtoMember(5)]
        public uint TotalTime { get; set; }
    }
}
