using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildStaffingLogListAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }
    }
}
