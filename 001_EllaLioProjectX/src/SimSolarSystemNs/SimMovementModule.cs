/*
 * Serves as the base for the movement behaviours of a simulated space object. It holds a velocity
 * whose x, y and z carry the direction and whose w carries the speed. A derived module is reset
 * for each new move target and advanced through Tick with elapsed milliseconds. It reports to an
 * optional listener when its move completes, at most once between resets, or when the speed
 * crosses the notify threshold.
 */
using Dest.Math;
using System;

namespace EllaLio.ProjectX.SimSolarSystemNs
{
    [Serializable]
    public abstract class SimMovementModule : SimObjectModule
    {
        public Vector4D Velocity => m_velocity;
        protected Vector4D m_velocity;

        protected ISimMovemnetParamProvider m_paramProvider;
        protected ISimMovementModuleEventListener m_eventListener;

        protected bool m_isMovementCompletedFired;

        protected double m_notifySpeed;

        public SimMovementModule(SimSpaceObject owner, ISimMovemnetParamProvider paramProvider
            , ISimMovementModuleEventListener eventListener = null)
            : base(owner)
        {
            m_paramProvider = paramProvider;
            m_eventListener = eventListener;
        }

        /// <summary>
        /// For example, direction (0, 0, 1) with speed 5 stores (0, 0, 1, 5); the direction is
        /// stored as given, without normalizing.
        /// </summary>
        public void SetVelocity(Vector3D direction, double speed)
        {
            m_velocity.x = direction.x;
            m_velocity.y = direction.y;
            m_velocity.z = direction.z;
            m_velocity.w = speed;
        }

        public void SetVelocity(Vector4D velocity)
        {
            m_velocity = velocity;
        }

        public virtual void ResetWithMoveTarget(SimMovementModule preCtxModule, Vector3D vectorParam,
            uint targetObjId, uint radiusParam, object extraData)
        {
            // Re-arms the one-shot completion event for the new move.
            m_isMovementCompletedFired = false;

            if (preCtxModule != null)
            {
                // The velocity is copied from the previous module, if there is one, before the
                // zero check below.
                SetVelocity(preCtxModule.Velocity);
            }

            // When no velocity was inherited or set earlier, the owner's facing direction is used
            // as the start.
            if (m_velocity == Vector4D.zero)
            {
                SetVelocity(m_owner.Rotation * Vector3D.forward);
            }
        }

        public virtual uint GetRelativeObjId()
        {
            return 0;
        }

        /// <summary>
        /// 检查是否支持例如LeaveParkingOrbit指令，也就是当前状态是否允许设置
        /// </summary>
        public abstract bool CheckMoveCmd(SimSpaceShip.MoveCmd cmd);

        public void SetNotifySpeed(double notifySpeed)
        {
            m_notifySpeed = notifySpeed;
        }

        public virtual void Tick(uint deltaMillisecond)
        {

        }

        public abstract MovementModuleType GetMovementModuleType();

        protected void FireMovementCompleteEvent()
        {
            // Calls after the first do nothing until ResetWithMoveTarget clears the flag.
            if (m_isMovementCompletedFired)
                return;

            m_isMovementCompletedFired = true;

            if (m_eventListener != null)
            {
                m_eventListener.OnCurrMovementCompleted();
            }
        }

        /// <summary>
        /// Unlike completion, this event has no latch and fires on every call.
        /// </summary>
        protected void FireMovementCrossNotifySpeedEvent(bool up)
        {
            if (m_eventListener != null)
            {
                m_eventListener.OnCrossNotifySpeed(up);
            }
        }
    }
}
