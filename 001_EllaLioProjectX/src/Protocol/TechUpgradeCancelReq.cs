/*
 * Protobuf message naming the tech by TechId, its only field.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class TechUpgradeCancelReq
    {
        [ProtoMember(1)]
        public int TechId { get; set; }
    }
}
