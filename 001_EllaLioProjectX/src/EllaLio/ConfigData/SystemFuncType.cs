/*
 * Enumerates system functions as a protobuf-net contract, with None at 0, real functions at 1 to
 * 64 without gaps, and Max at 65 as an end marker. Because the numbers are contiguous, a loop from
 * 1 while below SystemFuncType_Max visits each of the 64 functions once. For the same reason, an
 * array sized by Max can be indexed directly by the enum value. The binary encoding carries these
 * numbers, so a member's value has to stay fixed once data using it exists.
 */
namespace EllaLio.ConfigData
{
    [global::ProtoBuf.ProtoContract(Name = @"SystemFuncType")]
    public enum SystemFuncType
    {
            
        /// <summary>
        /// None is 0, so default(SystemFuncType) and any unset field read as None. It is not a
        /// function, and loops over real members start at 1 to skip it.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_None", Value = 0)]
        SystemFuncType_None = 0,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_Tech", Value = 1)]
        SystemFuncType_Tech = 1,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_CrewManager", Value = 2)]
        SystemFuncType_CrewManager = 2,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_WingShip", Value = 3)]
        SystemFuncType_WingShip = 3,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_ItemStore", Value = 4)]
        SystemFuncType_ItemStore = 4,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_Crack", Value = 5)]
        SystemFuncType_Crack = 5,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_Produce", Value = 6)]
        SystemFuncType_Produce = 6,
            
        /// <summary>
        /// The three Delegate members take 7, 8 and 9 in a row, so a range check from 7 to 9 covers
        /// exactly those three.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_DelegateMisson", Value = 7)]
        SystemFuncType_DelegateMisson = 7,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_DelegateFight", Value = 8)]
        SystemFuncType_DelegateFight = 8,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_DelegateMineral", Value = 9)]
        SystemFuncType_DelegateMineral = 9,
            
        /// <summary>
        /// PVESignal and PVPSignal are adjacent at 10 and 11 and are distinct values, so code
        /// handling signals in general has to test both.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_PVESignal", Value = 10)]
        SystemFuncType_PVESignal = 10,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_PVPSignal", Value = 11)]
        SystemFuncType_PVPSignal = 11,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_WormHole", Value = 12)]
        SystemFuncType_WormHole = 12,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_StarMap", Value = 13)]
        SystemFuncType_StarMap = 13,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_Missile", Value = 14)]
        SystemFuncType_Missile = 14,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_DriveLicense", Value = 15)]
        SystemFuncType_DriveLicense = 15,
            
        /// <summary>
        /// CharacterSkill is 16 here but 1 in SystemFuncDescType. Casting 16 to that enum gives
        /// SystemFuncDescType_GuildInfo instead.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_CharacterSkill", Value = 16)]
        SystemFuncType_CharacterSkill = 16,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_CharacterAddProperty", Value = 17)]
        SystemFuncType_CharacterAddProperty = 17,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_Team", Value = 18)]
        SystemFuncType_Team = 18,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_Friend", Value = 19)]
        SystemFuncType_Friend = 19,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_Chat", Value = 20)]
        SystemFuncType_Chat = 20,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_Mail", Value = 21)]
        SystemFuncType_Mail = 21,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_NpcShop", Value = 22)]
        SystemFuncType_NpcShop = 22,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_TradeCenter", Value = 23)]
        SystemFuncType_TradeCenter = 23,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_BlackMarket", Value = 24)]
        SystemFuncType_BlackMarket = 24,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_Rank", Value = 25)]
        SystemFuncType_Rank = 25,
            
        /// <summary>
        /// The Captain members are split. CaptainTrain, CaptainRetire and CaptainFeatsLearn take 26
        /// to 28, while CaptainSetWingMan comes later at 35, so a range check over 26 to 28 misses
        /// it.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_CaptainTrain", Value = 26)]
        SystemFuncType_CaptainTrain = 26,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_CaptainRetire", Value = 27)]
        SystemFuncType_CaptainRetire = 27,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_CaptainFeatsLearn", Value = 28)]
        SystemFuncType_CaptainFeatsLearn = 28,
            
        /// <summary>
        /// The ShipHangar members span 29 to 34: ShipHangarAmmoReload, ShipHangarShipConfig,
        /// ShipHangarEquipSlot and ShipHangarPack sit at 29 to 32, and ShipHangar itself at 34.
        /// InSpaceEquipSlot at 33 falls between them, so a range check from 29 to 34 also catches
        /// it.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_ShipHangarAmmoReload", Value = 29)]
        SystemFuncType_ShipHangarAmmoReload = 29,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_ShipHangarShipConfig", Value = 30)]
        SystemFuncType_ShipHangarShipConfig = 30,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_ShipHangarEquipSlot", Value = 31)]
        SystemFuncType_ShipHangarEquipSlot = 31,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_ShipHangarPack", Value = 32)]
        SystemFuncType_ShipHangarPack = 32,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_InSpaceEquipSlot", Value = 33)]
        SystemFuncType_InSpaceEquipSlot = 33,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_ShipHangar", Value = 34)]
        SystemFuncType_ShipHangar = 34,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_CaptainSetWingMan", Value = 35)]
        SystemFuncType_CaptainSetWingMan = 35,
            
