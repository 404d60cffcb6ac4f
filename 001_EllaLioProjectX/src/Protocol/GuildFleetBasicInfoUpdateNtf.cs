/*
 * Protobuf notification with a fleet id, fleet name, formation type and the manual join flag,
 * under tags 1 to 4.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFleetBasicInfoUpdateNtf
    {
        [ProtoMember(1)]
        public ulong FleetId { get; set; }

        [ProtoMember(2)]
        public string FleetName { get; set; }

        [ProtoMember(3)]
        public int FormationType { get; set; }

        [ProtoMember(4)]
        public bool AllowToJoinFleetManual { get; set; }
    }
}
