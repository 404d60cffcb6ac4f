/*
 * Declares a protobuf-net enum with five named minerals at 1 through 5, Invalid at 6, and a Max
 * alias.
 */
namespace EllaLio.ConfigData
{
  using global::System;
  using global::ProtoBuf;
  using global::ProtoBuf.Meta;
  using global::System.Collections.Generic;
  
  [global::ProtoBuf.ProtoContract(Name=@"MineralType")]
  public enum MineralType
  {
    [global::ProtoBuf.ProtoEnum(Name=@"MineralType_OxydeCrystal", Value=1)]
    MineralType_OxydeCrystal = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"MineralType_HCPolymer", Value=2)]
    MineralType_HCPolymer = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"MineralType_SemiconGel", Value=3)]
    MineralType_SemiconGel = 3,
    [global::ProtoBuf.ProtoEnum(Name=@"MineralType_IrTiAlloy", Value=4)]
    MineralType_IrTiAlloy = 4,
    [global::ProtoBuf.ProtoEnum(Name=@"MineralType_SCCeramic", Value=5)]
    MineralType_SCCeramic = 5,
    /// <summary>
    /// Invalid and Max both equal 6, so values 1 through Max - 1 span the five minerals and Max - 1
    /// = 5 is their count. A comparison cannot tell Invalid from Max, and Enum.ToString on 6 may
    /// return either name.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"MineralType_Invalid", Value=6)]
    MineralType_Invalid = 6,

    // Other names callers use for the members above.
    MineralType_Max = MineralType_Invalid,
  }
  
}
