/*
 * Protobuf reply with a result code, a fleet id, basic info and member list versions, and fleet
 * details: sequence id, custom name, formation config id, join and formation flags, plus member
 * lists.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFleetDetailInfoAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public ulong FleetId { get; set; }

        [ProtoMember(3)]
        public uint BasicInfoVersion { get; set; }

        [ProtoMember(4)]
        public uint MemberListVersion { get; set; }

        [ProtoMember(5)]
        public int FleetSeqId { get; set; }

        [ProtoMember(6)]
        public string FleetCustomName { get; set; }

        [ProtoMember(7)]
        public int FormationConfId { get; set; }

        [ProtoMember(8)]
        public bool AllowToJoinFleetManual { get; set; }

        [ProtoMember(9)]
        public bool IsFormationActive { get; set; }

        /// <summary>
        /// Basic member infos and dynamic member infos travel as two separate lists; both start
        /// empty, so an absent list reads back empty.
        /// </summary>
        [ProtoMember(10)]
        public List<ProGuildFleetMemberBasicInfo> MemberList { get; set; } = new List<ProGuildFleetMemberBasicInfo>();

        [ProtoMember(11)]
        public List<ProGuildFleetMemberDynamicInfo> MemberDynamicInfoList { get; set; } = new List<ProGuildFleetMemberDynamicInfo>();
    }
}
