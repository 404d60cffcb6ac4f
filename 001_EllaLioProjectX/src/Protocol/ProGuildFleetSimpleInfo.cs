/*
 * Summarizes one fleet: instance id, sequence id, custom name, member count, and names, avatar and
 * user ids for commander, fire controller and navigator.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildFleetSimpleInfo
    {
        /// <summary>
        /// The ulong instance id and the int FleetSeqId are separate fields; nothing here derives
        /// one from the other.
        /// </summary>
        [ProtoMember(1)]
        public ulong FleetInstanceId { get; set; }

        [ProtoMember(2)]
        public int FleetSeqId { get; set; }

        [ProtoMember(3)]
        public string FleetCustomName { get; set; }

        /// <summary>
        /// Sent as its own int; nothing here counts any member list to produce it.
        /// </summary>
        [ProtoMember(4)]
        public int FleetMemberCount { get; set; }

        [ProtoMember(5)]
        public string FleetCommanderName { get; set; }

        [ProtoMember(6)]
        public int FleetCommanderAvatarId { get; set; }

        /// <summary>
        /// Three user id strings are carried by value; unset ones are left null.
        /// </summary>
        [ProtoMember(7)]
        public string FleetCommanderGameUserId { get; set; }

        [ProtoMember(8)]
        public string FleetFireControllerGameUserId { get; set; }

        [ProtoMember(9)]
        public string FleetNavigatorGameUserId { get; set; }
    }
}
