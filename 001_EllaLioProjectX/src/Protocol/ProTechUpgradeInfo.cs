/*
 * Protobuf contract for one upgrade entry, keyed by Id and Level, with its costs and three long
 * time values.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProTechUpgradeInfo
    {
        /// <summary>
        /// CostList starts empty, so readers never meet a null list even when no costs are sent.
        /// </summary>
        [ProtoMember(1)]
        public List<ProCostInfo> CostList { get; set; } = new List<ProCostInfo>();

        [ProtoMember(2)]
        public long EndTime { get; set; }

        [ProtoMember(3)]
        public int Id { get; set; }

        [ProtoMember(4)]
        public int Level { get; set; }

        /// <summary>
        /// OriginalEndTime and EndTime are separate fields, so both values travel side by side.
        /// </summary>
        [ProtoMember(5)]
        public long OriginalEndTime { get; set; }

        [ProtoMember(6)]
        public long StartTime { get; set; }

        [ProtoMember(7)]
        public ulong WorkingCaptain { get; set; }
    }
}
