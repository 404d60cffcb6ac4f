/*
 * Extends the basic space-object contract for ships with names, self-removal, movement-state
 * queries, blink and invisibility transitions, distance checks and movement commands. It also adds
 * paired Reg and Unreg callbacks for removal, station entry, jumping, blink, invisibility and
 * solar-system teleport. The server sub-interface adds a removal event. The client sub-interface
 * adds start-jumping and blink-interrupted handlers whose parameters match
 * RaiseSyncEventStartJumping and RaiseSyncEventBlinkInterrupted.
 */
using EllaLio.ConfigData;
using Dest.Math;
using System;

namespace EllaLio.ProjectX.Common
{
    public interface ILogicBlockShipCompSpaceObject : ILogicBlockObjCompSpaceObject
    {
        string GetShipName();
        string GetShipConfigName();
        string GetOwnerName();

        void RemoveSelfFromSpace();
        bool IsInJumping();
        bool IsInJumpPrepare();
        bool IsHoldMoveState();
        bool IsPreparingForUsingStarGate();
        bool IsPreparingForEnterStation();

        /// <summary>
        /// Blink has three transitions: start, end and cancel. The end takes a float distance that
        /// defaults to 0, and IsInBlinking reports the current state.
        /// </summary>
        void OnBlinkStart();
        void OnBlinkEnd(float distance = .0f);
        void OnBlinkCancel();
        bool IsInBlinking();
        void OnInvisibleStart();
        void OnInvisibleEnd();
        bool IsInvisible();

        bool IsJumpDisturbTriggered();
        bool IsJumpDisturbedBySpecialBuf();

        // 超距作战装备持有状态接口
        void SetKeepingInvisibleForWeaponEquipLaunch(bool isKeeping);
        bool GetKeepingInvisibleForWeaponEquipLaunch();

        void OnClearInvisibleByTarget(ILBSpaceTarget target);

        uint GetMovementRelativeObjId();
        /// <summary>
        /// The target check returns a bool against a maximum distance, while GetDistanceToTarget
        /// returns the float itself.
        /// </summary>
        bool CheckDistanceToTarget(ILBSpaceTarget target, float maxDistance);
        float GetDistanceToTarget(ILBSpaceTarget target);
        void DoArroundTargetInFightRange(ILBSpaceTarget target);
        void StopShip();
        void JumpToLocation(Vector3D location);
        void JumpToRandomPlanet();
        /// <summary>
        /// Queues a move either to a location or to a target, distinct from the immediate stop and
        /// jump calls above.
        /// </summary>
        void PushCmdMoveToLocation(Vector3D location);
        void PushCmdMoveToTarget(ILBSpaceTarget target);

        bool CheckDistanceToLocation(Vector3D location, float maxDistance);

        // A.O.I方案
        // RegEventOnRemoveFromSolarSystem不包括主动移除，主动移除可以自行写通知代码
        void RegEventOnRemoveFromSolarSystem(Action<ILBInSpaceShip> action);
        /// <summary>
        /// Each Reg call has an Unreg taking the same delegate type; callbacks receiving
        /// ILBInSpaceShip are handed the ship involved.
        /// </summary>
        void UnregEventOnRemoveFromSolarSystem(Action<ILBInSpaceShip> action);
        void RegEventOnEnterSpaceStation(Action action);
        void UnregEventOnEnterSpaceStation(Action action);
        void RegEventOnJumpingStart(Action<ILBInSpaceShip, Vector3D> action);
        void UnregEventOnJumpingStart(Action<ILBInSpaceShip, Vector3D> action);
        void RegEventOnJumpingEnd(Action<ILBInSpaceShip> action);
        void UnregEventOnJumpingEnd(Action<ILBInSpaceShip> action);
        /// <summary>
        /// Takes a Func&lt;bool&gt; rather than an Action, so the registered callback hands a bool
        /// back when invoked.
        /// </summary>
        void RegMovementRelativeTargetLost(Func<bool> func);
        void RegEventOnBlinkStart(Action action);
        void UnregEventOnBlinkStart(Action action);
        void RegEventOnBlinkEnd(Action<ILBInSpaceShip> action);
        void UnregEventOnBlinkEnd(Action<ILBInSpaceShip> action);
        void RegEventOnInvsibleStart(Action<ILBInSpaceShip> action);
        void UnregEventInvsibleStart(Action<ILBInSpaceShip> action);
        void RegEventOnInvsibleEnd(Action<ILBInSpaceShip> action);
        void UnregEventInvsibleEnd(Action<ILBInSpaceShip> action);
        void RegEventOnClearInvisibleByTarget(Action<ILBSpaceTarget> action);
        void UnregEventOnClearInvisibleByTarget(Action<ILBSpaceTarget> action);
        // int: 跳跃目标的SolarSystemId
        // uint: 跳跃目标的gvgFleetInstanceId，没有则为0
        void RegEventOnStartSolarSystemTeleport(Action<int, uint, TeleportEffect> action);
        void UnregEventOnStartSolarSystemTeleport(Action<int, uint, TeleportEffect> action);
        /// <summary>
        /// This teleport variant passes two ints, a SceneType and the TeleportEffect instead of the
        /// fleet instance id.
        /// </summary>
        void RegEventOnStartSolarSystemTeleport2Scene(Action<int, int, SceneType, TeleportEffect> action);
        void UnregEventOnStartSolarSystemTeleport2Scene(Action<int, int, SceneType, TeleportEffect> action);
        void RegEventOnPrepare4Jump(Action OnJumpPrepireStart);
        void UnregEventOnPrepare4Jump(Action OnJumpPrepireStart);
        void RegEventOnEnterHighSpeedJumping(Action<ILBInSpaceShip> action);
        void UnregEventOnEnterHighSpeedJumping(Action<ILBInSpaceShip> action);
        /// <summary>
        /// The jump-prepare-end callback receives a single bool.
        /// </summary>
        void RegEventOnJumpPrepareEnd(Action<bool> action);
        void UnregEventOnJumpPrepareEnd(Action<bool> action);
    }

    /// <summary>
    /// Adds an EventOnRemove4SolarSystem event, exposed as a C# event rather than through Reg and
    /// Unreg methods.
    /// </summary>
    public interface ILogicBlockShipCompSpaceObjectServer : ILogicBlockShipCompSpaceObject, ILogicBlockObjCompSpaceObject
    {
        event Action EventOnRemove4SolarSystem;
    }

    /// <summary>
    /// The client-side contract adds entry points for the two jump and blink sync events.
    /// </summary>
    public interface ILogicBlockShipCompSpaceObjectClient : ILogicBlockShipCompSpaceObject, ILogicBlockObjCompSpaceObject
    {
        /// <summary>
        /// The parameters mirror those of the matching raise members on ILBSyncEventContainer.
        /// </summary>
        void OnSyncEventStartJumping(bool isJumpingDisturbed);
        void OnSyncEventBlinkInterrupted(int reason);
    }
}
