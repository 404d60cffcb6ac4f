using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    /// <summary>
    /// Reply carrying only an int Result code.
    /// </summary>
    [ProtoContract]
    public class RedeployConfirmAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }
    }
}
