/*
 * Records one production line's job for protobuf-net: the blueprint used and how many, its costs,
 * start and end times, the line's Index and the working captain.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProProductionLineInfo
    {
        [ProtoMember(1)]
        public int BlueprintCount { get; set; }

        [ProtoMember(2)]
        public int BlueprintId { get; set; }

        [ProtoMember(3)]
        public bool BlueprintIsBind { get; set; }

        [ProtoMember(4)]
        public List<ProCostInfo> CostList { get; set; } = new List<ProCostInfo>();

        [ProtoMember(5)]
        public long EndTime { get; set; }

        [ProtoMember(6)]
        public int Index { get; set; }

        [ProtoMember(7)]
        public bool IsCompleteNotified { get; set; }

        [ProtoMember(8)]
        public long StartTime { get; set; }

        /// <summary>
        /// WorkingCaptain is a 64-bit id; 0 is the default and protobuf-net does not write it.
        /// </summary>
        [ProtoMember(9)]
        public ulong WorkingCaptain { get; set; }
    }
}
