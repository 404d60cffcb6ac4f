using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    /// <summary>
    /// Reply carrying Count and ItemId under the same tags as RedeploySpeedUpReq, plus a
    /// ProMSRedeployInfo and an int Result.
    /// </summary>
    [ProtoContract]
    public class RedeploySpeedUpAck
    {
        [ProtoMember(1)]
        public int Count { get; set; }

        [ProtoMember(2)]
        public int ItemId { get; set; }

        [ProtoMember(3)]
        public ProMSRedeployInfo MSRedeployInfo { get; set; }

        [ProtoMember(4)]
        public int Result { get; set; }
    }
}
