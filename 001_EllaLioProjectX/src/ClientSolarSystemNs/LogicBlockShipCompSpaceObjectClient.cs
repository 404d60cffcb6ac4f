/*
 * Client-side ship component that links a ship's simulation object to gameplay logic: it answers
 * pose, distance and state queries, validates move commands, forwards simulation callbacks as C#
 * events, and supplies movement parameters. Initialize stores the owner, space context and config,
 * PostInitialize hooks the owner's death event, and AttachSimObject must run before any query that
 * reads m_simObject, such as pose, jump state or CurrMoveCmd. Simulation callbacks arrive through
 * ISimSpaceShipEventListener and are re-raised to handlers added by the Reg/Unreg pairs. Blink and
 * invisibility are tracked as local flags, and speed and inertia values are cached once per space
 * tick.
 */
using Dest.Math;
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.SimSolarSystemNs;

#pragma warning disable 1591

namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    /// <summary>
    /// Implements three roles at once: the logic-block component queried by gameplay code, the
    /// listener the simulation ship calls back into, and the provider the simulation asks for speed
    /// and inertia values.
    /// </summary>
    public class LogicBlockShipCompSpaceObjectClient : ILogicBlockShipCompSpaceObjectClient, ISimSpaceShipEventListener,
                                                       ISimMovemnetParamProvider
    {
        /// <summary>
        /// Owning ship; most queries and all buf or property lookups go through it, so it must be
        /// set by Initialize before anything else is called.
        /// </summary>
        protected ClientSpaceShip m_ownerShip;
        protected IClientSolarSytemSpaceContext m_spaceContext;
        /// <summary>
        /// Set only by AttachSimObject; pose, jump-state and move-command queries dereference it
        /// directly.
        /// </summary>
        protected SimSpaceShip m_simObject;
        protected ConfigDataSpaceShipInfo m_confInfo;
        /// <summary>
        /// Set by OnBlinkStart and cleared by OnBlinkEnd or OnBlinkCancel; CheckPushCmdMove refuses
        /// movement while it is true.
        /// </summary>
        protected bool m_isInBlink = false;
        protected bool m_isInvisible = false;
        /// <summary>
        /// Each ...ValidSeq field holds the space tick sequence at which its paired value was last
        /// computed; the ISimMovemnetParamProvider getters recompute when the current tick differs,
        /// so property lookups run at most once per tick per value.
        /// </summary>
        protected uint m_maxCruiseSpeedValidSeq = 0;
        protected double m_maxCruiseSpeed = 0f;
        protected uint m_defaultMaxCruiseSpeedValidSeq = 0;
        protected double m_defaultMaxCruiseSpeed = 0f;
        protected uint m_inertiaParamValidSeq = 0;
        protected double m_inertiaParam = 0f;

        public event Action<SimSpaceShip.MoveCmd> EventOnSyncMoveState;
        public event Action EventOnJumpPrepare;
        public event Action<bool> EventOnJumpPrepareEnd;
        public event Action<ILBInSpaceShip, Vector3D> EventOnStartJumping;
        public event Action<ILBInSpaceShip> EventOnEnterHighSpeedJumping;
        public event Action EventOnLeaveHighSpeedJumping;
        public event Action<ILBInSpaceShip> EventOnJumpToLocationEnd;
        public event Action<SimSpaceShip.MoveCmd> EventOnMovementCompleted;
        public event Action<double, uint> EventOnArroundTargetMovementModuleStartToCloseToTarget;
        public event Action<double, uint> EventOnArroundTargetMovementModuleStartToArroundToTarget;
        public event Action EventOnBlinkStart;
        public event Action<ILBInSpaceShip> EventOnBlinkEnd;
        public event Action<ILBInSpaceShip> EventOnInvisibleStart;
        public event Action<ILBInSpaceShip> EventOnInvisibleEnd;
        public event Action<ILBSpaceTarget> EventOnClearInvisibleByTarget;
        public event Action<int> EventOnBlinkInterrupted;
        public event Action<ILBInSpaceShip> EventOnRemoveFromSolarSystem;
        public event Action EventOnEnterSpaceStation;
        public event Action<int, uint, TeleportEffect> EventOnStartSolarSystemTeleport;
        public event Action<int, int, SceneType, TeleportEffect> EventOnStartSolarSystemTeleport2Scene;

        public ConfigDataSpaceShipInfo ConfInfo
        {
            get
            {
                return m_confInfo;
            }
        }

        /// <summary>
        /// Reads the simulation ship's last set command directly, so it needs AttachSimObject to
        /// have run.
        /// </summary>
        public SimSpaceShip.MoveCmd CurrMoveCmd
        {
            get
            {
                return m_simObject.m_lastSetMoveCmd;
            }
        }

        public LogicBlockShipCompSpaceObjectClient()
        {
        }

        /// <summary>
        /// Stores the owner and context and reads the owner's ConfInfo once; ConfInfo and the name
        /// lookups use this stored value afterwards. Always returns true.
        /// </summary>
        public bool Initialize(ClientSpaceShip owner, IClientSolarSytemSpaceContext spaceContext)
        {
            m_ownerShip = owner;
            m_spaceContext = spaceContext;
            m_confInfo = owner.ConfInfo;
            return true;
        }

        /// <summary>
        /// Must follow Initialize because it reads m_ownerShip; it expects the owner's basic
        /// context to be the client implementation and subscribes OnDead to its death event. Always
        /// returns true.
        /// </summary>
        public bool PostInitialize()
        {
            var logicBlockShipCompInSpaceBasicCtx =
                m_ownerShip.GetLBBasicCtx() as LogicBlockShipCompInSpaceBasicCtxClient;
            logicBlockShipCompInSpaceBasicCtx.EventOnDead += new Action<ILBSpaceTarget>(this.OnDead);
            return true;
        }

        public virtual string GetName()
        {
            return GetShipConfigName();
        }

        /// <summary>
        /// A player ship's custom name wins when it is non-empty; otherwise, including for every
        /// non-player ship, the name comes from the ship config's string key. Example: a player
        /// ship whose stored name is "" falls through to the config name.
        /// </summary>
        public virtual string GetShipName()
        {
            if (m_ownerShip.IsPlayerShip())
            {
                string customShipName = m_ownerShip.GetShipDataContainer().GetShipName();
                if (!string.IsNullOrEmpty(customShipName))
                {
                    return customShipName;
                }
            }
            return
                ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(m_confInfo.NameStrKey);
        }

        public virtual string GetShipConfigName()
        {
            return ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(m_confInfo.NameStrKey);

        }

        /// <summary>
        /// Chooses the source by ship kind: player ships use the stored owner name, hired-captain
        /// ships use the ship's own name, and any other ship is treated as an NPC and named from
        /// its monster config.
        /// </summary>
        public virtual string GetOwnerName()
        {
            if (m_ownerShip.IsPlayerShip())
            {
                return m_ownerShip.GetShipDataContainer().GetOwnerName();
            }
            else if(m_ownerShip.IsHiredCaptainShip())
            {
                return m_ownerShip.GetName();
            }
            else
            {
                var npcShip = m_ownerShip as ClientNpcSpaceShip;
                return
                    ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(npcShip.NpcMonsterConfInfo.NameStrKey);
            }
        }

        /// <summary>
        /// Empty hook invoked through the death subscription made in PostInitialize; subclasses
        /// override it to react to this ship dying.
        /// </summary>
        protected virtual void OnDead(ILBSpaceTarget target)
        {
        }

        /// <summary>
        /// The as-cast means an object that is not a SimSpaceShip leaves m_simObject null.
        /// </summary>
        public virtual void AttachSimObject(SimSpaceObject simObj)
        {
            m_simObject = simObj as SimSpaceShip;
        }

        /// <summary>
        /// The simulation state is synchronized before the event fires, so handlers reading pose or
        /// state already see the snapshot's values; handlers receive the snapshot's current move
        /// command.
        /// </summary>
        public void OnSyncMoveState(SimSpaceShipStateSnapshot snapshot, uint snapshotTime)
        {
            m_simObject.SyncMoveState(snapshot, snapshotTime);
            if (EventOnSyncMoveState != null)
            {
                EventOnSyncMoveState(snapshot.m_currMoveCmd);
            }
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure sets errCode and returns false, so
        /// only one code is reported. Example: a ship that is both blinking and jumping gets -713.
        /// Jump commands are additionally blocked by the jump-disable flag, and flagships may not
        /// run station-entry or star-gate moves. errCode stays 0 on success.
        /// </summary>
        public virtual bool CheckPushCmdMove(SimSpaceShip.MoveCmd cmd, out int errCode)
        {
            errCode = 0;
            if (m_isInBlink)
            {
                errCode = -713; // 瞬移中，不能执行移动命令
                return false;
            }

            if (IsInJumping())
            {
                errCode = -714; // 跃迁中，不能执行移动命令
                return false;
            }

            if (m_ownerShip.GetLBBufContainer()
                    .TestGamePlayFlag(BufGamePlayFlag.BufGamePlayFlag_ShipMoveDisable))
            {
                errCode = -736; // 飞船位移被禁止
                return false;
            }

            if (cmd.m_type == SimSpaceShip.MoveCmd.CmdType.JumpToLocation
                && m_ownerShip.GetLBBufContainer()
                    .TestGamePlayFlag(BufGamePlayFlag.BufGamePlayFlag_ShipJumpDisable))
            {
                errCode = -737; // 飞船跳跃被禁止
                return false;
            }

            if (m_ownerShip.ConfInfo.Type == ShipType.ShipType_Flagship)
            {
                if (cmd.m_type == SimSpaceShip.MoveCmd.CmdType.MoveToEnterStation)
                {
                    errCode = -738; // 飞船不能执行进站移动命令
                    return false;
                }

                if (cmd.m_type == SimSpaceShip.MoveCmd.CmdType.MoveToUseStarGate)
                {
                    errCode = -739; // 飞船不能执行使用星门的移动命令
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Cancels every process in the space context aimed at this ship, then tells each target
        /// currently in this ship's interest list that this ship blinked, so they can drop their
        /// own references to it.
        /// </summary>
        protected void ClearProcessContext4Blink()
        {
            // cancel AI移动 & 技能施法
            m_spaceContext.CancelAllProcessByDestTarget(m_ownerShip);

            ILogicBlockShipCompAOI logicBlockShipCompAOI = m_ownerShip.GetLBAOI();
            HashSet<ILBSpaceTarget> interestList = logicBlockShipCompAOI.GetCurrInterestTargetList();
            foreach (ILBSpaceTarget target in interestList)
            {
                target.OnOtherTargetBlink(m_ownerShip);
            }
        }

        /// <summary>
        /// Same cancel-then-notify sequence as for blink, but with the invisibility-start
        /// notification.
        /// </summary>
        protected void ClearProcessContext4InvisibleStart()
        {
            // cancel AI移动 & 技能施法
            m_spaceContext.CancelAllProcessByDestTarget(m_ownerShip);

            ILogicBlockShipCompAOI logicBlockShipCompAOI = m_ownerShip.GetLBAOI();
            HashSet<ILBSpaceTarget> interestList = logicBlockShipCompAOI.GetCurrInterestTargetList();
            foreach (ILBSpaceTarget target in interestList)
            {
                target.OnOtherTargetInvisibleStart(m_ownerShip);
            }
        }

        /// <summary>
        /// Only notifies interest-list targets; unlike the blink, jump and invisibility-start
        /// variants it cancels no processes, since becoming visible again gives nothing to abort.
        /// </summary>
        protected void ClearProcessContext4InvisibleEnd()
        {
            ILogicBlockShipCompAOI logicBlockShipCompAOI = m_ownerShip.GetLBAOI();
            HashSet<ILBSpaceTarget> interestList = logicBlockShipCompAOI.GetCurrInterestTargetList();
            foreach (ILBSpaceTarget target in interestList)
            {
                target.OnOtherTargetInvisibleEnd(m_ownerShip);
            }
        }

        /// <summary>
        /// Run on entering high-speed jumping: cancels processes aimed at this ship and notifies
        /// interest-list targets of the jump.
        /// </summary>
        protected void ClearProcessContext4Jump()
        {
            // cancel AI移动 & 技能施法
            m_spaceContext.CancelAllProcessByDestTarget(m_ownerShip);

            ILogicBlockShipCompAOI logicBlockShipCompAOI = m_ownerShip.GetLBAOI();
            HashSet<ILBSpaceTarget> interestList = logicBlockShipCompAOI.GetCurrInterestTargetList();
            foreach (ILBSpaceTarget target in interestList)
            {
                target.OnOtherTargetJump(m_ownerShip);
            }
        }

        public uint GetObjectId()
        {
            return m_ownerShip.ObjId;
        }

        public bool IsWaitForRemove()
        {
            return m_ownerShip.IsWaitForRemove();
        }

        /// <summary>
        /// All three values come from the simulation ship, so the pose reflects the latest
        /// synchronized snapshot.
        /// </summary>
        public void GetPose(out Vector3D location, out Quaternion rotation, out Vector4D velocity)
        {
            location = m_simObject.Location;
            rotation = m_simObject.Rotation;
            velocity = m_simObject.GetVelocity();
        }

        public void SetPose(Vector3D location, Quaternion rotation, Vector4D velocity)
        {
            m_simObject.SetLocation(location);
            m_simObject.SetRotation(rotation);
            m_simObject.SetVelocity(velocity);
        }

        public void SetLocation(Vector3D location)
        {
            m_simObject.SetLocation(location);
        }

        public Vector3D GetLocation()
        {
            return m_simObject.Location;
        }

        /// <summary>
        /// Converts the simulation rotation to Euler angles through the quaternion's eulerAngles
        /// property.
        /// </summary>
        public Vector3D GetRotationEuler()
        {
            var q = m_simObject.Rotation;
            return q.eulerAngles;
        }

        public Quaternion GetRotationQuaternion()
        {
            return m_simObject.Rotation;
        }

        /// <summary>
        /// The comparison is inclusive: a target exactly at maxDistance passes.
        /// </summary>
        public bool CheckDistanceToTarget(ILBSpaceTarget target, float maxDistance)
        {
            return GetDistanceToTarget(target) <= maxDistance;
        }

        /// <summary>
        /// The owner computes the distance as a double; it is narrowed to float here, so very large
        /// distances lose precision.
        /// </summary>
        public float GetDistanceToTarget(ILBSpaceTarget target)
        {
            return (float) m_ownerShip.CalcDistanceToTarget(target, true);
        }

        public void DoArroundTargetInFightRange(ILBSpaceTarget target)
        {
        }

        public void StopShip()
        {
        }

        public void JumpToLocation(Vector3D location)
        {
        }

        public void JumpToRandomPlanet()
        {
        }

        public void PushCmdMoveToLocation(Vector3D location)
        {
        }

        public void PushCmdMoveToTarget(ILBSpaceTarget target)
        {
        }

        /// <summary>
        /// Like CheckDistanceToTarget, inclusive at maxDistance, but compared against the
        /// unconverted double distance.
        /// </summary>
        public bool CheckDistanceToLocation(Vector3D location, float maxDistance)
        {
            return m_ownerShip.CalcDistanceToLocation(location, true) <= maxDistance;
        }

        public bool IsInJumping()
        {
            return m_simObject.IsJumping();
        }

        public bool IsInJumpPrepare()
        {
            return m_simObject.IsJumpPrepare();
        }

        /// <summary>
        /// Decided only from the type of the last move command stored in the simulation ship, not
        /// from its progress.
        /// </summary>
        public bool IsPreparingForUsingStarGate()
        {
            var moveCmd = m_simObject.GetLastMoveCmd();
            return moveCmd.m_type == SimSpaceShip.MoveCmd.CmdType.MoveToUseStarGate;
        }

        public bool IsPreparingForEnterStation()
        {
            var moveCmd = m_simObject.GetLastMoveCmd();
            return moveCmd.m_type == SimSpaceShip.MoveCmd.CmdType.MoveToEnterStation;
        }

        public bool IsHoldMoveState()
        {
            return m_simObject.IsHoldMoveState();
        }

        /// <summary>
        /// The flag is set before the event fires, so handlers see IsInBlinking() as true.
        /// </summary>
        public void OnBlinkStart()
        {
            m_isInBlink = true;
            if (EventOnBlinkStart != null)
            {
                EventOnBlinkStart();
            }
        }

        /// <summary>
        /// Clears the flag first so that handlers and later CheckPushCmdMove calls see the ship as
        /// no longer blinking, then cleans up and raises the end event with the owner ship.
        /// </summary>
        public void OnBlinkEnd(float distance)
        {
            m_isInBlink = false;

            // 由于Blink流程中，有些中断不会触发OnBlinkCancel，这里做一个搓底，Blink结束就会移除所有打断逻辑
            // （当前有的会调接口，有的不会调，后续应全部明确调接口）
            ClearProcessContext4Blink();

            if (EventOnBlinkEnd != null)
            {
                EventOnBlinkEnd(m_ownerShip);
            }
        }

        /// <summary>
        /// Only clears the flag; it neither runs the blink cleanup nor raises EventOnBlinkEnd.
        /// </summary>
        public void OnBlinkCancel()
        {
            m_isInBlink = false;
        }

        public bool IsInBlinking()
        {
            return m_isInBlink;
        }

        /// <summary>
        /// Order matters: the flag is set, processes aimed at this ship are cancelled and
        /// interest-list targets notified, and only then do handlers receive the owner ship.
        /// </summary>
        public void OnInvisibleStart()
        {
            m_isInvisible = true;

            ClearProcessContext4InvisibleStart();

            if (EventOnInvisibleStart != null)
            {
                EventOnInvisibleStart(m_ownerShip);
            }
        }

        /// <summary>
        /// Clears the flag, notifies interest-list targets, then raises the end event with the
        /// owner ship.
        /// </summary>
        public void OnInvisibleEnd()
        {
            m_isInvisible = false;

            ClearProcessContext4InvisibleEnd();

            if (EventOnInvisibleEnd != null)
            {
                EventOnInvisibleEnd(m_ownerShip);
            }
        }

        public bool IsInvisible()
        {
            return m_isInvisible;
        }

        public void SetKeepingInvisibleForWeaponEquipLaunch(bool isKeeping)
        {

        }

        public bool GetKeepingInvisibleForWeaponEquipLaunch()
        {
            return false;
        }

        public void OnClearInvisibleByTarget(ILBSpaceTarget target)
        {

        }

        /// <summary>
        /// Returns 0 when the simulation ship currently has no movement module.
        /// </summary>
        public uint GetMovementRelativeObjId()
        {
            var lb = m_ownerShip.SimObject.MovementModule;
            if (lb != null)
            {
                return lb.GetRelativeObjId();
            }

            return 0;
        }

        /// <summary>
        /// The Reg/Unreg pairs add or remove a handler on the matching event; removing a handler
        /// that was never added leaves the event unchanged.
        /// </summary>
        public void RegEventOnJumpingStart(Action<ILBInSpaceShip, Vector3D> action)
        {
            EventOnStartJumping += action;
        }

        public void UnregEventOnJumpingStart(Action<ILBInSpaceShip, Vector3D> action)
        {
            EventOnStartJumping -= action;
        }

        public void RegEventOnJumpingEnd(Action<ILBInSpaceShip> action)
        {
            EventOnJumpToLocationEnd += action;
        }

        public void UnregEventOnJumpingEnd(Action<ILBInSpaceShip> action)
        {
            EventOnJumpToLocationEnd -= action;
        }

        public void RegMovementRelativeTargetLost(Func<bool> func)
        {

        }

        public void RegEventOnBlinkStart(Action action)
        {
            EventOnBlinkStart += action;
        }

        public void UnregEventOnBlinkStart(Action action)
        {
            EventOnBlinkStart -= action;
        }

        public void RegEventOnBlinkEnd(Action<ILBInSpaceShip> action)
        {
            EventOnBlinkEnd += action;
        }

        public void UnregEventOnBlinkEnd(Action<ILBInSpaceShip> action)
        {
            EventOnBlinkEnd -= action;
        }

        public void RegEventOnInvsibleStart(Action<ILBInSpaceShip> action)
        {
            EventOnInvisibleStart += action;
        }

        public void UnregEventInvsibleStart(Action<ILBInSpaceShip> action)
        {
            EventOnInvisibleStart -= action;
        }

        public void RegEventOnInvsibleEnd(Action<ILBInSpaceShip> action)
        {
            EventOnInvisibleEnd += action;
        }

        public void UnregEventInvsibleEnd(Action<ILBInSpaceShip> action)
        {
            EventOnInvisibleEnd -= action;
        }

        public void RegEventOnClearInvisibleByTarget(Action<ILBSpaceTarget> action)
        {
            EventOnClearInvisibleByTarget += action;
        }

        public void UnregEventOnClearInvisibleByTarget(Action<ILBSpaceTarget> action)
        {
            EventOnClearInvisibleByTarget -= action;
        }

        /// <summary>
        /// The ship carries a buf that disturbs jumping (see
        /// LogicBlockShipCompBufContainerBase.IsJumpingDisturbBuf).
        /// </summary>
        public bool IsJumpDisturbedBySpecialBuf()
        {
            // Only bufs in the need-sync list are examined; the first one the container classifies
            // as jump-disturbing returns true.
            foreach (LBBufBase buf in m_ownerShip.GetLBBufContainer().GetAllNeedSyncBufList())
            {
                if (m_ownerShip.GetLBBufContainer().IsJumpingDisturbBuf(buf))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A jump is disturbed while a jump-disturbing buf is attached or while a buf forbids
        /// jumping altogether.
        /// </summary>
        public bool IsJumpDisturbTriggered()
        {
            // Combines the buf scan with the jump-disable game-play flag, which CheckPushCmdMove
            // also uses to reject JumpToLocation commands.
            return IsJumpDisturbedBySpecialBuf()
                || m_ownerShip.GetLBBufContainer().TestGamePlayFlag(BufGamePlayFlag.BufGamePlayFlag_ShipJumpDisable);
        }

        public void RegEventOnRemoveFromSolarSystem(Action<ILBInSpaceShip> action)
        {
            EventOnRemoveFromSolarSystem += action;
        }

        public void UnregEventOnRemoveFromSolarSystem(Action<ILBInSpaceShip> action)
        {
            EventOnRemoveFromSolarSystem -= action;
        }

        public void RegEventOnEnterSpaceStation(Action action)
        {
            EventOnEnterSpaceStation += action;
        }

        public void UnregEventOnEnterSpaceStation(Action action)
        {
            EventOnEnterSpaceStation -= action;
        }

        public void RegEventOnStartSolarSystemTeleport(Action<int, uint, TeleportEffect> action)
        {
            EventOnStartSolarSystemTeleport += action;
        }

        public void UnregEventOnStartSolarSystemTeleport(Action<int, uint, TeleportEffect> action)
        {
            EventOnStartSolarSystemTeleport -= action;
        }

        public void RegEventOnStartSolarSystemTeleport2Scene(Action<int, int, SceneType, TeleportEffect> action)
        {
            EventOnStartSolarSystemTeleport2Scene += action;
        }

        public void UnregEventOnStartSolarSystemTeleport2Scene(Action<int, int, SceneType, TeleportEffect> action)
        {
            EventOnStartSolarSystemTeleport2Scene -= action;
        }

        /// <summary>
        /// Delegates removal entirely to the owner ship.
        /// </summary>
        public void RemoveSelfFromSpace()
        {
            m_ownerShip.RemoveSelfFromSpace();
        }

        public void RegEventOnPrepare4Jump(Action action)
        {
            EventOnJumpPrepare += action;
        }

        public void UnregEventOnPrepare4Jump(Action action)
        {
            EventOnJumpPrepare -= action;
        }

        public void RegEventOnEnterHighSpeedJumping(Action<ILBInSpaceShip> action)
        {
            EventOnEnterHighSpeedJumping += action;
        }

        public void UnregEventOnEnterHighSpeedJumping(Action<ILBInSpaceShip> action)
        {
            EventOnEnterHighSpeedJumping -= action;
        }

        public void RegEventOnJumpPrepareEnd(Action<bool> action)
        {
            EventOnJumpPrepareEnd += action;
        }

        public void UnregEventOnJumpPrepareEnd(Action<bool> action)
        {
            EventOnJumpPrepareEnd -= action;
        }

        /// <summary>
        /// A synchronized start-jump result: when not disturbed, the simulation ship is told to
        /// continue jumping; the prepare-end event then receives whether the jump went ahead.
        /// Example: isJumpingDisturbed = true skips ContinueJumping and handlers get false.
        /// </summary>
        public void OnSyncEventStartJumping(bool isJumpingDisturbed)
        {
            if (!isJumpingDisturbed)
            {
                m_simObject.ContinueJumping(false);
            }

            if (EventOnJumpPrepareEnd != null)
            {
                EventOnJumpPrepareEnd(!isJumpingDisturbed);
            }
        }

        /// <summary>
        /// Forwards the synchronized interruption reason unchanged to blink-interrupted handlers.
        /// </summary>
        public void OnSyncEventBlinkInterrupted(int reason)
        {
            if (EventOnBlinkInterrupted != null)
            {
                EventOnBlinkInterrupted(reason);
            }
        }

        /// <summary>
        /// Jump completion is reported separately from other moves: JumpToLocation raises the
        /// jump-end event with the owner ship, while every other command type raises
        /// EventOnMovementCompleted with the finished command.
        /// </summary>
        void ISimSpaceShipEventListener.OnMoveCmdComplete(SimSpaceShip.MoveCmd.CmdType cmdType,
            SimSpaceShip.MoveCmd moveCmd)
        {
            switch (cmdType)
            {
                case SimSpaceShip.MoveCmd.CmdType.JumpToLocation:
                    if (EventOnJumpToLocationEnd != null)
                    {
                        EventOnJumpToLocationEnd(m_ownerShip);
                    }

                    break;
                default:
                    if (EventOnMovementCompleted != null)
                    {
                        EventOnMovementCompleted(moveCmd);
                    }

                    break;
            }
        }

        /// <summary>
        /// Called by the simulation when jump preparation starts; re-raised without arguments.
        /// </summary>
        void ISimSpaceShipEventListener.OnStartJumpPrepare()
        {
            if (EventOnJumpPrepare != null)
            {
                EventOnJumpPrepare();
            }
        }

        void ISimSpaceShipEventListener.OnJumpPrepareEnd()
        {
        }

        /// <summary>
        /// Passes the jump destination from the simulation along with the owner ship.
        /// </summary>
        void ISimSpaceShipEventListener.OnStartJumping(Vector3D dest)
        {
            if (EventOnStartJumping != null)
            {
                EventOnStartJumping(m_ownerShip, dest);
            }
        }

        /// <summary>
        /// Cleanup runs before the event, so by the time handlers run, processes aimed at this ship
        /// are already cancelled and nearby targets already informed of the jump.
        /// </summary>
        void ISimSpaceShipEventListener.OnEnterHighSpeedJumping()
        {
            ClearProcessContext4Jump();

            if (EventOnEnterHighSpeedJumping != null)
            {
                EventOnEnterHighSpeedJumping(m_ownerShip);
            }
        }

        void ISimSpaceShipEventListener.OnLeaveHighSpeedJumping()
        {
            if (EventOnLeaveHighSpeedJumping != null)
            {
                EventOnLeaveHighSpeedJumping();
            }
        }

        void ISimSpaceShipEventListener.OnHoldMoveStateEnd()
        {
        }

        /// <summary>
        /// The radius and target id from the simulation's around-target movement module are
        /// forwarded unchanged.
        /// </summary>
        void ISimSpaceShipEventListener.OnArroundTargetMovementModuleStartToCloseToTarget(double radius,
            uint targetObjId)
        {
            if (EventOnArroundTargetMovementModuleStartToCloseToTarget != null)
            {
                EventOnArroundTargetMovementModuleStartToCloseToTarget(radius, targetObjId);
            }
        }

        void ISimSpaceShipEventListener.OnArroundTargetMovementModuleStartToArroundToTarget(double radius,
            uint targetObjId)
        {
            if (EventOnArroundTargetMovementModuleStartToArroundToTarget != null)
            {
                EventOnArroundTargetMovementModuleStartToArroundToTarget(radius, targetObjId);
            }
        }

        #region ISimMovemnetParamProvider member

        /// <summary>
        /// Cached per tick: the value is recomputed when the tick differs from the stored one, and
        /// always when the tick is 0, since 0 is never treated as a valid cached tick. It scales
        /// inertia by mass over a configurable constant. Example: inertia 2, mass 1000, constant
        /// 500 gives 2 * 1000 / 500 = 4.
        /// </summary>
        double ISimMovemnetParamProvider.GetInertiaParam()
        {
            uint tick = m_spaceContext.GetTickSeq();
            if (tick == 0 || m_inertiaParamValidSeq != tick)
            {
                float shipInertia =
                    m_ownerShip.GetLBPropertiesCalc()
                        .CalcPropertiesById(PropertiesId.PropertiesId_ShipInertiaParam_Final);
                float shipMass = m_ownerShip.GetLBPropertiesCalc()
                    .CalcPropertiesById(PropertiesId.PropertiesId_ShipMass_Final);
                int maxMassParam = ConfigDataHelper.ConfigDataLoader
                    .GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_ShipKinematicsInertiaModifyMulti)
                    .Value;
                m_inertiaParam = shipInertia * shipMass / maxMassParam;
                m_inertiaParamValidSeq = tick;
            }

            return m_inertiaParam;
        }

        /// <summary>
        /// Uses the base speed property rather than the final one, with the same per-tick caching
        /// as the inertia value.
        /// </summary>
        double ISimMovemnetParamProvider.GetDefaultMaxCruiseSpeed()
        {
            uint tick = m_spaceContext.GetTickSeq();
            if (tick == 0 || m_defaultMaxCruiseSpeedValidSeq != tick)
            {
                m_defaultMaxCruiseSpeed =
                    m_ownerShip.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipSpeed_Base);
                m_defaultMaxCruiseSpeedValidSeq = tick;
            }

            return m_defaultMaxCruiseSpeed;
        }

        /// <summary>
        /// Uses the final max-speed property, so buf and equipment modifiers applied to it are
        /// included; cached per tick like the other values.
        /// </summary>
        double ISimMovemnetParamProvider.GetMaxCruiseSpeed()
        {
            uint tick = m_spaceContext.GetTickSeq();
            if (tick == 0 || m_maxCruiseSpeedValidSeq != tick)
            {
                m_maxCruiseSpeed =
                    m_ownerShip.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipMaxSpeed_Final);
                m_maxCruiseSpeedValidSeq = tick;
            }

            return m_maxCruiseSpeed;
        }

        /// <summary>
        /// Unlike the speed and inertia getters these jump values are not cached and are recomputed
        /// on every call.
        /// </summary>
        double ISimMovemnetParamProvider.GetJumpAccelerationParam()
        {
            return m_ownerShip.GetLBPropertiesCalc()
                .CalcPropertiesById(PropertiesId.PropertiesId_ShipJumpAccelerateParam_Base);
        }

        double ISimMovemnetParamProvider.GetJumpMaxSpeed()
        {
            return m_ownerShip.GetLBPropertiesCalc()
                .CalcPropertiesById(PropertiesId.PropertiesId_ShipJumpMaxSpeed_Final);
        }

        /// <summary>
        /// Reads the same move-disable flag that CheckPushCmdMove uses to reject commands, so the
        /// simulation and command checks agree.
        /// </summary>
        bool ISimMovemnetParamProvider.IsShipMoveDisabled()
        {
            return m_ownerShip.GetLBBufContainer()
                .TestGamePlayFlag(BufGamePlayFlag.BufGamePlayFlag_ShipMoveDisable);
        }

        #endregion
    }
}
