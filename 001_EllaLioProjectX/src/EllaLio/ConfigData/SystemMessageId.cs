/*
 * Defines the protobuf-net contract enum of system message ids: ninety-eight members numbered 1
 * through 98, with no gaps, no duplicates and no zero member. Each ProtoEnum attribute repeats the
 * member's name and number. protobuf-net writes only the integer, and the Name is what schema
 * output shows. Members fall into families by name prefix, and several families split one event by
 * audience (attacker guild, defender guild, solar system, star field) or add a SimpleVersion twin
 * under a later number. Source order follows the numbers, not the families, so related members are
 * often far apart.
 */
using ProtoBuf;

namespace EllaLio.ConfigData
{
    /// <summary>
    /// The contract Name only labels the enum type in generated schema. The serialized form of any
    /// value is its number alone.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"SystemMessageId")]
    public enum SystemMessageId
    {
            
        /// <summary>
        /// Numbering starts at 1, so default(SystemMessageId), which is 0, matches no member of
        /// this enum.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_OpenInfectFinalBattle", Value = 1)]
        SystemMessageId_OpenInfectFinalBattle = 1,
            
        /// <summary>
        /// Value 2 sits inside the infect final battle family, whose other members are 1 and 3
        /// through 6. The CurrSolarSystem members 3 to 6 cover start, shield left, armor left and
        /// end.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_InfectSelfHealingAlter", Value = 2)]
        SystemMessageId_InfectSelfHealingAlter = 2,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_CurrSolarSystemInfectFinalBattleStart", Value = 3)]
        SystemMessageId_CurrSolarSystemInfectFinalBattleStart = 3,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_CurrSolarSystemInfectFinalBattleShieldLeft", Value = 4)]
        SystemMessageId_CurrSolarSystemInfectFinalBattleShieldLeft = 4,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_CurrSolarSystemInfectFinalBattleArmorLeft", Value = 5)]
        SystemMessageId_CurrSolarSystemInfectFinalBattleArmorLeft = 5,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_CurrSolarSystemInfectFinalBattleEnd", Value = 6)]
        SystemMessageId_CurrSolarSystemInfectFinalBattleEnd = 6,
            
        /// <summary>
        /// Values 7 and 13 to 15 both have Wormhole in their names but are not adjacent, so a
        /// numeric range over 13 to 15 leaves out 7.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_SepcailWormholeSceneCreate", Value = 7)]
        SystemMessageId_SepcailWormholeSceneCreate = 7,
            
        /// <summary>
        /// 8 and 9 name the same kill event and differ only in location: wormhole or normal solar
        /// system.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_WormholePlayerKillByOtherPlayer", Value = 8)]
        SystemMessageId_WormholePlayerKillByOtherPlayer = 8,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_NormalSolarSystemPlayerKillByOtherPlayer", Value = 9)]
        SystemMessageId_NormalSolarSystemPlayerKillByOtherPlayer = 9,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_ContinousCriminalSet", Value = 10)]
        SystemMessageId_ContinousCriminalSet = 10,
            
        /// <summary>
        /// 11 and 12 differ only in what is produced: ship or weapon equip.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_HighQunityShipProduce", Value = 11)]
        SystemMessageId_HighQunityShipProduce = 11,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_HighQunityWeaponEquipProduce", Value = 12)]
        SystemMessageId_HighQunityWeaponEquipProduce = 12,
            
        /// <summary>
        /// 13, 14 and 15 cover enter, teleport and leave for a wormhole solar system, in that
        /// numeric order.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_WormholeSolarSystemPlayerEnter", Value = 13)]
        SystemMessageId_WormholeSolarSystemPlayerEnter = 13,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_WormholeSolarSystemPlayerTeleport", Value = 14)]
        SystemMessageId_WormholeSolarSystemPlayerTeleport = 14,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_WormholeSolarSystemPlayerLeave", Value = 15)]
        SystemMessageId_WormholeSolarSystemPlayerLeave = 15,
            
        /// <summary>
        /// 16 is set apart from its neighbours and, like 98, has Announcement in its name.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GMServerPushAnnouncement", Value = 16)]
        SystemMessageId_GMServerPushAnnouncement = 16,
            
