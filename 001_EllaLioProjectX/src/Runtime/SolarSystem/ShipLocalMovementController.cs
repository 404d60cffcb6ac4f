/*
 * Moves a child ship root over time toward a point relative to the owning object. Callers place
 * the source or target through the setters, then call StartLocalMovement, and Tick advances the
 * chosen interpolation each frame by Time.deltaTime. When the time runs out the ship snaps to the
 * end point, the state returns to None and EventOnLocalMovementEnd reports the finished type.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using System;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class ShipLocalMovementController : PrefabControllerBase
    {
        [AutoBind("./ShipRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_shipRoot;
        protected MovementType m_moveType = MovementType.None;
        protected Vector3 m_worldLerpSrcLocation = Vector3.zero;
        protected Vector3 m_worldLerpTargetLocation = Vector3.zero;
        protected float m_moveLeftTime = 0;
        protected float m_moveTime = 0;

        public enum MovementType
        {
            None,
            LerpToZero,
            LerpToTarget,
        }

        public void Tick()
        {
            switch (m_moveType)
            {
                case MovementType.LerpToZero:
                    {
                        TickLerpToZero();
                    }
                    break;
                case MovementType.LerpToTarget:
                    {
                        TickLerpToTarget();
                    }
                    break;
                default:
                    break;
            }
        }

        protected void TickLerpToZero()
        {
            // A zero or negative time passed to StartLocalMovement ends the move on the first tick.
            m_moveLeftTime -= Time.deltaTime;
            if (m_moveLeftTime <= 0)
            {
                // Once the remaining time reaches or drops below zero the ship is snapped onto the
                // owner's position, so the move always ends exactly there however large the
                // last frame's step was.
                m_shipRoot.transform.position = this.transform.position;
                OnMovementEnd();
            }
            else
            {
                // Fraction of the move done so far; with m_moveTime 2 and 0.5 left this is 1 -
                // 0.25 = 0.75. A zero m_moveTime never reaches this division, because the
                // remaining time is already at or below zero.
                float nRate = 1.0f - m_moveLeftTime / m_moveTime;
                // The end point is the owner's current world position, read anew each tick, so the
                // ship follows an owner that moves during the lerp.
                Vector3 p = Vector3.Lerp(m_worldLerpSrcLocation, this.transform.position, nRate);
                m_shipRoot.transform.position = p;
            }
        }

        protected void TickLerpToTarget()
        {
            m_moveLeftTime -= Time.deltaTime;
            if (m_moveLeftTime <= 0)
            {
                // The target was converted to world space once in SetTargetLocalLocation, so it
                // does not follow later owner movement.
                m_shipRoot.transform.position = m_worldLerpTargetLocation;
                OnMovementEnd();
            }
            else
            {
                float nRate = 1.0f - m_moveLeftTime / m_moveTime;
                Vector3 p = Vector3.Lerp(m_worldLerpSrcLocation, m_worldLerpTargetLocation, nRate);
                m_shipRoot.transform.position = p;
            }
        }

        public void SetSrcLocalLocation(Vector3 location)
        {
            m_shipRoot.transform.localPosition = location;
            // The start is cached in world space, so moving the owner afterwards does not shift
            // it.
            m_worldLerpSrcLocation = m_shipRoot.transform.position;
        }

        public void SetTargetLocalLocation(Vector3 location)
        {
            // The ship's current world position becomes the start, so a new move continues from
            // wherever the last one stopped.
            m_worldLerpSrcLocation = m_shipRoot.transform.position;
            m_worldLerpTargetLocation = this.transform.TransformPoint(location);
        }

        public void StartLocalMovement(MovementType moveType, float time)
        {
            m_moveType = moveType;
            m_moveTime = time;
            // Remaining time starts equal to the total, so the first tick's rate is deltaTime
            // divided by time.
            m_moveLeftTime = m_moveTime;
        }

        protected void OnMovementEnd()
        {
            // The type is captured before the reset, so handlers get the finished type while the
            // controller is already idle and can start another move.
            MovementType eMovementType = m_moveType;
            m_moveLeftTime = 0;
            m_moveType = MovementType.None;
            this.EventOnLocalMovementEnd?.Invoke(eMovementType);
        }
        public event Action<MovementType> EventOnLocalMovementEnd;
    }
}
