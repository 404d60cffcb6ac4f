/*
 * Declares a protobuf-net enum contract with 104 members. Their explicit values run from 1 through
 * 104 with no gaps and no zero. Each member pairs a C# constant with a ProtoEnum attribute that
 * repeats the same name and number, so a serialized message holds only the number and the name is
 * the contract label. Identifier prefixes sort the members into BGM families, start/loop/end
 * triples, and quest, hangar, production, crack, voice, UI and development entries. The type holds
 * no methods or state; any meaning comes from code that stores or switches on these values.
 */
namespace EllaLio.ConfigData
{
  using global::System;
  using global::ProtoBuf;
  using global::ProtoBuf.Meta;
  using global::System.Collections.Generic;
  
  /// <summary>
  /// The contract name is set explicitly to the type name, so renaming the C# enum keeps the same
  /// contract label as long as this string is kept. No member has value 0, yet
  /// default(LogicalSoundResTableID) is 0. An unset field or a new array element of this type
  /// therefore matches none of the listed members.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"LogicalSoundResTableID")]
  public enum LogicalSoundResTableID
  {
    /// <summary>
    /// Each ProtoEnum Value below equals the C# constant beside it, and the two must stay identical
    /// because the attribute decides the serialized number. For example, LoginBGMResFullPath is
    /// written as 1, and data read back with 1 maps to this member.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_LoginBGMResFullPath", Value=1)]
    LogicalSoundResTableID_LoginBGMResFullPath = 1,
    /// <summary>
    /// Entries 2 to 6 form one family with the suffixes NEF, RS, RE, ECD and USG. Because every
    /// value is explicit, reordering these lines changes nothing on the wire. Changing a number,
    /// however, makes previously stored 2 to 6 resolve to different members.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_SpaceStationBGM_NEFResFullPath", Value=2)]
    LogicalSoundResTableID_SpaceStationBGM_NEFResFullPath = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_SpaceStationBGM_RSResFullPath", Value=3)]
    LogicalSoundResTableID_SpaceStationBGM_RSResFullPath = 3,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_SpaceStationBGM_REResFullPath", Value=4)]
    LogicalSoundResTableID_SpaceStationBGM_REResFullPath = 4,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_SpaceStationBGM_ECDResFullPath", Value=5)]
    LogicalSoundResTableID_SpaceStationBGM_ECDResFullPath = 5,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_SpaceStationBGM_USGResFullPath", Value=6)]
    LogicalSoundResTableID_SpaceStationBGM_USGResFullPath = 6,
    /// <summary>
    /// Nine GEN entries occupy 7 through 15 in order, so GEN n has value n + 6: GEN4 is 10 and GEN9
    /// is 15. Nothing in the enum enforces that relation. A tenth entry here would still need an
    /// unused number such as 105, because 16 is already taken.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_InSpaceBGM_GEN1ResFullPath", Value=7)]
    LogicalSoundResTableID_InSpaceBGM_GEN1ResFullPath = 7,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_InSpaceBGM_GEN2ResFullPath", Value=8)]
    LogicalSoundResTableID_InSpaceBGM_GEN2ResFullPath = 8,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_InSpaceBGM_GEN3ResFullPath", Value=9)]
    LogicalSoundResTableID_InSpaceBGM_GEN3ResFullPath = 9,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_InSpaceBGM_GEN4ResFullPath", Value=10)]
    LogicalSoundResTableID_InSpaceBGM_GEN4ResFullPath = 10,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_InSpaceBGM_GEN5ResFullPath", Value=11)]
    LogicalSoundResTableID_InSpaceBGM_GEN5ResFullPath = 11,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_InSpaceBGM_GEN6ResFullPath", Value=12)]
    LogicalSoundResTableID_InSpaceBGM_GEN6ResFullPath = 12,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_InSpaceBGM_GEN7ResFullPath", Value=13)]
    LogicalSoundResTableID_InSpaceBGM_GEN7ResFullPath = 13,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_InSpaceBGM_GEN8ResFullPath", Value=14)]
    LogicalSoundResTableID_InSpaceBGM_GEN8ResFullPath = 14,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_InSpaceBGM_GEN9ResFullPath", Value=15)]
    LogicalSoundResTableID_InSpaceBGM_GEN9ResFullPath = 15,
    /// <summary>
    /// The battle family spans 16 through 24, with six suffixed entries at 16 to 21 and then three
    /// GEN entries at 22 to 24. It includes AR at 20, which the 2 to 6 family lacks, so the two
    /// families are not parallel by a fixed offset. NEF is 2 and 16 (offset 14), but USG is 6 and
    /// 21 (offset 15).
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_BattleBGM_NEFResFullPath", Value=16)]
    LogicalSoundResTableID_BattleBGM_NEFResFullPath = 16,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_BattleBGM_RSResFullPath", Value=17)]
    LogicalSoundResTableID_BattleBGM_RSResFullPath = 17,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_BattleBGM_REResFullPath", Value=18)]
    LogicalSoundResTableID_BattleBGM_REResFullPath = 18,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_BattleBGM_ECDResFullPath", Value=19)]
    LogicalSoundResTableID_BattleBGM_ECDResFullPath = 19,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_BattleBGM_ARResFullPath", Value=20)]
    LogicalSoundResTableID_BattleBGM_ARResFullPath = 20,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_BattleBGM_USGResFullPath", Value=21)]
    LogicalSoundResTableID_BattleBGM_USGResFullPath = 21,
    /// <summary>
    /// The battle GEN entries stop at GEN3 (24), while the in-space family runs to GEN9. A battle
    /// GEN4 could not take 25, which already belongs to the jump start entry.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_BattleBGM_GEN1ResFullPath", Value=22)]
    LogicalSoundResTableID_BattleBGM_GEN1ResFullPath = 22,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_BattleBGM_GEN2ResFullPath", Value=23)]
    LogicalSoundResTableID_BattleBGM_GEN2ResFullPath = 23,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_BattleBGM_GEN3ResFullPath", Value=24)]
    LogicalSoundResTableID_BattleBGM_GEN3ResFullPath = 24,
    /// <summary>
    /// Values 25, 26 and 27 form a start, loop and end triple. The teleport triple at 88 to 90
    /// follows the same naming but sits elsewhere, so the two triples do not share a base: one
    /// starts at 25, the other at 88.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_JumpStartAudioResFullPath", Value=25)]
    LogicalSoundResTableID_JumpStartAudioResFullPath = 25,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_JumpLoopAudioResFullPath", Value=26)]
    LogicalSoundResTableID_JumpLoopAudioResFullPath = 26,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_JumpEndAudioResFullPath", Value=27)]
    LogicalSoundResTableID_JumpEndAudioResFullPath = 27,
    /// <summary>
    /// EngineLoopAudioResFullPath at 28 directly follows the jump triple numerically but is a
    /// single entry, not a fourth step of that triple.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_EngineLoopAudioResFullPath", Value=28)]
    LogicalSoundResTableID_EngineLoopAudioResFullPath = 28,
    /// <summary>
    /// The ResFullPath suffix appears on exactly 1 to 37 and 88 to 92. The suffix is only part of
    /// the identifier and has no effect on how a value serializes.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_QuestCompleteAudioResFullPath", Value=29)]
    LogicalSoundResTableID_QuestCompleteAudioResFullPath = 29,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_QuestPopAudioResFullPath", Value=30)]
    LogicalSoundResTableID_QuestPopAudioResFullPath = 30,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_NPCChatOpenAudioResFullPath", Value=31)]
    LogicalSoundResTableID_NPCChatOpenAudioResFullPath = 31,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_ErrorAudioResFullPath", Value=32)]
    LogicalSoundResTableID_ErrorAudioResFullPath = 32,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_NPCTalkerOpenAudioResFullPath", Value=33)]
    LogicalSoundResTableID_NPCTalkerOpenAudioResFullPath = 33,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_ChangeEquipAudioResFullPath", Value=34)]
    LogicalSoundResTableID_ChangeEquipAudioResFullPath = 34,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_UnloadEquipAudioResFullPath", Value=35)]
    LogicalSoundResTableID_UnloadEquipAudioResFullPath = 35,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_PlayerLevelUpAudioResFullPath", Value=36)]
    LogicalSoundResTableID_PlayerLevelUpAudioResFullPath = 36,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_CaptainLevelUpAudioResFullPath", Value=37)]
    LogicalSoundResTableID_CaptainLevelUpAudioResFullPath = 37,
    /// <summary>
    /// From 38 through 87, and again from 93 to the end, the identifiers drop the ResFullPath
    /// suffix.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_SolarSystemLockTarget", Value=38)]
    LogicalSoundResTableID_SolarSystemLockTarget = 38,
    /// <summary>
    /// Values 39 to 42 share the ShipHangar prefix, and 43 to 44 share ShipHangarItemStore. Members
    /// 41 and 42 have change and unload names like 34 and 35 under another prefix, but they are
    /// distinct values that compare unequal.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_ShipHangar_DockLoop", Value=39)]
    LogicalSoundResTableID_ShipHangar_DockLoop = 39,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_ShipHangar_PutInDock", Value=40)]
    LogicalSoundResTableID_ShipHangar_PutInDock = 40,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_ShipHangar_ChangeEquip", Value=41)]
    LogicalSoundResTableID_ShipHangar_ChangeEquip = 41,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_ShipHangar_UnloadEquip", Value=42)]
    LogicalSoundResTableID_ShipHangar_UnloadEquip = 42,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_ShipHangarItemStore_DestoryItem", Value=43)]
    LogicalSoundResTableID_ShipHangarItemStore_DestoryItem = 43,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_ShipHangarItemStore_TransferedItem", Value=44)]
    LogicalSoundResTableID_ShipHangarItemStore_TransferedItem = 44,
    /// <summary>
    /// Shop_ItemSale at 45 stands alone, and the Produce prefix covers 46 to 48. ProducingOnEnterUI
    /// (48) is a separate value from Producing (47), so a switch that should treat them alike must
    /// list both numbers.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_Shop_ItemSale", Value=45)]
    LogicalSoundResTableID_Shop_ItemSale = 45,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_Produce_PutInPrint", Value=46)]
    LogicalSoundResTableID_Produce_PutInPrint = 46,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_Produce_Producing", Value=47)]
    LogicalSoundResTableID_Produce_Producing = 47,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_Produce_ProducingOnEnterUI", Value=48)]
    LogicalSoundResTableID_Produce_ProducingOnEnterUI = 48,
    /// <summary>
    /// Chip entries take 49 and 50, Char entries take 51 and 52, and Chat_Relive takes 53. Each
    /// prefix is a small contiguous block.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_Chip_PutIn", Value=49)]
    LogicalSoundResTableID_Chip_PutIn = 49,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_Chip_Unload", Value=50)]
    LogicalSoundResTableID_Chip_Unload = 50,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_Char_SkillLevelUp", Value=51)]
    LogicalSoundResTableID_Char_SkillLevelUp = 51,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_Char_AddPoint", Value=52)]
    LogicalSoundResTableID_Char_AddPoint = 52,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_Chat_Relive", Value=53)]
    LogicalSoundResTableID_Chat_Relive = 53,
    /// <summary>
    /// Quest_NewQuestGet (54) and Quest_QuestComplete (55) are separate members from
    /// QuestPopAudioResFullPath (30) and QuestCompleteAudioResFullPath (29). The similar names do
    /// not make them aliases, and comparison by value treats them as unrelated.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_Quest_NewQuestGet", Value=54)]
    LogicalSoundResTableID_Quest_NewQuestGet = 54,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_Quest_QuestComplete", Value=55)]
    LogicalSoundResTableID_Quest_QuestComplete = 55,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_Item_NewCaptainGet", Value=56)]
    LogicalSoundResTableID_Item_NewCaptainGet = 56,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_Item_NewShipGet", Value=57)]
    LogicalSoundResTableID_Item_NewShipGet = 57,
    /// <summary>
    /// The Crack prefix runs 58 through 65 as one contiguous block of eight. GetItem (64) and
    /// GetItemRare (65) are separate members.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_Crack_AddToCrackList", Value=58)]
    LogicalSoundResTableID_Crack_AddToCrackList = 58,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_Crack_StartCraking", Value=59)]
    LogicalSoundResTableID_Crack_StartCraking = 59,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_Crack_Cracking", Value=60)]
    LogicalSoundResTableID_Crack_Cracking = 60,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_Crack_CrackEnd", Value=61)]
    LogicalSoundResTableID_Crack_CrackEnd = 61,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_Crack_BoxCracked", Value=62)]
    LogicalSoundResTableID_Crack_BoxCracked = 62,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_Crack_BoxOpen", Value=63)]
    LogicalSoundResTableID_Crack_BoxOpen = 63,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_Crack_GetItem", Value=64)]
    LogicalSoundResTableID_Crack_GetItem = 64,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_Crack_GetItemRare", Value=65)]
    LogicalSoundResTableID_Crack_GetItemRare = 65,
    /// <summary>
    /// The AudioVoice prefix covers 21 consecutive members, 66 through 86. As the enum stands, a
    /// range test for that prefix is 66 &lt;= v &lt;= 86, since 87 begins the UI entry.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_AudioVoice_LockTarget", Value=66)]
    LogicalSoundResTableID_AudioVoice_LockTarget = 66,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_AudioVoice_JumpPrepare", Value=67)]
    LogicalSoundResTableID_AudioVoice_JumpPrepare = 67,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_AudioVoice_StartJump", Value=68)]
    LogicalSoundResTableID_AudioVoice_StartJump = 68,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_AudioVoice_EndJump", Value=69)]
    LogicalSoundResTableID_AudioVoice_EndJump = 69,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_AudioVoice_ForbidJump", Value=70)]
    LogicalSoundResTableID_AudioVoice_ForbidJump = 70,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_AudioVoice_BegionEnterSpaceStation", Value=71)]
    LogicalSoundResTableID_AudioVoice_BegionEnterSpaceStation = 71,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_AudioVoice_EnterSpaceStation", Value=72)]
    LogicalSoundResTableID_AudioVoice_EnterSpaceStation = 72,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_AudioVoice_MoveCloseToTarget", Value=73)]
    LogicalSoundResTableID_AudioVoice_MoveCloseToTarget = 73,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_AudioVoice_MoveAwayFromTarget", Value=74)]
    LogicalSoundResTableID_AudioVoice_MoveAwayFromTarget = 74,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_AudioVoice_MoveArroundTarget", Value=75)]
    LogicalSoundResTableID_AudioVoice_MoveArroundTarget = 75,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_AudioVoice_NotEnoughEnergy", Value=76)]
    LogicalSoundResTableID_AudioVoice_NotEnoughEnergy = 76,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_AudioVoice_NotEnoughAmmo", Value=77)]
    LogicalSoundResTableID_AudioVoice_NotEnoughAmmo = 77,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_AudioVoice_TargetOutofRange", Value=78)]
    LogicalSoundResTableID_AudioVoice_TargetOutofRange = 78,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_AudioVoice_SuperWeaponCDEnd", Value=79)]
    LogicalSoundResTableID_AudioVoice_SuperWeaponCDEnd = 79,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_AudioVoice_NavigateDestSet", Value=80)]
    LogicalSoundResTableID_AudioVoice_NavigateDestSet = 80,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_AudioVoice_BeginAutoFight", Value=81)]
    LogicalSoundResTableID_AudioVoice_BeginAutoFight = 81,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_AudioVoice_StopAutoFight", Value=82)]
    LogicalSoundResTableID_AudioVoice_StopAutoFight = 82,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_AudioVoice_InteractWithTarget", Value=83)]
    LogicalSoundResTableID_AudioVoice_InteractWithTarget = 83,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_AudioVoice_SelfShipLowHP", Value=84)]
    LogicalSoundResTableID_AudioVoice_SelfShipLowHP = 84,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_AudioVoice_SelfShipDestoryed", Value=85)]
    LogicalSoundResTableID_AudioVoice_SelfShipDestoryed = 85,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_AudioVoice_InvisibleStart", Value=86)]
    LogicalSoundResTableID_AudioVoice_InvisibleStart = 86,
    /// <summary>
    /// UI_ClickNormal at 87 is the only member with the UI prefix.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_UI_ClickNormal", Value=87)]
    LogicalSoundResTableID_UI_ClickNormal = 87,
    /// <summary>
    /// The teleport start, loop and end entries take 88 to 90. UseStarGate (91) and
    /// BuyItemInNpcShop (92) are the last members carrying the ResFullPath suffix.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_TeleportStartAudioResFullPath", Value=88)]
    LogicalSoundResTableID_TeleportStartAudioResFullPath = 88,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_TeleportLoopAudioResFullPath", Value=89)]
    LogicalSoundResTableID_TeleportLoopAudioResFullPath = 89,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_TeleportEndAudioResFullPath", Value=90)]
    LogicalSoundResTableID_TeleportEndAudioResFullPath = 90,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_UseStarGateAudioResFullPath", Value=91)]
    LogicalSoundResTableID_UseStarGateAudioResFullPath = 91,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_BuyItemInNpcShopAudioResFullPath", Value=92)]
    LogicalSoundResTableID_BuyItemInNpcShopAudioResFullPath = 92,
    /// <summary>
    /// SailReportOpen (93) and the StarDataRecover block (94 to 97) follow the unsuffixed naming.
    /// The StarDataRecover block has four steps, from Open to Done.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_SailReportOpen", Value=93)]
    LogicalSoundResTableID_SailReportOpen = 93,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_StarDataRecover_Open", Value=94)]
    LogicalSoundResTableID_StarDataRecover_Open = 94,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_StarDataRecover_Move", Value=95)]
    LogicalSoundResTableID_StarDataRecover_Move = 95,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_StarDataRecover_AutoMove", Value=96)]
    LogicalSoundResTableID_StarDataRecover_AutoMove = 96,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_StarDataRecover_Done", Value=97)]
    LogicalSoundResTableID_StarDataRecover_Done = 97,
    /// <summary>
    /// FlagShipTeleport entries 98 to 100 have StartCharging, ChargingFinish and ChargingFail
    /// names. Their values are separate from the teleport triple at 88 to 90.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_FlagShipTeleportStartCharging", Value=98)]
    LogicalSoundResTableID_FlagShipTeleportStartCharging = 98,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_FlagShipTeleportChargingFinish", Value=99)]
    LogicalSoundResTableID_FlagShipTeleportChargingFinish = 99,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_FlagShipTeleportChargingFail", Value=100)]
    LogicalSoundResTableID_FlagShipTeleportChargingFail = 100,
    /// <summary>
    /// The Development entries at 101 to 104 close the enum. Since 104 is the highest value, a new
    /// member appended after it takes 105. Reusing a removed number would make older serialized
    /// data decode as the new member.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_DevelopmentNormal", Value=101)]
    LogicalSoundResTableID_DevelopmentNormal = 101,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_DevelopmentInProcess", Value=102)]
    LogicalSoundResTableID_DevelopmentInProcess = 102,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_DevelopmentReady", Value=103)]
    LogicalSoundResTableID_DevelopmentReady = 103,
    [global::ProtoBuf.ProtoEnum(Name=@"LogicalSoundResTableID_DevelopmentTransformation", Value=104)]
    LogicalSoundResTableID_DevelopmentTransformation = 104
  }
  
}
