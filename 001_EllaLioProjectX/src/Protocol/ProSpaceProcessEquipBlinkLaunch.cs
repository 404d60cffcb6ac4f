/*
 * One blink equipment process with its InstanceId, StartTime, charge time and energy and fuel
 * costs; the invisible process carries the same five fields.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProSpaceProcessEquipBlinkLaunch
    {
        [ProtoMember(1)]
        public int ChargeTime { get; set; }

        [ProtoMember(2)]
        public int CostEnergy { get; set; }

        [ProtoMember(3)]
        public int CostFuel { get; set; }

        [ProtoMember(4)]
        public uint InstanceId { get; set; }

        [ProtoMember(5)]
        public uint StartTime { get; set; }
    }
}