        /// <summary>
        /// Every member from 17 through 97 begins with SystemMessageId_Guild, and 98 is the only
        /// value after 16 that does not.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildNameChange", Value = 17)]
        SystemMessageId_GuildNameChange = 17,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildCodeChange", Value = 18)]
        SystemMessageId_GuildCodeChange = 18,
            
        /// <summary>
        /// 19 to 22 pair with the staffing log members by the word after Member: 19 with 26, 20
        /// with 27 (AutoJoin meets AutoAdd), 21 with 30 and 22 with 31.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildMemberJoinConfirm", Value = 19)]
        SystemMessageId_GuildMemberJoinConfirm = 19,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildMemberAutoJoin", Value = 20)]
        SystemMessageId_GuildMemberAutoJoin = 20,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildMemberLeave", Value = 21)]
        SystemMessageId_GuildMemberLeave = 21,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildMemberKick", Value = 22)]
        SystemMessageId_GuildMemberKick = 22,
            
        /// <summary>
        /// 23 and 25 add a friendly or an enemy relation, while 24 removes one and names no
        /// relation kind.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildDiplomacyFriendlyAdd", Value = 23)]
        SystemMessageId_GuildDiplomacyFriendlyAdd = 23,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildDiplomacyRemove", Value = 24)]
        SystemMessageId_GuildDiplomacyRemove = 24,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildDiplomacyEnemyAdd", Value = 25)]
        SystemMessageId_GuildDiplomacyEnemyAdd = 25,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildStaffingLogMemberJoinConfirm", Value = 26)]
        SystemMessageId_GuildStaffingLogMemberJoinConfirm = 26,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildStaffingLogMemberAutoAdd", Value = 27)]
        SystemMessageId_GuildStaffingLogMemberAutoAdd = 27,
            
        /// <summary>
        /// 28 and 29 are the only staffing log entries without a plain GuildMember counterpart
        /// among 19 to 22.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildStaffingLogJobAppoint", Value = 28)]
        SystemMessageId_GuildStaffingLogJobAppoint = 28,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildStaffingLogJobFire", Value = 29)]
        SystemMessageId_GuildStaffingLogJobFire = 29,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildStaffingLogMemberLeave", Value = 30)]
        SystemMessageId_GuildStaffingLogMemberLeave = 30,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildStaffingLogMemberKick", Value = 31)]
        SystemMessageId_GuildStaffingLogMemberKick = 31,
            
        /// <summary>
        /// Building battle start has three audiences: 32 attacker guild, 33 defender guild and 34
        /// solar system. Fail, success, reinforcement and sovereign-change end, at 35 to 42, come
        /// only as attacker and defender pairs, with the attacker on the odd number.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildBuildingBattleStartForAttackerGuild", Value = 32)]
        SystemMessageId_GuildBuildingBattleStartForAttackerGuild = 32,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildBuildingBattleStartForDefenderGuild", Value = 33)]
        SystemMessageId_GuildBuildingBattleStartForDefenderGuild = 33,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildBuildingBattleStartForSolarSystem", Value = 34)]
        SystemMessageId_GuildBuildingBattleStartForSolarSystem = 34,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildBuildingBattleFailForAttackerGuild", Value = 35)]
        SystemMessageId_GuildBuildingBattleFailForAttackerGuild = 35,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildBuildingBattleFailForDefenderGuild", Value = 36)]
        SystemMessageId_GuildBuildingBattleFailForDefenderGuild = 36,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildBuildingBattleSuccessForAttackerGuild", Value = 37)]
        SystemMessageId_GuildBuildingBattleSuccessForAttackerGuild = 37,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildBuildingBattleSuccessForDefenderGuild", Value = 38)]
        SystemMessageId_GuildBuildingBattleSuccessForDefenderGuild = 38,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildBuildingBattleEnterReinforcementForAttackerGuild", Value = 39)]
        SystemMessageId_GuildBuildingBattleEnterReinforcementForAttackerGuild = 39,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildBuildingBattleEnterReinforcementForDefenderGuild", Value = 40)]
        SystemMessageId_GuildBuildingBattleEnterReinforcementForDefenderGuild = 40,
            