        /// <summary>
        /// The SolarSystemUI members fill 36 to 42, but SolarSystemUITacticalEquipInfo is 53. Code
        /// matching SolarSystemUI functions by the 36 to 42 range would leave it out.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_SolarSystemUIQuestNotice", Value = 36)]
        SystemFuncType_SolarSystemUIQuestNotice = 36,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_SolarSystemUITargetList", Value = 37)]
        SystemFuncType_SolarSystemUITargetList = 37,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_SolarSystemUIWeaponPanel", Value = 38)]
        SystemFuncType_SolarSystemUIWeaponPanel = 38,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_SolarSystemUISelfInfoPanel", Value = 39)]
        SystemFuncType_SolarSystemUISelfInfoPanel = 39,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_SolarSystemUIDefalutBooster", Value = 40)]
        SystemFuncType_SolarSystemUIDefalutBooster = 40,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_SolarSystemUIChatPanel", Value = 41)]
        SystemFuncType_SolarSystemUIChatPanel = 41,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_SolarSystemUIFuncMenuPanel", Value = 42)]
        SystemFuncType_SolarSystemUIFuncMenuPanel = 42,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_StarMapQuestProbe", Value = 43)]
        SystemFuncType_StarMapQuestProbe = 43,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_BaseRedeploy", Value = 44)]
        SystemFuncType_BaseRedeploy = 44,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_Billboard", Value = 45)]
        SystemFuncType_Billboard = 45,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_HeadQuarter", Value = 46)]
        SystemFuncType_HeadQuarter = 46,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_Launch", Value = 47)]
        SystemFuncType_Launch = 47,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_Chip", Value = 48)]
        SystemFuncType_Chip = 48,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_Activity", Value = 49)]
        SystemFuncType_Activity = 49,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_ActionPlan", Value = 50)]
        SystemFuncType_ActionPlan = 50,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_EmergencySignal4SignalDifficultGuide", Value = 51)]
        SystemFuncType_EmergencySignal4SignalDifficultGuide = 51,
            
        /// <summary>
        /// Guild is 52, and GuildStrategy, GuildGalaxy, GuildProduce and GuildFlagshipManagement
        /// follow at 55 to 58. SolarSystemUITacticalEquipInfo at 53 and Development at 54 sit
        /// between them, so a range from 52 to 58 includes two members without the Guild prefix.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_Guild", Value = 52)]
        SystemFuncType_Guild = 52,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_SolarSystemUITacticalEquipInfo", Value = 53)]
        SystemFuncType_SolarSystemUITacticalEquipInfo = 53,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_Development", Value = 54)]
        SystemFuncType_Development = 54,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_GuildStrategy", Value = 55)]
        SystemFuncType_GuildStrategy = 55,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_GuildGalaxy", Value = 56)]
        SystemFuncType_GuildGalaxy = 56,
            
        /// <summary>
        /// GuildProduce is 57 here and 18 in SystemFuncDescType. In that enum, 57 names no member
        /// at all, since its values stop at 33.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_GuildProduce", Value = 57)]
        SystemFuncType_GuildProduce = 57,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_GuildFlagshipManagement", Value = 58)]
        SystemFuncType_GuildFlagshipManagement = 58,
            
        /// <summary>
        /// FactionCredit is 59 here and 27 in SystemFuncDescType. In this enum, 27 is
        /// CaptainRetire, so cross-enum conversion has to map by name.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_FactionCredit", Value = 59)]
        SystemFuncType_FactionCredit = 59,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_BranchStory", Value = 60)]
        SystemFuncType_BranchStory = 60,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_Trade", Value = 61)]
        SystemFuncType_Trade = 61,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_NewItemHint", Value = 62)]
        SystemFuncType_NewItemHint = 62,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_BattlePass", Value = 63)]
        SystemFuncType_BattlePass = 63,
            
        /// <summary>
        /// LoginActivity at 64 is the last real function. A new one takes 65 and Max moves to 66;
        /// otherwise loops bounded by Max skip the new member.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_LoginActivity", Value = 64)]
        SystemFuncType_LoginActivity = 64,
            
        /// <summary>
        /// Max carries a ProtoEnum attribute like the real members, so it can be encoded and
        /// decoded. It marks the end of the range rather than a function, and Enum.GetValues
        /// returns it along with None.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncType_Max", Value = 65)]
        SystemFuncType_Max = 65
    }

}
