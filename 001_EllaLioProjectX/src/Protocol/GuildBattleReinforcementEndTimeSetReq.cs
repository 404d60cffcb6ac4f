/*
 * Protobuf request carrying an end time as separate integer EndHour and EndMinuts fields.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildBattleReinforcementEndTimeSetReq
    {
        [ProtoMember(1)]
        public int EndHour { get; set; }

        [ProtoMember(2)]
        public int EndMinuts { get; set; }
    }
}
