/*
 * Simulates a movable spaceship whose motion is driven by a small state machine. The state machine
 * owns one movement module for each move command type. Callers issue MoveCmd values through
 * SetMoveCmd. The current FSM state then accepts the command and switches the active module,
 * refuses it, or changes state: cruise, jump prepare, low and high speed jumping, or a timed hold
 * after leaving a station or gate. Movement modules call back through the ship's
 * ISimMovementModuleEventListener methods, which the FSM forwards to the current state, and states
 * raise events on the ship's listener. For view sync, TakeSnapShotForViewSync captures the last
 * command and module sync data, and SyncMoveState applies such a snapshot elsewhere and catches up
 * by ticking the active module.
 */
using System;
using UnityEngine;
using EllaLio.ConfigData;
using EllaLio.Utils;
using EllaLio.ToolUtil;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using Dest.Math;
using Debug = System.Diagnostics.Debug;
using Quaternion = Dest.Math.Quaternion;

namespace EllaLio.ProjectX.SimSolarSystemNs
{
    /// <summary>
    /// Ship object whose motion is driven by m_fsm; the ship is also the event listener handed to
    /// every movement module it creates, so module callbacks come back here.
    /// </summary>
    [System.Serializable]
    public class SimSpaceShip : SimMoveableSpaceObject, ISimMovementModuleEventListener
    {
        /// <summary>
        /// The base class's listener viewed as a ship listener; the constructor passes an
        /// ISimSpaceShipEventListener to the base, and the `as` cast yields null for any other
        /// listener type, so states calling through it depend on that.
        /// </summary>
        protected ISimSpaceShipEventListener ShipEventListener
        {
            get
            {
                return m_eventListener as ISimSpaceShipEventListener;
            }
        }

        #region SpaceShipFSM and EnumDefine
        /// <summary>
        /// State ids registered with the FSM; GotoState and the Is* queries compare them as ints,
        /// so each value must match the m_stateId its state class sets.
        /// </summary>
        protected enum SimShipStateId
        {
            Cruise = 1,
            JumpPrepare = 2,
            JumpingLowSpeed = 3,
            Jumping = 4,
            HoldMoveState = 5,
        }
        #endregion

        /// <summary>
        /// The order of steps matters: modules are built before the FSM starts, and both exist
        /// before any pose request, because setting a pose issues a MoveCmd that the Cruise state
        /// routes to a module from m_movementModuleDict.
        /// </summary>
        public SimSpaceShip(uint objId
            , ConfigDataSpaceShipInfo confInfo
            , ConfigDataSpaceShip3DInfo conf3DInfo
            , SimSpaceShipInstanceInfo instanceInfo
            , ShipPoseRequest poseReq
            , ISimSpaceShipEventListener eventListener
            , ISimSpaceHelper spaceHelper
            , ISimMovemnetParamProvider paramProvider)
            : base(objId, eventListener, spaceHelper)
        {
            m_movementModuleDict = new Dictionary<int, SimMovementModule>();
            m_isStatic = false;

            m_confInfo = confInfo;
            m_conf3DInfo = conf3DInfo;
            m_paramProvider = paramProvider;
            InitAllMovementModule();

            // Init registers the five states and enters Cruise with no parameters, so no command
            // is applied yet.
            m_fsm = new SimShipFsm();
            m_fsm.Init(this);

            // A pose request places the ship at a station or star gate exit; otherwise the saved
            // instance location and rotation are restored.
            if (poseReq.m_type != ShipPoseRequest.ReqType.None)
            {
                InitPoseByPoseRequest(poseReq);
            }
            else
            {
                SetLocation(instanceInfo.m_location);
                SetRotation(instanceInfo.m_rotation);
            }
        }

        /// <summary>
        /// On success the ship already holds a MoveToDirection command from the Cruise state and
        /// then enters HoldMoveState for the returned duration, during which every further command
        /// is refused because HoldMoveState keeps the base OnSetMoveCmd returning false. If the
        /// object id resolves to nothing, or the request type matches neither case, control falls
        /// through to a random location and the rotation stays as it was.
        /// </summary>
        protected void InitPoseByPoseRequest(ShipPoseRequest poseReq)
        {
            switch (poseReq.m_type)
            {
                case ShipPoseRequest.ReqType.ByStarGate:
                    if (SetPoseByStarGateId(poseReq.m_objId))
                    {
                        m_fsm.GotoState((int)SimShipStateId.HoldMoveState, GetLeaveStarGateDurationTime());
                        return;
                    }
                    break;
                case ShipPoseRequest.ReqType.ByLeaveStation:
                    if (SetPoseByLeaveStation(poseReq.m_objId))
                    {
                        m_fsm.GotoState((int)SimShipStateId.HoldMoveState, GetLeaveStationDurationTime());
                        return;
                    }
                    break;
            }

            SetLocation(m_spaceHelper.GetRandomStandaloneLocation4SpaceObject());
        }

        /// <summary>
        /// Returns false when no station with this id exists, leaving the pose untouched so the
        /// caller can fall back; otherwise the station supplies the exit point and facing.
        /// </summary>
        protected virtual bool SetPoseByLeaveStation(uint stationObjId)
        {
            SimSpaceStation station = m_spaceHelper.GetObjectById<SimSpaceStation>(stationObjId);
            if (station == null)
            {
                return false;
            }

            Vector3D destLocation;
            Quaternion rot;
            station.CalcShipLeaveStationInfo(this, out destLocation, out rot);
            
            SetLocation(destLocation);
            SetRotation(rot);
            // Rotating the forward unit vector by rot gives the facing the station picked, so the
            // ship flies straight out along it.
            SetMoveCmd(
                new MoveCmd()
                {
                    m_type = MoveCmd.CmdType.MoveToDirection,
                    m_vectorParam = rot * Vector3D.forward,
                });
            return true;
        }

