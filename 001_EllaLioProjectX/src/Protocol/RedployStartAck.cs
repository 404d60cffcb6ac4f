using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    /// <summary>
    /// Reply to a redeploy start: the ProMSRedeployInfo and an int Result.
    /// </summary>
    [ProtoContract]
    public class RedployStartAck
    {
        [ProtoMember(1)]
        public ProMSRedeployInfo MSRedeployInfo { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }
    }
}
