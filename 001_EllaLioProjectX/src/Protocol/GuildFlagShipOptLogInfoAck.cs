using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFlagShipOptLogInfoAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }
    }
}
