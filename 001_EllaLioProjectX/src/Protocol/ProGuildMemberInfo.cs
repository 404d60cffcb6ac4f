/*
 * Describes one guild member for protobuf-net: identity, job list, join time, fleet id, nested
 * dynamic counters, profile fields, location and online status, plus several long time values. The
 * Jobs list starts empty, so a member with no jobs decodes to an empty list, not null. DynamicInfo
 * is a separate ProGuildMemberDynamicInfo and stays null when field 6 is absent.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildMemberInfo
    {
        [ProtoMember(1)]
        public string GameUserId { get; set; }

        /// <summary>
        /// BasicSeq (field 2) and RuntimeSeq (field 7) are separate uint counters; nothing here
        /// keeps them in step.
        /// </summary>
        [ProtoMember(2)]
        public uint BasicSeq { get; set; }

        /// <summary>
        /// A repeated int field; protobuf-net adds decoded job values to this list.
        /// </summary>
        [ProtoMember(3)]
        public List<int> Jobs { get; set; } = new List<int>();

        [ProtoMember(4)]
        public long JoinTime { get; set; }

        /// <summary>
        /// A ulong fleet id; zero is what an unset field decodes to.
        /// </summary>
        [ProtoMember(5)]
        public ulong GuildFleetId { get; set; }

        /// <summary>
        /// Nested message; a null value is skipped on encode.
        /// </summary>
        [ProtoMember(6)]
        public ProGuildMemberDynamicInfo DynamicInfo { get; set; }

        [ProtoMember(7)]
        public uint RuntimeSeq { get; set; }

        [ProtoMember(8)]
        public string Name { get; set; }

        [ProtoMember(9)]
        public int Level { get; set; }

        [ProtoMember(10)]
        public int Profession { get; set; }

        [ProtoMember(11)]
        public int AvatarId { get; set; }

        /// <summary>
        /// LocateSolarSystem (field 12) and CurrSolarSystemId (field 16) are independent ints.
        /// </summary>
        [ProtoMember(12)]
        public int LocateSolarSystem { get; set; }

        [ProtoMember(13)]
        public int EvaluateScore { get; set; }

        /// <summary>
        /// Time fields here are long and go over the wire as plain integers.
        /// </summary>
        [ProtoMember(14)]
        public long LastOnlineTime { get; set; }

        [ProtoMember(15)]
        public bool IsOnline { get; set; }

        [ProtoMember(16)]
        public int CurrSolarSystemId { get; set; }

        [ProtoMember(17)]
        public int CurrShipConfigId { get; set; }

        [ProtoMember(18)]
        public bool IsInSpace { get; set; }

        [ProtoMember(19)]
        public long LastReadGuildMomentsTime { get; set; }

        [ProtoMember(20)]
        public long LastLeaveGuildTime { get; set; }
    }
}
