/*
 * Lists the currencies a black-market purchase can be paid in, as a protobuf-net enum numbered
 * from 0, so an unset field reads back as GuildTradeMoney.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"BlackMarketShopPayType")]
    public enum BlackMarketShopPayType
    {
        [ProtoBuf.ProtoEnumAttribute(Name = @"BlackMarketShopPayType_GuildTradeMoney", Value = 0)]
        BlackMarketShopPayType_GuildTradeMoney = 0,
        [ProtoBuf.ProtoEnumAttribute(Name = @"BlackMarketShopPayType_PlayerRealMoney", Value = 1)]
        BlackMarketShopPayType_PlayerRealMoney = 1,
        [ProtoBuf.ProtoEnumAttribute(Name = @"BlackMarketShopPayType_PlayerTradeMoney", Value = 2)]
        BlackMarketShopPayType_PlayerTradeMoney = 2,
        /// <summary>
        /// Max is one past the last real member (3 for 0 to 2).
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"BlackMarketShopPayType_Max", Value = 3)]
        BlackMarketShopPayType_Max = 3,
    }
}
