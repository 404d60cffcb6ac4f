/*
 * Protobuf notification carrying a fleet id and its fleet name string.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFleetRenameNtf
    {
        [ProtoMember(1)]
        public ulong FleetId { get; set; }

        [ProtoMember(2)]
        public string FleetName { get; set; }
    }
}
