/*
 * Protobuf-net message returning a ProGuildBattleClientSyncInfo list, empty by default, alongside
 * an int solar system id and an int result.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildSolarSystemBattleInfoAck
    {
        [ProtoMember(1)]
        public List<ProGuildBattleClientSyncInfo> GuildBattleInfoList { get; set; } = new List<ProGuildBattleClientSyncInfo>();

        [ProtoMember(2)]
        public int SolarSystemId { get; set; }

        [ProtoMember(3)]
        public int Result { get; set; }
    }
}
