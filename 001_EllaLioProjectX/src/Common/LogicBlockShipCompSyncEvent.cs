/*
 * Defines the payloads of ship-component sync events, plus a record for one hit and a base class
 * for ship components. Each event class derives from LBSyncEvent, and its constructor stamps the
 * inherited m_type field with one matching LBSyncEventType value, so an instance always carries
 * its own kind tag. The other public fields are the payload, which the caller fills in after
 * construction. LBSyncEventOnHitInfo packs the source, damage and a bit set of outcome flags for
 * one hit, and query methods read those flags. LogicBlockShipCompSyncEventBase keeps the owning
 * ship passed to Initialize and offers PostInitialize as an overridable second setup step.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    [System.Serializable]
    public class LBSyncEventIncCriminalLevel : LBSyncEvent
    {
        public float IncValue;

        /// <summary>
        /// The type tag is set here rather than by the caller, so code that builds this event
        /// cannot mislabel it; every event class below follows the same pattern.
        /// </summary>
        public LBSyncEventIncCriminalLevel()
        {
            m_type = LBSyncEventType.IncCriminalLevel;
        }
    }

    [System.Serializable]
    public class LBSyncEventNpcFactionInfoChanged : LBSyncEvent
    {
        /// <summary>
        /// Only the faction's id is carried, not the changed data itself.
        /// </summary>
        public int FactionId;

        public LBSyncEventNpcFactionInfoChanged()
        {
            m_type = LBSyncEventType.NpcFactionInfoChanged;
        }
    }

    [System.Serializable]
    public class LBSyncEventReloadAllWeaponAmmo : LBSyncEvent
    {
        public LBSyncEventReloadAllWeaponAmmo()
        {
            m_type = LBSyncEventType.ReloadAllWeaponAmmo;
        }
    }

    [System.Serializable]
    public class LBSyncEventShipItemStoreAddItem : LBSyncEvent
    {
        /// <summary>
        /// Created empty in the constructor, so the list is never null right after construction and
        /// items can be appended to it directly.
        /// </summary>
        public List<ShipStoreItemInfo> m_itemList;

        public LBSyncEventShipItemStoreAddItem()
        {
            m_itemList = new List<ShipStoreItemInfo>();
            m_type = LBSyncEventType.ShipItemStoreAddItem;
        }
    }

    [System.Serializable]
    public class LBSyncEventShipItemStoreRemoveItem : LBSyncEvent
    {
        /// <summary>
        /// Also created empty in the constructor; it holds the entries to take out of the ship
        /// store, and has the same shape as the add event's list.
        /// </summary>
        public List<ShipStoreItemInfo> m_itemList;

        public LBSyncEventShipItemStoreRemoveItem()
        {
            m_itemList = new List<ShipStoreItemInfo>();
            m_type = LBSyncEventType.ShipItemStoreRemoveItem;
        }
    }

    [System.Serializable]
    public class LBSyncEventEmptyShipItemStore : LBSyncEvent
    {
        /// <summary>
        /// Carries no payload: the type tag alone identifies the event.
        /// </summary>
        public LBSyncEventEmptyShipItemStore()
        {
            m_type = LBSyncEventType.EmptyShipItemStore;
        }
    }

    [System.Serializable]
    public class LBSyncEventWeaponAmmoReloadByPercent : LBSyncEvent
    {
        public List<ItemInfo> m_reloadAmmoList;

        public LBSyncEventWeaponAmmoReloadByPercent()
        {
            m_type = LBSyncEventType.WeaponAmmoReloadByPercent;
        }
    }

    [System.Serializable]
    public class LBSynEventSetTargetHideInTargetList : LBSyncEvent
    {
        public uint m_objectId;
        /// <summary>
        /// Paired with m_objectId; the flag carries either value, so this one event type both sets
        /// and clears hiding for that object.
        /// </summary>
        public bool m_isHide;

        public LBSynEventSetTargetHideInTargetList()
        {
            m_type = LBSyncEventType.SetTargetHideInTargetList;
        }
    }

    [System.Serializable]
    public class LBSynEventSetTargetNotAttackable : LBSyncEvent
    {
        public uint m_objectId;
        public bool m_isNotAttackable;

        public LBSynEventSetTargetNotAttackable()
        {
            m_type = LBSyncEventType.SetTargetNotAttackable;
        }
    }

    [System.Serializable]
    public class LBSynEventEquipInvisibleLaunch : LBSyncEvent
    {
        public LBSpaceProcessEquipInvisibleLaunch m_process;
        /// <summary>
        /// Sent in the same event as the launch process, so the process and the group cooldown end
        /// time arrive together.
        /// </summary>
        public uint m_equipGroupCDEndTime;

        public LBSynEventEquipInvisibleLaunch()
        {
            m_type = LBSyncEventType.EquipInvisibleLaunch;
        }
    }

    [System.Serializable]
    public class LBSynEventEquipInvisibleEnd : LBSyncEvent
    {
        public ConfigData.ShipEquipSlotType m_equipSlotType;
        /// <summary>
        /// Together with m_equipSlotType, this index picks out one slot.
        /// </summary>
        public int m_equipSlotIndex;

        public LBSynEventEquipInvisibleEnd()
        {
            m_type = LBSyncEventType.EquipInvisibleEnd;
        }
    }

    [System.Serializable]
    public class LBSynEventResetTacticalEquipGroupCD : LBSyncEvent
    {
        public uint m_tacticalEquipGroupCDEndTime;

        public LBSynEventResetTacticalEquipGroupCD()
        {
            m_type = LBSyncEventType.ResetTacticalEquipGroupCD;
        }
    }

    [System.Serializable]
    public class LBSynEventGuildFleetFireFocusTargetUpdate : LBSyncEvent
    {
        public uint m_targetObjId;

        public LBSynEventGuildFleetFireFocusTargetUpdate()
        {
            m_type = LBSyncEventType.GuildFleetFireFocusTargetUpdate;
        }
    }

    [System.Serializable]
    public class LBSynEventGuildFleetProtectTargetUpdate : LBSyncEvent
    {
        public uint m_targetObjId;

        public LBSynEventGuildFleetProtectTargetUpdate()
        {
            m_type = LBSyncEventType.GuildFleetProtectTargetUpdate;
        }
    }

    [System.Serializable]
    public class LBSynEventResetWeaponEquipGroupCD : LBSyncEvent
    {
        /// <summary>
        /// One end time per high-slot group. Neither list is created by the constructor, so both
        /// stay null until assigned.
        /// </summary>
        public List<uint> m_highSlotGroupCDEndTime;
        public List<uint> m_middleSlotGroupCDEndTime;

        public LBSynEventResetWeaponEquipGroupCD()
        {
            m_type = LBSyncEventType.ResetWeaponEquipGroupCD;
        }
    }

    [System.Serializable]
    public class LBSynEventSuperEnergyModify : LBSyncEvent
    {
        public float m_superEnergyModifyValue;
        public LBSynEventSuperEnergyModify()
        {
            m_type = LBSyncEventType.SuperEnergyModify;
        }
    }

    [System.Serializable]
    public class LBSyncEventSetShipShield : LBSyncEvent
    {
        public float m_shipShield;

        public LBSyncEventSetShipShield()
        {
            m_type = LBSyncEventType.SetShipShield;
        }
    }

    [System.Serializable]
    public class LBSyncEventSetEnergy : LBSyncEvent
    {
        public float m_energyValue;

        public LBSyncEventSetEnergy()
        {
            m_type = LBSyncEventType.SetEnergy;
        }
    }

    [System.Serializable]
    public class LBSyncEventKillOtherTarget: LBSyncEvent
    {
        public uint m_killTargetObjId;

        public LBSyncEventKillOtherTarget()
        {
            m_type = LBSyncEventType.KillOtherTarget;
        }
    }

    [System.Serializable]
    public class LBSyncEventStartJumping : LBSyncEvent
    {
        public bool m_isJumpingDisturbed;

        public LBSyncEventStartJumping()
        {
            m_type = LBSyncEventType.StartJumping;
        }
    }

    public class LBSyncEventTacticalEquipEffectTime : LBSyncEvent
    {
        public uint m_effectStartTime;
        public uint m_effectEndTime;

        public LBSyncEventTacticalEquipEffectTime()
        {
            m_type = LBSyncEventType.TacticalEquipEffectTime;
        }
    }

    public class LBSyncEventBlinkInterrupted : LBSyncEvent
    {
        public int m_interruptReason;

        public LBSyncEventBlinkInterrupted()
        {
            m_type = LBSyncEventType.BlinkInterrputed;
        }
    }

    /// <summary>
    /// This class and the three after it carry no payload and differ only in their type tag:
    /// charging start, charging failure, charging finish and processing failure.
    /// </summary>
    public class LBSyncEventFlagShipTeleportStartCharging : LBSyncEvent
    {
        public LBSyncEventFlagShipTeleportStartCharging()
        {
            m_type = LBSyncEventType.FlagShipTeleportStartCharging;
        }
    }

    public class LBSyncEventFlagShipTeleportChargingFail : LBSyncEvent
    {
        public LBSyncEventFlagShipTeleportChargingFail()
        {
            m_type = LBSyncEventType.FlagShipTeleportChargingFail;
        }
    }

    public class LBSyncEventFlagShipTeleportChargingFinish : LBSyncEvent
    {
        public LBSyncEventFlagShipTeleportChargingFinish()
        {
            m_type = LBSyncEventType.FlagShipTeleportChargingFinish;
        }
    }

    public class LBSyncEventFlagShipTeleportProcessingFail : LBSyncEvent
    {
        public LBSyncEventFlagShipTeleportProcessingFail()
        {
            m_type = LBSyncEventType.FlagShipTeleportProcessingFail;
        }
    }

    /// <summary>
    /// A value type, so each copy of a hit record is independent of the others.
    /// </summary>
    [System.Serializable]
	public struct LBSyncEventOnHitInfo
    {
        public uint m_srcObjId;
        public float m_damage;
        public SyncEventOnHitFlag m_flag;

        /// <summary>
        /// Each query ANDs m_flag with one flag and tests for nonzero, so the flags are
        /// independent. With m_flag holding isHit and isCritical, IsHit and IsCritical return true,
        /// while IsOnShield and IsOnArmor return false.
        /// </summary>
        public bool IsHit() { return 0 != (m_flag & SyncEventOnHitFlag.isHit); }
        public bool IsCritical() { return 0 != (m_flag & SyncEventOnHitFlag.isCritical); }
        public bool IsOnShield() { return 0 != (m_flag & SyncEventOnHitFlag.isOnShield); }
        public bool IsOnArmor() { return 0 != (m_flag & SyncEventOnHitFlag.isOnArmor); }
        public bool IsOnShieldEx() { return 0 != (m_flag & SyncEventOnHitFlag.isOnShieldEx); }
        public bool IsOnArmorEx() { return 0 != (m_flag & SyncEventOnHitFlag.isOnArmorEx); }
        /// <summary>
        /// Plain accessors that return the stored fields unchanged.
        /// </summary>
        public float GetDamage(){ return m_damage; }
        public SyncEventOnHitFlag GetFlag(){ return m_flag; }
    }

    [System.Serializable]
    public class LogicBlockShipCompSyncEventBase
    {
        /// <summary>
        /// Set by Initialize and shared with derived classes; it stays null until Initialize runs.
        /// </summary>
        protected ILBInSpaceShip m_ownerShip;

        /// <summary>
        /// Stores ownerShip as given, with no check on its value, and always returns true.
        /// </summary>
        public bool Initialize(ILBInSpaceShip ownerShip)
        {
            m_ownerShip = ownerShip;
            return true;
        }

        /// <summary>
        /// Virtual second setup step. The base version does nothing and returns true, so a derived
        /// class overrides it to add work and can report failure by returning false.
        /// </summary>
        public virtual bool PostInitialize()
        {
            return true;
        }
    }
}
