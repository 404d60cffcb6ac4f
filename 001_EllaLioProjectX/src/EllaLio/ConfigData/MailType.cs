/*
 * Declares a protobuf-net enum of mail categories with fourteen members valued 1 through 14. Each
 * ProtoEnum Value matches its constant, so the serialized number is the value shown.
 */
namespace EllaLio.ConfigData
{
  using global::System;
  using global::ProtoBuf;
  using global::ProtoBuf.Meta;
  using global::System.Collections.Generic;
  
  [global::ProtoBuf.ProtoContract(Name=@"MailType")]
  public enum MailType
  {
    /// <summary>
    /// No member is 0, so default(MailType) matches no category. The Sys-prefixed members fill 3 to
    /// 12 contiguously, between Guild at 2 and Auction at 13.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"MailType_Player2Player", Value=1)]
    MailType_Player2Player = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"MailType_Guild", Value=2)]
    MailType_Guild = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"MailType_SysNormal", Value=3)]
    MailType_SysNormal = 3,
    [global::ProtoBuf.ProtoEnum(Name=@"MailType_SysQuestReward", Value=4)]
    MailType_SysQuestReward = 4,
    [global::ProtoBuf.ProtoEnum(Name=@"MailType_SysInfectCompleteReward", Value=5)]
    MailType_SysInfectCompleteReward = 5,
    [global::ProtoBuf.ProtoEnum(Name=@"MailType_SysCaptainKilled", Value=6)]
    MailType_SysCaptainKilled = 6,
    [global::ProtoBuf.ProtoEnum(Name=@"MailType_SysPlayerKilled", Value=7)]
    MailType_SysPlayerKilled = 7,
    /// <summary>
    /// ContinousCriminalSet (8) and ContinousCriminalUnSet (9) are two separate values rather than
    /// one member with a flag.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"MailType_SysContinousCriminalSet", Value=8)]
    MailType_SysContinousCriminalSet = 8,
    [global::ProtoBuf.ProtoEnum(Name=@"MailType_SysContinousCriminalUnSet", Value=9)]
    MailType_SysContinousCriminalUnSet = 9,
    [global::ProtoBuf.ProtoEnum(Name=@"MailType_SysStationRedploy", Value=10)]
    MailType_SysStationRedploy = 10,
    [global::ProtoBuf.ProtoEnum(Name=@"MailType_SysDrivingLicense", Value=11)]
    MailType_SysDrivingLicense = 11,
    [global::ProtoBuf.ProtoEnum(Name=@"MailType_SysProduce", Value=12)]
    MailType_SysProduce = 12,
    [global::ProtoBuf.ProtoEnum(Name=@"MailType_Auction", Value=13)]
    MailType_Auction = 13,
    [global::ProtoBuf.ProtoEnum(Name=@"MailType_Alliance", Value=14)]
    MailType_Alliance = 14
  }
  
}
