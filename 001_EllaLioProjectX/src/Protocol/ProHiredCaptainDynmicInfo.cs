/*
 * Carries a hired captain's changing data: experience, level, state byte, two feat lists,
 * available ships and the current ship id.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProHiredCaptainDynmicInfo
    {
        [ProtoMember(1)]
        public long Exp { get; set; }

        [ProtoMember(2)]
        public int Level { get; set; }

        /// <summary>
        /// A byte, so it holds only 0 to 255.
        /// </summary>
        [ProtoMember(3)]
        public byte State { get; set; }

        /// <summary>
        /// AdditionFeats (field 4) and InitFeats (field 7) are separate lists; each starts empty.
        /// </summary>
        [ProtoMember(4)]
        public List<ProIdLevelInfo> AdditionFeats { get; set; } = new List<ProIdLevelInfo>();

        /// <summary>
        /// Starts empty; entries are ProHiredCaptainShipInfo in wire order.
        /// </summary>
        [ProtoMember(5)]
        public List<ProHiredCaptainShipInfo> AvailableShipList { get; set; } = new List<ProHiredCaptainShipInfo>();

        [ProtoMember(6)]
        public int CurrShipId { get; set; }

        [ProtoMember(7)]
        public List<ProIdLevelInfo> InitFeats { get; set; } = new List<ProIdLevelInfo>();
    }
}
