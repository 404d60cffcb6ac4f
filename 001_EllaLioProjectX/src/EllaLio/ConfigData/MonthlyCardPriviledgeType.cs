/*
 * Declares a protobuf-net enum with Initial at 0, four privilege kinds at 1 through 4, and Max at
 * 5.
 */
namespace EllaLio.ConfigData
{
  using global::System;
  using global::ProtoBuf;
  using global::ProtoBuf.Meta;
  using global::System.Collections.Generic;
  
  [global::ProtoBuf.ProtoContract(Name=@"MonthlyCardPriviledgeType")]
  public enum MonthlyCardPriviledgeType
  {
    /// <summary>
    /// Initial is 0, the value of any unset field, and it lies outside the 1 to 4 privilege range.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"MonthlyCardPriviledgeType_Initial", Value=0)]
    MonthlyCardPriviledgeType_Initial = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"MonthlyCardPriviledgeType_ExtraDailyShipSalvageCount", Value=1)]
    MonthlyCardPriviledgeType_ExtraDailyShipSalvageCount = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"MonthlyCardPriviledgeType_ExtraDailyWormholeEntryCount", Value=2)]
    MonthlyCardPriviledgeType_ExtraDailyWormholeEntryCount = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"MonthlyCardPriviledgeType_ExtraAuctionSlotCount", Value=3)]
    MonthlyCardPriviledgeType_ExtraAuctionSlotCount = 3,
    [global::ProtoBuf.ProtoEnum(Name=@"MonthlyCardPriviledgeType_TechSpeedUpPercent", Value=4)]
    MonthlyCardPriviledgeType_TechSpeedUpPercent = 4,
    /// <summary>
    /// Max sits one past the last privilege, so there are Max - 1 = 4 privileges. Appending a
    /// privilege at 5 and keeping that relation means moving Max to 6, which changes the number
    /// stored for Max.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"MonthlyCardPriviledgeType_Max", Value=5)]
    MonthlyCardPriviledgeType_Max = 5
  }
  
}