        /// <summary>
        /// Hold time in milliseconds after leaving a station, passed to HoldMoveState; subclasses
        /// may override it.
        /// </summary>
        protected virtual uint GetLeaveStationDurationTime()
        {
            return 5000;
        }

        /// <summary>
        /// Same pattern as SetPoseByLeaveStation for a star gate: false when the gate id resolves
        /// to nothing, otherwise the gate's exit pose plus a forward MoveToDirection command.
        /// </summary>
        protected virtual bool SetPoseByStarGateId(uint starGateObjId)
        {
            SimStarGate starGate = m_spaceHelper.GetObjectById<SimStarGate>(starGateObjId);
            if (starGate == null)
            {
                return false;
            }

            Vector3D destLocation;
            Quaternion rot;
            starGate.CalcShipLeaveStargateInfo(this, out destLocation, out rot);

            SetLocation(destLocation);
            SetRotation(rot);
            SetMoveCmd(
                new MoveCmd()
                {
                    m_type = MoveCmd.CmdType.MoveToDirection,
                    m_vectorParam = rot * Vector3D.forward,
                });
            return true;
        }

        /// <summary>
        /// Hold time in milliseconds after exiting a star gate, in the same units as the tick
        /// delta.
        /// </summary>
        protected virtual uint GetLeaveStarGateDurationTime()
        {
            return 5000;
        }

        /// <summary>
        /// Builds one module per command type, keyed by the CmdType cast to int; each module gets
        /// this ship as owner and as event listener plus the shared param provider. None and
        /// TypeMax get no entry, so looking them up with the dictionary indexer throws
        /// KeyNotFoundException.
        /// </summary>
        protected void InitAllMovementModule()
        {
            SimMovementModule moduleObj = null;

            moduleObj = new SimMovementModuleToDirection(this, m_paramProvider, this);
            m_movementModuleDict.Add((int)MoveCmd.CmdType.MoveToDirection, moduleObj);

            moduleObj = new SimMovementModuleToLocation(this, m_paramProvider, this);
            m_movementModuleDict.Add((int)MoveCmd.CmdType.MoveToLocation, moduleObj);

            moduleObj = new SimMovementModuleCloseToTarget(this, m_paramProvider, this);
            m_movementModuleDict.Add((int)MoveCmd.CmdType.MoveCloseToTarget, moduleObj);

            moduleObj = new SimMovementModuleAwayFromTarget(this, m_paramProvider, this);
            m_movementModuleDict.Add((int)MoveCmd.CmdType.MoveAwayFromTarget, moduleObj);

            moduleObj = new SimMovementModuleArroundTarget(this, m_paramProvider, this);
            m_movementModuleDict.Add((int)MoveCmd.CmdType.MoveArroundTarget, moduleObj);

            moduleObj = new SimMovementModuleToEnterStation(this, m_paramProvider, this);
            m_movementModuleDict.Add((int)MoveCmd.CmdType.MoveToEnterStation, moduleObj);

            moduleObj = new SimMovementModuleToUseStarGate(this, m_paramProvider, this);
            m_movementModuleDict.Add((int)MoveCmd.CmdType.MoveToUseStarGate, moduleObj);

            moduleObj = new SimMovementModuleJumping(this, m_paramProvider, this);
            m_movementModuleDict.Add((int)MoveCmd.CmdType.JumpToLocation, moduleObj);

            moduleObj = new SimMovementModuleHoldDistanceToTarget(this, m_paramProvider, this);
            m_movementModuleDict.Add((int)MoveCmd.CmdType.HoldDistanceToTarget, moduleObj);

            moduleObj = new SimMovementModuleHoldOffsetToTarget(this, m_paramProvider, this);
            m_movementModuleDict.Add((int)MoveCmd.CmdType.HoldOffsetToTarget, moduleObj);

            moduleObj = new SimMovementModuleStopSelfShip(this, m_paramProvider, this);
            m_movementModuleDict.Add((int)MoveCmd.CmdType.Stop, moduleObj);

            moduleObj = new SimMovementModuleArroundLocation(this, m_paramProvider, this);
            m_movementModuleDict.Add((int)MoveCmd.CmdType.MoveArroundLocation, moduleObj);

            moduleObj = new SimMovementModuleToLocationAndStop(this, m_paramProvider, this);
            m_movementModuleDict.Add((int)MoveCmd.CmdType.MoveToLocationAndStop, moduleObj);
        }

        /// <summary>
        /// Looks up the module registered for the command type and hands it to ResetMovementModule
        /// with the parameters; code after these calls, such as the SetNotifySpeed call in the low
        /// speed jump state, reads it back as m_movementModule. syncData carries state restored
        /// from a snapshot, or null for a fresh command.
        /// </summary>
        protected void SwitchMovementModule(
            MoveCmd.CmdType type,
            Vector3D vectorParam,
            uint targetObjId,
            uint radiusParam,
            object syncData = null)
        {
            SimMovementModule moduleObj = m_movementModuleDict[(int)type];
            ResetMovementModule(moduleObj, vectorParam, targetObjId, radiusParam, syncData);
        }

        /// <summary>
        /// The current FSM state decides acceptance; only accepted commands become m_lastSetMoveCmd
        /// and bump the sim state version, so refused ones leave view sync unchanged. When
        /// JumpPrepare redirects a command into Cruise, Cruise.OnEnter calls back into this method,
        /// so the same command is recorded twice in one call chain.
        /// </summary>
        public void SetMoveCmd(MoveCmd cmd)
        {
            if (m_fsm.OnSetMoveCmd(cmd))
            {
                m_lastSetMoveCmd = cmd;
                UpdateSimStatVersion();
            }
        }

