/*
 * Describes one guild production line: ids, template, count, location, factory, level, start and
 * end times, a speed-up value, a cost list, a trade-money cost and a report id.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildProductionLineInfo
    {
        [ProtoMember(1)]
        public ulong LineId { get; set; }

        /// <summary>
        /// The name is used as written; it is an int template id.
        /// </summary>
        [ProtoMember(2)]
        public int TempleteId { get; set; }

        [ProtoMember(3)]
        public int ProduceCount { get; set; }

        [ProtoMember(4)]
        public int SolarSystemId { get; set; }

        [ProtoMember(5)]
        public ulong FactoryInstanceId { get; set; }

        [ProtoMember(6)]
        public int LineLevel { get; set; }

        [ProtoMember(7)]
        public long StartTime { get; set; }

        /// <summary>
        /// StartTime and EndTime are independent longs; nothing here checks that EndTime follows
        /// StartTime.
        /// </summary>
        [ProtoMember(8)]
        public long EndTime { get; set; }

        /// <summary>
        /// An int, while the start and end times are long.
        /// </summary>
        [ProtoMember(9)]
        public int SpeedUpReduceTime { get; set; }

        /// <summary>
        /// Starts empty, so a line with no costs decodes to an empty list.
        /// </summary>
        [ProtoMember(10)]
        public List<ProCostInfo> CostList { get; set; } = new List<ProCostInfo>();

        /// <summary>
        /// A ulong, so the cost cannot be negative.
        /// </summary>
        [ProtoMember(11)]
        public ulong TradeMoneyCost { get; set; }

        [ProtoMember(12)]
        public ulong ReportId { get; set; }
    }
}
