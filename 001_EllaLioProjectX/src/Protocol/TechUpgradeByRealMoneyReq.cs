/*
 * Protobuf message with two ints, TechId and UpgradeLevel, at tags 1 and 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class TechUpgradeByRealMoneyReq
    {
        [ProtoMember(1)]
        public int TechId { get; set; }

        [ProtoMember(2)]
        public int UpgradeLevel { get; set; }
    }
}
