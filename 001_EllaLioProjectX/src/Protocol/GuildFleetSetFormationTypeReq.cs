/*
 * Protobuf request carrying a fleet id and a formation type integer.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFleetSetFormationTypeReq
    {
        [ProtoMember(1)]
        public ulong FleetId { get; set; }

        [ProtoMember(2)]
        public int FormationType { get; set; }
    }
}
