/*
 * Protobuf acknowledgement returning an integer result with a solar system id and building
 * instance id, in tags 1 to 3.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildBuildingBattleStartAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public int SolarSystemId { get; set; }

        [ProtoMember(3)]
        public ulong BuildingInstanceId { get; set; }
    }
}