        /// <summary>
        /// Before any accepted command this is the default struct, whose type is None.
        /// </summary>
        public MoveCmd GetLastMoveCmd()
        {
            return m_lastSetMoveCmd;
        }

        /// <summary>
        /// Reuses inputSnapshot when it is a SimSpaceShipStateSnapshot so callers can pool
        /// snapshots; any other or null input yields a new object. isForEnterView selects whether
        /// full jumping data is included.
        /// </summary>
        public override SimMoveableSpaceObjectStateSnapshot TakeSnapShotForViewSync(
            SimMoveableSpaceObjectStateSnapshot inputSnapshot = null,
            bool isForEnterView = true)
        {
            var snapshot = inputSnapshot as SimSpaceShipStateSnapshot;
            if (snapshot == null)
            {
                snapshot = new SimSpaceShipStateSnapshot();
            }
            else
            {
                // A reused snapshot has its command and both sync payloads cleared first, so data
                // from an earlier capture does not linger when the current module has none.
                snapshot.m_currMoveCmd.Clear();
                snapshot.m_arroundTargetSyncData = null;
                snapshot.m_jumpingSyncData = null;
            }

            // The base class fills the fields common to moveable objects before the ship-specific
            // ones are set.
            base.TakeSnapShotForViewSync(snapshot, isForEnterView);

            // Copying into the snapshot's own MoveCmd lets the orbit cases below overwrite a
            // parameter while m_lastSetMoveCmd keeps the values it was given.
            if (!m_lastSetMoveCmd.IsNoneCmdType())
            {
                snapshot.m_currMoveCmd = new MoveCmd()
                {
                    m_internal = m_lastSetMoveCmd.m_internal,
                    m_targetObjId = m_lastSetMoveCmd.m_targetObjId,
                    m_type = m_lastSetMoveCmd.m_type,
                    m_vectorParam = m_lastSetMoveCmd.m_vectorParam,
                    m_radiusParam = m_lastSetMoveCmd.m_radiusParam,
                };

                // For the two orbit commands the snapshot carries the orbit normal from the active
                // module in place of one original parameter, so a receiver can reproduce the orbit
                // plane; this expects the active module to be of the matching type.
                if (m_lastSetMoveCmd.m_type == MoveCmd.CmdType.MoveArroundLocation)
                {
                    snapshot.m_currMoveCmd.m_targetObjId = (m_movementModule as SimMovementModuleArroundLocation).GetArroundNormalVector();
                }
                else if (m_lastSetMoveCmd.m_type == MoveCmd.CmdType.MoveArroundTarget)
                {
                    snapshot.m_currMoveCmd.m_vectorParam = (m_movementModule as SimMovementModuleArroundTarget).GetArroundNormalVector();
                }
            }

            // Sync data follows the active module's type, not the command. In JumpPrepare, for
            // example, the last command is JumpToLocation while the active module is
            // MoveToDirection, so no jump data is sent until the jump itself starts.
            if (m_movementModule != null)
            {
                switch (m_movementModule.GetMovementModuleType())
                {
                    case MovementModuleType.ArroundTarget:
                        {
                            var module = m_movementModule as SimMovementModuleArroundTarget;
                            snapshot.m_arroundTargetSyncData = module.CollectArroundTargetSyncData();
                        }
                        break;
                    case MovementModuleType.ArroundLocation:
                        {
                            var module = m_movementModule as SimMovementModuleArroundLocation;
                            snapshot.m_arroundTargetSyncData = module.CollectArroundTargetSyncData();
                        }
                        break;
                    // A view entering mid-jump gets full jumping data flagged as enter-view;
                    // otherwise an empty object flagged false is sent, which the receiving Cruise
                    // state sees as jump data but does not act on beyond applying the pose.
                    case MovementModuleType.Jumping:
                        if (isForEnterView)
                        {
                            var module = m_movementModule as SimMovementModuleJumping;
                            snapshot.m_jumpingSyncData = module.CollectArroundTargetSyncData();
                            snapshot.m_jumpingSyncData.m_isEnterView = true;
                        }
                        else
                        {
                            snapshot.m_jumpingSyncData = new SimMovementModuleJumpingSyncData();
                            snapshot.m_jumpingSyncData.m_isEnterView = false;
                        }
                        break;
                }
            }

            return snapshot;
        }

        /// <summary>
        /// Applies a snapshot taken at snapshotTime, then catches up by ticking only the active
        /// module in fixed frame steps. Example: snapshot 1000, now 1100, frame size 33 gives ticks
        /// at t = 1000, 1033, 1066 and 1099, four ticks; a snapshot at or after the current time
        /// gives none.
        /// </summary>
        public void SyncMoveState(SimSpaceShipStateSnapshot snapshot, uint snapshotTime)
        {
            uint nowTime = SpaceHelper.GetCurrTickTime();
            m_fsm.OnSyncMoveState(snapshot, snapshotTime);
            for (uint t = snapshotTime; t < nowTime; t += SpaceHelper.GetTickFrameSize())
            {
                if (m_movementModule != null)
                {
                    m_movementModule.Tick(SpaceHelper.GetTickFrameSize());
                }
            }
        }

        /// <summary>
        /// The base object update runs first, then the FSM tick; of the states in this class only
        /// HoldMoveState uses OnTick, to count down its duration.
        /// </summary>
        public override void Tick(uint deltaMillisecond)
        {
            base.Tick(deltaMillisecond);
            m_fsm.Tick(deltaMillisecond);
        }
        
        /// <summary>
        /// Both jump speeds count as jumping; JumpPrepare does not.
        /// </summary>
        public bool IsJumping()
        {
            var currState = m_fsm.GetCurrState<SimShipStateBase>();
            return currState.StateId == (int)SimShipStateId.Jumping || currState.StateId == (int)SimShipStateId.JumpingLowSpeed;
        }

