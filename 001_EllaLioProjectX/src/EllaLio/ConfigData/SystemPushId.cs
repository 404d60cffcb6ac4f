/*
 * Defines the protobuf-net contract enum of push ids for guild sovereign battles: six events
 * numbered 1 to 6 plus a Max member, with no zero member.
 */
using ProtoBuf;

namespace EllaLio.ConfigData
{
    [global::ProtoBuf.ProtoContract(Name = @"SystemPushId")]
    public enum SystemPushId
    {
            
        /// <summary>
        /// Ids come in attacker and defender pairs, with the attacker on the odd number: 1 and 2
        /// for start, 3 and 4 for prepare end one hour, and 5 and 6 for declaration.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemPushId_GuildSovereignBattleStart2PlayerForAttackerGuild", Value = 1)]
        SystemPushId_GuildSovereignBattleStart2PlayerForAttackerGuild = 1,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemPushId_GuildSovereignBattleStartForDefenderGuild", Value = 2)]
        SystemPushId_GuildSovereignBattleStartForDefenderGuild = 2,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemPushId_GuildSovereignBattlePrepareEndOneHourForAttackerGuild", Value = 3)]
        SystemPushId_GuildSovereignBattlePrepareEndOneHourForAttackerGuild = 3,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemPushId_GuildSovereignBattlePrepareEndOneHourForDefenderGuild", Value = 4)]
        SystemPushId_GuildSovereignBattlePrepareEndOneHourForDefenderGuild = 4,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemPushId_GuildSovereignBattleDeclarationForAttackerGuild", Value = 5)]
        SystemPushId_GuildSovereignBattleDeclarationForAttackerGuild = 5,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemPushId_GuildSovereignBattleDeclarationForDefenderGuild", Value = 6)]
        SystemPushId_GuildSovereignBattleDeclarationForDefenderGuild = 6,
            
        /// <summary>
        /// Max is 7, one past the last event, so the six real ids are exactly those from 1 up to
        /// but not including Max.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemPushId_Max", Value = 7)]
        SystemPushId_Max = 7
    }
}
