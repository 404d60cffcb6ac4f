/*
 * Declares what every targetable object in space exposes to combat logic: object, guild and
 * alliance ids, kind checks, rotation and velocity, armor, shield and energy, and state flags. It
 * also covers property lookup and process lookup by instance id. Hit callbacks receive the source
 * target for bullets, lasers, drones and equips. Further notifications report incoming missiles,
 * attaching drone fighters, and other targets blinking, going invisible, jumping, being killed or
 * locking on.
 */
using Dest.Math;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public interface ILBSpaceTarget : ILBBufSource, ILBSpaceObject
    {
        uint GetObjectId();
        bool IsWaitForRemove();
        string GetSpaceTargetName();
        float GetMinAroundRadius();
        bool IsPlayerShip();
        bool IsHiredCaptainShip();
        bool IsNpcShip();
        bool IsNpcPolice();
        uint GetGuildId();
        uint GetAllienceId();
        bool IsExistFightBuf(int bufId);

        object GetSpaceTargetOwner();
        LogicBlockShipCompPVPBase GetLBPVP();
        Quaternion GetRotationQuaternion();
        Vector4D GetTargetVelocity();
        float GetTargetArmor();
        float GetTargetShield();
        float GetTargetEnergy();
        bool IsDead();
        bool IsStateFreeze();
        bool IsInJumping();
        bool IsInJumpPrepare();
        bool IsWithNotAttackableFlag();
        bool IsWithShieldRepairerDisableFlag();
        bool IsInvisible();

        /// <summary>
        /// isHostile tells the target whether availability is being judged for a hostile or a
        /// non-hostile weapon equip.
        /// </summary>
        bool IsAvailable4WeaponEquipTarget(bool isHostile);

        float CalcPropertiesById(PropertiesId propertiesId);
        
        LBSpaceProcess GetProcessByInstanceId(uint instanceId);

        /// <summary>
        /// Each hit callback passes the source target, the firing slot type and index, damage info
        /// and the delivering process; the laser callback takes a damage multiplier instead of a
        /// hit flag, and the drone callback adds a drone index.
        /// </summary>
        void OnHitByBullet(ILBSpaceTarget srcTarget, ShipEquipSlotType slotType, int slotIndex, bool isHit, bool isCritical, LBBulletDamageInfo damageInfo, LBSpaceProcess bulletFlyProcess);

        void OnHitByLaser(ILBSpaceTarget srcTarget, ShipEquipSlotType slotType, int slotIndex, bool isCritical, float damageMulti, LBBulletDamageInfo damageInfo, LBSpaceProcess singleLaserFireProcess);

        void OnHitByDrone(ILBSpaceTarget srcTarget, ShipEquipSlotType slotType, int slotIndex, bool isHit, bool isCritical, LBBulletDamageInfo damageInfo, LBSpaceProcess launchProcess, int droneIndex);

        void OnHitByEquip(ILBSpaceTarget srcTarget, ShipEquipSlotType slotType, int slotIndex, bool isHit, LBBulletDamageInfo damageInfo, LBSpaceProcess launchProcess);

        void OnMissileInComming(LBSpaceProcessMissileLaunch process);

        void OnEnemyDroneFighterAttach(LBSpaceProcessDroneFighterLaunch process);

        /// <summary>
        /// Returns a ulong buff instance id, the same type that OnDetachBufByEquip, HasBuf and
        /// IsBufLifeEnd take to name a buff.
        /// </summary>
        ulong OnAttachBufByEquip(int bufId, uint bufLifeTime, float bufInstanceParam1, ILBSpaceTarget srcTarget, EquipType equipType);

        void OnDetachBufByEquip(int bufId, ulong instanceid);

        bool HasBuf(int bufId, ulong instanceid);

        bool IsBufLifeEnd(ulong instanceid);

        void OnOtherTargetBlink(ILBSpaceTarget target);

        void OnOtherTargetInvisibleStart(ILBSpaceTarget target);

        void OnOtherTargetInvisibleEnd(ILBSpaceTarget target);

        void OnOtherTargetJump(ILBSpaceTarget target);

        void OnClearInvisibleByTarget(ILBSpaceTarget target);

        void OnKillOtherTarget(ILBSpaceTarget target);

        void OnLockedByOtherTarget(ILBSpaceTarget srcTarget);

        void OnClearLockedByOtherTarget(ILBSpaceTarget srcTarget);

        /// <summary>
        /// Target priority and the counts of NPC targets in the hate list or locking this target
        /// are all exposed as ints.
        /// </summary>
        int GetTargetPriority();

        int GetNpcTargetCountInHateList();

        int GetLockedMeNpcTargetCount();
    }
}
