using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    /// <summary>
    /// Request acknowledging the order identified by OrderInstanceId.
    /// </summary>
    [ProtoContract]
    public class RechargeOrderAcknowledgeReq
    {
        [ProtoMember(1)]
        public ulong OrderInstanceId { get; set; }
    }
}
