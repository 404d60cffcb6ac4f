using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    /// <summary>
    /// Request naming an ItemId and a Count, the two fields RedeploySpeedUpAck also carries.
    /// </summary>
    [ProtoContract]
    public class RedeploySpeedUpReq
    {
        [ProtoMember(1)]
        public int Count { get; set; }

        [ProtoMember(2)]
        public int ItemId { get; set; }
    }
}
