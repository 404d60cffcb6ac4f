/*
 * Declares a ship's AI control surface. Chase and guard settings are written by setters and read
 * back by separate getters. Fighting AI can be stopped, shut down (optionally stopping movement)
 * and resumed. A family of StartMovement methods selects a movement mode, and most of them take an
 * isDefault flag. The TryUse methods return bool, so a caller learns whether an action such as a
 * booster, blink, repairer or equipment use took place. Auto fire is exposed as one query covering
 * all high-slot weapons.
 */
using EllaLio.ConfigData;
using Dest.Math;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// 航行、战斗、警卫(?)、防撞、巡逻(?)、支援(?)
    /// 跳跃、停止、推进器、瞬移(探测领域外还必须即时结算？)
    /// 埋雷、跟拍、高级跟拍、护送
    /// 分队AI表现相关。
    /// </summary>
    public interface ILogicBlockShipCompAI
    {
        /// <summary>
        /// Sets the chase flag and the chase distance together; IsChaseTarget and GetChaseDistance
        /// read them back separately.
        /// </summary>
        void SetChaseTarget(bool isChase, float chaseDistance);
        /// <summary>
        /// 获取是否设置了“追击敌人”
        /// </summary>
        /// <returns></returns>
        bool IsChaseTarget();
        /// <summary>
        /// 获取是否设置了“追击敌人”的追击距离
        /// </summary>
        /// <returns></returns>
        float GetChaseDistance();
        void SetGuardRadius(float guardRadius);
        /// <summary>
        /// 获取是否设置了“警卫原位”的警卫半径
        /// </summary>
        /// <returns></returns>
        float GetGuardRadius();
        void StopFighting();
        /// <summary>
        /// stopMove chooses whether movement also halts when the fighting AI is shut down; resuming
        /// takes no arguments.
        /// </summary>
        void ShutdownFightingAICtrl(bool stopMove);
        void ResumeFightingAICtrl();
        void StartMovementStateStand(Vector3D location, bool isDefault = false);
        /// <summary>
        /// Each targeted mode has overloads for a target object and for a uint object id, and the
        /// radius defaults to 0.
        /// </summary>
        void StartMovementStateAroundTarget(ILBSpaceTarget target, bool isDefault = false, float radius = .0f);
        void StartMovementStateAroundTarget(uint targetObjId, bool isDefault = false, float radius = .0f);
        void StartMovementStateAroundLocation(Vector3D location, bool isDefault = false, float radius = .0f);
        void StartMovementStateFollowTarget(ILBSpaceTarget target, bool isDefault = false, float radius = .0f);
        void StartMovementStateFollowTarget(uint targetObjId, bool isDefault = false, float radius = .0f);
        /// <summary>
        /// Formation keeping takes a formation maker instead of a radius.
        /// </summary>
        void StartMovementStateKeepFormation(ILBSpaceTarget target, IAIMovementFormatMaker formationMaker, bool isDefault = false);
        void StartMovementStateRanger(bool isDefault = false);
        /// <summary>
        /// The jump and ranger modes take no radius, and the jump has no isDefault flag.
        /// </summary>
        void StartMovementStateJump2Location(Vector3D location);
        /// <summary>
        /// Waypoints come as an ordered list of positions, with a WayPointMode applied to them.
        /// </summary>
        void StartMovementWayPoint(List<Vector3D> wayPointList, WayPointMode mode, bool isDefault = false);

        // 回归默认状态
        void ReturnDefaultMovementState();

        Vector3D GetRequiredPosition();

        // 某些AI并不支持手动操作，为了不引起逻辑上的混乱，都要提供TryUse系列函数
        bool TryUseBooster();
        bool TryUseBlink();

        // 立即使用自身的shield护盾维修器
        bool TryUseSelfShieldRepairer();
        // 立即使用自身的armor装甲修理器
        bool TryUseSelfArmorRepairer();
        // 尝试使用自身的自动使用的energy减CD的Equip
        bool TryUseSelfEnergyHotEquip();
        // 尝试使用自身的自动使用的自身强化Equip
        bool TryUseSelfEnhanceEquip(EquipType equipType = EquipType.EquipType_Max);
        // 尝试使用自身的自动使用的对敌方单位的减益Equip
        bool TryUseEnemyDebufEquip(EquipType equipType = EquipType.EquipType_Max);

        // 自动开火相关
        // 注意，这里的自动开火是指所有主武器的自动开火！
        /// <summary>
        /// 是否启用自动发射所有主武器（高槽武器）
        /// </summary>
        bool IsAutoFireEnabled();
    }
}
