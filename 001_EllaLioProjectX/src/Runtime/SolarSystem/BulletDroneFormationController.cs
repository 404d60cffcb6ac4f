/*
 * Moves a drone formation toward a target and lets callers read the transforms of its slots. Init
 * must run first: it reads the PrefabDroneFormationDesc on the same object, which StartTraceTarget
 * later uses for the velocity curve. Init also attaches a velocity controller to each slot. After
 * the base move, each Tick calls OnTraceEnd whenever the formation is closer to the target than
 * the trace end distance.
 */
using EllaLio.ZendaNex.Runtime;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using EllaLio.ZendaNex.Runtime.Prefab;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class BulletDroneFormationController : SpaceObjectTraceMoveController
    {
        public void Init()
        {
            this.m_droneFormationDesc = base.GetComponent<PrefabDroneFormationDesc>();
            this.m_droneSlotVelocityCtrlList = new List<SpaceObjectVelocityController>();
            for (int i = 0; i < this.m_droneFormationDesc.m_droneSlotList.Count; ++i)
            {
                GameObject go = m_droneFormationDesc.m_droneSlotList[i];
                // Null slots are skipped, so list index i matches slot i only when no earlier slot
                // is null.
                if (go != null)
                {
                    SpaceObjectVelocityController ctrl = PrefabControllerBase.AddControllerToGameObject(go, "./", BulletDroneFormationController.m_velociTypeDNName, "SpaceObjectVelocityController", null, false) as SpaceObjectVelocityController;
                    this.m_droneSlotVelocityCtrlList.Add(ctrl);
                }
            }
        }

        // 启动飞行 
        public void StartTraceTarget(float traceTime, float baseVelocity, Transform target, float traceEndDistance)
        {
            this.SetVeloctiy(baseVelocity, m_droneFormationDesc.m_velocityCurve);
            this.SetAlignSpeed(0f, 10f, 2f);
            this.SetReduceSpeedRadius(10f);
            this.SetTarget(target);
            this.Init(false);

            this.m_traceLeftTime = traceTime;
            this.m_traceEndDistance = traceEndDistance;
        }

        #region extern & override 

        public override void Tick()
        {
            base.Tick();
            float distanceToTarget = Vector3.Distance(this.transform.position, this.m_target.position);
            if (distanceToTarget < this.m_traceEndDistance)
            {
                this.OnTraceEnd();
            }
        }

        protected override void UpdateVelocity(float distance)
        {
            float coefficient = 1f;
            float angle = 0f;
            // Speed is the base velocity scaled by the curve at 1 - 0.3 * distance / radius, with
            // no ramp. With the radius of 10 set in StartTraceTarget, distance 10 gives 0.7 and
            // distance 0 gives 1.
            angle = 1f - 0.3f * distance / this.m_reduceSpeedRadius;
            coefficient = this.m_velocityMulitClip.Evaluate(angle);
            this.m_currVelocity = this.m_baseVelocity * coefficient;
        }

        public Transform GetSingleDroneFormationTransformByIndex(int index)
        {
            // An index past the end of the list returns the formation's own transform.
            if (index < this.m_droneSlotVelocityCtrlList.Count)
            {
                return this.m_droneSlotVelocityCtrlList[index].transform;
            }

            return this.transform;
        }
        #endregion

        protected static TypeDNName m_velociTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.SpaceObjectVelocityController");

        protected float m_traceEndDistance = 0f;
        protected float m_traceLeftTime = 0;
        protected List<SpaceObjectVelocityController> m_droneSlotVelocityCtrlList = null;
        protected PrefabDroneFormationDesc m_droneFormationDesc = null;
    }
}
