using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildBuildingRecycleAck
    {
        [ProtoMember(1)]
        public ProGuildBuildingInfo Building { get; set; }
    }
}
