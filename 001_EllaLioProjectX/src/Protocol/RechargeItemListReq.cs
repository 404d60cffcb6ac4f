using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    /// <summary>
    /// Request for the recharge item list, sending an int Version.
    /// </summary>
    [ProtoContract]
    public class RechargeItemListReq
    {
        [ProtoMember(1)]
        public int Version { get; set; }
    }
}
