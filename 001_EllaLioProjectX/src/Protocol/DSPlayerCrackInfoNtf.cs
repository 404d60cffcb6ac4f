/*
 * Crack queue state: an available slot count, queued item indexes, a start and an end time as
 * longs, the cracked boxes, and a Version.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSPlayerCrackInfoNtf
    {
        [ProtoMember(1)]
        public int Version { get; set; }

        [ProtoMember(2)]
        public int AvailableSlotCount { get; set; }

        [ProtoMember(3)]
        public List<int> InQueueItemIndexList { get; set; } = new List<int>();

        /// <summary>
        /// StartTime and EndTime are both long; this contract does not fix their unit.
        /// </summary>
        [ProtoMember(4)]
        public long StartTime { get; set; }

        [ProtoMember(5)]
        public long EndTime { get; set; }

        [ProtoMember(6)]
        public List<int> CrackedBoxList { get; set; } = new List<int>();
    }
}
