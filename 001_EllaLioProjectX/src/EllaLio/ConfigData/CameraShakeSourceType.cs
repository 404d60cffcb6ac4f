/*
 * Names the sources of a camera shake, which protobuf-net serializes under wire numbers equal to
 * their C# values, 0 to 5.
 */
namespace EllaLio.ConfigData
{
    [global::ProtoBuf.ProtoContractAttribute(Name = @"CameraShakeSourceType")]
    public enum CameraShakeSourceType
    {
        
        /// <summary>
        /// Custom holds 0, the C# default, so a field never assigned reads as Custom rather than as
        /// any of the named sources 1 to 5.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CameraShakeSourceType_Custom", Value = 0)]
        CameraShakeSourceType_Custom = 0,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CameraShakeSourceType_BeHit", Value = 1)]
        CameraShakeSourceType_BeHit = 1,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CameraShakeSourceType_Explore", Value = 2)]
        CameraShakeSourceType_Explore = 2,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CameraShakeSourceType_ShieldBroken", Value = 3)]
        CameraShakeSourceType_ShieldBroken = 3,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CameraShakeSourceType_SpeedUp", Value = 4)]
        CameraShakeSourceType_SpeedUp = 4,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CameraShakeSourceType_SuperGearTrigger", Value = 5)]
        CameraShakeSourceType_SuperGearTrigger = 5
    }
}
