using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    /// <summary>
    /// Request for the monthly card list, sending an int Version.
    /// </summary>
    [ProtoContract]
    public class RechargeMonthlyCardListReq
    {
        [ProtoMember(1)]
        public int Version { get; set; }
    }
}
