/*
 * Declares the protobuf-net enum of the functions an NPC can offer, such as shops, auction and
 * black market, numbered 1 to 7 with no gaps.
 */
namespace EllaLio.ConfigData
{
    /// <summary>
    /// No member has value 0, so a field left at its default matches no function. PanGalaNpcShop
    /// here (7) and NpcShopFlag_PanGalaNpcShop (4) carry different numbers and belong to separate
    /// enums.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(Name = "NpcFunctionType")]
    public enum NpcFunctionType
    {
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcFunctionType_Custom", Value = 1)]
        NpcFunctionType_Custom = 1,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcFunctionType_FactionShop", Value = 2)]
        NpcFunctionType_FactionShop = 2,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcFunctionType_SystemShop", Value = 3)]
        NpcFunctionType_SystemShop = 3,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcFunctionType_Auction", Value = 4)]
        NpcFunctionType_Auction = 4,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcFunctionType_GuildBaseSolarSystemSet", Value = 5)]
        NpcFunctionType_GuildBaseSolarSystemSet = 5,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcFunctionType_BlackMarket", Value = 6)]
        NpcFunctionType_BlackMarket = 6,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcFunctionType_PanGalaNpcShop", Value = 7)]
        NpcFunctionType_PanGalaNpcShop = 7,

    }
}
