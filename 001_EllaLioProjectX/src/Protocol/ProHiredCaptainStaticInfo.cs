/*
 * Holds a hired captain's fixed data in thirteen scalar fields, including a ulong instance id and
 * a long birthday value.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProHiredCaptainStaticInfo
    {
        /// <summary>
        /// Age (int) and BirthDay (long) are independent; nothing here derives one from the other.
        /// </summary>
        [ProtoMember(1)]
        public int Age { get; set; }

        [ProtoMember(2)]
        public long BirthDay { get; set; }

        [ProtoMember(3)]
        public int Constellation { get; set; }

        /// <summary>
        /// FirstNameId and LastNameId are int ids, not name strings.
        /// </summary>
        [ProtoMember(4)]
        public int FirstNameId { get; set; }

        [ProtoMember(5)]
        public int Gender { get; set; }

        [ProtoMember(6)]
        public int GrandFaction { get; set; }

        /// <summary>
        /// The only ulong here; the other fields are int or long.
        /// </summary>
        [ProtoMember(7)]
        public ulong InstanceId { get; set; }

        [ProtoMember(8)]
        public int LastNameId { get; set; }

        [ProtoMember(9)]
        public int Personality { get; set; }

        [ProtoMember(10)]
        public int Profession { get; set; }

        [ProtoMember(11)]
        public int ResId { get; set; }

        [ProtoMember(12)]
        public int ShipGrowthLineId { get; set; }

        [ProtoMember(13)]
        public int SubRank { get; set; }
    }
}
