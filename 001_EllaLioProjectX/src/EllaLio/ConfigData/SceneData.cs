/*
 * Declares three independent protobuf-net enums for scene configuration data: filter kinds for
 * scene camera animation clips, scene events, and scene screen effects. Each ProtoEnum attribute
 * repeats its member's name and number, so the serialized form matches the C# declaration exactly.
 * The enums share no state.
 */
using ProtoBuf;

namespace EllaLio.ConfigData
{
	/// <summary>
	/// Members mix object kinds such as players, NPC ships, stations and gates with rendering
	/// layers such as HUD, ship and UI. They are plain sequential values, not bit flags, so they
	/// cannot be combined: OwnerPlayer | OtherPlayer gives 3, which is NpcShip.
	/// </summary>
	[ProtoContract(Name = @"SceneCameraAnimationClipFilterType")]
	public enum SceneCameraAnimationClipFilterType
	{
		/// <summary>
		/// None is 0, so a field that is left unset or default-initialized reads as None.
		/// </summary>
		[ProtoEnum(Name = @"SceneCameraAnimationClipFilterType_None", Value = 0)]
		SceneCameraAnimationClipFilterType_None = 0,
		[ProtoEnum(Name = @"SceneCameraAnimationClipFilterType_OwnerPlayer", Value = 1)]
		SceneCameraAnimationClipFilterType_OwnerPlayer = 1,
		[ProtoEnum(Name = @"SceneCameraAnimationClipFilterType_OtherPlayer", Value = 2)]
		SceneCameraAnimationClipFilterType_OtherPlayer = 2,
		[ProtoEnum(Name = @"SceneCameraAnimationClipFilterType_NpcShip", Value = 3)]
		SceneCameraAnimationClipFilterType_NpcShip = 3,
		[ProtoEnum(Name = @"SceneCameraAnimationClipFilterType_RefNameMatch", Value = 4)]
		SceneCameraAnimationClipFilterType_RefNameMatch = 4,
		[ProtoEnum(Name = @"SceneCameraAnimationClipFilterType_SpaceStation", Value = 5)]
		SceneCameraAnimationClipFilterType_SpaceStation = 5,
		[ProtoEnum(Name = @"SceneCameraAnimationClipFilterType_StarGate", Value = 6)]
		SceneCameraAnimationClipFilterType_StarGate = 6,
		[ProtoEnum(Name = @"SceneCameraAnimationClipFilterType_SceneObject", Value = 7)]
		SceneCameraAnimationClipFilterType_SceneObject = 7,
		[ProtoEnum(Name = @"SceneCameraAnimationClipFilterType_SimpleObject", Value = 8)]
		SceneCameraAnimationClipFilterType_SimpleObject = 8,
		[ProtoEnum(Name = @"SceneCameraAnimationClipFilterType_BulletObject", Value = 9)]
		SceneCameraAnimationClipFilterType_BulletObject = 9,
		[ProtoEnum(Name = @"SceneCameraAnimationClipFilterType_HudLayer", Value = 10)]
		SceneCameraAnimationClipFilterType_HudLayer = 10,
		[ProtoEnum(Name = @"SceneCameraAnimationClipFilterType_CelestialLayer", Value = 11)]
		SceneCameraAnimationClipFilterType_CelestialLayer = 11,
		[ProtoEnum(Name = @"SceneCameraAnimationClipFilterType_ShipLayer", Value = 12)]
		SceneCameraAnimationClipFilterType_ShipLayer = 12,
		[ProtoEnum(Name = @"SceneCameraAnimationClipFilterType_UILayer", Value = 13)]
		SceneCameraAnimationClipFilterType_UILayer = 13,
		[ProtoEnum(Name = @"SceneCameraAnimationClipFilterType_AllLayer", Value = 14)]
		SceneCameraAnimationClipFilterType_AllLayer = 14,
		/// <summary>
		/// PlantLikeBuilding takes 15 after AllLayer at 14, so the values run from 0 to 15 with no
		/// gaps.
		/// </summary>
		[ProtoEnum(Name = @"SceneCameraAnimationClipFilterType_PlantLikeBuilding", Value = 15)]
		SceneCameraAnimationClipFilterType_PlantLikeBuilding = 15,
	}
	
	/// <summary>
	/// Values run from 0 to 9 with None at 0, so an unset event field reads as None rather than as
	/// a real event.
	/// </summary>
	[ProtoContract(Name = @"SceneEvent")]
	public enum SceneEvent
	{
		[ProtoEnum(Name = @"SceneEvent_None", Value = 0)]
		SceneEvent_None = 0,
		[ProtoEnum(Name = @"SceneEvent_Enter", Value = 1)]
		SceneEvent_Enter = 1,
		[ProtoEnum(Name = @"SceneEvent_leave", Value = 2)]
		SceneEvent_leave = 2,
		[ProtoEnum(Name = @"SceneEvent_InvestigationEnd", Value = 3)]
		SceneEvent_InvestigationEnd = 3,
		[ProtoEnum(Name = @"SceneEvent_NpcTalkerEnd", Value = 4)]
		SceneEvent_NpcTalkerEnd = 4,
		[ProtoEnum(Name = @"SceneEvent_MonsterTeamClear", Value = 5)]
		SceneEvent_MonsterTeamClear = 5,
		[ProtoEnum(Name = @"SceneEvent_ConveyEnd", Value = 6)]
		SceneEvent_ConveyEnd = 6,
		[ProtoEnum(Name = @"SceneEvent_WormholeExploreComplete", Value = 7)]
		SceneEvent_WormholeExploreComplete = 7,
		[ProtoEnum(Name = @"SceneEvent_TimeProcessEnd", Value = 8)]
		SceneEvent_TimeProcessEnd = 8,
		[ProtoEnum(Name = @"SceneEvent_RareWormholeExploreComplete", Value = 9)]
		SceneEvent_RareWormholeExploreComplete = 9,
	}
	
	/// <summary>
	/// Unlike the other two enums, numbering starts at 1 and there is no None member, so 0, the
	/// default for an unset field, matches no member here.
	/// </summary>
	[ProtoContract(Name = @"SceneScreenEffectType")]
	public enum SceneScreenEffectType
	{
		[ProtoEnum(Name = @"SceneScreenEffectType_FireBurning", Value = 1)]
		SceneScreenEffectType_FireBurning = 1,
		/// <summary>
		/// Max is 2, one past FireBurning, which is the only effect member.
		/// </summary>
		[ProtoEnum(Name = @"SceneScreenEffectType_Max", Value = 2)]
		SceneScreenEffectType_Max = 2,
	}
	
}
