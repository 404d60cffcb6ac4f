/*
 * Describes one bullet gun firing: its InstanceId and StartTime, the bullet flight time, energy
 * and fuel costs, charge values and one launch entry per bullet. Both lists start empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProSpaceProcessBulletGunLaunch
    {
        [ProtoMember(1)]
        public int BulletFlyTime { get; set; }

        [ProtoMember(2)]
        public List<ProLBProcessSingleUnitLaunchInfo> BulletList { get; set; } = new List<ProLBProcessSingleUnitLaunchInfo>();

        [ProtoMember(3)]
        public List<uint> ChargeList { get; set; } = new List<uint>();

        [ProtoMember(4)]
        public int CostEnergy { get; set; }

        [ProtoMember(5)]
        public int CostFuel { get; set; }

        [ProtoMember(6)]
        public uint InstanceId { get; set; }

        [ProtoMember(7)]
        public uint StartTime { get; set; }
    }
}
