/*
 * Steers the owner toward a fixed direction given as vectorParam. It reports completion once the
 * velocity points that way and the owner's rotated right axis has almost no y component. A bool
 * passed in extraData turns on a stricter check that also requires at least 75% of the maximum
 * cruise speed. Jumping ships reject the command.
 */
using Dest.Math;
using System;

namespace EllaLio.ProjectX.SimSolarSystemNs
{
    [Serializable]
    public class SimMovementModuleToDirection : SimMovementModuleCruiseBase
    {
        private Vector3D m_targetDirVec;

        /// <summary>
        /// Set from a bool passed as extraData; null selects the default check.
        /// </summary>
        private bool m_isMovementCompleteConditionCustomized;

        /// <summary>
        /// 飞船行驶方向和目标方向的夹角判定值
        /// </summary>
        private double m_cosValueForShipDirShiftingAngleMax4MovementComplete;


        /// <summary>
        /// 完成判断时，飞船当前速度占最大速度的百分比
        /// </summary>
        private double m_shipSpeedPercent4MovementComplete;

        public SimMovementModuleToDirection(SimSpaceObject owner,
            ISimMovemnetParamProvider paramProvider,
            ISimMovementModuleEventListener eventListener = null) :
            base(owner, paramProvider, eventListener)
        { }

        public override MovementModuleType GetMovementModuleType()
        {
            return MovementModuleType.ToDirection;
        }

        public override bool CheckMoveCmd(SimSpaceShip.MoveCmd cmd)
        {
            var shipObj = m_owner as SimSpaceShip;
            if (shipObj != null && shipObj.IsJumping())
            {
                // 跳跃过程中移动指令失败
                return false;
            }
            return true;
        }

        public override void ResetWithMoveTarget(SimMovementModule preCtxModule,
            Vector3D vectorParam,
            uint targetObjId,
            uint radiusParam,
            object extraData)
        {
            base.ResetWithMoveTarget(preCtxModule, vectorParam, targetObjId, radiusParam, extraData);
            m_targetDirVec = vectorParam;
            m_isMovementCompleteConditionCustomized = extraData != null ? ((bool)extraData) : false;
            // These thresholds are set only on the customized path; the default check reads
            // neither of them.
            if (m_isMovementCompleteConditionCustomized == true)
            {
                m_cosValueForShipDirShiftingAngleMax4MovementComplete = Math.Cos(0.08726649917662144);
                m_shipSpeedPercent4MovementComplete = 0.75;
            }
        }

        public override void Tick(uint deltaMillisecond)
        {
            // The target direction is passed in again every tick, and completion is checked after
            // the update.
            UpdateShipKinematicState(m_targetDirVec, deltaMillisecond);
            if (IsMoveToDirectionCompleted())
            {
                FireMovementCompleteEvent();
            }
        }

        protected bool IsMoveToDirectionCompleted()
        {
            if (m_isMovementCompleteConditionCustomized == false)
            {
                if (Vector3D.IsSameDirection(m_velocity, m_targetDirVec))
                {
                    // Rotation applied to Vector3D.right; a y component within 0.001 of zero
                    // counts as aligned.
                    var shipUpDirInLocal = m_owner.Rotation * Vector3D.right;
                    if (Math.Abs(shipUpDirInLocal.y) < 0.001)
                    {
                        return true;
                    }
                }
            }
            else
            {
                // Example: with a maximum cruise speed of 2000, a speed of 1500 gives 0.75 and
                // passes, while 1499 does not.
                if (m_velocity.w / m_paramProvider.GetMaxCruiseSpeed() >= m_shipSpeedPercent4MovementComplete &&
                    Vector3D.IsSameDirection(m_velocity, m_targetDirVec))
                {
                    var shipUpDirInLocal = m_owner.Rotation * Vector3D.right;
                    if (Math.Abs(shipUpDirInLocal.y) < 0.001)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
