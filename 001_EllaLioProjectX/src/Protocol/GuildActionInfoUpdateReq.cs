/*
 * Protobuf request carrying a single unsigned 64-bit guild action instance id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildActionInfoUpdateReq
    {
        [ProtoMember(1)]
        public ulong InstanceId { get; set; }
    }
}
