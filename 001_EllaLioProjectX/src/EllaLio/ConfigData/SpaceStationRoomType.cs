/*
 * Numbers the kinds of room in a space station from 0 to 5, with the same value in C# and on the
 * wire.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"SpaceStationRoomType")]
    public enum SpaceStationRoomType
    {
        /// <summary>
        /// NONE is 0, so an unset room type reads as NONE.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"SpaceStationRoomType_NONE", Value = 0)]
        SpaceStationRoomType_NONE = 0,
        /// <summary>
        /// The real room kinds take 1 to 5, in the order headquarters, shop, trading center, black
        /// market and billboard.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"SpaceStationRoomType_HeadQuarter", Value = 1)]
        SpaceStationRoomType_HeadQuarter = 1,
        [ProtoBuf.ProtoEnumAttribute(Name = @"SpaceStationRoomType_Shop", Value = 2)]
        SpaceStationRoomType_Shop = 2,
        [ProtoBuf.ProtoEnumAttribute(Name = @"SpaceStationRoomType_TradingCenter", Value = 3)]
        SpaceStationRoomType_TradingCenter = 3,
        [ProtoBuf.ProtoEnumAttribute(Name = @"SpaceStationRoomType_BlackMarket", Value = 4)]
        SpaceStationRoomType_BlackMarket = 4,
        [ProtoBuf.ProtoEnumAttribute(Name = @"SpaceStationRoomType_Billboard", Value = 5)]
        SpaceStationRoomType_Billboard = 5,
    }
}
