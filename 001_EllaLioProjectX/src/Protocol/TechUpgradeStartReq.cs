/*
 * Protobuf message with TechId, UpgradeLevel and a ulong CaptainInstanceId, at tags 1 to 3.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class TechUpgradeStartReq
    {
        [ProtoMember(1)]
        public int TechId { get; set; }

        [ProtoMember(2)]
        public int UpgradeLevel { get; set; }

        [ProtoMember(3)]
        public ulong CaptainInstanceId { get; set; }
    }
}
