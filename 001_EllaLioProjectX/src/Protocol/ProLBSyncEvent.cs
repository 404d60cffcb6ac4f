/*
 * Bundles the scene sync events into one protobuf-net message with 60 tagged fields. A few fields
 * are plain values, such as Type, EquipSlotType, WeaponGroupIndex, TargetObjId and FactionId. Most
 * are optional sub-messages, one per event kind, covering launch processes, buff attach and
 * detach, damage and heal ticks, blink, interaction, energy, shield and cooldown updates.
 * Sub-message fields left null are not written, so a sender fills only those that apply. Nothing
 * in this class limits how many are set. Every list starts empty rather than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProLBSyncEvent
    {
        /// <summary>
        /// Protobuf identifies each field by its tag number, not by its name or position, so
        /// renumbering or reusing a tag breaks decoding of messages encoded with the old numbers.
        /// </summary>
        [ProtoMember(1)]
        public List<ProShipStoreItemInfo> AddOrRemoveShipStoreItem { get; set; } = new List<ProShipStoreItemInfo>();

        [ProtoMember(2)]
        public ProSpaceProcessEquipAntiJumpingForceShieldLaunch AntiJumpingForceShieldLaunchEvent { get; set; }

        [ProtoMember(3)]
        public List<uint> AttackChanceList { get; set; } = new List<uint>();

        [ProtoMember(4)]
        public ProSpaceProcessBulletGunLaunch BulletGunLaunchProcess { get; set; }

        /// <summary>
        /// DroneProcessLaunchId and MissileProcessLaunchId are plain uint ids, unlike the drone and
        /// super-missile process fields, which are whole sub-messages.
        /// </summary>
        [ProtoMember(5)]
        public uint DroneProcessLaunchId { get; set; }

        [ProtoMember(6)]
        public uint DropBoxPickEndTime { get; set; }

        [ProtoMember(7)]
        public List<ProShipStoreItemInfo> DropBoxPickItems { get; set; } = new List<ProShipStoreItemInfo>();

        [ProtoMember(8)]
        public ProSpaceProcessEquipAddEnergyAndAttachBufLaunch EquipAddEnergyAndAttachBufLaunch { get; set; }

        [ProtoMember(9)]
        public ProSpaceProcessEquipAddShieldAndAttachBufLaunch EquipAddShieldAndAttachBufLaunch { get; set; }

        [ProtoMember(10)]
        public ProSpaceProcessEquipAttachBufLaunch EquipAttachBufLaunch { get; set; }

        [ProtoMember(11)]
        public ProSpaceProcessEquipBlinkLaunch EquipBlinkLaunch { get; set; }

        [ProtoMember(12)]
        public ProSpaceProcessEquipInvisibleLaunch EquipInvisibleLaunch { get; set; }

        [ProtoMember(13)]
        public ProLBSpaceProcessEquipPeriodicDamageLaunch EquipPeriodicDamageLaunch { get; set; }

        /// <summary>
        /// EquipSlotType, FactionId, NoticeType, Type and SceneWingShipSetting are bare ints, with
        /// no enum type attached in this class.
        /// </summary>
        [ProtoMember(14)]
        public int EquipSlotType { get; set; }

        [ProtoMember(15)]
        public int FactionId { get; set; }

        [ProtoMember(16)]
        public uint GroupCDEndTime { get; set; }

        [ProtoMember(17)]
        public float IncCriminalLevel { get; set; }

        [ProtoMember(18)]
        public uint InteractionEndTime { get; set; }

        /// <summary>
        /// protobuf-net skips false and zero values by default, so a receiver cannot tell an unset
        /// flag from one set to false.
        /// </summary>
        [ProtoMember(19)]
        public bool IsHideInTargetList { get; set; }

        [ProtoMember(20)]
        public bool IsNotAttackable { get; set; }

        [ProtoMember(21)]
        public ProSpaceProcessLaserLaunch LaserLaunchProcess { get; set; }

        [ProtoMember(22)]
        public uint MissileProcessLaunchId { get; set; }

        [ProtoMember(23)]
        public int NoticeType { get; set; }

        /// <summary>
        /// PVPFlagEndTime is a long while the other end times in this message are uint, so copying
        /// between them needs an explicit cast.
        /// </summary>
        [ProtoMember(24)]
        public long PVPFlagEndTime { get; set; }

        [ProtoMember(25)]
        public List<ProItemInfo> ReloadAmmoItemList { get; set; } = new List<ProItemInfo>();

        [ProtoMember(26)]
        public uint ReloadAmmoStarTime { get; set; }

        [ProtoMember(27)]
        public ProLBSpaceProcessEquipShipShield2ExtraShieldAndAttachBuff2SelfLaunch ShipShield2ExtraShieldAndAttachBuffLaunch { get; set; }

        [ProtoMember(28)]
        public ProLBSpaceProcessSuperEquipAoeLaunch SuperEquipAoeLaunchProcess { get; set; }

        /// <summary>
        /// The property name says SuperEquip, but its type is the plain equipment channel launch
        /// message.
        /// </summary>
        [ProtoMember(29)]
        public ProLBSpaceProcessEquipChannelLaunch SuperEquipChannelLaunch { get; set; }

        [ProtoMember(30)]
        public ProLBSpaceProcessSuperEquipClearCDAndAttachBuffLaunch SuperEquipClearCDAndAttachBuffLaunch { get; set; }

        [ProtoMember(31)]
        public ProLBSpaceProcessSuperLaserLaunch SuperLaserLaunchProcess { get; set; }

        [ProtoMember(32)]
        public ProLBSpaceProcessSuperMissileLaunch SuperMissileLaunchProcess { get; set; }

        [ProtoMember(33)]
        public ProLBSpaceProcessSuperPlasmaLaunch SuperPlasmaLaunchProcess { get; set; }

        [ProtoMember(34)]
        public ProLBSpaceProcessSuperRailgunLaunch SuperRailgunLaunchProcess { get; set; }

        [ProtoMember(35)]
        public uint TargetObjId { get; set; }

        [ProtoMember(36)]
        public ProSpaceProcessSuperEquipTransformToTeleportTunnelLaunch TransformToTeleportTunnelLaunchEvent { get; set; }

        [ProtoMember(37)]
        public int Type { get; set; }

        [ProtoMember(38)]
        public int WeaponGroupIndex { get; set; }

        /// <summary>
        /// From tag 39 on, every field is a ProLBSyncEvent sub-message except SceneWingShipSetting
        /// at tag 53, which is a plain int.
        /// </summary>
        [ProtoMember(39)]
        public ProLBSyncEventAnimEffect AnimEffect { get; set; }

        [ProtoMember(40)]
        public ProLBSyncEventAttachBuf AttachBuf { get; set; }

        [ProtoMember(41)]
        public ProLBSyncEventBlinkEnd BlinkEndInfo { get; set; }

        [ProtoMember(42)]
        public ProLBSyncEventBlinkInterrupted BlinkInterrupted { get; set; }

        [ProtoMember(43)]
        public ProLBSyncEventDetachBuf DetachBuf { get; set; }

        /// <summary>
        /// DotDamage and HotHeal share one layout: buff instance id, buff type and a float amount.
        /// </summary>
        [ProtoMember(44)]
        public ProLBSyncEventDotDamage DotDamage { get; set; }

        [ProtoMember(45)]
        public ProLBSyncEventHotHeal HotHeal { get; set; }

        /// <summary>
        /// The three single drone processes each wrap one ProLBSpaceProcessDroneLaunchInfo, and
        /// only the defender adds an AttackRange. SuperDroneLaunchProcess instead carries a list of
        /// them plus target ids.
        /// </summary>
        [ProtoMember(46)]
        public ProLBSyncEventDroneDefenderLaunchProcess DroneDefenderLaunchProcess { get; set; }

        [ProtoMember(47)]
        public ProLBSyncEventDroneFighterLaunchProcess DroneFighterLaunchProcess { get; set; }

        [ProtoMember(48)]
        public ProLBSyncEventDroneSniperLaunchProcess DroneSniperLaunchProcess { get; set; }

        [ProtoMember(49)]
        public ProLBSyncEventSuperDroneLaunchProcess SuperDroneLaunchProcess { get; set; }

        [ProtoMember(50)]
        public ProLBSyncEventInteractionEnd InteractionEnd { get; set; }

        [ProtoMember(51)]
        public ProLBSyncEventInteractionInfo InteractionInfo { get; set; }

        [ProtoMember(52)]
        public ProLBSyncEventKillOtherTarget KillOtherTargetEvent { get; set; }

        [ProtoMember(53)]
        public int SceneWingShipSetting { get; set; }

        [ProtoMember(54)]
        public ProLBSyncEventSetEnergy SetEnergyEvent { get; set; }

        [ProtoMember(55)]
        public ProLBSyncEventShipShieldSync ShipShieldSyncEvent { get; set; }

        [ProtoMember(56)]
        public ProLBSyncEventStartJumping StartJumpingEvent { get; set; }

        [ProtoMember(57)]
        public ProLBSyncEventSuperEnergyModify SuperEnergyModify { get; set; }

        [ProtoMember(58)]
        public ProLBSyncEventTacticalEquipTimeInfo TacticalEquipTimeInfo { get; set; }

        /// <summary>
        /// TaticalEquipGroupCD keeps its spelling. Only tag 59 reaches the wire, so the C# name can
        /// change without affecting the encoding.
        /// </summary>
        [ProtoMember(59)]
        public ProLBSyncEventTacticalEquipGroupCD TaticalEquipGroupCD { get; set; }

        /// <summary>
        /// Weapon group CDs come as two lists of end times, for high and middle slots, whereas
        /// GroupCDEndTime at tag 16 is a single value.
        /// </summary>
        [ProtoMember(60)]
        public ProLBSyncEventWeaponEquipGroupCD WeaponEquipGroupCD { get; set; }
    }
}
