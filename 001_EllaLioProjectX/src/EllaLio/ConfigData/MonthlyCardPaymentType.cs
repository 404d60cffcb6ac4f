/*
 * Declares a protobuf-net enum with Initial at 0, Normal and Subscribe at 1 and 2, and Max at 3.
 */
namespace EllaLio.ConfigData
{
  using global::System;
  using global::ProtoBuf;
  using global::ProtoBuf.Meta;
  using global::System.Collections.Generic;
  
  [global::ProtoBuf.ProtoContract(Name=@"MonthlyCardPaymentType")]
  public enum MonthlyCardPaymentType
  {
    [global::ProtoBuf.ProtoEnum(Name=@"MonthlyCardPaymentType_Initial", Value=0)]
    MonthlyCardPaymentType_Initial = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"MonthlyCardPaymentType_Normal", Value=1)]
    MonthlyCardPaymentType_Normal = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"MonthlyCardPaymentType_Subscribe", Value=2)]
    MonthlyCardPaymentType_Subscribe = 2,
    /// <summary>
    /// Max is a serialized member like the others and sits one above the last kind. Values 1 up to
    /// Max - 1 = 2 therefore cover Normal and Subscribe.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"MonthlyCardPaymentType_Max", Value=3)]
    MonthlyCardPaymentType_Max = 3
  }
  
}
