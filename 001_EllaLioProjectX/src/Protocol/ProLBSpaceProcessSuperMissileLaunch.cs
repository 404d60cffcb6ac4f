/*
 * Carries a super-missile launch: instance id, start time, a charge list and one
 * ProLBProcessSingleSuperMissileUnitLaunchInfo per bullet, each with its own fly time and target.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProLBSpaceProcessSuperMissileLaunch
    {
        [ProtoMember(1)]
        public List<ProLBProcessSingleSuperMissileUnitLaunchInfo> BulletList { get; set; } = new List<ProLBProcessSingleSuperMissileUnitLaunchInfo>();

        [ProtoMember(2)]
        public List<uint> ChargeList { get; set; } = new List<uint>();

        [ProtoMember(3)]
        public uint InstanceId { get; set; }

        [ProtoMember(4)]
        public uint StartTime { get; set; }
    }
}
