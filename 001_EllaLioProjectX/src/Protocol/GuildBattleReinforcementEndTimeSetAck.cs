/*
 * Protobuf acknowledgement returning an integer result, then the EndHour and EndMinuts values,
 * which occupy tags 2 and 3 here.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildBattleReinforcementEndTimeSetAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public int EndHour { get; set; }

        [ProtoMember(3)]
        public int EndMinuts { get; set; }
    }
}