        public bool IsJumpPrepare()
        {
            var currState = m_fsm.GetCurrState<SimShipStateBase>();
            return currState.StateId == (int)SimShipStateId.JumpPrepare;
        }

        public bool IsHoldMoveState()
        {
            var currState = m_fsm.GetCurrState<SimShipStateBase>();
            return currState.StateId == (int)SimShipStateId.HoldMoveState;
        }

        public ConfigDataSpaceShipInfo GetConfInfo()
        {
            return m_confInfo;
        }

        public double GetCurrMaxCruiseSpeed()
        {
            return m_paramProvider.GetMaxCruiseSpeed();
        }

        public SimMovementModule GetCurrMovementModule()
        {
            return m_movementModule;
        }

        /// <summary>
        /// True while a close-to-target move reports CurrNeedAccelerate, or while an orbit module
        /// reports IsNeedMoveToTargetDirectly; false for any other module and when no module is
        /// active.
        /// </summary>
        public bool IsAccelerateCloseToTarget()
        {
            if (m_movementModule != null)
            {
                if (m_movementModule.GetMovementModuleType() == MovementModuleType.CloseToTarget)
                {
                    var module = m_movementModule as SimMovementModuleCloseToTarget;
                    return module.CurrNeedAccelerate;
                }
                else if (m_movementModule.GetMovementModuleType() == MovementModuleType.ArroundTarget)
                {
                    var module = m_movementModule as SimMovementModuleArroundTarget;
                    return module.IsNeedMoveToTargetDirectly();
                }
            }
            return false;
        }

        public bool IsAccelerateAwayFromTarget()
        {
            if (m_movementModule != null && m_movementModule.GetMovementModuleType() == MovementModuleType.AwayFromTarget)
            {
                var module = m_movementModule as SimMovementModuleAwayFromTarget;
                return module.CurrNeedAccelerate;
            }
            return false;
        }

        /// <summary>
        /// Location and rotation smoothing are switched off in both jump states.
        /// </summary>
        protected override bool IsNeedCalcSmoothLocation(uint deltaMillisecond)
        {
            return !IsJumping() && base.IsNeedCalcSmoothLocation(deltaMillisecond);
        }

        protected override bool IsNeedCalcSmoothRotation()
        {
            return !IsJumping() && base.IsNeedCalcSmoothRotation();
        }

        /// <summary>
        /// Falls back to 0 when the 3D config or its collision data is missing.
        /// </summary>
        public override float GetSpaceObjectRadiusMax()
        {
            return (m_conf3DInfo != null && m_conf3DInfo.Collision != null ? m_conf3DInfo.Collision.RadiusMax : 0f);
        }

        /// <summary>
        /// Moves from JumpPrepare into the low speed jump with the stored jump command, after
        /// telling the listener the jump starts toward its vector parameter. Does nothing unless
        /// the FSM returns a JumpPrepare state; by default it also waits until the preparation move
        /// has completed, and passing false skips that wait.
        /// </summary>
        public void ContinueJumping(bool checkJumpPrepareEnd = true)
        {
            var prepareState = m_fsm.GetCurrState<SimShipStateJumpPrepare>();
            if (prepareState != null)
            {
                if (checkJumpPrepareEnd && !prepareState.IsJumpPrepareEnd)
                {
                    return;
                }
                var currMoveCmd = prepareState.GetCurrMoveCmd();
                ShipEventListener.OnStartJumping(currMoveCmd.m_vectorParam);
                m_fsm.GotoState((int)SimShipStateId.JumpingLowSpeed, currMoveCmd);
            }
        }

        /// <summary>
        /// These four callbacks are forwarded through the FSM to whichever state is current, so one
        /// event means different things per state: completion ends preparation in JumpPrepare but
        /// ends the jump in JumpingLowSpeed.
        /// </summary>
        void ISimMovementModuleEventListener.OnCurrMovementCompleted()
        {
            m_fsm.OnCurrMovementCompleted();
        }

        void ISimMovementModuleEventListener.OnCrossNotifySpeed(bool up)
        {
            m_fsm.OnCrossNotifySpeed(up);
        }

        void ISimMovementModuleEventListener.OnArroundTargetMovementModuleStartToCloseToTarget(double radius, uint targetObjId)
        {
            m_fsm.OnArroundTargetMovementModuleStartToCloseToTarget(radius, targetObjId);
        }

        void ISimMovementModuleEventListener.OnArroundTargetMovementModuleStartToArroundToTarget(double radius, uint targetObjId)
        {
            m_fsm.OnArroundTargetMovementModuleStartToArroundToTarget(radius, targetObjId);
        }

        /// <summary>
        /// One movement order; the meaning of m_vectorParam depends on m_type, for example a
        /// direction for MoveToDirection and the destination for JumpToLocation, from which
        /// JumpPrepare subtracts the ship location.
        /// </summary>
        [Serializable]
        public struct MoveCmd
        {
            public enum CmdType
            {
                None = 0,
                MoveToDirection,
                MoveToLocation,
                MoveToLocationAndStop,
                MoveCloseToTarget,
                MoveAwayFromTarget,
                MoveArroundTarget,
                MoveArroundLocation,
                HoldDistanceToTarget,
                HoldOffsetToTarget,
                MoveToEnterStation,
                MoveToUseStarGate,
                JumpToLocation,
                Stop,

                TypeMax,
            }

            /// <summary>
            /// Numeric values follow declaration order from None = 0, and the same values cast to
            /// int key m_movementModuleDict.
            /// </summary>
            public CmdType m_type;
            public Vector3D m_vectorParam;
            public uint m_targetObjId;
            public uint m_radiusParam;
            /// <summary>
            /// Marks commands the ship issues to itself, such as the forward move after a jump or
            /// hold ends; Cruise does not report their completion or orbit events to the listener.
            /// </summary>
            public bool m_internal;

