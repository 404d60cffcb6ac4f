/*
 * Carries a fleet member's changing state: user id, current ship config, ship location and an
 * in-space flag.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildFleetMemberDynamicInfo
    {
        [ProtoMember(1)]
        public string GameUserId { get; set; }

        [ProtoMember(2)]
        public int CurrShipConfigId { get; set; }

        [ProtoMember(3)]
        public int CurrShipLocation { get; set; }

        /// <summary>
        /// A bool is written as a varint of 0 or 1.
        /// </summary>
        [ProtoMember(4)]
        public bool IsInSpace { get; set; }
    }
}
