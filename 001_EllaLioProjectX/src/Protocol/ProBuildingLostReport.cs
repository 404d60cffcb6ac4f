/*
 * Protobuf-net message with an int BuildingType, a ulong InstanceId, a list of ProCostInfo that
 * starts empty, a long LostTime and an int SolarSystemId at tags 1 to 5.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProBuildingLostReport
    {
        [ProtoMember(1)]
        public int BuildingType { get; set; }

        [ProtoMember(2)]
        public ulong InstanceId { get; set; }

        [ProtoMember(3)]
        public List<ProCostInfo> LostCostList { get; set; } = new List<ProCostInfo>();

        [ProtoMember(4)]
        public long LostTime { get; set; }

        [ProtoMember(5)]
        public int SolarSystemId { get; set; }
    }
}
