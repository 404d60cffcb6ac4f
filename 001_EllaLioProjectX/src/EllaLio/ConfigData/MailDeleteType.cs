/*
 * Declares a protobuf-net enum of mail deletion modes with four members valued 0 through 3.
 */
namespace EllaLio.ConfigData
{
  using global::System;
  using global::ProtoBuf;
  using global::ProtoBuf.Meta;
  using global::System.Collections.Generic;
  
  [global::ProtoBuf.ProtoContract(Name=@"MailDeleteType")]
  public enum MailDeleteType
  {
    /// <summary>
    /// NONE holds 0, so a default or unset MailDeleteType equals this member.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"MailDeleteType_NONE", Value=0)]
    MailDeleteType_NONE = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"MailDeleteType_Manual", Value=1)]
    MailDeleteType_Manual = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"MailDeleteType_Auto", Value=2)]
    MailDeleteType_Auto = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"MailDeleteType_OnlyByTime", Value=3)]
    MailDeleteType_OnlyByTime = 3
  }
  
}
