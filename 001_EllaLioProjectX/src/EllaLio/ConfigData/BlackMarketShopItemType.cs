/*
 * Lists what a black-market shop entry can hold, as a protobuf-net enum numbered from 0. No
 * Invalid member exists, so an unset field reads back as GuildMineral.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"BlackMarketShopItemType")]
    public enum BlackMarketShopItemType
    {
        [ProtoBuf.ProtoEnumAttribute(Name = @"BlackMarketShopItemType_GuildMineral", Value = 0)]
        BlackMarketShopItemType_GuildMineral = 0,
        [ProtoBuf.ProtoEnumAttribute(Name = @"BlackMarketShopItemType_GuildTacticalPoint", Value = 1)]
        BlackMarketShopItemType_GuildTacticalPoint = 1,
        [ProtoBuf.ProtoEnumAttribute(Name = @"BlackMarketShopItemType_Material", Value = 2)]
        BlackMarketShopItemType_Material = 2,
        [ProtoBuf.ProtoEnumAttribute(Name = @"BlackMarketShopItemType_NormalItem", Value = 3)]
        BlackMarketShopItemType_NormalItem = 3,
        [ProtoBuf.ProtoEnumAttribute(Name = @"BlackMarketShopItemType_PlayerBindMoney", Value = 4)]
        BlackMarketShopItemType_PlayerBindMoney = 4,
        [ProtoBuf.ProtoEnumAttribute(Name = @"BlackMarketShopItemType_PlayerMineral", Value = 5)]
        BlackMarketShopItemType_PlayerMineral = 5,
        [ProtoBuf.ProtoEnumAttribute(Name = @"BlackMarketShopItemType_PlayerTradeMoney", Value = 6)]
        BlackMarketShopItemType_PlayerTradeMoney = 6,
        /// <summary>
        /// Max is one past the last real member (7 for the members 0 to 6), which makes it usable
        /// as a count or an upper bound.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"BlackMarketShopItemType_Max", Value = 7)]
        BlackMarketShopItemType_Max = 7,
    }
}
