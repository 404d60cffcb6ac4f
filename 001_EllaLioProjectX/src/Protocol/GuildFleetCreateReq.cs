/*
 * Protobuf request carrying only a fleet name string under tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFleetCreateReq
    {
        [ProtoMember(1)]
        public string FleetName { get; set; }
    }
}
