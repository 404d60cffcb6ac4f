/*
 * Lists the categories of branch story as protobuf-net enum members whose wire numbers equal their
 * C# values, 1 to 4, with Max at 5 bounding the range.
 */
namespace EllaLio.ConfigData
{
    [global::ProtoBuf.ProtoContractAttribute(Name = @"BranchStoryCategory")]
    public enum BranchStoryCategory
    {
        
        /// <summary>
        /// No member has the value 0, so a field left at its C# default holds a number that matches
        /// no category.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BranchStoryCategory_History", Value = 1)]
        BranchStoryCategory_History = 1,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BranchStoryCategory_Event", Value = 2)]
        BranchStoryCategory_Event = 2,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BranchStoryCategory_Character", Value = 3)]
        BranchStoryCategory_Character = 3,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BranchStoryCategory_Other", Value = 4)]
        BranchStoryCategory_Other = 4,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BranchStoryCategory_Max", Value = 5)]
        BranchStoryCategory_Max = 5
    }
}
