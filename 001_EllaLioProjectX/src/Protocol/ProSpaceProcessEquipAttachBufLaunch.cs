/*
 * One buff-attach process: its InstanceId and StartTime, charge time, energy and fuel costs, the
 * buff ids applied and the target object ids. The two lists start empty, and this type does not
 * pair them by position.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProSpaceProcessEquipAttachBufLaunch
    {
        [ProtoMember(1)]
        public List<uint> AttachBufTargetObjIdList { get; set; } = new List<uint>();

        [ProtoMember(2)]
        public int ChargeTime { get; set; }

        [ProtoMember(3)]
        public int CostEnergy { get; set; }

        [ProtoMember(4)]
        public int CostFuel { get; set; }

        [ProtoMember(5)]
        public uint InstanceId { get; set; }

        [ProtoMember(6)]
        public uint StartTime { get; set; }

        [ProtoMember(7)]
        public List<int> BufList { get; set; } = new List<int>();
    }
}