            public bool IsNoneCmdType()
            {
                return m_type == CmdType.None;
            }

            /// <summary>
            /// Exact equality on all five fields, including m_internal, with vectors compared by
            /// Vector3D's == operator.
            /// </summary>
            public bool IsSameCmd(MoveCmd cmd)
            {
                if (m_type == cmd.m_type
                    && m_vectorParam == cmd.m_vectorParam
                    && m_targetObjId == cmd.m_targetObjId
                    && m_radiusParam == cmd.m_radiusParam
                    && m_internal == cmd.m_internal
                    )
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Makes IsNoneCmdType true again and zeros the vector, target and radius parameters.
            /// </summary>
            public void Clear()
            {
                m_type = CmdType.None;
                m_vectorParam = Vector3D.zero;
                m_targetObjId = 0;
                m_radiusParam = 0;
            }
        }

        /// <summary>
        /// Events every ship state can receive: the module callbacks plus new commands and incoming
        /// snapshots.
        /// </summary>
        protected interface ISimShipFsmEventHandler : ISimMovementModuleEventListener
        {
            bool OnSetMoveCmd(MoveCmd cmd, object syncData = null);
            void OnSyncMoveState(SimSpaceShipStateSnapshot snapshot, uint serverSnapshotTime);
        }

        /// <summary>
        /// Thin dispatcher: each handler fetches the current state and delegates, so behavior lives
        /// in the state classes.
        /// </summary>
        [Serializable]
        protected class SimShipFsm : ActorFsm, ISimShipFsmEventHandler
        {
            public SimShipFsm()
            { }

            /// <summary>
            /// param must be the owning ship; each state keeps it to reach the ship's modules and
            /// listener. Entering Cruise last makes it the state after construction.
            /// </summary>
            public override void Init(object param)
            {
                var owner = param as SimSpaceShip;
                this.AddState(new SimShipStateCruise(owner, this));
                this.AddState(new SimShipStateJumpPrepare(owner, this));
                this.AddState(new SimShipStateJumpingLowSpeed(owner, this));
                this.AddState(new SimShipStateJumping(owner, this));
                this.AddState(new SimShipStateHoldMoveState(owner, this));
                this.GotoState((int)SimShipStateId.Cruise);
            }

            /// <summary>
            /// Of the states in this class, only HoldMoveState overrides OnTick.
            /// </summary>
            public void Tick(uint deltaMillisecond)
            {
                m_currState.OnTick(deltaMillisecond);
            }

            public bool OnSetMoveCmd(MoveCmd cmd, object syncData = null)
            {
                var currState = this.GetCurrState<SimShipStateBase>();
                return currState.OnSetMoveCmd(cmd, syncData);
            }

            public void OnSyncMoveState(SimSpaceShipStateSnapshot snapshot, uint serverSnapshotTime)
            {
                var currState = this.GetCurrState<SimShipStateBase>();
                currState.OnSyncMoveState(snapshot, serverSnapshotTime);
            }

            public void OnCurrMovementCompleted()
            {
                var currState = this.GetCurrState<SimShipStateBase>();
                currState.OnCurrMovementCompleted();
            }

            public void OnCrossNotifySpeed(bool up)
            {
                var currState = this.GetCurrState<SimShipStateBase>();
                currState.OnCrossNotifySpeed(up);
            }

            public void OnArroundTargetMovementModuleStartToArroundTarget(double radius, uint targetObjId)
            {
                var currState = this.GetCurrState<SimShipStateBase>();
                currState.OnArroundTargetMovementModuleStartToArroundTarget(radius, targetObjId);
            }

            public void OnArroundTargetMovementModuleStartToCloseToTarget(double radius, uint targetObjId)
            {
                var currState = this.GetCurrState<SimShipStateBase>();
                currState.OnArroundTargetMovementModuleStartToCloseToTarget(radius, targetObjId);
            }

            public void OnArroundTargetMovementModuleStartToArroundToTarget(double radius, uint targetObjId)
            {
                var currState = this.GetCurrState<SimShipStateBase>();
                currState.OnArroundTargetMovementModuleStartToArroundToTarget(radius, targetObjId);
            }
        }

        /// <summary>
        /// Default handlers ignore every event and refuse every command, so while a state that does
        /// not override OnSetMoveCmd is current, such as HoldMoveState or either jump state,
        /// SetMoveCmd records nothing.
        /// </summary>
        [Serializable]
        protected abstract class SimShipStateBase : ActorFsmState, ISimShipFsmEventHandler
        {
            protected SimSpaceShip m_owner;

            public SimShipStateBase(SimSpaceShip owner, SimShipFsm fsm)
                : base(fsm)
            {
                m_owner = owner;
            }

            public virtual bool OnSetMoveCmd(MoveCmd cmd, object syncData = null)
            {
                return false;
            }

            public virtual void OnSyncMoveState(SimSpaceShipStateSnapshot snapshot, uint serverSnapshotTime) { }

            public virtual void OnCurrMovementCompleted() { }

            public virtual void OnCrossNotifySpeed(bool up) { }

            public virtual void OnArroundTargetMovementModuleStartToArroundTarget(double radius, uint targetObjId) { }

            public virtual void OnArroundTargetMovementModuleStartToCloseToTarget(double radius, uint targetObjId) { }

            public virtual void OnArroundTargetMovementModuleStartToArroundToTarget(double radius, uint targetObjId) { }
        }

        /// <summary>
        /// Normal flight: ordinary commands switch modules directly, and JumpToLocation is handed
        /// over to JumpPrepare.
        /// </summary>
        [Serializable]
        protected class SimShipStateCruise : SimShipStateBase
        {
            protected MoveCmd m_currMoveCmd;

