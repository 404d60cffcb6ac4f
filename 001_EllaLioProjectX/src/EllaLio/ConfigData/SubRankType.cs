/*
 * Protobuf-net enum for sub-ranks: 0 means no valid rank, S1 to S5 hold 1 to 5 in order, and an
 * alias gives value 0 a second name.
 */
namespace EllaLio.ConfigData
{
    [global::ProtoBuf.ProtoContract(Name = @"SubRankType")]
    public enum SubRankType
    {
            
        [global::ProtoBuf.ProtoEnum(Name = @"SubRankType_Invalid", Value = 0)]
        SubRankType_Invalid = 0,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SubRankType_S1", Value = 1)]
        SubRankType_S1 = 1,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SubRankType_S2", Value = 2)]
        SubRankType_S2 = 2,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SubRankType_S3", Value = 3)]
        SubRankType_S3 = 3,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SubRankType_S4", Value = 4)]
        SubRankType_S4 = 4,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SubRankType_S5", Value = 5)]
        SubRankType_S5 = 5,
            
        /// <summary>
        /// Max is one past S5, so a loop from S1 while below Max visits all five ranks. Adding an
        /// S6 means raising Max to 7.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SubRankType_Max", Value = 6)]
        SubRankType_Max = 6,

        // Other names callers use for the members above.
        SubRankType_None = SubRankType_Invalid,
    }

}
