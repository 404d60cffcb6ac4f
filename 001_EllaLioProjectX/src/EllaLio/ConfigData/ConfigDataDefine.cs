/*
 * Declares four protobuf-net enums: kinds of tactical equipment effect, technology categories, a
 * test marker, and conditions for user guide steps. Each type's ProtoContract name equals its C#
 * name. Each member's ProtoEnum name and value equal its own name and constant, so the schema view
 * and the C# view of every value agree. In every type the members count up from 1 with no gaps and
 * none is 0, so a zero-initialized field of any of these types holds no named member. The types
 * share no state and need no call order.
 */
namespace EllaLio.ConfigData
{
    /// <summary>
    /// Members run from 1 to 32 with no gaps, so for this type a test such as value &gt;= 1
    /// &amp;&amp; value &lt;= 32 gives the same answer as Enum.IsDefined. A stored 33 would cast to
    /// an unnamed value. Each member name repeats the type name as a prefix. This keeps names
    /// distinct across the enums in this namespace, which protobuf needs because enum value names
    /// in a .proto file share the enclosing scope.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"TacticalEquipFunctionType")]
    public enum TacticalEquipFunctionType
    {
        /// <summary>
        /// The attribute repeats the constant's name and number. Editing one without the other
        /// makes the declared wire value and the C# value disagree, so the two are changed
        /// together.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"TacticalEquipFunctionType_IncByNeadbyDeadThenAttachBuf", Value = 1)]
        TacticalEquipFunctionType_IncByNeadbyDeadThenAttachBuf = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"TacticalEquipFunctionType_AttachBufBySupperEnergyFull", Value = 2)]
        TacticalEquipFunctionType_AttachBufBySupperEnergyFull = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"TacticalEquipFunctionType_AttachBufAndInvisibleByArmorPercent", Value = 3)]
        TacticalEquipFunctionType_AttachBufAndInvisibleByArmorPercent = 3,
        /// <summary>
        /// Members starting with ProvideFinalex or ProvideFinalEx sit at 4, 6, 7, 12, 13, 24, 26,
        /// 31 and 32, interleaved with other kinds. No numeric range picks out that family, so code
        /// tells these members apart by whole value.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"TacticalEquipFunctionType_ProvideFinalexByTargetDitance", Value = 4)]
        TacticalEquipFunctionType_ProvideFinalexByTargetDitance = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"TacticalEquipFunctionType_AttachBuff2SelfByAttackCritical", Value = 5)]
        TacticalEquipFunctionType_AttachBuff2SelfByAttackCritical = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"TacticalEquipFunctionType_ProvideFinalexBySelfEnergy", Value = 6)]
        TacticalEquipFunctionType_ProvideFinalexBySelfEnergy = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"TacticalEquipFunctionType_ProvideFinalExBySelfSpeed", Value = 7)]
        TacticalEquipFunctionType_ProvideFinalExBySelfSpeed = 7,
        [global::ProtoBuf.ProtoEnum(Name = @"TacticalEquipFunctionType_AddShiledAndBuffByArmor", Value = 8)]
        TacticalEquipFunctionType_AddShiledAndBuffByArmor = 8,
        /// <summary>
        /// Members 9, 15, 20 and 30 all end in ByKillingHit, yet each holds its own number, so
        /// matching one of them never matches the others.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"TacticalEquipFunctionType_RecoverySuperEnergyByKillingHit", Value = 9)]
        TacticalEquipFunctionType_RecoverySuperEnergyByKillingHit = 9,
        [global::ProtoBuf.ProtoEnum(Name = @"TacticalEquipFunctionType_AttachBuffByNotBeHitForAWhile", Value = 10)]
        TacticalEquipFunctionType_AttachBuffByNotBeHitForAWhile = 10,
        /// <summary>
        /// Members 11, 18, 21, 27 and 29 end in EquipLaunch. Their numbers are scattered in the
        /// same way as the ProvideFinalex family, so a range test cannot pick them out either.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"TacticalEquipFunctionType_IncBuff2AttachBuffByWeaponEquipLaunch", Value = 11)]
        TacticalEquipFunctionType_IncBuff2AttachBuffByWeaponEquipLaunch = 11,
        [global::ProtoBuf.ProtoEnum(Name = @"TacticalEquipFunctionType_ProvideFinalexBySelfShield", Value = 12)]
        TacticalEquipFunctionType_ProvideFinalexBySelfShield = 12,
        [global::ProtoBuf.ProtoEnum(Name = @"TacticalEquipFunctionType_ProvideFinalexBySpeedOverload", Value = 13)]
        TacticalEquipFunctionType_ProvideFinalexBySpeedOverload = 13,
        [global::ProtoBuf.ProtoEnum(Name = @"TacticalEquipFunctionType_InvisibleAndCleanPlasmaCDAndAttachBufByArmorPercent", Value = 14)]
        TacticalEquipFunctionType_InvisibleAndCleanPlasmaCDAndAttachBufByArmorPercent = 14,
        [global::ProtoBuf.ProtoEnum(Name = @"TacticalEquipFunctionType_AttachBufByKillingHit", Value = 15)]
        TacticalEquipFunctionType_AttachBufByKillingHit = 15,
        [global::ProtoBuf.ProtoEnum(Name = @"TacticalEquipFunctionType_AddShiledExBufByCostEnergy", Value = 16)]
        TacticalEquipFunctionType_AddShiledExBufByCostEnergy = 16,
        [global::ProtoBuf.ProtoEnum(Name = @"TacticalEquipFunctionType_AttachBufByEnergyPercent", Value = 17)]
        TacticalEquipFunctionType_AttachBufByEnergyPercent = 17,
        [global::ProtoBuf.ProtoEnum(Name = @"TacticalEquipFunctionType_IncBufRecovryShieldOnDetachByWeaponEquipLaunch", Value = 18)]
        TacticalEquipFunctionType_IncBufRecovryShieldOnDetachByWeaponEquipLaunch = 18,
        [global::ProtoBuf.ProtoEnum(Name = @"TacticalEquipFunctionType_AttachBuf2SelfByEnergyAndShieldPercent", Value = 19)]
        TacticalEquipFunctionType_AttachBuf2SelfByEnergyAndShieldPercent = 19,
        [global::ProtoBuf.ProtoEnum(Name = @"TacticalEquipFunctionType_ReduceCDByKillingHit", Value = 20)]
        TacticalEquipFunctionType_ReduceCDByKillingHit = 20,
        [global::ProtoBuf.ProtoEnum(Name = @"TacticalEquipFunctionType_IncBufRecoveryEnergyOnNextMakeDamageByWeaponEquipLaunch", Value = 21)]
        TacticalEquipFunctionType_IncBufRecoveryEnergyOnNextMakeDamageByWeaponEquipLaunch = 21,
        [global::ProtoBuf.ProtoEnum(Name = @"TacticalEquipFunctionType_AttachBufByShieldPercent", Value = 22)]
        TacticalEquipFunctionType_AttachBufByShieldPercent = 22,
        /// <summary>
        /// This name differs from member 11 only in WeaponLaunch versus WeaponEquipLaunch. The two
        /// are distinct values, 11 and 23, not aliases of one number.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"TacticalEquipFunctionType_IncBuff2AttachBuffByWeaponLaunch", Value = 23)]
        TacticalEquipFunctionType_IncBuff2AttachBuffByWeaponLaunch = 23,
        [global::ProtoBuf.ProtoEnum(Name = @"TacticalEquipFunctionType_ProvideFinalexBySpeedOverPercent", Value = 24)]
        TacticalEquipFunctionType_ProvideFinalexBySpeedOverPercent = 24,
        [global::ProtoBuf.ProtoEnum(Name = @"TacticalEquipFunctionType_KeepingInvisibleForWeaponLaunch", Value = 25)]
        TacticalEquipFunctionType_KeepingInvisibleForWeaponLaunch = 25,
        [global::ProtoBuf.ProtoEnum(Name = @"TacticalEquipFunctionType_ProvideFinalexByTargetShieldPercent", Value = 26)]
        TacticalEquipFunctionType_ProvideFinalexByTargetShieldPercent = 26,
        [global::ProtoBuf.ProtoEnum(Name = @"TacticalEquipFunctionType_ReduceCDByWeaponEquipLaunch", Value = 27)]
        TacticalEquipFunctionType_ReduceCDByWeaponEquipLaunch = 27,
        [global::ProtoBuf.ProtoEnum(Name = @"TacticalEquipFunctionType_AttachBuf2SelfByDodge", Value = 28)]
        TacticalEquipFunctionType_AttachBuf2SelfByDodge = 28,
        [global::ProtoBuf.ProtoEnum(Name = @"TacticalEquipFunctionType_IncBufRecovryShieldOnDetachByShieldRepairEquipLaunch", Value = 29)]
        TacticalEquipFunctionType_IncBufRecovryShieldOnDetachByShieldRepairEquipLaunch = 29,
        [global::ProtoBuf.ProtoEnum(Name = @"TacticalEquipFunctionType_RecoveryShipEnergyByKillingHit", Value = 30)]
        TacticalEquipFunctionType_RecoveryShipEnergyByKillingHit = 30,
        [global::ProtoBuf.ProtoEnum(Name = @"TacticalEquipFunctionType_ProvideFinalexByLocalTargetCount", Value = 31)]
        TacticalEquipFunctionType_ProvideFinalexByLocalTargetCount = 31,
        /// <summary>
        /// As the last and highest member, 32 is the upper bound for any range test over this type.
        /// A member added after it raises that bound.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"TacticalEquipFunctionType_ProvideFinalexByTargetSpeed", Value = 32)]
        TacticalEquipFunctionType_ProvideFinalexByTargetSpeed = 32
    }
    /// <summary>
    /// Six categories numbered 1 to 6 with no gaps. A zero-initialized TechType field holds none of
    /// them, so 0 can be told apart from every declared category.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"TechType")]
    public enum TechType
    {
        [global::ProtoBuf.ProtoEnum(Name = @"TechType_Ship", Value = 1)]
        TechType_Ship = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"TechType_Weapon", Value = 2)]
        TechType_Weapon = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"TechType_Engineering", Value = 3)]
        TechType_Engineering = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"TechType_Electronics", Value = 4)]
        TechType_Electronics = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"TechType_Produce", Value = 5)]
        TechType_Produce = 5,
        /// <summary>
        /// 6 is the highest value, so a raw number above it casts to an unnamed TechType.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"TechType_HiredCaptain", Value = 6)]
        TechType_HiredCaptain = 6
    }

    /// <summary>
    /// Holds a single member at 1, so 1 is the only named value and default(TestEnumType) is the
    /// unnamed 0.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"TestEnumType")]
    public enum TestEnumType
    {
        [global::ProtoBuf.ProtoEnum(Name = @"TestEnumType_PropertiesModify", Value = 1)]
        TestEnumType_PropertiesModify = 1
    }
    /// <summary>
    /// Conditions numbered 1 to 29 with no gaps. Several come as pairs that test one fact in
    /// opposite ways: 1 and 2, 3 and 4, 7 and 8, 9 and 10, and 11 and 12. Within this enum, the
    /// direction of such a test is part of the member itself.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"UserGuideConditionType")]
    public enum UserGuideConditionType
    {
        /// <summary>
        /// LevelGreater and LevelLess name opposite comparisons. This enum does not fix whether an
        /// equal level satisfies either one.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"UserGuideConditionType_LevelGreater", Value = 1)]
        UserGuideConditionType_LevelGreater = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"UserGuideConditionType_LevelLess", Value = 2)]
        UserGuideConditionType_LevelLess = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"UserGuideConditionType_QuestFinished", Value = 3)]
        UserGuideConditionType_QuestFinished = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"UserGuideConditionType_QuestNotFinished", Value = 4)]
        UserGuideConditionType_QuestNotFinished = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"UserGuideConditionType_GuideStepFinished", Value = 5)]
        UserGuideConditionType_GuideStepFinished = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"UserGuideConditionType_WithMotherShip", Value = 6)]
        UserGuideConditionType_WithMotherShip = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"UserGuideConditionType_TechFinished", Value = 7)]
        UserGuideConditionType_TechFinished = 7,
        [global::ProtoBuf.ProtoEnum(Name = @"UserGuideConditionType_TechNotFinished", Value = 8)]
        UserGuideConditionType_TechNotFinished = 8,
        [global::ProtoBuf.ProtoEnum(Name = @"UserGuideConditionType_LicenseFinished", Value = 9)]
        UserGuideConditionType_LicenseFinished = 9,
        [global::ProtoBuf.ProtoEnum(Name = @"UserGuideConditionType_LicenseNotFinished", Value = 10)]
        UserGuideConditionType_LicenseNotFinished = 10,
        [global::ProtoBuf.ProtoEnum(Name = @"UserGuideConditionType_SkillFinished", Value = 11)]
        UserGuideConditionType_SkillFinished = 11,
        [global::ProtoBuf.ProtoEnum(Name = @"UserGuideConditionType_SkillNotFinished", Value = 12)]
        UserGuideConditionType_SkillNotFinished = 12,
        /// <summary>
        /// StoreHasItem at 13 and StoreHasAnyItem at 28 are distinct numbers. Swapping them in
        /// stored config changes which member is read back.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"UserGuideConditionType_StoreHasItem", Value = 13)]
        UserGuideConditionType_StoreHasItem = 13,
        [global::ProtoBuf.ProtoEnum(Name = @"UserGuideConditionType_SceneId", Value = 14)]
        UserGuideConditionType_SceneId = 14,
        [global::ProtoBuf.ProtoEnum(Name = @"UserGuideConditionType_AcceptQuest", Value = 15)]
        UserGuideConditionType_AcceptQuest = 15,
        [global::ProtoBuf.ProtoEnum(Name = @"UserGuideConditionType_NpcChatDialogEnd", Value = 16)]
        UserGuideConditionType_NpcChatDialogEnd = 16,
        [global::ProtoBuf.ProtoEnum(Name = @"UserGuideConditionType_TextNotice", Value = 17)]
        UserGuideConditionType_TextNotice = 17,
        /// <summary>
        /// QuestUnaccepted at 18 is separate from QuestNotFinished at 4, and neither name implies
        /// the other. The two numbers are not interchangeable in stored data.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"UserGuideConditionType_QuestUnaccepted", Value = 18)]
        UserGuideConditionType_QuestUnaccepted = 18,
        [global::ProtoBuf.ProtoEnum(Name = @"UserGuideConditionType_LicenseUpgradeState", Value = 19)]
        UserGuideConditionType_LicenseUpgradeState = 19,
        [global::ProtoBuf.ProtoEnum(Name = @"UserGuideConditionType_InSpace", Value = 20)]
        UserGuideConditionType_InSpace = 20,
        [global::ProtoBuf.ProtoEnum(Name = @"UserGuideConditionType_IsQuestListUITaskStop", Value = 21)]
        UserGuideConditionType_IsQuestListUITaskStop = 21,
        [global::ProtoBuf.ProtoEnum(Name = @"UserGuideConditionType_IsSolarSytemUIAvailable", Value = 22)]
        UserGuideConditionType_IsSolarSytemUIAvailable = 22,
        [global::ProtoBuf.ProtoEnum(Name = @"UserGuideConditionType_IsQuestWaitForComplete", Value = 23)]
        UserGuideConditionType_IsQuestWaitForComplete = 23,
        /// <summary>
        /// IsQuestAcceptOrComplete at 24 names two quest states in one member. This differs from
        /// the split Finished and NotFinished pairs earlier in the enum.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"UserGuideConditionType_IsQuestAcceptOrComplete", Value = 24)]
        UserGuideConditionType_IsQuestAcceptOrComplete = 24,
        [global::ProtoBuf.ProtoEnum(Name = @"UserGuideConditionType_FunctionStateOpened", Value = 25)]
        UserGuideConditionType_FunctionStateOpened = 25,
        /// <summary>
        /// EqualFunctionState at 26 and FunctionStateOpened at 25 are adjacent but separate values.
        /// A condition stored as one is never read back as the other.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"UserGuideConditionType_EqualFunctionState", Value = 26)]
        UserGuideConditionType_EqualFunctionState = 26,
        /// <summary>
        /// QuestFixedFinished at 27 is a separate member from QuestFinished at 3. Despite the
        /// similar names, the two numbers are not interchangeable.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"UserGuideConditionType_QuestFixedFinished", Value = 27)]
        UserGuideConditionType_QuestFixedFinished = 27,
        [global::ProtoBuf.ProtoEnum(Name = @"UserGuideConditionType_StoreHasAnyItem", Value = 28)]
        UserGuideConditionType_StoreHasAnyItem = 28,
        /// <summary>
        /// 29 is the highest value and so the upper bound of this enum's gapless range. A member
        /// added after it would take 30 to keep the range gapless.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"UserGuideConditionType_IsSpaceStationUITaskShowEnd", Value = 29)]
        UserGuideConditionType_IsSpaceStationUITaskShowEnd = 29
    }

}