            public SimShipStateCruise(SimSpaceShip owner, SimShipFsm fsm)
                : base(owner, fsm)
            {
                m_stateId = (int)SimShipStateId.Cruise;
            }

            /// <summary>
            /// A command passed on entry, from a hold or jump ending or from JumpPrepare
            /// redirecting a new order, goes through SetMoveCmd so it is also recorded as the last
            /// command; entering with no parameter, as Init does, applies nothing.
            /// </summary>
            public override void OnEnter(params object[] onEnterParams)
            {
                var moveCmd = onEnterParams != null && onEnterParams.Length > 0 ? (MoveCmd)onEnterParams[0] : new MoveCmd();
                if (!moveCmd.IsNoneCmdType())
                {
                    m_owner.SetMoveCmd(moveCmd);
                }
            }

            public override void OnLeave()
            {
                m_currMoveCmd.Clear();
            }

            /// <summary>
            /// Each command is first validated by the module registered for its type; a failed
            /// check is logged and refused. The type must have a registered module, so None would
            /// make the dictionary lookup throw.
            /// </summary>
            public override bool OnSetMoveCmd(MoveCmd cmd, object syncData = null)
            {
                var moduleObj = m_owner.m_movementModuleDict[(int)cmd.m_type];
                if (!moduleObj.CheckMoveCmd(cmd))
                {
                    CommonLogHelper.LogImp.DebugLog(true, "SimShipStateCruise::OnSetMoveCmd check moveCmd erro ownerObjId={0} cmdType={1}, cmdTargetId={2}", m_owner.m_spaceObjId, cmd.m_type, cmd.m_targetObjId);
                    return false;
                }

                switch (cmd.m_type)
                {
                    case MoveCmd.CmdType.MoveToDirection:
                    case MoveCmd.CmdType.MoveToLocation:
                    case MoveCmd.CmdType.MoveToLocationAndStop:
                    case MoveCmd.CmdType.MoveCloseToTarget:
                    case MoveCmd.CmdType.MoveAwayFromTarget:
                    case MoveCmd.CmdType.MoveArroundTarget:
                    case MoveCmd.CmdType.MoveArroundLocation:
                    case MoveCmd.CmdType.HoldDistanceToTarget:
                    case MoveCmd.CmdType.HoldOffsetToTarget:
                    case MoveCmd.CmdType.MoveToEnterStation:
                    case MoveCmd.CmdType.MoveToUseStarGate:
                    case MoveCmd.CmdType.Stop:
                        m_currMoveCmd = cmd;
                        m_owner.SwitchMovementModule(cmd.m_type, cmd.m_vectorParam, cmd.m_targetObjId, cmd.m_radiusParam, syncData);
                        return true;
                    // The jump is not applied here; JumpPrepare receives it as its entry parameter
                    // and first steers the ship toward the destination. Returning true still
                    // records it as the last command.
                    case MoveCmd.CmdType.JumpToLocation:
                        m_fsm.GotoState((int)SimShipStateId.JumpPrepare, cmd);
                        return true;
                    default:
                        return false;
                }
            }

            /// <summary>
            /// Completion of an external command is reported with its type; internal follow-up
            /// moves stay silent.
            /// </summary>
            public override void OnCurrMovementCompleted()
            {
                if (!m_currMoveCmd.m_internal)
                {
                    m_owner.ShipEventListener.OnMoveCmdComplete(m_currMoveCmd.m_type, m_currMoveCmd);
                }
            }

            public override void OnArroundTargetMovementModuleStartToCloseToTarget(double radius, uint targetObjId)
            {
                if (!m_currMoveCmd.m_internal)
                {
                    m_owner.ShipEventListener.OnArroundTargetMovementModuleStartToCloseToTarget(radius, targetObjId);
                }
            }

            public override void OnArroundTargetMovementModuleStartToArroundToTarget(double radius, uint targetObjId)
            {
                if (!m_currMoveCmd.m_internal)
                {
                    m_owner.ShipEventListener.OnArroundTargetMovementModuleStartToArroundToTarget(radius, targetObjId);
                }
            }

            /// <summary>
            /// Enter-view jump data starts the low speed jump directly, with the destination and
            /// the jump data as its two entry parameters; orbit data is handed to the module as
            /// sync data; otherwise the command is applied fresh. The snapshot pose and speed are
            /// written last, so the ship ends at the sender's pose.
            /// </summary>
            public override void OnSyncMoveState(SimSpaceShipStateSnapshot snapshot, uint serverSnapshotTime)
            {
                if (!snapshot.m_currMoveCmd.IsNoneCmdType())
                {
                    if (snapshot.m_jumpingSyncData != null)
                    {
                        if (snapshot.m_jumpingSyncData.m_isEnterView)
                        {
                            m_fsm.GotoState(
                                (int)SimShipStateId.JumpingLowSpeed, 
                                snapshot.m_currMoveCmd.m_vectorParam, 
                                snapshot.m_jumpingSyncData);
                        }
                    }
                    else if (snapshot.m_arroundTargetSyncData != null)
                    {
                        OnSetMoveCmd(snapshot.m_currMoveCmd, snapshot.m_arroundTargetSyncData);
                    }
                    else
                    {
                        OnSetMoveCmd(snapshot.m_currMoveCmd);
                    }
                }

                m_owner.SetLocation(snapshot.m_location);
                m_owner.SetRotation(Quaternion.Euler(snapshot.m_rotation));
                // Velocity points along the ship's new forward axis, so only the scalar speed
                // comes from the snapshot.
                m_owner.SetVelocity(m_owner.Rotation * Vector3D.forward, (float)snapshot.m_speedValue);
            }
        }

