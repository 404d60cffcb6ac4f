/*
 * Carries a super-equipment area launch: charge time, instance id, start time and the ids of the
 * target objects, held in a list that starts empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProLBSpaceProcessSuperEquipAoeLaunch
    {
        [ProtoMember(1)]
        public int ChargeTime { get; set; }

        [ProtoMember(2)]
        public uint InstanceId { get; set; }

        [ProtoMember(3)]
        public uint StartTime { get; set; }

        [ProtoMember(4)]
        public List<uint> TargetObjectIdList { get; set; } = new List<uint>();
    }
}
