/*
 * Protobuf request describing a battle by an integer battle type, an unsigned building instance id
 * and a solar system id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildBattleDeclareCostReq
    {
        [ProtoMember(1)]
        public int BattleType { get; set; }

        [ProtoMember(2)]
        public ulong BuildingInstanceId { get; set; }

        [ProtoMember(3)]
        public int SolarSystemId { get; set; }
    }
}
