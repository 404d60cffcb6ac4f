/*
 * Declares a protobuf-net enum of mail binary content kinds: eight members valued 1 through 8,
 * each with a ProtoEnum attribute that repeats its name and number.
 */
namespace EllaLio.ConfigData
{
  using global::System;
  using global::ProtoBuf;
  using global::ProtoBuf.Meta;
  using global::System.Collections.Generic;
  
  [global::ProtoBuf.ProtoContract(Name=@"MailBinContentType")]
  public enum MailBinContentType
  {
    /// <summary>
    /// The member named None has value 1, not 0. Since default(MailBinContentType) is 0 and equals
    /// none of these members, a check against None will not catch an unset value.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"MailBinContentType_None", Value=1)]
    MailBinContentType_None = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"MailBinContentType_Voice", Value=2)]
    MailBinContentType_Voice = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"MailBinContentType_Quest", Value=3)]
    MailBinContentType_Quest = 3,
    [global::ProtoBuf.ProtoEnum(Name=@"MailBinContentType_PlayerKilled", Value=4)]
    MailBinContentType_PlayerKilled = 4,
    [global::ProtoBuf.ProtoEnum(Name=@"MailBinContentType_CaptainKilled", Value=5)]
    MailBinContentType_CaptainKilled = 5,
    [global::ProtoBuf.ProtoEnum(Name=@"MailBinContentType_StationRedploy", Value=6)]
    MailBinContentType_StationRedploy = 6,
    [global::ProtoBuf.ProtoEnum(Name=@"MailBinContentType_DrivingLicense", Value=7)]
    MailBinContentType_DrivingLicense = 7,
    [global::ProtoBuf.ProtoEnum(Name=@"MailBinContentType_Produce", Value=8)]
    MailBinContentType_Produce = 8
  }
  
}
