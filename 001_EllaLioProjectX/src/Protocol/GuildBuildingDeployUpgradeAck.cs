/*
 * Protobuf acknowledgement returning a guild building info object under tag 1 and an integer
 * result under tag 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildBuildingDeployUpgradeAck
    {
        [ProtoMember(1)]
        public ProGuildBuildingInfo Building { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }
    }
}
