/*
 * Protobuf request carrying an integer star field id and an unsigned data version, tags 1 and 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildCurrStarfieldGuildBattleInfoReq
    {
        [ProtoMember(1)]
        public int StarFieldId { get; set; }

        [ProtoMember(2)]
        public uint DataVersion { get; set; }
    }
}
