/*
 * Protobuf request carrying an integer config id and solar system id, tags 1 and 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildActionCreateReq
    {
        [ProtoMember(1)]
        public int ConfigId { get; set; }

        [ProtoMember(2)]
        public int SolarSystemId { get; set; }
    }
}
