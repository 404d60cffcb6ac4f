/*
 * Builds the client-side runtime group objects for a ship's weapons and equipment from static
 * configuration. Slot groups become weapon or launchable equipment groups, and the ship's super
 * weapon, super equipment and tactical equipment ids are looked up in config data and turned into
 * the matching group. Each method picks one concrete client class from a category or function-type
 * enum, then passes the owner ship to its constructor, plus the static slot group where there is
 * one. The class keeps no state. Every path that meets an unmapped enum value or a missing config
 * entry returns null, so callers must check the result before using it.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// 武器装备组工厂
    /// </summary>
    public static class InSpaceWeaponEquipGroupFactoryClient
    {
        /// <summary>
        /// Entry point for one static slot group. The weapon test runs first, so a group that
        /// reports both IsWeapon and IsEquip becomes a weapon group. An equipment group is built
        /// only when IsLaunchableEquip is also true; an equipment slot that is not launchable falls
        /// through to null. Both branch results widen to LBInSpaceWeaponEquipGroupBase, which is
        /// why the private helpers can return narrower base types.
        /// </summary>
        public static LBInSpaceWeaponEquipGroupBase CreateInSpaceGroup(ILBInSpaceShip ownerShip, LBStaticWeaponEquipSlotGroup staticGroup)
        {
            // Weapon takes precedence: only when this is false is the equipment branch tried at
            // all.
            if (staticGroup.IsWeapon())
            {
                return CreateInSpaceWeaponGroup(ownerShip, staticGroup);
            }
            else if(staticGroup.IsEquip() && staticGroup.IsLaunchableEquip())
            {
                return CreateInSpaceEquipGroup(ownerShip, staticGroup);
            }

            // Reached for slot groups that are neither weapons nor launchable equipment, and for
            // any group the helpers could not map, so a null here carries no reason with it.
            return null;
        }

        /// <summary>
        /// Maps the static group's weapon category to a client weapon group, handing the ship and
        /// the static group to the constructor. Six categories are handled here, including Cannon,
        /// which CreateSuperWeaponGroup does not handle.
        /// </summary>
        static LBWeaponGroupBase CreateInSpaceWeaponGroup(ILBInSpaceShip ownerShip, LBStaticWeaponEquipSlotGroup staticGroup)
        {
            // The category comes from the static slot group itself, not from the ship config as in
            // the super weapon path.
            switch (staticGroup.GetWeaponCategory())
            {
                case WeaponCategory.WeaponCategory_Railgun:
                    return new LBWeaponGroupRailgunClient(ownerShip, staticGroup);
                case WeaponCategory.WeaponCategory_Plasma:
                    return new LBWeaponGroupPlasmaClient(ownerShip, staticGroup);
                case WeaponCategory.WeaponCategory_Cannon:
                    return new LBWeaponGroupCannonClient(ownerShip, staticGroup);
                case WeaponCategory.WeaponCategory_Missile:
                    return new LBWeaponGroupMissileClient(ownerShip, staticGroup);
                case WeaponCategory.WeaponCategory_Laser:
                    return new LBWeaponGroupLaserClient(ownerShip, staticGroup);
                case WeaponCategory.WeaponCategory_Drone:
                    return new LBWeaponGroupDroneClient(ownerShip, staticGroup);
                default:
                    break;
            }

            // Any category value without a case above ends here, and CreateInSpaceGroup passes
            // this null straight back to its caller.
            return null;
        }

        /// <summary>
        /// Only reached from CreateInSpaceGroup after both IsEquip and IsLaunchableEquip returned
        /// true, so each class below represents an equipment group that can be activated. Selection
        /// is by the function type the static group reports, and each constructor gets the ship and
        /// the static group.
        /// </summary>
        static LBEquipGroupBase CreateInSpaceEquipGroup(ILBInSpaceShip ownerShip, LBStaticWeaponEquipSlotGroup staticGroup)
        {
            // Twelve function types are mapped; values without a case fall to default and yield
            // null.
            switch (staticGroup.GetEquipFunctionType())
            {
                case EquipFunctionType.EquipFunctionType_AttachBuf2Self:
                    return new LBEquipGroupAttachBuf2SelfClient(ownerShip, staticGroup);
                case EquipFunctionType.EquipFunctionType_AttachBuf2EnemyTarget:
                    return new LBEquipGroupAttachBuf2EnemyTargetClient(ownerShip, staticGroup);
                case EquipFunctionType.EquipFunctionType_AttachBuf2NoenemyTarget:
                    return new LBEquipGroupAttachBuf2NoenemyTargetClient(ownerShip, staticGroup);
                case EquipFunctionType.EquipFunctionType_AttachBuf2TeamMamber:
                    return new LBEquipGroupAttachBuf2TeamMamberClient(ownerShip, staticGroup);
                case EquipFunctionType.EquipFunctionType_AttachBuf2EnemyListAround:
                    return new LBEquipGroupAttachBuf2EnemyListAroundClient(ownerShip, staticGroup);
                case EquipFunctionType.EquipFunctionType_Blink:
                    return new LBEquipGroupBlinkClient(ownerShip, staticGroup);
                case EquipFunctionType.EquipFunctionType_Invisibility:
                    return new LBEquipGroupInvisibleClient(ownerShip, staticGroup);
                case EquipFunctionType.EquipFunctionType_AttachBuf2AroundFriend:
                    return new LBEquipGroupAttachBuf2AroundFriendClient(ownerShip, staticGroup);
                case EquipFunctionType.EquipFunctionType_AttachBuf2Around:
                    return new LBEquipGroupAttachBuf2AroundClient(ownerShip, staticGroup);
                case EquipFunctionType.EquipFunctionType_AttachBuf2EnemyListAroundAndClearInvisible:
                    return new LBEquipGroupAttachBuf2EnemyListAroundAndClearInvisibleClient(ownerShip, staticGroup);
                case EquipFunctionType.EquipFunctionType_ClearCD4HightSlot:
                    return new LBEquipGroupClearCD4HightSlotClient(ownerShip, staticGroup);
                case EquipFunctionType.EquipFunctionType_StartAllWeaponEquipGroupCD:
                    return new LBEquipGroupStartAllWeaponEquipGroupCDClient(ownerShip, staticGroup);
                default:
                    break;
            }

            // Null for an unmapped equipment function type, indistinguishable to the caller from a
            // non-launchable slot.
            return null;
        }

        /// <summary>
        /// Builds the ship's single super weapon group from ship-level config rather than from a
        /// slot group. SuperWeaponId from the ship's conf info is looked up through the global
        /// config loader, and the looked-up Category selects the class. The constructors receive
        /// only the ship.
        /// </summary>
        public static LBSuperWeaponGroupBase CreateSuperWeaponGroup(ILBInSpaceShip ownerShip)
        {
            // GetShipConfInfo's result is dereferenced without a check, so this method requires
            // the ship's conf info to be available; a null there throws instead of returning null.
            int superWeaponConfId = ownerShip.GetShipConfInfo().SuperWeaponId;
            ConfigDataSuperWeaponInfo conf = ConfigDataHelper.ConfigDataLoader.GetConfigDataSuperWeaponInfo(superWeaponConfId);
            // A missing config row, for example an id with no entry in the loaded super weapon
            // table, yields null instead of an exception.
            if (conf == null)
            {
                return null;
            }

            // Five categories are mapped here; Cannon has no case, so a super weapon config whose
            // Category is Cannon produces null even though a cannon slot group is supported.
            switch (conf.Category)
            {
                case WeaponCategory.WeaponCategory_Railgun:
                    return new LBSuperWeaponGroupRailgunClient(ownerShip);
                case WeaponCategory.WeaponCategory_Plasma:
                    return new LBSuperWeaponGroupPlasmaClient(ownerShip);
                case WeaponCategory.WeaponCategory_Missile:
                    return new LBSuperWeaponGroupMissileClient(ownerShip);
                case WeaponCategory.WeaponCategory_Laser:
                    return new LBSuperWeaponGroupLaserClient(ownerShip);
                case WeaponCategory.WeaponCategory_Drone:
                    return new LBSuperWeaponGroupDroneClient(ownerShip);
                default:
                    break;
            }

            return null;
        }
        
        /// <summary>
        /// Same shape as CreateSuperWeaponGroup, but keyed by SuperEquipId and the super equipment
        /// table. The config's FunctionType decides the class, and each constructor gets only the
        /// ship.
        /// </summary>
        public static LBSuperEquipGroupBase CreateSuperEquipGroup(ILBInSpaceShip ownerShip)
        {
            // As above, GetShipConfInfo must not return null or this line throws.
            int superEquipGroupConfId = ownerShip.GetShipConfInfo().SuperEquipId;
            ConfigDataShipSuperEquipInfo conf = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipSuperEquipInfo(superEquipGroupConfId);
            // No config row for the id means no super equipment group; the caller receives null.
            if (conf == null)
            {
                return null;
            }

            // Seventeen function types are mapped; any other value falls to default and the method
            // returns null.
            switch (conf.FunctionType)
            {
                case SuperEquipFunctionType.SuperEquipFunctionType_AttachBuf2Self:
                    return new LBSuperEquipGroupAttachBuf2SelfClient(ownerShip);
                case SuperEquipFunctionType.SuperEquipFunctionType_AttachBuf2Enemy:
                    return new LBSuperEquipGroupAttachBuf2EnemyClient(ownerShip);
                case SuperEquipFunctionType.SuperEquipFunctionType_AddEnergyAndAttachBuf:
                    return new LBSuperEquipGroupAddEnergyAndAttachBufClient(ownerShip);
                case SuperEquipFunctionType.SuperEquipFunctionType_AddShieldAndAttachBuf:
                    return new LBSuperEquipGroupAddShieldAndAttachBufClient(ownerShip);
                case SuperEquipFunctionType.SuperEquipFunctionType_BlinkAndAttachBuf2Self:
                    return new LBSuperEquipGroupBlinkAndAttachBufClient(ownerShip);
                case SuperEquipFunctionType.SuperEquipFunctionType_BlinkAndAoeAttachBuf2Target:
                    return new LBSuperEquipGroupBlinkAndAoeAttachBuf2TargetClient(ownerShip);
                case SuperEquipFunctionType.SuperEquipFunctionType_ShipShield2ShieldExAndAttachBuff2Self:
                    return new LBSuperEquipGroupShipShield2ExtraShieldAndAttachBuff2SelfClient(ownerShip);
                case SuperEquipFunctionType.SuperEquipFunctionType_ClearCDAndAttachBuff2Self:
                    return new LBSuperEquipGroupClearCDAndAttachBuffClient(ownerShip);
                case SuperEquipFunctionType.SuperEquipFunctionType_ChannelMakeDamageAndAttachBuff:
                    return new LBSuperEquipGroupChannelClient(ownerShip);
                case SuperEquipFunctionType.SuperEquipFunctionType_TranslateEnergyFromDamageOfTarget:
                    return new LBSuperEquipGroupTranslateEnergyFromDamageOfTargetClient(ownerShip);
                case SuperEquipFunctionType.SuperEquipFunctionType_AoeAndAttachBuf:
                    return new LBSuperEquipGroupAoeAndAttachBufClient(ownerShip);
                case SuperEquipFunctionType.SuperEquipFunctionType_PeriodicDamageAndRecovrgyEnergy:
                    return new LBSuperEquipGroupPeriodicMakeDamageAndAddEnergyClient(ownerShip);
                case SuperEquipFunctionType.SuperEquipFunctionType_DamageRebound:
                    return new LBSuperEquipGroupDamageReboundClient(ownerShip);
                case SuperEquipFunctionType.SuperEquipFunctionType_AddShieldWhenEnergyCosting:
                    return new LBSuperEquipGroupAddShieldWhenEnergyCostingClient(ownerShip);
                case SuperEquipFunctionType.SuperEquipFunctionType_AddExtraShieldByCurrEnergy:
                    return new LBSuperEquipGroupAddExtraShieldByCurrEnergyClient(ownerShip);
                case SuperEquipFunctionType.SuperEquipFunctionType_AntiJumpingForceShield:
                    return new LBSuperEquipGroupAntiJumpingForceShieldAndAttachBufClient(ownerShip);
                case SuperEquipFunctionType.SuperEquipFunctionType_TransformToTeleportTunnel:
                    return new LBSuperEquipGroupFlagShipTeleportTunnelClient(ownerShip);
                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// Unlike the other factories, this performs no category or config check: it always
        /// constructs a normal attack group from the given static group, so it never returns null.
        /// The caller picks which static group is the normal attack one.
        /// </summary>
        public static LBWeaponGroupNormalAttackClient CreateNormalAttackGroup(
            ILBInSpaceShip ownerShip, LBStaticWeaponEquipSlotGroup normalAttackStaticGroup)
        {
            return new LBWeaponGroupNormalAttackClient(ownerShip, normalAttackStaticGroup);
        }

        /// <summary>
        /// 战术装备
        /// </summary>
        public static LBTacticalEquipGroupBase CreateTacticalEquipGroup(ILBInSpaceShip ownerShip)
        {
            // The ship's conf info is dereferenced directly here too, so it must be present before
            // this is called.
            int tacticalEquipGroupConfId = ownerShip.GetShipConfInfo().TacticalEquipId;
            ConfigDataShipTacticalEquipInfo conf = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipTacticalEquipInfo(tacticalEquipGroupConfId);
            // An id with no tactical equipment config entry gives null, so a ship can legitimately
            // end up without a tactical group.
            if (conf == null)
            {
                return null;
            }

            // Thirty-one function types are mapped. Each class is returned as
            // LBTacticalEquipGroupBase, so every one listed must derive from that base for this
            // switch to compile. Several of them (the PropertiesProvider classes) are built the
            // same way as the rest, with only the ship.
            switch (conf.FunctionType)
            {
                case TacticalEquipFunctionType.TacticalEquipFunctionType_IncByNeadbyDeadThenAttachBuf:
                    return new LBTacticalEquipGroupIncBufByNeadbyDeadClient(ownerShip);
                case TacticalEquipFunctionType.TacticalEquipFunctionType_IncBuff2AttachBuffByWeaponEquipLaunch:
                    return new LBTacticalEquipGroupIncBufByWeaponEquipLaunchClient(ownerShip);
                case TacticalEquipFunctionType.TacticalEquipFunctionType_AttachBuff2SelfByAttackCritical:
                    return new LBTacticalEquipGroupAttachBufByCriticalClient(ownerShip);
                case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexBySpeedOverload:
                    return new LBTacticalEquipGroupPropertiesProviderByOverloadSpeed(ownerShip);
                case TacticalEquipFunctionType.TacticalEquipFunctionType_AttachBufBySupperEnergyFull:
                    return new LBTacticalEquipGroupAttachBufBySupperEnergyFullClient(ownerShip);
                case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexByTargetDitance:
                    return new LBTacticalEquipGroupPropertiesProviderByTargetDistance(ownerShip);
                case TacticalEquipFunctionType.TacticalEquipFunctionType_AttachBufAndInvisibleByArmorPercent:
                    return new LBTacticalEquipGroupAttachBufAndInvisibleByArmorPercentClient(ownerShip);
                case TacticalEquipFunctionType.TacticalEquipFunctionType_AttachBuffByNotBeHitForAWhile:
                    return new LBTacticalEquipGroupAttachBuffByNotBeHitForAWhileClient(ownerShip);
                case TacticalEquipFunctionType.TacticalEquipFunctionType_InvisibleAndCleanPlasmaCDAndAttachBufByArmorPercent:
                    return new LBTacticalEquipGroupInvisibleAndCleanPlasmaCDAndAttachBufByArmorPercentClient(ownerShip);
                case TacticalEquipFunctionType.TacticalEquipFunctionType_AttachBufByKillingHit:
                    return new LBTacticalEquipGroupAttachBuffByKillingHitClient(ownerShip);
                case TacticalEquipFunctionType.TacticalEquipFunctionType_RecoverySuperEnergyByKillingHit:
                    return new LBTacticalEquipGroupRecoverySuperEnergyByKillingHitClient(ownerShip);
                case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalExBySelfSpeed:
                    return new LBTacticalEquipGroupPropertiesProviderBySpeed(ownerShip);
                case TacticalEquipFunctionType.TacticalEquipFunctionType_AddShiledExBufByCostEnergy:
                    return new LBTacticalEquipGroupAttachShieldExBufByCostEnergyClient(ownerShip);
                case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexBySelfEnergy:
                    return new LBTacticalEquipGroupPropertiesProviderByEnergy(ownerShip);
                case TacticalEquipFunctionType.TacticalEquipFunctionType_AddShiledAndBuffByArmor:
                    return new LBTacticalEquipGroupRecoveryShieldAndAttachBuffByArmorClient(ownerShip);
                case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexBySelfShield:
                    return new LBTacticalEquipGroupPropertiesProviderBySelfShield(ownerShip);
                case TacticalEquipFunctionType.TacticalEquipFunctionType_AttachBufByEnergyPercent:
                    return new LBTacticalEquipGroupAttachBuf2SelfByEnergyPercentClient(ownerShip);
                case TacticalEquipFunctionType.TacticalEquipFunctionType_AttachBufByShieldPercent:
                    return new LBTacticalEquipGroupAttachBuf2SelfByShieldPercentClient(ownerShip);
                case TacticalEquipFunctionType.TacticalEquipFunctionType_IncBufRecovryShieldOnDetachByWeaponEquipLaunch:
                    return new LBTacticalEquipGroupIncBufRecoveryShieldOnDetachByWeaponEquipLaunchClient(ownerShip);
                case TacticalEquipFunctionType.TacticalEquipFunctionType_AttachBuf2SelfByEnergyAndShieldPercent:
                    return new LBTacticalEquipGroupAttachBuf2SelfByEnergyAndShieldPercentClient(ownerShip);
                case TacticalEquipFunctionType.TacticalEquipFunctionType_IncBufRecoveryEnergyOnNextMakeDamageByWeaponEquipLaunch:
                    return new LBTacticalEquipGroupIncBufRecoveryEnergyOnNextMakeDamageByWeaponEquipLaunchClient(ownerShip);
                case TacticalEquipFunctionType.TacticalEquipFunctionType_ReduceCDByKillingHit:
                    return new LBTacticalEquipGroupReduceCDByKillingHitClient(ownerShip);
                case TacticalEquipFunctionType.TacticalEquipFunctionType_IncBuff2AttachBuffByWeaponLaunch:
                    return new LBTacticalEquipGroupIncBufByWeaponLaunchClient(ownerShip);
                case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexBySpeedOverPercent:
                    return new LBTacticalEquipGroupPropertiesProviderBySpeedOverPercent(ownerShip);
                case TacticalEquipFunctionType.TacticalEquipFunctionType_KeepingInvisibleForWeaponLaunch:
                    return new LBTacticalEquipGroupKeepingInvisibleForWeaponLaunchClient(ownerShip);
                case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexByTargetShieldPercent:
                    return new LBTacticalEquipGroupPropertiesProviderByTargetShieldPercent(ownerShip);
                case TacticalEquipFunctionType.TacticalEquipFunctionType_ReduceCDByWeaponEquipLaunch:
                    return new LBTacticalEquipGroupReduceCDByWeaponEquipLaunchClient(ownerShip);
                case TacticalEquipFunctionType.TacticalEquipFunctionType_AttachBuf2SelfByDodge:
                    return new LBTacticalEquipGroupAttachBuf2SelfByDodgeClient(ownerShip);
                case TacticalEquipFunctionType.TacticalEquipFunctionType_IncBufRecovryShieldOnDetachByShieldRepairEquipLaunch:
                    return new LBTacticalEquipGroupIncBufRecoveryShiledOnDetachByShiledRepairEquiplaunchClient(ownerShip);
                case TacticalEquipFunctionType.TacticalEquipFunctionType_RecoveryShipEnergyByKillingHit:
                    return new LBTacticalEquipGroupRecoveryEnergyByKillingHitClient(ownerShip);
                case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexByTargetSpeed:
                    return new LBTacticalEquipGroupPropertiesProviderByTargetSpeed(ownerShip);
                case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexByLocalTargetCount:
                    return new LBTacticalEquipGroupPropertiesProviderByLocalTargetCount(ownerShip);   
                default:
                    break;
            }

            // Null for any tactical function type without a case above, the same outcome as a
            // missing config row.
            return null;
        }
    }
}