        /// <summary>
        /// 41 and 42 are the only building battle members whose names mention Sovereign.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildBuildingBattleEndBecauseSovereignChangeForAttackerGuild", Value = 41)]
        SystemMessageId_GuildBuildingBattleEndBecauseSovereignChangeForAttackerGuild = 41,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildBuildingBattleEndBecauseSovereignChangeForDefenderGuild", Value = 42)]
        SystemMessageId_GuildBuildingBattleEndBecauseSovereignChangeForDefenderGuild = 42,
            
        /// <summary>
        /// Sovereign battle start has four audiences: 43 attacker, 44 defender, 45 star field and
        /// 46 solar system. Solar system and star field variants of other sovereign events come
        /// later, at 69, 70, 72 to 74 and 92 to 95.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildSovereignBattleStartForAttackerGuild", Value = 43)]
        SystemMessageId_GuildSovereignBattleStartForAttackerGuild = 43,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildSovereignBattleStartForDefenderGuild", Value = 44)]
        SystemMessageId_GuildSovereignBattleStartForDefenderGuild = 44,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildSovereignBattleStartForStarField", Value = 45)]
        SystemMessageId_GuildSovereignBattleStartForStarField = 45,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildSovereignBattleStartForSolarSystem", Value = 46)]
        SystemMessageId_GuildSovereignBattleStartForSolarSystem = 46,
            
        /// <summary>
        /// 47 and 48 are two warnings before the prepare phase ends, one minute and thirty seconds
        /// by their names, and have no attacker or defender split.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildSovereignBattlePrepareEndOneMinuts", Value = 47)]
        SystemMessageId_GuildSovereignBattlePrepareEndOneMinuts = 47,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildSovereignBattlePrepareEnd30Second", Value = 48)]
        SystemMessageId_GuildSovereignBattlePrepareEnd30Second = 48,
            
        /// <summary>
        /// 49 to 51 and 53 to 55 are parallel shield-low, armor-low and destroy triples for the
        /// attack building and the defender building, with the fail value 52 placed between them.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildSovereignBattleAttackBuildingShieldLow", Value = 49)]
        SystemMessageId_GuildSovereignBattleAttackBuildingShieldLow = 49,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildSovereignBattleAttackBuildingArmorLow", Value = 50)]
        SystemMessageId_GuildSovereignBattleAttackBuildingArmorLow = 50,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildSovereignBattleAttackBuildingDestory", Value = 51)]
        SystemMessageId_GuildSovereignBattleAttackBuildingDestory = 51,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildSovereignBattleFail", Value = 52)]
        SystemMessageId_GuildSovereignBattleFail = 52,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildSovereignBattleDefenderBuildingShieldLow", Value = 53)]
        SystemMessageId_GuildSovereignBattleDefenderBuildingShieldLow = 53,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildSovereignBattleDefenderBuildingArmorLow", Value = 54)]
        SystemMessageId_GuildSovereignBattleDefenderBuildingArmorLow = 54,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildSovereignBattleDefenderBuildingDestory", Value = 55)]
        SystemMessageId_GuildSovereignBattleDefenderBuildingDestory = 55,
            
        /// <summary>
        /// 56 is a half reinforcement with no audience split. 57 and 58 split reinforcement by
        /// attacker and defender, and the solar system and star field variants are 69 and 92.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildSovereignBattleEnterHalfReinforcement", Value = 56)]
        SystemMessageId_GuildSovereignBattleEnterHalfReinforcement = 56,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildSovereignBattleEnterReinforcementForAttackerGuild", Value = 57)]
        SystemMessageId_GuildSovereignBattleEnterReinforcementForAttackerGuild = 57,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildSovereignBattleEnterReinforcementForDefenderGuild", Value = 58)]
        SystemMessageId_GuildSovereignBattleEnterReinforcementForDefenderGuild = 58,
            
        /// <summary>
        /// 59 and 60 split declaration by player or auto. The pair recurs as ForSolarSystem at 72
        /// and 73, as ForStarField at 93 and 94, and as SimpleVersion at 89 and 90.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildSovereignBattlePlayerDeclaration", Value = 59)]
        SystemMessageId_GuildSovereignBattlePlayerDeclaration = 59,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildSovereignBattleAutoDeclaration", Value = 60)]
        SystemMessageId_GuildSovereignBattleAutoDeclaration = 60,
            
