/*
 * Protobuf-net enum of three HUD display states with no Max entry; Hide is 0, the default, so an
 * unset value reads as Hide.
 */
namespace EllaLio.ConfigData
{
    using ProtoBuf;

    [ProtoContract(Name="HudDisplayStatus")]
    public enum HudDisplayStatus
    {
        [ProtoEnum(Name="HudDisplayStatus_Hide", Value=0)]
        HudDisplayStatus_Hide,
        [ProtoEnum(Name="HudDisplayStatus_Display", Value=1)]
        HudDisplayStatus_Display,
        [ProtoEnum(Name="HudDisplayStatus_FollowUI", Value=2)]
        HudDisplayStatus_FollowUI
    }
}
