/*
 * Enumerates kinds of system function description, serialized by protobuf-net as numbers 0 to 33,
 * with 0 kept as the invalid marker. The values run without gaps from 1 to 33, and there is no Max
 * member. Code that needs the count must therefore use 33 or Enum.GetValues rather than a
 * sentinel. Several names also appear in SystemFuncType with different numbers, as traced below.
 */
namespace EllaLio.ConfigData
{
    [global::ProtoBuf.ProtoContract(Name = @"SystemFuncDescType")]
    public enum SystemFuncDescType
    {
            
        /// <summary>
        /// Invalid is 0, so default(SystemFuncDescType) and any unset field read as Invalid. Code
        /// can test for it to detect a missing value.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncDescType_Invalid", Value = 0)]
        SystemFuncDescType_Invalid = 0,
            
        /// <summary>
        /// CharacterSkill is 1 here but 16 in SystemFuncType. Casting this value straight to
        /// SystemFuncType yields 1, which is SystemFuncType_Tech, not
        /// SystemFuncType_CharacterSkill.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncDescType_CharacterSkill", Value = 1)]
        SystemFuncDescType_CharacterSkill = 1,
            
        /// <summary>
        /// NpcShop is 2 here and 22 in SystemFuncType. Converting between the two enums has to go
        /// by name or by an explicit table, not by the number.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncDescType_NpcShop", Value = 2)]
        SystemFuncDescType_NpcShop = 2,
            
        /// <summary>
        /// ShipHangar is 3 here and 34 in SystemFuncType. Casting 3 across gives
        /// SystemFuncType_WingShip.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncDescType_ShipHangar", Value = 3)]
        SystemFuncDescType_ShipHangar = 3,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncDescType_ShipAmmoReload", Value = 4)]
        SystemFuncDescType_ShipAmmoReload = 4,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncDescType_CharacterPointAdd", Value = 5)]
        SystemFuncDescType_CharacterPointAdd = 5,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncDescType_CaptainManagement", Value = 6)]
        SystemFuncDescType_CaptainManagement = 6,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncDescType_CaptainTraining", Value = 7)]
        SystemFuncDescType_CaptainTraining = 7,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncDescType_CaptainShipManagement", Value = 8)]
        SystemFuncDescType_CaptainShipManagement = 8,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncDescType_CaptainRetire", Value = 9)]
        SystemFuncDescType_CaptainRetire = 9,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncDescType_CaptainLearning", Value = 10)]
        SystemFuncDescType_CaptainLearning = 10,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncDescType_AuctionBuy", Value = 11)]
        SystemFuncDescType_AuctionBuy = 11,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncDescType_AuctionSale", Value = 12)]
        SystemFuncDescType_AuctionSale = 12,
            
        /// <summary>
        /// Crack is 13 here and 5 in SystemFuncType. The number 13 in that enum names
        /// SystemFuncType_StarMap.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncDescType_Crack", Value = 13)]
        SystemFuncDescType_Crack = 13,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncDescType_TechManagement", Value = 14)]
        SystemFuncDescType_TechManagement = 14,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncDescType_TechUpgrade", Value = 15)]
        SystemFuncDescType_TechUpgrade = 15,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncDescType_GuildInfo", Value = 16)]
        SystemFuncDescType_GuildInfo = 16,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncDescType_GuildSolarSystem", Value = 17)]
        SystemFuncDescType_GuildSolarSystem = 17,
            
        /// <summary>
        /// GuildProduce is 18 here and 57 in SystemFuncType. In that enum, 18 is
        /// SystemFuncType_Team.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncDescType_GuildProduce", Value = 18)]
        SystemFuncDescType_GuildProduce = 18,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncDescType_ActivityInfo", Value = 19)]
        SystemFuncDescType_ActivityInfo = 19,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncDescType_GuildFleetManagement", Value = 20)]
        SystemFuncDescType_GuildFleetManagement = 20,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncDescType_GuildFleetDetail", Value = 21)]
        SystemFuncDescType_GuildFleetDetail = 21,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncDescType_TradePersonalBuy", Value = 22)]
        SystemFuncDescType_TradePersonalBuy = 22,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncDescType_TradePersonalSale", Value = 23)]
        SystemFuncDescType_TradePersonalSale = 23,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncDescType_TradeGuildSale", Value = 24)]
        SystemFuncDescType_TradeGuildSale = 24,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncDescType_TradeGuildTradePort", Value = 25)]
        SystemFuncDescType_TradeGuildTradePort = 25,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncDescType_GuildFlagShipHangar", Value = 26)]
        SystemFuncDescType_GuildFlagShipHangar = 26,
            
        /// <summary>
        /// FactionCredit is 27 here, and 27 in SystemFuncType is CaptainRetire, which in this enum
        /// is 9. The same number names different functions in the two enums.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncDescType_FactionCredit", Value = 27)]
        SystemFuncDescType_FactionCredit = 27,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncDescType_FactionCreditDetail", Value = 28)]
        SystemFuncDescType_FactionCreditDetail = 28,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncDescType_DevelopmentSelection", Value = 29)]
        SystemFuncDescType_DevelopmentSelection = 29,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncDescType_DevelopmentTransformation", Value = 30)]
        SystemFuncDescType_DevelopmentTransformation = 30,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncDescType_GuildBenefits", Value = 31)]
        SystemFuncDescType_GuildBenefits = 31,
            
        /// <summary>
        /// The two SpaceSignalScan members, 32 and 33, are separate values, so a check for one does
        /// not match the other.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncDescType_SpaceSignalScanInStarMap", Value = 32)]
        SystemFuncDescType_SpaceSignalScanInStarMap = 32,
            
        /// <summary>
        /// This is the highest value, 33. A new member takes 34, so data already encoded with 1 to
        /// 33 still decodes to the same members.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemFuncDescType_SpaceSignalScanInShipHangar", Value = 33)]
        SystemFuncDescType_SpaceSignalScanInShipHangar = 33
    }

}
