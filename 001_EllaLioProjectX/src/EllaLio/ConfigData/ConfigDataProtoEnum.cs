/*
 * Declares the protobuf-net contracts for the enumerations in the config data: string table
 * entries for stars, planets, moons and Roman numerals, a catalogue of function types, gender,
 * gift package limit types, categories and themes, and grand factions. Every member except the
 * GrandFaction_None alias carries a ProtoEnumAttribute whose Name matches the C# identifier and
 * whose Value matches its number. Protobuf carries enum values as integers, so changing a number
 * changes what data encoded earlier reads back as. The types share no state and need no call
 * order. Several begin with an Invalid, None or Default member at 0 and end with a Max member one
 * past the highest ordinary value, while GEStringTableId and GenderType start at 1.
 */
namespace EllaLio.ConfigData
{
    using ProtoBuf;
    
    /// <summary>
    /// 星系的名字
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name=@"GEStringTableId")]
    public enum GEStringTableId
    {
        
        /// <summary>
        /// No member has the value 0, yet default(GEStringTableId) and any field of this type that
        /// was never set hold 0, which matches none of the names below.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GEStringTableId_Star", Value=1)]
        GEStringTableId_Star = 1,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GEStringTableId_Planet", Value=2)]
        GEStringTableId_Planet = 2,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GEStringTableId_Moon", Value=3)]
        GEStringTableId_Moon = 3,
        
        /// <summary>
        /// Each numeral member's value is its numeral plus 3. For example, RomanNumeral_1 is 4 and
        /// RomanNumeral_7 is 3 + 7 = 10, so the ten numerals run without a gap from 4 to 13.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GEStringTableId_RomanNumeral_1", Value=4)]
        GEStringTableId_RomanNumeral_1 = 4,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GEStringTableId_RomanNumeral_2", Value=5)]
        GEStringTableId_RomanNumeral_2 = 5,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GEStringTableId_RomanNumeral_3", Value=6)]
        GEStringTableId_RomanNumeral_3 = 6,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GEStringTableId_RomanNumeral_4", Value=7)]
        GEStringTableId_RomanNumeral_4 = 7,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GEStringTableId_RomanNumeral_5", Value=8)]
        GEStringTableId_RomanNumeral_5 = 8,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GEStringTableId_RomanNumeral_6", Value=9)]
        GEStringTableId_RomanNumeral_6 = 9,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GEStringTableId_RomanNumeral_7", Value=10)]
        GEStringTableId_RomanNumeral_7 = 10,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GEStringTableId_RomanNumeral_8", Value=11)]
        GEStringTableId_RomanNumeral_8 = 11,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GEStringTableId_RomanNumeral_9", Value=12)]
        GEStringTableId_RomanNumeral_9 = 12,
        
        /// <summary>
        /// This is the highest value in the type, and there is no Max member, so the named range is
        /// 1 to 13.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GEStringTableId_RomanNumeral_10", Value=13)]
        GEStringTableId_RomanNumeral_10 = 13
    }
    
    /// <summary>
    /// 功能类型分类
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name=@"GMSystemFuncType")]
    public enum GMSystemFuncType
    {
        /// <summary>
        /// None sits at 0, the default of the type, so default(GMSystemFuncType) and an unset field
        /// of this type read as None rather than as any real function.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GMSystemFuncType_None", Value=0)]
        GMSystemFuncType_None = 0,
        
        /// <summary>
        /// Because every member states its number explicitly, the order of the lines has no effect
        /// on the values. Inserting a member in the middle renumbers nothing after it, but the new
        /// member needs a number that no other member uses.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GMSystemFuncType_BaseRedeploy", Value=1)]
        GMSystemFuncType_BaseRedeploy = 1,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GMSystemFuncType_BaseRedeploySpeedUp", Value=2)]
        GMSystemFuncType_BaseRedeploySpeedUp = 2,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GMSystemFuncType_TechUpgrade", Value=3)]
        GMSystemFuncType_TechUpgrade = 3,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GMSystemFuncType_TechUpgradeSpeedUp", Value=4)]
        GMSystemFuncType_TechUpgradeSpeedUp = 4,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GMSystemFuncType_StoreItemUse", Value=5)]
        GMSystemFuncType_StoreItemUse = 5,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GMSystemFuncType_CaptainWingMan", Value=6)]
        GMSystemFuncType_CaptainWingMan = 6,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GMSystemFuncType_CaptainTrain", Value=7)]
        GMSystemFuncType_CaptainTrain = 7,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GMSystemFuncType_CaptainRetire", Value=8)]
        GMSystemFuncType_CaptainRetire = 8,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GMSystemFuncType_CaptainFeatsLearn", Value=9)]
        GMSystemFuncType_CaptainFeatsLearn = 9,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GMSystemFuncType_HangarUnpackShip", Value=10)]
        GMSystemFuncType_HangarUnpackShip = 10,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GMSystemFuncType_HangarEquipHighSlot", Value=11)]
        GMSystemFuncType_HangarEquipHighSlot = 11,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GMSystemFuncType_HangarEquipMiddleSlot", Value=12)]
        GMSystemFuncType_HangarEquipMiddleSlot = 12,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GMSystemFuncType_HangarEquipLowSlot", Value=13)]
        GMSystemFuncType_HangarEquipLowSlot = 13,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GMSystemFuncType_HangarChangeAmmo", Value=14)]
        GMSystemFuncType_HangarChangeAmmo = 14,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GMSystemFuncType_HangarBuyAmmo", Value=15)]
        GMSystemFuncType_HangarBuyAmmo = 15,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GMSystemFuncType_HangarTemplateUpdate", Value=16)]
        GMSystemFuncType_HangarTemplateUpdate = 16,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GMSystemFuncType_HangarTemplateApply", Value=17)]
        GMSystemFuncType_HangarTemplateApply = 17,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GMSystemFuncType_HangarPackShip", Value=18)]
        GMSystemFuncType_HangarPackShip = 18,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GMSystemFuncType_CrackQueueAdd", Value=19)]
        GMSystemFuncType_CrackQueueAdd = 19,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GMSystemFuncType_CrackSpeedUp", Value=20)]
        GMSystemFuncType_CrackSpeedUp = 20,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GMSystemFuncType_CrackedBoxGet", Value=21)]
        GMSystemFuncType_CrackedBoxGet = 21,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GMSystemFuncType_CrackSlotExtend", Value=22)]
        GMSystemFuncType_CrackSlotExtend = 22,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GMSystemFuncType_ProductionStart", Value=23)]
        GMSystemFuncType_ProductionStart = 23,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GMSystemFuncType_ProductionCancel", Value=24)]
        GMSystemFuncType_ProductionCancel = 24,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GMSystemFuncType_ProductionGet", Value=25)]
        GMSystemFuncType_ProductionGet = 25,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GMSystemFuncType_NpcShopBuy", Value=26)]
        GMSystemFuncType_NpcShopBuy = 26,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GMSystemFuncType_NpcShopSale", Value=27)]
        GMSystemFuncType_NpcShopSale = 27,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GMSystemFuncType_AuctionItemBuy", Value=28)]
        GMSystemFuncType_AuctionItemBuy = 28,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GMSystemFuncType_AuctionItemOnShelve", Value=29)]
        GMSystemFuncType_AuctionItemOnShelve = 29,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GMSystemFuncType_AuctionItemUnShelve", Value=30)]
        GMSystemFuncType_AuctionItemUnShelve = 30,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GMSystemFuncType_RankingListUpdate", Value=31)]
        GMSystemFuncType_RankingListUpdate = 31,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GMSystemFuncType_BlackMarketExchangePersonal", Value=32)]
        GMSystemFuncType_BlackMarketExchangePersonal = 32,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GMSystemFuncType_BlackMarketExchangeGuild", Value=33)]
        GMSystemFuncType_BlackMarketExchangeGuild = 33,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GMSystemFuncType_Develpment", Value=34)]
        GMSystemFuncType_Develpment = 34,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GMSystemFuncType_Billboard", Value=35)]
        GMSystemFuncType_Billboard = 35,

        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_FightUseSuper", Value = 36)]
        GMSystemFuncType_FightUseSuper = 36,

        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_FightUseHighSlot", Value = 37)]
        GMSystemFuncType_FightUseHighSlot = 37,

        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_FightUseMiddleSlot", Value = 38)]
        GMSystemFuncType_FightUseMiddleSlot = 38,

        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_FightUseDefault", Value = 39)]
        GMSystemFuncType_FightUseDefault = 39,

        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_FightCaptainWingman", Value = 40)]
        GMSystemFuncType_FightCaptainWingman = 40,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_FightAuto", Value = 41)]
        GMSystemFuncType_FightAuto = 41,

        /// <summary>
        /// No member has the value 42. Casting 42 to this type gives a value with no name:
        /// Enum.IsDefined returns false for it and ToString yields the digits "42".
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_TravelJump", Value = 43)]
        GMSystemFuncType_TravelJump = 43,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_TravelStarGate", Value = 44)]
        GMSystemFuncType_TravelStarGate = 44,

        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_ScanProbeManualUse", Value = 45)]
        GMSystemFuncType_ScanProbeManualUse = 45,

        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_ScanProbeDelegateUse", Value = 46)]
        GMSystemFuncType_ScanProbeDelegateUse = 46,

        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_ScanProbePVPUse", Value = 47)]
        GMSystemFuncType_ScanProbePVPUse = 47,

        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_SignalNPCInvade", Value = 48)]
        GMSystemFuncType_SignalNPCInvade = 48,

        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_SignalEmergency", Value = 49)]
        GMSystemFuncType_SignalEmergency = 49,

        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_DelegateMission", Value = 50)]
        GMSystemFuncType_DelegateMission = 50,

        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_WormholeEntryRefresh", Value = 51)]
        GMSystemFuncType_WormholeEntryRefresh = 51,

        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_WormholeEnter", Value = 52)]
        GMSystemFuncType_WormholeEnter = 52,

        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_InfectSolarSystemRefresh", Value = 53)]
        GMSystemFuncType_InfectSolarSystemRefresh = 53,

        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_InfectFinalBattle", Value = 54)]
        GMSystemFuncType_InfectFinalBattle = 54,

        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_QuestPoolCountChange", Value = 55)]
        GMSystemFuncType_QuestPoolCountChange = 55,

        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_DelegatePoolCountChange", Value = 56)]
        GMSystemFuncType_DelegatePoolCountChange = 56,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_CharChipSet", Value = 57)]
        GMSystemFuncType_CharChipSet = 57,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_CharBasicPropertiesAdd", Value = 58)]
        GMSystemFuncType_CharBasicPropertiesAdd = 58,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_CharBasicPropertiesClear", Value = 59)]
        GMSystemFuncType_CharBasicPropertiesClear = 59,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_CharDrivingLicenseExamine", Value = 60)]
        GMSystemFuncType_CharDrivingLicenseExamine = 60,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_CharSkillLearn", Value = 61)]
        GMSystemFuncType_CharSkillLearn = 61,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_QuestAccept", Value = 62)]
        GMSystemFuncType_QuestAccept = 62,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_QuestCancel", Value = 63)]
        GMSystemFuncType_QuestCancel = 63,

        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_VitalityGetReward", Value = 64)]
        GMSystemFuncType_VitalityGetReward= 64,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_GuildCreate", Value = 65)]
        GMSystemFuncType_GuildCreate = 65,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_GuildDismiss", Value = 66)]
        GMSystemFuncType_GuildDismiss = 66,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_GuildBaseSolarSystemSet", Value = 67)]
        GMSystemFuncType_GuildBaseSolarSystemSet = 67,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_GuildMemberJobUpdate", Value = 68)]
        GMSystemFuncType_GuildMemberJobUpdate = 68,
        
        /// <summary>
        /// Dummy1, Dummy2 and Dummy3 hold 69, 71 and 74 between the guild members. Because every
        /// value is explicit, removing one would leave a gap in the numbering rather than shift the
        /// members after it.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_Dummy1", Value = 69)]
        GMSystemFuncType_Dummy1 = 69,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_GuildMessageWrite", Value = 70)]
        GMSystemFuncType_GuildMessageWrite = 70,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_Dummy2", Value = 71)]
        GMSystemFuncType_Dummy2 = 71,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_GuildDiplomacyUpdate", Value = 72)]
        GMSystemFuncType_GuildDiplomacyUpdate = 72,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_GuildBasicInfoChange", Value = 73)]
        GMSystemFuncType_GuildBasicInfoChange = 73,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_Dummy3", Value = 74)]
        GMSystemFuncType_Dummy3 = 74,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_GuildMailSend", Value = 75)]
        GMSystemFuncType_GuildMailSend = 75,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_GuildDelareWar", Value = 76)]
        GMSystemFuncType_GuildDelareWar = 76,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_GuildActionCreate", Value = 77)]
        GMSystemFuncType_GuildActionCreate = 77,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_GuildFacility", Value = 78)]
        GMSystemFuncType_GuildFacility = 78,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_GuildPurchaseOrderCreate", Value = 79)]
        GMSystemFuncType_GuildPurchaseOrderCreate = 79,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_GuildBattleDamage", Value = 80)]
        GMSystemFuncType_GuildBattleDamage = 80,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_GuildProduction", Value = 81)]
        GMSystemFuncType_GuildProduction = 81,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_GuildProductionSpeedUp", Value = 82)]
        GMSystemFuncType_GuildProductionSpeedUp = 82,

        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_ChatLocal", Value = 83)]
        GMSystemFuncType_ChatLocal = 83,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_ChatSolarSystem", Value = 84)]
        GMSystemFuncType_ChatSolarSystem = 84,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_ChatStarField", Value = 85)]
        GMSystemFuncType_ChatStarField = 85,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_ChatGuild", Value = 86)]
        GMSystemFuncType_ChatGuild = 86,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_ChatTeam", Value = 87)]
        GMSystemFuncType_ChatTeam = 87,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_ChatWisper", Value = 88)]
        GMSystemFuncType_ChatWisper = 88,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_MailSend", Value = 89)]
        GMSystemFuncType_MailSend = 89,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_MailGetAttachment", Value = 90)]
        GMSystemFuncType_MailGetAttachment = 90,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_MailRemove", Value = 91)]
        GMSystemFuncType_MailRemove = 91,

        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_TeamCreate", Value = 92)]
        GMSystemFuncType_TeamCreate = 92,

        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_TeamInvite", Value = 93)]
        GMSystemFuncType_TeamInvite = 93,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_FactionCreditQuestAccept", Value = 94)]
        GMSystemFuncType_FactionCreditQuestAccept = 94,

        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_BranchStoryQuestListStart", Value = 95)]
        GMSystemFuncType_BranchStoryQuestListStart = 95,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_RechargeStoreBuyGoods", Value = 96)]
        GMSystemFuncType_RechargeStoreBuyGoods = 96,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_RechargeStoreSubscribe", Value = 97)]
        GMSystemFuncType_RechargeStoreSubscribe = 97,

        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_GuildPanGalaShop", Value = 98)]
        GMSystemFuncType_GuildPanGalaShop = 98,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_PanGalaShop", Value = 99)]
        GMSystemFuncType_PanGalaShop = 99,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_FactionCreditShip", Value = 100)]
        GMSystemFuncType_FactionCreditShip = 100,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_Battlepass", Value = 101)]
        GMSystemFuncType_Battlepass = 101,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_PersonalTrade", Value = 102)]
        GMSystemFuncType_PersonalTrade = 102,

        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_SpaceSignal", Value = 103)]
        GMSystemFuncType_SpaceSignal = 103,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_GuildTrade", Value = 104)]
        GMSystemFuncType_GuildTrade = 104,

        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_ShipSalvage", Value = 105)]
        GMSystemFuncType_ShipSalvage = 105,

        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_AllianceCreate", Value = 106)]
        GMSystemFuncType_AllianceCreate = 106,

        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_AllianceInvite", Value = 107)]
        GMSystemFuncType_AllianceInvite = 107,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_GuildBenefitsReceive", Value = 108)]
        GMSystemFuncType_GuildBenefitsReceive = 108,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_BlackMarketBuyNormalItem", Value = 109)]
        GMSystemFuncType_BlackMarketBuyNormalItem = 109,

        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_FactionCreditLevelRewardReceive", Value = 110)]
        GMSystemFuncType_FactionCreditLevelRewardReceive = 110,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_FactionCreditQuestWeeklyRewardReceive", Value = 111)]
        GMSystemFuncType_FactionCreditQuestWeeklyRewardReceive = 111,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_ReplaceFlagShip", Value = 112)]
        GMSystemFuncType_ReplaceFlagShip = 112,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_FlagShipJumping", Value = 113)]
        GMSystemFuncType_FlagShipJumping = 113,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_GuildAntiTeleportEffectActivate", Value = 114)]
        GMSystemFuncType_GuildAntiTeleportEffectActivate = 114,

        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_GuildMemberShipUseTeleportTunnel", Value = 115)]
        GMSystemFuncType_GuildMemberShipUseTeleportTunnel = 115,

        /// <summary>
        /// DaldeRex and Dalderex spell the name with different case. The protobuf name strings must
        /// stay exactly as written, because the contract matches on them.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_DaldeRexFAQInfo", Value = 116)]
        GMSystemFuncType_DaldeRexFAQInfo = 116,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_DalderexLoginActivity", Value = 117)]
        GMSystemFuncType_DalderexLoginActivity = 117,
        
        /// <summary>
        /// At 118 this is the highest ordinary value. A member added after it would need 119, which
        /// Max already holds, so Max's number would have to rise.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"GMSystemFuncType_DalderexQuestionnaire", Value = 118)]
        GMSystemFuncType_DalderexQuestionnaire = 118,

        /// <summary>
        /// Max is 119, one past 118. Anything sized by Max therefore has 119 slots, 0 to 118, and
        /// slot 42 matches no member, so only 118 named functions fall below Max.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GMSystemFuncType_Max", Value=119)]
        GMSystemFuncType_Max = 119
    }
    
    /// <summary>
    /// 性别
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name=@"GenderType")]
    public enum GenderType
    {
        /// <summary>
        /// Values start at 1 and Unknown is 3, not 0. An unset gender therefore reads as the
        /// unnamed value 0, not as Unknown.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GenderType_Male", Value=1)]
        GenderType_Male = 1,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GenderType_Female", Value=2)]
        GenderType_Female = 2,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GenderType_Unknown", Value=3)]
        GenderType_Unknown = 3
    }
    
    /// <summary>
    /// 礼包购买次数限制类型
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name=@"GiftPackageBuyCountLimitType")]
    public enum GiftPackageBuyCountLimitType
    {
        /// <summary>
        /// Invalid at 0 is the default, so a limit type that was never set reads as Invalid rather
        /// than as any real limit.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GiftPackageBuyCountLimitType_Invalid", Value=0)]
        GiftPackageBuyCountLimitType_Invalid = 0,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GiftPackageBuyCountLimitType_Permanent", Value=1)]
        GiftPackageBuyCountLimitType_Permanent = 1,
        
        /// <summary>
        /// Weekly is 2 and Daily is 3 here, while GiftPackageCategory uses Weekly 1, Special 2 and
        /// Daily 3. Casting the integer from one type to the other does not keep the word. For
        /// example, Category Weekly (1) becomes LimitType Permanent (1), and LimitType Weekly (2)
        /// becomes Category Special (2).
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GiftPackageBuyCountLimitType_Weekly", Value=2)]
        GiftPackageBuyCountLimitType_Weekly = 2,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GiftPackageBuyCountLimitType_Daily", Value=3)]
        GiftPackageBuyCountLimitType_Daily = 3,
        
        /// <summary>
        /// Max is 4, one past Daily (3), so the real limit kinds lie in 1 to 3, with 0 kept for
        /// Invalid.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GiftPackageBuyCountLimitType_Max", Value=4)]
        GiftPackageBuyCountLimitType_Max = 4
    }
    
    /// <summary>
    /// 礼包类别
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name=@"GiftPackageCategory")]
    public enum GiftPackageCategory
    {
        /// <summary>
        /// As with the limit types, 0 is Invalid and is the value an unset category holds.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GiftPackageCategory_Invalid", Value=0)]
        GiftPackageCategory_Invalid = 0,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GiftPackageCategory_Weekly", Value=1)]
        GiftPackageCategory_Weekly = 1,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GiftPackageCategory_Special", Value=2)]
        GiftPackageCategory_Special = 2,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GiftPackageCategory_Daily", Value=3)]
        GiftPackageCategory_Daily = 3,

        /// <summary>
        /// Max is 4 here too, one past Daily (3). The two gift package enums have ranges of the
        /// same size even though their members are ordered differently.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GiftPackageCategory_Max", Value=4)]
        GiftPackageCategory_Max = 4
    }

    /// <summary>
    /// 礼包主题
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name=@"GiftPackageTheme")]
    public enum GiftPackageTheme
    {
        /// <summary>
        /// Unlike the other gift package enums, 0 here is a usable member, Default, not Invalid. An
        /// unset theme therefore reads as Default instead of marking a missing value.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GiftPackageTheme_Default", Value=0)]
        GiftPackageTheme_Default = 0,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GiftPackageTheme_Technology", Value=1)]
        GiftPackageTheme_Technology = 1,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GiftPackageTheme_Chip", Value=2)]
        GiftPackageTheme_Chip = 2,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GiftPackageTheme_Development", Value=3)]
        GiftPackageTheme_Development = 3,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GiftPackageTheme_Guild", Value=4)]
        GiftPackageTheme_Guild = 4,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GiftPackageTheme_Festival1", Value=5)]
        GiftPackageTheme_Festival1 = 5,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GiftPackageTheme_Festival2", Value=6)]
        GiftPackageTheme_Festival2 = 6,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GiftPackageTheme_Ship", Value=7)]
        GiftPackageTheme_Ship = 7,
        
        /// <summary>
        /// Max is 8, one past Ship (7), so the named themes span 0 to 7 with no gap.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GiftPackageTheme_Max", Value=8)]
        GiftPackageTheme_Max = 8
    }

    /// <summary>
    /// 派系
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name=@"GrandFaction")]
    public enum GrandFaction
    {
        /// <summary>
        /// GrandFaction_None further down shares the value 0 with Invalid. When two members have
        /// the same value, Enum.ToString on 0 may return either name, so code should compare
        /// values, not name strings, to detect no faction.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GrandFaction_Invalid", Value=0)]
        GrandFaction_Invalid = 0,
        
        /// <summary>
        /// The seven factions run without a gap from 1 (ECD) to 7 (TT), so a test of 1 &lt;= value
        /// &lt;= 7 accepts exactly these seven and rejects Invalid, Max and Hofiner.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GrandFaction_ECD", Value=1)]
        GrandFaction_ECD = 1,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GrandFaction_NEF", Value=2)]
        GrandFaction_NEF = 2,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GrandFaction_RS", Value=3)]
        GrandFaction_RS = 3,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GrandFaction_OE", Value=4)]
        GrandFaction_OE = 4,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GrandFaction_USG", Value=5)]
        GrandFaction_USG = 5,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GrandFaction_CIV", Value=6)]
        GrandFaction_CIV = 6,
        
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GrandFaction_TT", Value=7)]
        GrandFaction_TT = 7,
        
        /// <summary>
        /// Max is 8, one past TT (7). An array indexed by faction value and sized by Max has slots
        /// 0 to 7, so Hofiner's value of 9 has no slot in it and would need a separate check.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GrandFaction_Max", Value=8)]
        GrandFaction_Max = 8,

        /// <summary>
        /// Past Max, so no loop over the factions meets it: the faction a hired captain's name is
        /// formatted for when its faction is not given.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"GrandFaction_Hofiner", Value=9)]
        GrandFaction_Hofiner = 9,

        /// <summary>
        /// The name some callers use for Invalid: no faction.
        /// </summary>
        GrandFaction_None = GrandFaction_Invalid
    }
}