        [Serializable]
        protected class JumpContext
        {
            public Vector3D m_destation;
            public bool m_startJump;
        }

        /// <summary>
        /// Pre-jump state: the ship flies toward the destination until that move completes, then
        /// waits for ContinueJumping. Any non-jump command abandons the jump and returns to Cruise.
        /// </summary>
        [Serializable]
        protected class SimShipStateJumpPrepare : SimShipStateBase
        {
            protected MoveCmd m_currMoveCmd;

            public bool IsJumpPrepareEnd
            {
                get;
                protected set;
            }

            public SimShipStateJumpPrepare(SimSpaceShip owner, SimShipFsm fsm)
                : base(owner, fsm)
            {
                m_stateId = (int)SimShipStateId.JumpPrepare;
            }

            /// <summary>
            /// Requires the JumpToLocation command as first entry parameter, as Cruise passes it.
            /// Example: ship at (0,0,0), destination (0,0,10) gives direction (0,0,1).
            /// </summary>
            public override void OnEnter(params object[] onEnterParams)
            {
                m_currMoveCmd = (MoveCmd)onEnterParams[0];

                Vector3D direction = m_currMoveCmd.m_vectorParam - m_owner.m_location;
                direction = direction.normalized;

                // Its completion event, handled in OnCurrMovementCompleted below, marks
                // preparation as done.
                m_owner.SwitchMovementModule(MoveCmd.CmdType.MoveToDirection, direction, 0, 0, true);

                IsJumpPrepareEnd = false;

                m_owner.ShipEventListener.OnStartJumpPrepare();
            }

            public override void OnLeave()
            {
            }

            /// <summary>
            /// A second JumpToLocation while preparing is refused through the default case; every
            /// other valid command leaves for Cruise, whose OnEnter applies and records it.
            /// </summary>
            public override bool OnSetMoveCmd(MoveCmd cmd, object syncData = null)
            {
                var moduleObj = m_owner.m_movementModuleDict[(int)cmd.m_type];
                if (!moduleObj.CheckMoveCmd(cmd))
                {
                    CommonLogHelper.LogImp.ErrorLog(true, "SimShipStateJumpPrepare::OnSetMoveCmd check moveCmd erro objId={0} cmdType={1}", m_owner.m_spaceObjId, cmd.m_type);
                    return false;
                }

                switch (cmd.m_type)
                 {
                    case MoveCmd.CmdType.MoveToDirection:
                    case MoveCmd.CmdType.MoveToLocation:
                    case MoveCmd.CmdType.MoveToLocationAndStop:
                    case MoveCmd.CmdType.MoveCloseToTarget:
                    case MoveCmd.CmdType.MoveAwayFromTarget:
                    case MoveCmd.CmdType.MoveArroundTarget:
                    case MoveCmd.CmdType.MoveArroundLocation:
                    case MoveCmd.CmdType.HoldDistanceToTarget:
                    case MoveCmd.CmdType.HoldOffsetToTarget:
                    case MoveCmd.CmdType.MoveToEnterStation:
                    case MoveCmd.CmdType.MoveToUseStarGate:
                    case MoveCmd.CmdType.Stop:
                        m_fsm.GotoState((int)SimShipStateId.Cruise, cmd);
                        return true;
                    default:
                        return false;
                }
            }

            public override void OnCurrMovementCompleted()
            {
                IsJumpPrepareEnd = true;
                m_owner.ShipEventListener.OnJumpPrepareEnd();
            }

            /// <summary>
            /// A non-jump command in the snapshot sends this instance back to Cruise; the pose is
            /// overwritten only when jump data is present.
            /// </summary>
            public override void OnSyncMoveState(SimSpaceShipStateSnapshot snapshot, uint serverSnapshotTime)
            {
                if (!snapshot.m_currMoveCmd.IsNoneCmdType())
                    OnSetMoveCmd(snapshot.m_currMoveCmd);
                if (snapshot.m_jumpingSyncData != null)
                {
                    m_owner.SetLocation(snapshot.m_location);
                    m_owner.SetRotation(Quaternion.Euler(snapshot.m_rotation));
                    m_owner.SetVelocity(m_owner.Rotation * Vector3D.forward, (float)snapshot.m_speedValue);
                }
            }

            public MoveCmd GetCurrMoveCmd()
            {
                return m_currMoveCmd;
            }
        }

        /// <summary>
        /// First jump phase: runs the jumping module and switches to Jumping on an upward speed
        /// crossing. Neither jump state switches modules on its own entry without parameters, so
        /// the jumping module stays active across both.
        /// </summary>
        [Serializable]
        protected class SimShipStateJumpingLowSpeed : SimShipStateBase
        {
            protected Vector3D m_jumpDestPos;
            protected MoveCmd m_currMoveCmd;
            
            public SimShipStateJumpingLowSpeed(SimSpaceShip owner, SimShipFsm fsm)
                : base(owner, fsm)
            {
                m_stateId = (int)SimShipStateId.JumpingLowSpeed;
            }

            /// <summary>
            /// One entry parameter means a local start from ContinueJumping with the jump command;
            /// two mean a start from a snapshot, with the destination vector and the jumping sync
            /// data. Any other count leaves the current module unchanged, as when Jumping drops
            /// back here with no parameters.
            /// </summary>
            public override void OnEnter(params object[] onEnterParams)
            {
                if (onEnterParams.Length == 1)
                {
                    m_currMoveCmd = (MoveCmd)onEnterParams[0];
                    m_jumpDestPos = m_currMoveCmd.m_vectorParam;
                    CommonLogHelper.LogImp.DebugLog(false, "SimShipStateJumpingLowSpeed::OnEnter objId={0} destPos={1}", m_owner.m_spaceObjId, m_jumpDestPos.ToString());
                    m_owner.SwitchMovementModule(MoveCmd.CmdType.JumpToLocation, m_jumpDestPos, 0, 0);
                    // Speed passed to the module's SetNotifySpeed; the module's OnCrossNotifySpeed
                    // callbacks then drive the switch between the two jump states.
                    m_owner.m_movementModule.SetNotifySpeed(1000000);
                }
                else if (onEnterParams.Length == 2)
                {
                    m_jumpDestPos = (Vector3D)onEnterParams[0];
                    var syncData = onEnterParams[1] as SimMovementModuleJumpingSyncData;
                    m_owner.SwitchMovementModule(MoveCmd.CmdType.JumpToLocation, m_jumpDestPos, 0, 0, syncData);
                    m_owner.m_movementModule.SetNotifySpeed(1000000);
                }
            }

