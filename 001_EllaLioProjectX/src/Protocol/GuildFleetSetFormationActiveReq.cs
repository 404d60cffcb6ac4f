/*
 * Protobuf request carrying a fleet id and the formation active flag to set.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFleetSetFormationActiveReq
    {
        [ProtoMember(1)]
        public ulong FleetId { get; set; }

        [ProtoMember(2)]
        public bool IsFormationActive { get; set; }
    }
}
