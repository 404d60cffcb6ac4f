/*
 * Protobuf message holding only TechId, an int at field tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class TechUpgradeSpeedUpByRealMoneyReq
    {
        [ProtoMember(1)]
        public int TechId { get; set; }
    }
}