            public override void OnLeave()
            {
            }

            /// <summary>
            /// The jump ends with an internal forward move along the current velocity, so the ship
            /// keeps flying without a second completion report. The listener is told JumpToLocation
            /// completed only after the state change.
            /// </summary>
            public override void OnCurrMovementCompleted()
            {
                var cmd = new MoveCmd();
                cmd.m_type = MoveCmd.CmdType.MoveToDirection;
                cmd.m_vectorParam = (Vector3D)m_owner.GetVelocity();
                cmd.m_internal = true;
                m_fsm.GotoState((int)SimShipStateId.Cruise, cmd);
                m_owner.ShipEventListener.OnMoveCmdComplete(MoveCmd.CmdType.JumpToLocation, m_currMoveCmd);
            }

            public override void OnCrossNotifySpeed(bool up)
            {
                if (up)
                {
                    m_fsm.GotoState((int)SimShipStateId.Jumping, m_jumpDestPos);
                }
            }

            public override void OnSyncMoveState(SimSpaceShipStateSnapshot snapshot, uint serverSnapshotTime)
            {
            }
        }

        /// <summary>
        /// High speed phase: adds enter and leave notifications around the same jumping module, and
        /// drops back to the low speed state on a downward speed crossing.
        /// </summary>
        [Serializable]
        protected class SimShipStateJumping : SimShipStateBase
        {
            public SimShipStateJumping(SimSpaceShip owner, SimShipFsm fsm)
                : base(owner, fsm)
            {
                m_stateId = (int)SimShipStateId.Jumping;
            }

            public override void OnEnter(params object[] onEnterParams)
            {
                m_owner.ShipEventListener.OnEnterHighSpeedJumping();
            }

            public override void OnLeave()
            {
                m_owner.ShipEventListener.OnLeaveHighSpeedJumping();
            }

            /// <summary>
            /// Re-entering JumpingLowSpeed with no parameters keeps the jumping module and its
            /// progress instead of restarting it.
            /// </summary>
            public override void OnCrossNotifySpeed(bool up)
            {
                if (!up)
                {
                    m_fsm.GotoState((int)SimShipStateId.JumpingLowSpeed);
                }
            }

            public override void OnSyncMoveState(SimSpaceShipStateSnapshot snapshot, uint serverSnapshotTime)
            {
            }
        }

        /// <summary>
        /// Timed state after leaving a station or gate: refuses commands, adds up tick time, then
        /// returns to Cruise with an internal forward move along the current velocity.
        /// </summary>
        [Serializable]
        protected class SimShipStateHoldMoveState : SimShipStateBase
        {
            protected uint m_durationTime;
            protected uint m_tickDeltaTime;

            public SimShipStateHoldMoveState(SimSpaceShip owner, SimShipFsm fsm)
                : base(owner, fsm)
            {
                m_stateId = (int)SimShipStateId.HoldMoveState;
                m_tickDeltaTime = 0;
            }

            public override void OnEnter(params object[] onEnterParams)
            {
                // Duration in milliseconds; a missing parameter gives 0, which ends the hold on
                // the first tick.
                m_durationTime = onEnterParams != null && onEnterParams.Length > 0 ? (uint)onEnterParams[0] : 0;
            }

            public override void OnLeave()
            {
                m_owner.ShipEventListener.OnHoldMoveStateEnd();
            }

            /// <summary>
            /// Example: duration 5000 with 33 ms ticks leaves on the 152nd tick, at 5016 ms, since
            /// 151 ticks reach only 4983.
            /// </summary>
            public override void OnTick(uint deltaMillisecond)
            {
                m_tickDeltaTime += deltaMillisecond;
                if (m_tickDeltaTime >= m_durationTime)
                {
                    var cmd = new MoveCmd();
                    cmd.m_type = MoveCmd.CmdType.MoveToDirection;
                    cmd.m_vectorParam = (Vector3D)m_owner.GetVelocity();
                    cmd.m_internal = true;
                    m_fsm.GotoState((int)SimShipStateId.Cruise, cmd);
                }
            }
        }

        /// <summary>
        /// Set once in the constructor; m_conf3DInfo may be null, which GetSpaceObjectRadiusMax
        /// handles.
        /// </summary>
        protected ConfigDataSpaceShipInfo m_confInfo = null;
        protected ConfigDataSpaceShip3DInfo m_conf3DInfo = null;
        /// <summary>
        /// One module per CmdType, filled once by InitAllMovementModule and read by states through
        /// their owner reference.
        /// </summary>
        protected Dictionary<int, SimMovementModule> m_movementModuleDict = null;

        /// <summary>
        /// Last command accepted by the current state; TakeSnapShotForViewSync copies it into
        /// snapshots.
        /// </summary>
        public MoveCmd m_lastSetMoveCmd;
        /// <summary>
        /// Shared by every movement module and read by GetCurrMaxCruiseSpeed.
        /// </summary>
        public ISimMovemnetParamProvider m_paramProvider;
        protected SimShipFsm m_fsm;
    }
}
