/*
 * Declares the protobuf-net enums that describe NPC shops: a bit mask of shop kinds and options,
 * and the category an item is listed under. The two use different schemes. The first combines
 * power-of-two values, and the second uses plain consecutive numbers bounded by a Max member.
 */
namespace EllaLio.ConfigData
{
    /// <summary>
    /// Each value after Invalid is a single bit (1, 2, 4, 8, 16, 32), so several can be OR-ed into
    /// one value and tested with a mask. For example, DefaultNpcShop | CanNotSaleItem is 1 | 32 =
    /// 33, and 33 &amp; 32 is non-zero. Invalid at 0 means no bit is set. NpcShopFlag_NoSell shares
    /// 32 with CanNotSaleItem, so both names test the same bit. The enum has no Flags attribute, so
    /// ToString on a combination such as 33 prints the number rather than member names.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(Name = "NpcShopFlag")]
    public enum NpcShopFlag
    {
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShopFlag_Invalid", Value = 0)]
        NpcShopFlag_Invalid = 0,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShopFlag_DefaultNpcShop", Value = 1)]
        NpcShopFlag_DefaultNpcShop = 1,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShopFlag_TradeBuyNpcShop", Value = 2)]
        NpcShopFlag_TradeBuyNpcShop = 2,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShopFlag_PanGalaNpcShop", Value = 4)]
        NpcShopFlag_PanGalaNpcShop = 4,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShopFlag_FactionNpcShow", Value = 8)]
        NpcShopFlag_FactionNpcShow = 8,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShopFlag_GuildGalaNpcShop", Value = 16)]
        NpcShopFlag_GuildGalaNpcShop = 16,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShopFlag_CanNotSaleItem", Value = 32)]
        NpcShopFlag_CanNotSaleItem = 32,

        // Other names callers use for the members above.
        NpcShopFlag_NoSell = NpcShopFlag_CanNotSaleItem,

    }

    /// <summary>
    /// Numbering starts at 1 with Invalid rather than 0, so a field of this type left at its
    /// default holds 0, which is neither Invalid nor any other member. Real categories run from
    /// Ship (2) to Other (20), nineteen in all, and Max (21) sits one past them.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(Name = "NpcShopItemCategory")]
    public enum NpcShopItemCategory
    {
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShopItemCategory_Invalid", Value = 1)]
        NpcShopItemCategory_Invalid = 1,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShopItemCategory_Ship", Value = 2)]
        NpcShopItemCategory_Ship = 2,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShopItemCategory_Weapon", Value = 3)]
        NpcShopItemCategory_Weapon = 3,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShopItemCategory_Ammo", Value = 4)]
        NpcShopItemCategory_Ammo = 4,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShopItemCategory_Device", Value = 5)]
        NpcShopItemCategory_Device = 5,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShopItemCategory_Component", Value = 6)]
        NpcShopItemCategory_Component = 6,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShopItemCategory_CharChip", Value = 7)]
        NpcShopItemCategory_CharChip = 7,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShopItemCategory_ProductionMaterial", Value = 8)]
        NpcShopItemCategory_ProductionMaterial = 8,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShopItemCategory_ShipBlueprint", Value = 9)]
        NpcShopItemCategory_ShipBlueprint = 9,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShopItemCategory_WeaponBlueprint", Value = 10)]
        NpcShopItemCategory_WeaponBlueprint = 10,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShopItemCategory_AmmoBlueprint", Value = 11)]
        NpcShopItemCategory_AmmoBlueprint = 11,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShopItemCategory_DeviceBlueprint", Value = 12)]
        NpcShopItemCategory_DeviceBlueprint = 12,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShopItemCategory_ComponentBlueprint", Value = 13)]
        NpcShopItemCategory_ComponentBlueprint = 13,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShopItemCategory_OtherBlueprint", Value = 14)]
        NpcShopItemCategory_OtherBlueprint = 14,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShopItemCategory_FeatsBook", Value = 15)]
        NpcShopItemCategory_FeatsBook = 15,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShopItemCategory_TradeGood", Value = 16)]
        NpcShopItemCategory_TradeGood = 16,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShopItemCategory_NormalItemFunctionItem", Value = 17)]
        NpcShopItemCategory_NormalItemFunctionItem = 17,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShopItemCategory_NormalItemExchangeItem", Value = 18)]
        NpcShopItemCategory_NormalItemExchangeItem = 18,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShopItemCategory_EspecialRMBItem", Value = 19)]
        NpcShopItemCategory_EspecialRMBItem = 19,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShopItemCategory_Other", Value = 20)]
        NpcShopItemCategory_Other = 20,
        /// <summary>
        /// A new category goes before Max with the value 21, and Max then moves to 22 so it stays
        /// one past the last category.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShopItemCategory_Max", Value = 21)]
        NpcShopItemCategory_Max = 21,

    }
}