        /// <summary>
        /// 61 to 65 form the mining balance family: start, end, attacked and two shield levels. Its
        /// destroyed value is 71, away from the rest.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildMiningBalanceStart", Value = 61)]
        SystemMessageId_GuildMiningBalanceStart = 61,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildMiningBalanceEnd", Value = 62)]
        SystemMessageId_GuildMiningBalanceEnd = 62,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildMiningBalanceShipBeAttacked", Value = 63)]
        SystemMessageId_GuildMiningBalanceShipBeAttacked = 63,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildMiningBalanceShipMiddleShield", Value = 64)]
        SystemMessageId_GuildMiningBalanceShipMiddleShield = 64,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildMiningBalanceShipLowShield", Value = 65)]
        SystemMessageId_GuildMiningBalanceShipLowShield = 65,
            
        /// <summary>
        /// 66 and 67 are action start and complete, and their SimpleVersion twins are 75 and 76.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildActionStart", Value = 66)]
        SystemMessageId_GuildActionStart = 66,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildActionComplete", Value = 67)]
        SystemMessageId_GuildActionComplete = 67,
            
        /// <summary>
        /// 68 is the only member naming a player limit, and no neighbouring value shares its
        /// prefix.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildBattleKickForPlayerLimitCountDown", Value = 68)]
        SystemMessageId_GuildBattleKickForPlayerLimitCountDown = 68,
            
        /// <summary>
        /// 69 and 70 are solar system variants of reinforcement and declaration. The declaration
        /// stage at 70 has no attacker, defender or star field counterpart.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildSovereignBattleEnterReinforcementForSolarSystem", Value = 69)]
        SystemMessageId_GuildSovereignBattleEnterReinforcementForSolarSystem = 69,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildSovereignBattleEnterDeclarationForSolarSystem", Value = 70)]
        SystemMessageId_GuildSovereignBattleEnterDeclarationForSolarSystem = 70,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildMiningBalanceShipBeDestroied", Value = 71)]
        SystemMessageId_GuildMiningBalanceShipBeDestroied = 71,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildSovereignBattlePlayerDeclarationForSolarSystem", Value = 72)]
        SystemMessageId_GuildSovereignBattlePlayerDeclarationForSolarSystem = 72,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildSovereignBattleAutoDeclarationForSolarSystem", Value = 73)]
        SystemMessageId_GuildSovereignBattleAutoDeclarationForSolarSystem = 73,
            
        /// <summary>
        /// 74 is the solar system form of the sovereign fail at 52; 95 is the star field form and
        /// 84 the SimpleVersion.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildSovereignBattleFailForSolarSystem", Value = 74)]
        SystemMessageId_GuildSovereignBattleFailForSolarSystem = 74,
            
