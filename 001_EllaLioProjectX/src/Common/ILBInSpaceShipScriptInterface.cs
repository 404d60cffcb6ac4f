/*
 * Lists the operations a script or AI can call on an in-space ship. They cover targeting and the
 * hate list, weapon and equip launches, auto-run switches, event registration, movement and jumps,
 * revive-related state setters, a shield protect buff, animation effects, interaction-maker data
 * and ship store space. The interface extends ILogicBlockShipCompAI, and
 * ILBInSpacePlayerShipServer exposes it through GetLBScriptInterface.
 */
using EllaLio.ConfigData;
using System;
using Dest.Math;

namespace EllaLio.ProjectX.Common
{
    public interface ILBInSpaceShipScriptInterface : ILogicBlockShipCompAI
    {
        /// <summary>
        /// The result is an int rather than a bool. Both overloads default to a manual-operation
        /// lock that does not force a normal attack run. The uint overload serves callers that hold
        /// only the target's object id.
        /// </summary>
        int TryLockTarget(ILBSpaceTarget target, bool forceNormalAttackRun = false, bool lockTargetByManualOpt = true);
        int TryLockTarget(uint targetObjId, bool forceNormalAttackRun = false, bool lockTargetByManualOpt = true);
        void ClearLockTarget();
        void ClearAllTarget();

        /// <summary>
        /// Both overloads make their second parameter optional. A call passing only the equip type
        /// therefore matches both equally, and C# reports it as ambiguous, so pass null or a uint
        /// id explicitly.
        /// </summary>
        bool TryLaunchEquip(EquipType equipType, ILBSpaceTarget preferTarget = null);
        bool TryLaunchEquip(EquipType equipType, uint preferTargetObjId = 0);
        bool TryLaunchWeapon2Target(ILBSpaceTarget target);
        bool TryLaunchSuperWeaponEquip(uint preferTargetObjId = 0);

        #region AutoRun
        /// <summary>
        /// Normal attack and high slot auto-run each have a setter and a query. Super weapon
        /// auto-run has only a setter here.
        /// </summary>
        void EnableSuperWeaponEquipAutoRun(bool isEnable);
        bool IsNormalAttackAutoRun();
        bool IsHighSlotAutoRun();
        void EnableNormalAttackAutoRun(bool isEnable);
        void EnableHighSlotAutoRun(bool isEnable);
        #endregion

        #region EventNotify

        void RegEventOnTargetAdd2HateList(Action<ILBSpaceTarget, ILBInSpaceShip> action);
        void UnretEventOnTargetAdd2HateList(Action<ILBSpaceTarget, ILBInSpaceShip> action);
        #endregion

        #region HateList

        /// <summary>
        /// Like locking, moving and distance checks, the hate list takes either a target object or
        /// its uint object id.
        /// </summary>
        void AddTarget2HateList(ILBSpaceTarget target);
        void AddTarget2HateList(uint targetObjId);

        #endregion

        #region AI

        void RegEventOnLaunchSuperWeapon(Action action);
        void UnregEventOnLaunchSuperWeapon(Action action);
        void SetNeverFight2Player(bool enable);
        float GetNormalFireRangeMax();
        bool IsInFight();

        #endregion

        #region MoveNavi
        void RegEventOnPrepare4Jump(Action action);
        void UnregEventOnPrepare4Jump(Action action);
        void RegEventOnJumpingEnd(Action<ILBInSpaceShip> action);
        void UnregEventOnJumpingEnd(Action<ILBInSpaceShip> action);
        void StopShip();
        void JumpToLocation(Vector3D location);
        void JumpToRandomPlanet();
        void PushCmdMoveToLocation(Vector3D location);
        void PushCmdMoveToTarget(ILBSpaceTarget target);
        void PushCmdMoveToTarget(uint targetObjId);
        /// <summary>
        /// These checks answer yes or no against a max distance. ILBSpaceObject exposes the raw
        /// double distance, with an optional collider flag.
        /// </summary>
        bool CheckDistanceToLocation(Vector3D location, float maxDistance);
        bool CheckDistanceToTarget(ILBSpaceTarget target, float maxDistance);
        bool CheckDistanceToTarget(uint targetObjId, float maxDistance);
        void RegEventOnHitByTarget(Action<ILBSpaceTarget, bool, LBBulletDamageInfo> action);
        void UnregEventOnHitByTarget(Action<ILBSpaceTarget, bool, LBBulletDamageInfo> action);
        #endregion

        #region 复活对应功能
        /// <summary>
        /// This region holds the revive-related setters. Shield, energy and armor are each set to a
        /// given percent, and shield and armor can be read back as percents.
        /// </summary>
        void SetStateFreeze(bool stateFreeze, uint timeoutTime);
        void SetShield2SpecifiedPercent(float percent);
        void SetEnergy2SpecifiedPercent(float percent);
        void SetArmor2SpecifiedPercent(float percent);

        void SetShieldArmorWhenCreated(float shield, float armor);

        float GetShieldPercent();

        float GetArmorPercent();

        float GetShieldMax();

        void ReSetNpcFactionId(int factionid);

        IFFState GetIFFStateForTarget(ILBSpaceTarget target);

        bool CheckFightBufById(int bufId);
        #endregion

        #region 护盾保护针对BUF
        /// <summary>
        /// The setter takes a percent, but the clear method takes none, so it removes the shield
        /// protect buff without a value.
        /// </summary>
        void SetShieldProtectBuf(float percent);

        void ClearShieldProtectBuf();

        #endregion

        #region 特效接口
        /// <summary>
        /// Start and end time default to zero and openParam defaults to 1, so a minimal call passes
        /// only the effect type.
        /// </summary>
        void RaiseSyncEventAnimEffect(NpcShipAnimEffectType effect, uint startTime = 0, uint endTime = 0, int openParam = 1);
        #endregion
        #region 交互者
        /// <summary>
        /// 修改绑钻值
        /// </summary>
        /// <param name="value">修改值</param>
        void ModifyBindMoney(int value, OperatieLogMoneyChangeType causeId);

        /// <summary>
        /// Guild and alliance ids are uint, while the owner is a string game user id.
        /// ILBScene.IsSceneOwner and ILBSpaceDropBox use the same id form.
        /// </summary>
        uint GetGuildId();

        uint GetAllianceId();

        string GetOwnerGameUserId();

        uint GetInteractionTime();

        SceneInteractionType GetInteractionType();

        void RegisterIneractionMakerTickEnd(Action<uint, int, ILBInSpacePlayerShip> action);

        void UnRegisterIneractionMakerTickEnd(Action<uint, int, ILBInSpacePlayerShip> action);
        #endregion

        /// <summary>
        /// This is a per-ship switch. ILBSpaceContext.EnableAccurateAOI4Ship takes a ship and the
        /// same flag, and ILBScene.IsNeedAccurateAOI4Player reports the scene-level setting.
        /// </summary>
        void EnableAccurateAOI(bool enable);


        #region ship store 容量判定
        bool IsShipStoreHasSpace();
        #endregion
    }
}
