/*
 * Lists the starting-position modes for a camera platform as protobuf-net enum members, numbered 1
 * to 6, with wire numbers equal to their C# values.
 */
namespace EllaLio.ConfigData
{
    [global::ProtoBuf.ProtoContractAttribute(Name = @"CameraPlatformInitPosType")]
    public enum CameraPlatformInitPosType
    {
        
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CameraPlatformInitPosType_InCenter", Value = 1)]
        CameraPlatformInitPosType_InCenter = 1,
        /// <summary>
        /// The three road-side modes take consecutive values 2, 3 and 4 in Near, Middle, Far order,
        /// so numeric order matches that naming order. No member is 0, so an unset field names no
        /// mode.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CameraPlatformInitPosType_RoadSideByShipNear", Value = 2)]
        CameraPlatformInitPosType_RoadSideByShipNear = 2,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CameraPlatformInitPosType_RoadSideByShipMiddle", Value = 3)]
        CameraPlatformInitPosType_RoadSideByShipMiddle = 3,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CameraPlatformInitPosType_RoadSideByShipFar", Value = 4)]
        CameraPlatformInitPosType_RoadSideByShipFar = 4,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CameraPlatformInitPosType_OffsetToTarget", Value = 5)]
        CameraPlatformInitPosType_OffsetToTarget = 5,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CameraPlatformInitPosType_OffsetToLocation", Value = 6)]
        CameraPlatformInitPosType_OffsetToLocation = 6
    }
}
