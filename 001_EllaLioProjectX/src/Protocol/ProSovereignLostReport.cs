/*
 * Reports a sovereignty loss in one solar system: a report instance id, when it was lost and a
 * list of the costs lost.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProSovereignLostReport
    {
        [ProtoMember(1)]
        public ulong InstanceId { get; set; }

        [ProtoMember(2)]
        public List<ProCostInfo> LostCostList { get; set; } = new List<ProCostInfo>();

        [ProtoMember(3)]
        public long LostTime { get; set; }

        [ProtoMember(4)]
        public int SolarSystemId { get; set; }
    }
}
