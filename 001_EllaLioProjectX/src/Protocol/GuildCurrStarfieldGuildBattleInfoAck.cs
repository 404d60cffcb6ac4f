/*
 * Protobuf acknowledgement returning an unsigned data version, an integer result, the star field
 * id and a list of per-solar-system guild battle status infos that starts empty; version and star
 * field id match the request's types.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildCurrStarfieldGuildBattleInfoAck
    {
        [ProtoMember(1)]
        public uint DataVersion { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }

        [ProtoMember(3)]
        public int StarFieldId { get; set; }

        [ProtoMember(4)]
        public List<ProSolarSystemGuildBattleStatusInfo> BattleStatusInfoList { get; set; } = new List<ProSolarSystemGuildBattleStatusInfo>();
    }
}
