/*
 * Declares a four-member protobuf-net enum with values 0 through 3. Each member names an id or
 * index kind.
 */
namespace EllaLio.ConfigData
{
  using global::System;
  using global::ProtoBuf;
  using global::ProtoBuf.Meta;
  using global::System.Collections.Generic;
  
  [global::ProtoBuf.ProtoContract(Name=@"MonsterSelsetType")]
  public enum MonsterSelsetType
  {
    /// <summary>
    /// MonsterTeamId holds 0, so an unset or default value reads as this member rather than as an
    /// invalid one.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"MonsterSelsetType_MonsterTeamId", Value=0)]
    MonsterSelsetType_MonsterTeamId = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"MonsterSelsetType_MonsterTeamPoolId", Value=1)]
    MonsterSelsetType_MonsterTeamPoolId = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"MonsterSelsetType_EnvMonsterTeamIndex", Value=2)]
    MonsterSelsetType_EnvMonsterTeamIndex = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"MonsterSelsetType_MonsterId", Value=3)]
    MonsterSelsetType_MonsterId = 3
  }
  
}