        /// <summary>
        /// 75 to 90 are all SimpleVersion twins of earlier members with the same name minus the
        /// suffix: 75 with 66, 76 with 67, 77 with 32, 78 with 33, 79 with 43, 80 with 44, 81 with
        /// 58, 82 with 35, 83 with 36, 84 with 52, 85 with 37, 86 with 38, 87 with 41, 88 with 42,
        /// 89 with 59 and 90 with 60. None exists for 34, 45, 46 or 57.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildActionStartSimpleVersion", Value = 75)]
        SystemMessageId_GuildActionStartSimpleVersion = 75,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildActionCompleteSimpleVersion", Value = 76)]
        SystemMessageId_GuildActionCompleteSimpleVersion = 76,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildBuildingBattleStartForAttackerGuildSimpleVersion", Value = 77)]
        SystemMessageId_GuildBuildingBattleStartForAttackerGuildSimpleVersion = 77,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildBuildingBattleStartForDefenderGuildSimpleVersion", Value = 78)]
        SystemMessageId_GuildBuildingBattleStartForDefenderGuildSimpleVersion = 78,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildSovereignBattleStartForAttackerGuildSimpleVersion", Value = 79)]
        SystemMessageId_GuildSovereignBattleStartForAttackerGuildSimpleVersion = 79,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildSovereignBattleStartForDefenderGuildSimpleVersion", Value = 80)]
        SystemMessageId_GuildSovereignBattleStartForDefenderGuildSimpleVersion = 80,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildSovereignBattleEnterReinforcementForDefenderGuildSimpleVersion", Value = 81)]
        SystemMessageId_GuildSovereignBattleEnterReinforcementForDefenderGuildSimpleVersion = 81,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildBuildingBattleFailForAttackerGuildSimpleVersion", Value = 82)]
        SystemMessageId_GuildBuildingBattleFailForAttackerGuildSimpleVersion = 82,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildBuildingBattleFailForDefenderGuildSimpleVersion", Value = 83)]
        SystemMessageId_GuildBuildingBattleFailForDefenderGuildSimpleVersion = 83,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildSovereignBattleFailSimpleVersion", Value = 84)]
        SystemMessageId_GuildSovereignBattleFailSimpleVersion = 84,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildBuildingBattleSuccessForAttackerGuildSimpleVersion", Value = 85)]
        SystemMessageId_GuildBuildingBattleSuccessForAttackerGuildSimpleVersion = 85,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildBuildingBattleSuccessForDefenderGuildSimpleVersion", Value = 86)]
        SystemMessageId_GuildBuildingBattleSuccessForDefenderGuildSimpleVersion = 86,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildBuildingBattleEndBecauseSovereignChangeForAttackerGuildSimpleVersion", Value = 87)]
        SystemMessageId_GuildBuildingBattleEndBecauseSovereignChangeForAttackerGuildSimpleVersion = 87,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildBuildingBattleEndBecauseSovereignChangeForDefenderGuildSimpleVersion", Value = 88)]
        SystemMessageId_GuildBuildingBattleEndBecauseSovereignChangeForDefenderGuildSimpleVersion = 88,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildSovereignBattlePlayerDeclarationSimpleVersion", Value = 89)]
        SystemMessageId_GuildSovereignBattlePlayerDeclarationSimpleVersion = 89,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildSovereignBattleAutoDeclarationSimpleVersion", Value = 90)]
        SystemMessageId_GuildSovereignBattleAutoDeclarationSimpleVersion = 90,
            
        /// <summary>
        /// 91 marks the start of player declaration and has no audience or SimpleVersion
        /// counterpart.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildSovereignBattlePlayerDeclarationStart", Value = 91)]
        SystemMessageId_GuildSovereignBattlePlayerDeclarationStart = 91,
            
        /// <summary>
        /// 92 to 95 are star field forms of reinforcement, player declaration, auto declaration and
        /// fail, matching the solar system forms at 69, 72, 73 and 74.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildSovereignBattleEnterReinforcementForStarField", Value = 92)]
        SystemMessageId_GuildSovereignBattleEnterReinforcementForStarField = 92,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildSovereignBattlePlayerDeclarationForStarField", Value = 93)]
        SystemMessageId_GuildSovereignBattlePlayerDeclarationForStarField = 93,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildSovereignBattleAutoDeclarationForStarField", Value = 94)]
        SystemMessageId_GuildSovereignBattleAutoDeclarationForStarField = 94,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildSovereignBattleFailForStarField", Value = 95)]
        SystemMessageId_GuildSovereignBattleFailForStarField = 95,
            
        /// <summary>
        /// 96 and 97 are the only Teleport values in the guild range, one for the flag ship and one
        /// for the trade ship.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildFlagShipTeleportEnd", Value = 96)]
        SystemMessageId_GuildFlagShipTeleportEnd = 96,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_GuildTradeShipTeleportToSolarSystem", Value = 97)]
        SystemMessageId_GuildTradeShipTeleportToSolarSystem = 97,
            
        /// <summary>
        /// 98 is the highest value and has no trailing comma, so a new member needs a comma added
        /// here and an unused number such as 99. Reusing or shifting any existing number changes
        /// what already stored or sent values decode to.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageId_SolarSystemReloadAnnouncement", Value = 98)]
        SystemMessageId_SolarSystemReloadAnnouncement = 98
    }
}
