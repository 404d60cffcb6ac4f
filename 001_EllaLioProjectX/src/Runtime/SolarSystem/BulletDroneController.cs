/*
 * Runs a group of drones fired as one bullet. Each drone is a bone of a single skinned mesh whose
 * drone and engine-flare meshes are combined at runtime, and each bone carries its own fly
 * controller. StartBulletFly builds the formation controller, the fly controllers and the combined
 * meshes, plus the orbit tracks for the Attacker type. It then enters AroundSelf and launches
 * drones one at a time from a coroutine. The state moves to MoveToTarget once every drone reports
 * its launch end, then to AroundTarget when the formation reaches the target. BackToSelf ends in
 * DestroyBullet when the formation returns. Other bullets can also aim at this controller, which
 * hands out a random live drone as the target.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Runtime;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// 针对drone子弹的控制器组件，目前我们的drone算是一种特殊的类别，是加载一个组合骨骼骨骼动画表现的整体形态
    ///（与drone不同的是，最开始的drone一架架飞出去，构成群体drone形态，每一架drone飞出去之后由自己的独立飞行控制器来飞行）
    /// 控制器需要在骨骼动画的休息点设定随同动画节点，同时在对应的姿态点播出特效。在动画出去结束后自动或者由逻辑触发销毁
    /// </summary>
    public class BulletDroneController : BulletObjectController, IBulletDroneInfoProvider, IBulletTargetProvider, ISpaceTargetProvider
    {
        /// <summary>
        /// Decides what StartBulletFly builds on top of the common parts: only DroneType_Attacker
        /// gets orbit tracks around the target.
        /// </summary>
        protected EllaLio.ConfigData.DroneType m_droneType;

        /// <summary>
        /// Exposed through BulletProcessID and cleared to 0 by Reset.
        /// </summary>
        protected UInt32 m_bulletProcessId;
        /// <summary>
        /// These type names are passed, together with the class name string, to
        /// PrefabControllerBase.AddControllerToGameObject when controllers are attached to
        /// instantiated objects and bones.
        /// </summary>
        protected static EllaLio.ZendaNex.Runtime.TypeDNName m_droneFormationTypeDNName = new EllaLio.ZendaNex.Runtime.TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.BulletDroneFormationController");
        protected static EllaLio.ZendaNex.Runtime.TypeDNName m_droneFlyCtrlTypeDNName = new EllaLio.ZendaNex.Runtime.TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.BulletDroneFlyController");
        protected static EllaLio.ZendaNex.Runtime.TypeDNName m_droneAroundTrajectoryTypeDNName = new EllaLio.ZendaNex.Runtime.TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.BulletDroneAroundTrajectoryController");
        /// <summary>
        /// Chooses which engine flare asset CreateDroneFlareObject loads. The DroneOwnerIFFType
        /// setter marks it dirty when it changes.
        /// </summary>
        private IFFState m_droneOwnerIFFType;

        /// <summary>
        /// Created once and kept across Reset. Its per-index formation slots are what each drone
        /// traces while launching, moving and returning.
        /// </summary>
        protected BulletDroneFormationController m_droneFormationCtrl;
        /// <summary>
        /// Instance of the AroundAnimatorAsset prefab. It is created on the first Attacker launch
        /// and reused afterwards.
        /// </summary>
        protected GameObject m_targetDroneAroundTrajectGo;
        /// <summary>
        /// Holds one controller per direct child of m_targetDroneAroundTrajectGo, looked up by
        /// DroneIndex in the AroundTarget state.
        /// </summary>
        protected List<BulletDroneAroundTrajectoryController> m_targetDroneAroundTrajectList = new List<BulletDroneAroundTrajectoryController>();  //一条轨道可能环绕2个以上个目标飞机

        /// <summary>
        /// After the first CreateDroneFlyCtrlList this holds MaxLaunchDroneCountPerGroup entries.
        /// List index, DroneIndex and bone child index are the same number.
        /// </summary>
        protected List<BulletDroneFlyController> m_droneFlyCtrlList = new List<BulletDroneFlyController>();
        protected PrefabDroneDesc m_droneDesc;
        protected PrefabWeaponEffectDesc m_droneWeaponEffectDesc;

        protected Transform m_droneMeshRoot;
        protected Transform m_droneFlareRoot;
        /// <summary>
        /// Owned by this controller: each is destroyed before a new combined mesh replaces it.
        /// </summary>
        private Mesh m_combinedDroneMesh;
        private Mesh m_combinedFlareMesh;

        /// <summary>
        /// Clamped to MaxLaunchDroneCountPerGroup by SetDroneCount and lowered one at a time by
        /// DestroyOneDrone.
        /// </summary>
        protected int m_droneCount;
        /// <summary>
        /// Both flags start true, so the first StartBulletFly builds the drone and flare meshes.
        /// </summary>
        protected bool m_isDroneCountChange = true;
        protected bool m_isDroneOwnerIFFTypeChanged = true;
        /// <summary>
        /// Caps both the drone count and the number of fly controllers. The bone root must
        /// therefore have at least this many children, because CreateDroneFlyCtrlList asks for
        /// bones 0 to 9.
        /// </summary>
        protected int MaxLaunchDroneCountPerGroup = 10;
        /// <summary>
        /// Counts launch-end events during AroundSelf. It is reset to 0 whenever that state is
        /// entered.
        /// </summary>
        protected int m_finishLaunchDroneCount;

        protected float m_droneLaunchSpeed = 10.0f;
        /// <summary>
        /// Floor for the group speed in SetDroneState. SetBulletAsset overwrites it with the
        /// prefab's m_flySpeed.
        /// </summary>
        protected float m_droneFlySpeed = 30.0f;
        /// <summary>
        /// Orbit radius handed to the orbit tracks. MoveToTarget uses twice this value as the
        /// formation's arrival distance, so the default gives 10.
        /// </summary>
        protected float m_aroundTargetRadius = 5.0f;

        /// <summary>
        /// The launching ship. The rally point, the formation's facing in AroundSelf and the return
        /// destination all come from it, so it must be set before StartBulletFly.
        /// </summary>
        protected IBulletTargetProvider m_srcTarget;
        protected Vector3 m_worldSelfHoldPosition; //保存自己机体的原始位置

        protected DroneLaunchSide m_launchSide;

        /// <summary>
        /// Set by OnBulletEffectLODLevelChanged. Reset puts -1 here to mean no level has been
        /// received yet.
        /// </summary>
        protected int m_currLODLevel;

        protected DroneState m_droneState;
        /// <summary>
        /// Set to m_bulletFlyTime on entering MoveToTarget and on entering BackToSelf.
        /// </summary>
        protected float m_flyToTargetLeftTime;//飞向目标的剩余时间

        /// <summary>
        /// Optional set of rally points. m_rallyPointIndex picks a child of it, see
        /// GetRallyPointWorldLocation.
        /// </summary>
        protected Transform m_rallyPointRoot;
        protected int m_rallyPointIndex;

        /// <summary>
        /// Scratch lists reused every frame by TickDroneObjectLocation instead of being allocated
        /// each time.
        /// </summary>
        protected List<Vector3> m_tempDroneFlyWorldLocationList = new List<Vector3>();
        protected List<Quaternion> m_tempDroneFlyWorldRotationList = new List<Quaternion>();

        /// <summary>
        /// Undoes what CreateDroneFlyCtrlList applied and hides every drone before the base reset
        /// runs.
        /// </summary>
        public override void Reset()
        {
            foreach (BulletDroneFlyController droneCtrl in m_droneFlyCtrlList)
            {
                Vector3 localScale = droneCtrl.transform.localScale;
                // Divides by the same m_bulletScale that CreateDroneFlyCtrlList multiplied by, so
                // reuse does not compound the scale. For example, with scale 2 a bone goes from 1
                // to 2 on launch and back to 1 here. This only holds if m_bulletScale is nonzero
                // and unchanged between launch and Reset.
                droneCtrl.transform.localScale = new Vector3(localScale.x / m_bulletScale, localScale.y / m_bulletScale, localScale.z / m_bulletScale);
                droneCtrl.SetActive(false);
            }

            m_bulletProcessId = 0;
            m_srcTarget = null;
            m_currLODLevel = -1;

            m_launchSide = DroneLaunchSide.FromLeft;
            m_droneState = DroneState.None;
            m_flyToTargetLeftTime = 0;

            base.Reset();
        }

        /// <summary>
        /// Sets up the formation and the drones once, on entering a state. UpdateAnimator does the
        /// per-frame following for the state that is then active.
        /// </summary>
        protected void SetDroneState(DroneState droneState)
        {
            m_droneState = droneState;
            switch (m_droneState)
            {
                case DroneState.AroundSelf:
                    {
                        // Snaps the formation to the rally point so launching drones head for
                        // slots that are already in place.
                        m_droneFormationCtrl.transform.position = GetRallyPointWorldLocation();
                        m_droneFormationCtrl.transform.localRotation = Quaternion.identity;
                    }
                    // Starts a fresh count for OnSingleDroneTraceTargetEnd, so every launched
                    // drone has to report before MoveToTarget begins.
                    m_finishLaunchDroneCount = 0;
                    break;
                case DroneState.MoveToTarget:
                    {
                        m_flyToTargetLeftTime = m_bulletFlyTime;

                        // Group speed is the larger of the speed needed to cover the
                        // source-to-target distance within m_bulletFlyTime and m_droneFlySpeed.
                        // For example, 300 units over 5 s gives 60, which beats 30. A distance of
                        // 60 gives 12, so the floor of 30 is used.
                        float targetDistance = Vector3.Distance(m_srcTarget.GetTargetTransform().position, GetWorldDestTargetLocation());
                        float droneTargetSpeed = targetDistance / m_bulletFlyTime;
                        float groupFlySpeed = droneTargetSpeed > m_droneFlySpeed ? droneTargetSpeed : m_droneFlySpeed;
                        // The formation traces the target transform, and its arrival within the
                        // given distance fires OnDroneFormationTraceTargetEnd.
                        m_droneFormationCtrl.StartTraceTarget(m_bulletFlyTime, groupFlySpeed, m_bulletTarget.GetTargetTransform(), m_aroundTargetRadius * 2);
                        foreach (BulletDroneFlyController droneFlyCtrl in m_droneFlyCtrlList)
                        {
                            if (droneFlyCtrl.IsActive)
                            {
                                // Each active drone follows its own slot in the formation. Its
                                // forward is aligned to the slot's forward before tracing starts.
                                Transform grpSingleTransform = m_droneFormationCtrl.GetSingleDroneFormationTransformByIndex(droneFlyCtrl.DroneIndex);
                                droneFlyCtrl.transform.forward = grpSingleTransform.forward;
                                droneFlyCtrl.StartTraceTarget(grpSingleTransform, groupFlySpeed, 10.0f);
                            }
                        }
                    }
                    break;
                case DroneState.AroundTarget:
                    foreach (BulletDroneFlyController droneFlyCtrl in m_droneFlyCtrlList)
                    {
                        if (droneFlyCtrl.IsActive)
                        {
                            // Orbit tracks are picked by DroneIndex. A drone without a matching
                            // track keeps its current trace. Only the Attacker type fills the list
                            // in StartBulletFly.
                            if (droneFlyCtrl.DroneIndex >= m_targetDroneAroundTrajectList.Count)
                            {
                                continue;
                            }
                            // Each drone switches from its formation slot to the dummy transform
                            // of its own orbit track, at that track's speed.
                            droneFlyCtrl.StartTraceTarget(m_targetDroneAroundTrajectList[droneFlyCtrl.DroneIndex].GetDroneDummyTransform()
                                                         , m_targetDroneAroundTrajectList[droneFlyCtrl.DroneIndex].GetAroundTrajectorySpeed(), 10.0f);
                        }
                    }
                    break;
                case DroneState.BackToSelf:
                    {
                        m_flyToTargetLeftTime = m_bulletFlyTime;

                        // Uses the same speed rule as MoveToTarget: the source-to-target distance
                        // divided by the fly time, with m_droneFlySpeed as the floor.
                        float targetDistance = Vector3.Distance(m_srcTarget.GetTargetTransform().position, GetWorldDestTargetLocation());
                        float droneTargetSpeed = targetDistance / m_bulletFlyTime;
                        float groupFlySpeed = droneTargetSpeed > m_droneFlySpeed ? droneTargetSpeed : m_droneFlySpeed;

                        Vector3 localOutDir = m_srcTarget.GetTargetTransform().position - m_bulletTarget.GetWorldTargetLocation();
                        Vector3 localOutDirNormal = localOutDir.normalized;
                        // Turns the formation to face from the target back toward the source, then
                        // traces the source with a 0.1 arrival distance. Arrival leads to
                        // DestroyBullet in OnDroneFormationTraceTargetEnd.
                        m_droneFormationCtrl.transform.forward = localOutDirNormal;
                        m_droneFormationCtrl.StartTraceTarget(m_bulletFlyTime, groupFlySpeed, m_srcTarget.GetTargetTransform(), 0.1f);
                        foreach (BulletDroneFlyController droneFlyCtrl in m_droneFlyCtrlList)
                        {
                            if (droneFlyCtrl.IsActive)
                            {
                                // Active drones leave their orbits and follow their formation
                                // slots home.
                                droneFlyCtrl.StartTraceTarget(m_droneFormationCtrl.GetSingleDroneFormationTransformByIndex(droneFlyCtrl.DroneIndex), groupFlySpeed, 30.0f);
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Order matters. SetBulletAsset must already have supplied m_droneDesc, since every
        /// builder reads it. The formation must exist before SetDroneState and before
        /// LaunchDroneByIndexImp use its slots. m_srcTarget must be set because AroundSelf reads
        /// the rally point.
        /// </summary>
        public override void StartBulletFly()
        {
            // Base setup runs first.
            base.StartBulletFly();

            CreateDroneFormationController();
            CreateDroneFlyCtrlList();
            CreateDroneObject();
            CreateDroneFlareObject();

            if (m_droneType == ConfigData.DroneType.DroneType_Defender)
            {//防御的没有环绕层
            }
            else if (m_droneType == ConfigData.DroneType.DroneType_Attacker)
            {
                // Orbit tracks are created only once. Their parameters below are reapplied on
                // every launch.
                if (m_targetDroneAroundTrajectGo == null)
                {
                    CreateDroneAroundTrajectory();
                }

                //初始化每一个环绕层
                PrefabDroneAroundTrajectoryDesc droneAroundTrajectoryDesc = m_targetDroneAroundTrajectGo.GetComponentInChildren<PrefabDroneAroundTrajectoryDesc>();
                foreach (BulletDroneAroundTrajectoryController aroundTrajectoryController in m_targetDroneAroundTrajectList)
                {
                    // Without a PrefabDroneAroundTrajectoryDesc, Init still runs on each track but
                    // with its existing radius and speeds.
                    if (droneAroundTrajectoryDesc != null)
                    {
                        aroundTrajectoryController.Radius = m_aroundTargetRadius;
                        aroundTrajectoryController.AroundSpeed = droneAroundTrajectoryDesc.m_aroundDegreeSpeed;
                        aroundTrajectoryController.UpDownSpeed = droneAroundTrajectoryDesc.m_upDownDregreeSpeed;
                    }
                    aroundTrajectoryController.Init();
                }
            }
            else if (m_droneType == ConfigData.DroneType.DroneType_Sniper)
            {
            }

            // Drones start by gathering at the rally point.
            SetDroneState(DroneState.AroundSelf);

            // Launches run in a coroutine, so StartBulletFly returns before any drone is out.
            StartCoroutine(TestLaunchDrone());
        }

        /// <summary>
        /// Left empty. Scaling is applied to each drone bone in CreateDroneFlyCtrlList and undone
        /// in Reset.
        /// </summary>
        protected override void SetBulletObjectScale(GameObject bulletObject)
        {
        }

        /// <summary>
        /// Returns a fixed large lifetime. In the shown code the flight ends through DestroyBullet
        /// on return or DestroyBulletLater when the drones are gone.
        /// </summary>
        protected override float CalcBulletLifeTime()
        {
            return 1000;
        }

        protected override void ShowBulletEffectObject(bool isShow)
        {
            if (m_bulletEffectObject != null)
            {
                if (isShow)
                {
                    // When shown, the object is placed at the world origin.
                    // TickDroneObjectLocation then moves it to the drones' centre every frame.
                    m_bulletEffectObject.transform.position = Vector3.zero;
                    m_bulletEffectObject.transform.rotation = Quaternion.identity;
                }
                m_bulletEffectObject.SetActive(isShow);
            }

            if (m_bulletEffectObject == null)
            {
                return;
            }

            // An audio helper on the effect object, if present, is started when the effect is
            // shown and ended when it is hidden.
            EllaLio.ZendaNex.Runtime.CRIAudioSourceHelperImpl audioHelper = m_bulletEffectObject.transform.GetComponent<EllaLio.ZendaNex.Runtime.CRIAudioSourceHelperImpl>();
            if (audioHelper != null)
            {
                if (isShow)
                {
                    audioHelper.Play();
                }
                else
                {
                    audioHelper.PlayEnd();
                }
            }
        }

        /// <summary>
        /// Order within a frame: UpdateAnimator places the formation, each active drone then ticks
        /// toward its slot, and finally the effect object is recentred.
        /// </summary>
        protected override void UpdateBulletFly()
        {
            UpdateAnimator();

            foreach (BulletDroneFlyController droneFlyCtrl in m_droneFlyCtrlList)
            {
                if (droneFlyCtrl.IsActive)
                {
                    droneFlyCtrl.Tick();
                }
            }

            TickDroneObjectLocation();
        }

        /// <summary>
        /// Moves the effect object to the centre of the active drones without moving the drones
        /// themselves. Their world poses are saved first and written back afterwards, so a drone
        /// whose transform lies under the effect object is not dragged along.
        /// </summary>
        protected void TickDroneObjectLocation()
        {
            if (m_bulletEffectObject == null)
            {
                return;
            }

            // Computed before anything moves, so the centre reflects this frame's drone positions.
            Vector3 bulletEffectObjectLocation = CalcDroneMeshObjectWorldLocation();

            //保存单个飞机的原始机体位置
            m_tempDroneFlyWorldLocationList.Clear();
            m_tempDroneFlyWorldRotationList.Clear();
            foreach (BulletDroneFlyController droneFlyCtrl in m_droneFlyCtrlList)
            {
                m_tempDroneFlyWorldLocationList.Add(droneFlyCtrl.transform.position);
                m_tempDroneFlyWorldRotationList.Add(droneFlyCtrl.transform.rotation);
            }

            m_bulletEffectObject.transform.position = bulletEffectObjectLocation;

            //恢复单个飞机的原始机体位置
            int index = 0;
            // Restoring by running index is valid because the list is walked in the same order as
            // during capture, and it is not changed in between.
            foreach (BulletDroneFlyController droneFlyCtrl in m_droneFlyCtrlList)
            {
                droneFlyCtrl.transform.position = m_tempDroneFlyWorldLocationList[index];
                droneFlyCtrl.transform.rotation = m_tempDroneFlyWorldRotationList[index];
                ++index;
            }
        }

        protected override void OnBulletDestroy()
        {
            base.OnBulletDestroy();
        }

        /// <summary>
        /// Left empty. Launching is done by LaunchDroneByIndexImp.
        /// </summary>
        public void LaunchDroneByIndex(int index)
        {
        }

        /// <summary>
        /// Launches indices 0 to m_droneCount - 1 in turn. Each launch waits one frame and is
        /// followed by a 0.5 s pause, so with 4 drones the last one leaves about 1.5 s after the
        /// first.
        /// </summary>
        public IEnumerator TestLaunchDrone()
        {
            for (int i = 0; i < m_droneCount; ++i)
            {
                yield return StartCoroutine(LaunchDroneByIndexImp(i));
                yield return new WaitForSeconds(0.5f);
            }
        }

        /// <summary>
        /// Enables both renderers, which CreateDroneObject and CreateDroneFlareObject leave
        /// disabled. It then places the drone at the bullet launch transform and starts a 1.5 s
        /// launch toward its formation slot. Launch end reaches OnSingleDroneTraceTargetEnd through
        /// EventOnLaunchEnd.
        /// </summary>
        public IEnumerator LaunchDroneByIndexImp(int index)
        {
            // Waits one frame before doing anything.
            yield return null;

            SkinnedMeshRenderer droneRender = m_droneDesc.m_droneRender;
            if (droneRender != null)
            {
                droneRender.enabled = true;
            }

            SkinnedMeshRenderer droneFlareRender = m_droneDesc.m_droneFlareRender;
            if (droneFlareRender != null)
            {
                droneFlareRender.enabled = true;
            }

            BulletDroneFlyController ctrl = GetDroneFlyCtrlByIndex(index);
            if (ctrl != null)
            {
                ctrl.SetActive(true);
                ctrl.transform.position = GetLaunchLocation().position;
                ctrl.StartLaunch(1.5f, m_droneLaunchSpeed, m_droneDesc.m_launchVelocityCurve, m_droneFormationCtrl.GetSingleDroneFormationTransformByIndex(ctrl.DroneIndex));
            }
        }

        /// <summary>
        /// Builds the launch data for a shot fired from one drone. An out-of-range index or an
        /// inactive drone yields a default BulletLaunchInfo with nothing filled in.
        /// </summary>
        public BulletLaunchInfo GetDroneBulletLaunchInfoByIndex(int index)
        {
            BulletLaunchInfo launchInfo = new BulletLaunchInfo();

            BulletDroneFlyController flyCtrl = GetDroneFlyCtrlByIndex(index);
            if (flyCtrl == null)
            {
                return launchInfo;
            }

            //不合法的控制器
            if (!flyCtrl.IsActive)
            {
                return launchInfo;
            }

            if (m_droneWeaponEffectDesc != null)
            {
                launchInfo.m_bulletEffectAsset = m_droneWeaponEffectDesc.BulletEffectAsset;
                launchInfo.m_onHitEffectAsset = m_droneWeaponEffectDesc.OnHitEffectAsset;
            }

            // The shot starts from the drone's own transform, and the group's bullet scale is
            // passed on.
            launchInfo.m_launchLocation = flyCtrl.transform;
            launchInfo.m_bulletScale = m_bulletScale;

            return launchInfo;
        }

        /// <summary>
        /// Always removes the highest-index drone. The rebuilt meshes then cover bones 0 to count -
        /// 1 in order. For example, with 3 drones, index 2 explodes, the count drops to 2 and the
        /// meshes are rebuilt for bones 0 and 1.
        /// </summary>
        public void DestroyOneDrone()
        {
            //无人机已处于销毁中
            if (m_droneCount <= 0)
            {
                return;
            }

            BulletDroneFlyController flyCtrl = GetDroneFlyCtrlByIndex(m_droneCount - 1);
            flyCtrl.SetActive(false);
            CreateDroneExplosionEffect(flyCtrl.transform.position);

            // Going through SetDroneCount marks the count as changed, so the rebuild below is not
            // skipped.
            SetDroneCount(m_droneCount - 1);

            if (m_droneCount == 0)
            {
                // The last drone is gone, so the whole bullet is destroyed 2 s later.
                StartCoroutine(DestroyBulletLater(2.0f));
            }
            else if (m_droneCount > 0)
            {//刷新飞机表现
                CreateDroneObject();
                CreateDroneFlareObject();
            }
        }

        /// <summary>
        /// Sets the count straight to 0 without raising the change flag. Every active drone
        /// explodes, and the bullet is destroyed 2 s later. Any later DestroyOneDrone call returns
        /// early.
        /// </summary>
        public void DestroyAllDrone()
        {
            m_droneCount = 0;
            foreach (BulletDroneFlyController flyCtrl in m_droneFlyCtrlList)
            {
                if (flyCtrl.IsActive)
                {
                    flyCtrl.SetActive(false);
                    CreateDroneExplosionEffect(flyCtrl.transform.position);
                }
            }

            StartCoroutine(DestroyBulletLater(2.0f));
        }

        /// <summary>
        /// Lets outside logic send the drones home from whatever state they are in.
        /// </summary>
        public void SetDroneEnterFlyBackState()
        {
            SetDroneState(DroneState.BackToSelf);
        }

        public void SetDroneLaunchSide(DroneLaunchSide side)
        {
            m_launchSide = side;
        }

        public Transform GetSrcTargetLocation()
        {
            return m_srcTarget.GetTargetTransform();
        }

        public DroneLaunchSide GetLaunchSide()
        {
            return m_launchSide;
        }

        public float GetSrcTargetScale()
        {
            return m_srcTarget.GetTargetScale();
        }

        public Transform GetLaunchLocation()
        {
            return m_bulletLaunchTransform;
        }

        /// <summary>
        /// Returns Vector3.zero for every index, and likewise GetWorldAroundLocationByIndex.
        /// </summary>
        public Vector3 GetWorldRallyLocationByIndex(int index)
        {
            return Vector3.zero;
        }

        public Vector3 GetWorldAroundLocationByIndex(int index)
        {
            return Vector3.zero;
        }

        public Vector3 GetWorldDestTargetLocation()
        {
            return m_bulletTarget.GetWorldTargetLocation();
        }

        /// <summary>
        /// Listeners are attached to the bullet's own destroy event, so whoever targets this group
        /// hears when it is destroyed.
        /// </summary>
        void ISpaceTargetProvider.RegisterTargetDestroyEvent(Action<object> onTargetDestroy)
        {
            m_eventOnBulletDestory.AddAction(onTargetDestroy);
        }

        void ISpaceTargetProvider.UnregisterTargetDestroyEvent(Action<object> onTargetDestroy)
        {
            m_eventOnBulletDestory.RemoveAction(onTargetDestroy);
        }

        /// <summary>
        /// Gives a random active drone, so repeated calls may return different drones.
        /// </summary>
        Transform ISpaceTargetProvider.GetTargetTransform()
        {
            return GetTargetTransform();
        }

        /// <summary>
        /// The target size is fixed at 1, independent of the drone count.
        /// </summary>
        float ISpaceTargetProvider.GetTargetSize()
        {
            return 1.0f;
        }

        Vector3 IBulletTargetProvider.GetLocalTargetAimPointForHit()
        {
            return Vector3.zero;
        }

        /// <summary>
        /// Every hit resolves to local zero with an up normal, and shields never apply.
        /// </summary>
        void IBulletTargetProvider.GetLocalHitPoint(Vector3 worldBulletLocation, Vector3 localAimPoint, bool isHit, out Vector3 localHitPoint, out Vector3 localHitPointNormal, out bool isHitOnShield)
        {
            isHitOnShield = false;
            GetLocalHitPoint(worldBulletLocation, localAimPoint, isHit, out localHitPoint, out localHitPointNormal);
        }

        /// <summary>
        /// Penetration is never reported. The out values are filled only to satisfy the signature.
        /// </summary>
        bool IBulletTargetProvider.GetLocalHitPointAfterPenetration(Vector3 worldBulletLocation, Vector3 localAimPoint, bool isHit, out Vector3 localHitPoint, out Vector3 localHitPointNormal, out Vector3 localHitPointAfterPenetration, out Vector3 localHitPointNormalAfterPenetration, out bool isHitOnShield)
        {
            isHitOnShield = false;
            localHitPoint = Vector3.zero;
            localHitPointNormal = Vector3.up;
            localHitPointAfterPenetration = Vector3.zero;
            localHitPointNormalAfterPenetration = Vector3.up;
            return false;
        }

        void IBulletTargetProvider.OnBulletHit(Vector3 worldHitPoint, bool isHitOnShield)
        {
        }

        float IBulletTargetProvider.GetTargetScale()
        {
            return 1.0f;
        }

        bool IBulletTargetProvider.IsTargetHasShield()
        {
            return false;
        }

        /// <summary>
        /// Collects the active drones and picks one at random. The integer Range excludes its
        /// maximum, so with 3 active drones the index is 0, 1 or 2. With none active, this
        /// controller's own transform is returned.
        /// </summary>
        protected Transform GetTargetTransform()
        {
            List<Transform> activeDrones = new List<Transform>();
            foreach (BulletDroneFlyController droneFlyCtrl in m_droneFlyCtrlList)
            {
                if (droneFlyCtrl.IsActive)
                {
                    activeDrones.Add(droneFlyCtrl.transform);
                }
            }

            if (activeDrones.Count > 0)
            {
                return activeDrones[UnityEngine.Random.Range(0, activeDrones.Count)];
            }

            return transform;
        }

        protected void GetLocalHitPoint(Vector3 worldBulletLocation, Vector3 localAimPoint, bool isHit, out Vector3 localHitPoint, out Vector3 localHitPointNormal)
        {
            localHitPoint = Vector3.zero;
            localHitPointNormal = Vector3.up;
        }

        /// <summary>
        /// Reads the drone and weapon-effect descriptors from the effect object the base created.
        /// The effect object is expected to carry a PrefabDroneDesc, because its m_flySpeed is read
        /// directly.
        /// </summary>
        public override void SetBulletAsset(GameObject bulletAsset, UnityEngine.Camera camera)
        {
            base.SetBulletAsset(bulletAsset, camera);
            if (m_bulletEffectObject != null)
            {
                m_droneDesc = m_bulletEffectObject.GetComponent<PrefabDroneDesc>();
                m_droneWeaponEffectDesc = m_bulletEffectObject.GetComponent<PrefabWeaponEffectDesc>();
                m_droneFlySpeed = m_droneDesc.m_flySpeed;
            }
        }

        /// <summary>
        /// Raises the change flag only when the value differs, then clamps it. For example, 15
        /// becomes 10 with the default cap.
        /// </summary>
        public void SetDroneCount(int droneCount)
        {
            if (m_droneCount != droneCount)
            {
                m_isDroneCountChange = true;
            }

            m_droneCount = droneCount;
            if (m_droneCount > MaxLaunchDroneCountPerGroup)
            {
                m_droneCount = MaxLaunchDroneCountPerGroup;
            }
        }

        public void SetSrcTarget(IBulletTargetProvider srcTarget)
        {
            m_srcTarget = srcTarget;
        }

        public void SetDroneLaunchSpeed(float speed)
        {
            m_droneLaunchSpeed = speed;
        }

        /// <summary>
        /// The index picks which child of the root to use. GetRallyPointWorldLocation falls back to
        /// a fixed offset when the root is missing or too small.
        /// </summary>
        public void SetDroneRallyPointRoot(Transform rallyPointRoot, int rallyPointIndex)
        {
            m_rallyPointRoot = rallyPointRoot;
            m_rallyPointIndex = rallyPointIndex;
        }

        public void SetDroneAroundTargetRadius(float radius)
        {
            m_aroundTargetRadius = radius;
        }

        /// <summary>
        /// Only records the level. Nothing else happens on an LOD change.
        /// </summary>
        protected override void OnBulletEffectLODLevelChanged(int LODLevel)
        {
            m_currLODLevel = LODLevel;
        }

        /// <summary>
        /// Returns the index-th child of the bone root. With isLocalBone set, it returns that
        /// child's first child instead. Fly controllers sit on the outer bone, while skinning and
        /// flares attach to the inner one. Requires at least index + 1 children, each with its own
        /// child.
        /// </summary>
        protected Transform GetDroneControllBoneByIndex(int index, bool isLocalBone)
        {
            if (m_droneDesc == null || m_droneDesc.m_droneBoneRoot == null)
            {
                return null;
            }

            Transform boneTransform = m_droneDesc.m_droneBoneRoot.transform.GetChild(index);
            if (isLocalBone)
            {
                return boneTransform.GetChild(0);
            }
            return boneTransform;
        }

        /// <summary>
        /// Creates the formation once and reuses it on later launches. If the formation asset is
        /// missing it returns quietly and the formation stays unset.
        /// </summary>
        protected void CreateDroneFormationController()
        {
            if (m_droneDesc == null)
            {
                Debug.LogError("CreateDroneFormationController error: m_droneDesc == null || m_droneDesc.m_droneFormationAsset == null");
                return;
            }

            GameObject droneFormationAsset = m_droneDesc.GetAsset<GameObject>("DroneFormationAsset");
            if (droneFormationAsset == null)
            {
                return;
            }

            //初始化无人机编队控制器
            if (m_droneFormationCtrl == null)
            {
                GameObject grp = GameObject.Instantiate(droneFormationAsset);
                // Parenting without keeping world position keeps the prefab's local pose under
                // this controller.
                grp.transform.SetParent(this.transform, false);
                m_droneFormationCtrl = PrefabControllerBase.AddControllerToGameObject(grp, "./",
                                        m_droneFormationTypeDNName, "BulletDroneFormationController", null, false) as BulletDroneFormationController;
                m_droneFormationCtrl.Init();
                // Subscribing once here means later launches do not add duplicate handlers.
                m_droneFormationCtrl.EventOnEndTraceTarget += OnDroneFormationTraceTargetEnd;
            }
        }

        /// <summary>
        /// On the first call this attaches a fly controller to each of the
        /// MaxLaunchDroneCountPerGroup outer bones and subscribes to its launch end. Every call
        /// then resets all bones, not only m_droneCount of them.
        /// </summary>
        protected void CreateDroneFlyCtrlList()
        {
            if (m_droneFlyCtrlList.Count == 0)
            {
                //初始化无人机飞行控制器
                for (int i = 0; i < MaxLaunchDroneCountPerGroup; ++i)
                {
                    Transform boneTransform = GetDroneControllBoneByIndex(i, false);
                    BulletDroneFlyController droneFlyCtrl =
                        PrefabControllerBase.AddControllerToGameObject(boneTransform.gameObject, "./"
                                        , m_droneFlyCtrlTypeDNName, "BulletDroneFlyController", null, false) as BulletDroneFlyController;
                    droneFlyCtrl.DroneIndex = i;

                    droneFlyCtrl.EventOnLaunchEnd += OnSingleDroneTraceTargetEnd;
                    m_droneFlyCtrlList.Add(droneFlyCtrl);
                }
            }

            //重置每次重复使用的drone
            for (int i = 0; i < MaxLaunchDroneCountPerGroup; ++i)
            {
                BulletDroneFlyController ctrl = m_droneFlyCtrlList[i];
                ctrl.transform.localPosition = Vector3.zero;
                Vector3 localScale = ctrl.transform.localScale;
                // Multiplies the scale by m_bulletScale. Reset divides it back.
                ctrl.transform.localScale = new Vector3(localScale.x * m_bulletScale, localScale.y * m_bulletScale, localScale.z * m_bulletScale);
            }
        }

        /// <summary>
        /// Rebuilds the combined drone mesh only when the drone count has changed since the last
        /// build.
        /// </summary>
        protected void CreateDroneObject()
        {
            if (!m_isDroneCountChange)
            {
                return;
            }

            if (m_droneCount <= 0 || m_droneDesc == null)
            {
                Debug.LogError("CreateDroneObject error: drone has no droneDesc");
                return;
            }

            GameObject droneAsset = m_droneDesc.GetAsset<GameObject>("DroneAsset");
            if (droneAsset == null)
            {
                Debug.LogError("CreateDroneObject error: drone has no droneAsset");
                return;
            }

            SkinnedMeshRenderer droneSkinRender = droneAsset.GetComponentInChildren<SkinnedMeshRenderer>(true);
            if (droneSkinRender == null)
            {
                Debug.LogError("CreateDroneObject error: drone has no droneSkinRender");
                return;
            }

            Mesh meshAsset = droneSkinRender.sharedMesh;
            Material sharedMat = droneSkinRender.sharedMaterial;

            SkinnedMeshRenderer realDroneSkinRender = m_droneDesc.m_droneRender;
            if (realDroneSkinRender == null)
            {
                Debug.LogError("CreateDroneObject error: drone has no realDroneSkinRender");
                return;
            }

            //伪像
            realDroneSkinRender.sharedMaterial = sharedMat;

            //创建复制mesh列表，动态设置骨骼级别的飞机mesh
            List<CombineInstance> combineInstances = new List<CombineInstance>();
            for (int i = 0; i < m_droneCount; ++i)
            {
                CombineInstance ci = new CombineInstance();
                // Each instance gets its own copy of the mesh asset. The copies are destroyed once
                // they have been merged.
                ci.mesh = GameObject.Instantiate(meshAsset);
                ci.subMeshIndex = 0;
                ci.transform = Matrix4x4.identity;

                combineInstances.Add(ci);
            }

            if (m_combinedDroneMesh != null)
            {
                // The renderer holds only one combined mesh, so the previous one is destroyed
                // before it is replaced.
                GameObject.Destroy(m_combinedDroneMesh);
            }
            realDroneSkinRender.sharedMesh = new Mesh();
            m_combinedDroneMesh = realDroneSkinRender.sharedMesh;
            realDroneSkinRender.sharedMesh.name = "DroneMesh";
            realDroneSkinRender.sharedMesh.CombineMeshes(combineInstances.ToArray(), true);
            foreach (CombineInstance combined in combineInstances)
            {
                GameObject.Destroy(combined.mesh);
            }

            // The bones array holds one inner bone per drone, in drone index order.
            Transform[] boneTransformArray = new Transform[m_droneCount];
            for (int i = 0; i < m_droneCount; ++i)
            {
                boneTransformArray[i] = GetDroneControllBoneByIndex(i, true);
            }
            realDroneSkinRender.bones = boneTransformArray;
            realDroneSkinRender.rootBone = m_droneDesc.m_droneBoneRoot;
            // Left disabled until LaunchDroneByIndexImp enables it.
            realDroneSkinRender.enabled = false;
            m_droneMeshRoot = realDroneSkinRender.transform;
        }

        /// <summary>
        /// Rebuilds the flare mesh when either the owner's IFF state or the drone count has
        /// changed. Friend, Neutral and Enemy each map to their own asset key. Any other IFF value
        /// leaves the asset null and logs an error.
        /// </summary>
        protected void CreateDroneFlareObject()
        {
            if (!m_isDroneOwnerIFFTypeChanged && !m_isDroneCountChange)
            {
                return;
            }

            if (m_droneCount <= 0 || m_droneDesc == null)
            {
                Debug.LogError("CreateDroneFlareObject error: drone has no droneDesc");
                return;
            }

            GameObject droneFlareAsset = null;
            switch (m_droneOwnerIFFType)
            {
                case IFFState.Friend:
                    {
                        droneFlareAsset = m_droneDesc.GetAsset<GameObject>("SelfDroneEngineFlareAsset");
                    }
                    break;
                case IFFState.Neutral:
                    {
                        droneFlareAsset = m_droneDesc.GetAsset<GameObject>("FrienDroneEngineFlareAsset");
                    }
                    break;
                case IFFState.Enemy:
                    {
                        droneFlareAsset = m_droneDesc.GetAsset<GameObject>("EnemyDroneEngineFlareAsset");
                    }
                    break;
            }

            if (droneFlareAsset == null)
            {
                Debug.LogError("CreateDroneFlareObject error: drone has no droneFlareAsset");
                return;
            }

            SkinnedMeshRenderer realFlareRender = m_droneDesc.m_droneFlareRender;
            if (realFlareRender == null)
            {
                Debug.LogError("CreateDroneFlareObject error: drone has no realFlareRender");
                return;
            }

            //先删除之前加载出来的骨骼
            if (realFlareRender.bones != null)
            {
                for (int i = 0; i < realFlareRender.bones.Length; ++i)
                {
                    GameObject.Destroy(realFlareRender.bones[i].gameObject);
                }
                realFlareRender.bones = null;
            }

            m_droneFlareRoot = realFlareRender.transform;

            List<GameObject> realFlareObjectList = new List<GameObject>();
            List<CombineInstance> combineInstances = new List<CombineInstance>();
            SkinnedMeshRenderer flareSkinRender = null;

            Transform[] boneTransformArray = new Transform[m_droneCount];
            for (int i = 0; i < m_droneCount; ++i)
            {
                // Each drone gets a temporary flare instance. Its mesh goes into the merge, and
                // its first child becomes that drone's flare bone.
                GameObject realFlareObject = GameObject.Instantiate(droneFlareAsset);
                realFlareObjectList.Add(realFlareObject);
                flareSkinRender = realFlareObject.GetComponentInChildren<SkinnedMeshRenderer>(true);

                CombineInstance ci = new CombineInstance();
                ci.mesh = flareSkinRender.sharedMesh;
                ci.subMeshIndex = 0;
                ci.transform = Matrix4x4.identity;
                combineInstances.Add(ci);

                boneTransformArray[i] = realFlareObject.transform.GetChild(0);
                // Reparents the flare bone onto the drone's inner bone without keeping world
                // position. The flare keeps its prefab offset relative to the drone.
                boneTransformArray[i].SetParent(GetDroneControllBoneByIndex(i, true), false);
            }

            if (m_combinedFlareMesh != null)
            {
                GameObject.Destroy(m_combinedFlareMesh);
            }
            realFlareRender.sharedMesh = new Mesh();
            m_combinedFlareMesh = realFlareRender.sharedMesh;
            realFlareRender.sharedMesh.name = "FlareMesh";
            realFlareRender.sharedMesh.CombineMeshes(combineInstances.ToArray(), true);

            realFlareRender.enabled = false;
            if (flareSkinRender != null)
            {
                // The material comes from the last flare instance created.
                realFlareRender.sharedMaterial = flareSkinRender.sharedMaterial;
            }
            realFlareRender.bones = boneTransformArray;
            realFlareRender.rootBone = m_droneDesc.m_droneBoneRoot;

            // Destroys the temporary roots. Their bone children have already been moved under the
            // drone bones, so they survive.
            foreach (GameObject flareGo in realFlareObjectList)
            {
                GameObject.Destroy(flareGo);
            }
        }

        /// <summary>
        /// Instantiates the orbit prefab under this controller and attaches one orbit controller to
        /// each of its direct children. A missing descriptor or asset leaves
        /// m_targetDroneAroundTrajectGo unset.
        /// </summary>
        protected void CreateDroneAroundTrajectory()
        {
            if (m_droneDesc == null)
            {
                return;
            }

            GameObject droneTargetAroundTrajectoryAsset = m_droneDesc.GetAsset<GameObject>("AroundAnimatorAsset");
            if (droneTargetAroundTrajectoryAsset == null)
            {
                return;
            }

            //这东西可能编队随机环绕多个目标飞行
            m_targetDroneAroundTrajectList.Clear();
            m_targetDroneAroundTrajectGo = GameObject.Instantiate(droneTargetAroundTrajectoryAsset);
            m_targetDroneAroundTrajectGo.SetActive(true);
            m_targetDroneAroundTrajectGo.transform.SetParent(this.transform, false);
            for (int i = 0; i < m_targetDroneAroundTrajectGo.transform.childCount; ++i)
            {
                BulletDroneAroundTrajectoryController ctrl =
                    PrefabControllerBase.AddControllerToGameObject(m_targetDroneAroundTrajectGo.transform.GetChild(i).gameObject,
                                "./", m_droneAroundTrajectoryTypeDNName, "BulletDroneAroundTrajectoryController", null, false) as BulletDroneAroundTrajectoryController;
                m_targetDroneAroundTrajectList.Add(ctrl);
            }
        }

        /// <summary>
        /// Per-frame placement for the current state. AroundSelf and AroundTarget pin the formation
        /// directly, while MoveToTarget and BackToSelf let the formation tick along its trace.
        /// </summary>
        protected void UpdateAnimator()
        {
            if (m_droneState == DroneState.AroundSelf)
            {
                m_droneFormationCtrl.transform.position = GetRallyPointWorldLocation();
                // While gathering, the formation sits at the rally point and faces the way the
                // source ship faces.
                m_droneFormationCtrl.transform.forward = m_srcTarget.GetTargetTransform().forward;
            }
            else if (m_droneState == DroneState.MoveToTarget)
            {
                if (m_targetDroneAroundTrajectGo != null)
                {
                    // The orbit tracks move with the target during the approach, so they are
                    // already in place when AroundTarget starts.
                    m_targetDroneAroundTrajectGo.transform.position = m_bulletTarget.GetWorldTargetLocation();
                }

                m_droneFormationCtrl.Tick();
            }
            else if (m_droneState == DroneState.AroundTarget)
            {
                m_droneFormationCtrl.transform.position = m_bulletTarget.GetWorldTargetLocation();
                if (m_targetDroneAroundTrajectGo != null)
                {
                    m_targetDroneAroundTrajectGo.transform.position = m_bulletTarget.GetWorldTargetLocation();
                }
            }
            else if (m_droneState == DroneState.BackToSelf)
            {
                m_droneFormationCtrl.Tick();
            }
        }

        /// <summary>
        /// Returns null for any index outside the list.
        /// </summary>
        protected BulletDroneFlyController GetDroneFlyCtrlByIndex(int index)
        {
            if (index < 0 || index >= m_droneFlyCtrlList.Count)
            {
                return null;
            }

            return m_droneFlyCtrlList[index];
        }

        /// <summary>
        /// Spawns the explosion under this controller at the given world position and removes it
        /// 1.5 s later. Nothing is spawned without a descriptor or explosion asset.
        /// </summary>
        protected void CreateDroneExplosionEffect(Vector3 worldLocation)
        {
            if (m_droneDesc == null)
            {
                return;
            }

            GameObject explosionAsset = m_droneDesc.GetAsset<GameObject>("DroneExplosionAsset");
            if (explosionAsset == null)
            {
                return;
            }

            GameObject explosionEffect = GameObject.Instantiate(explosionAsset);
            explosionEffect.transform.SetParent(this.transform);
            explosionEffect.SetActive(true);
            // The world position is set after parenting, so it holds regardless of this
            // controller's transform.
            explosionEffect.transform.position = worldLocation;
            StartCoroutine(DestoryDroneExplosionEffect(explosionEffect));
        }

        protected IEnumerator DestoryDroneExplosionEffect(GameObject explosionEffect)
        {
            yield return new WaitForSeconds(1.5f);
            GameObject.Destroy(explosionEffect);
        }

        /// <summary>
        /// This override has no yield, so the renderers are hidden as soon as it is called. Only
        /// the base iterator it returns waits out the delay.
        /// </summary>
        protected override IEnumerator DestroyBulletLater(float time)
        {
            if (m_droneDesc != null && m_droneDesc.m_droneRender != null)
            {
                m_droneDesc.m_droneRender.enabled = false;
            }

            if (m_droneDesc != null && m_droneDesc.m_droneFlareRender != null)
            {
                m_droneDesc.m_droneFlareRender.enabled = false;
            }

            return base.DestroyBulletLater(time);
        }

        protected Vector3 GetRallyPointWorldLocation()
        {
            //集结点就是自身向后移动一段距离，如果后面哟扩充，可以是一套集结点
            Vector3 rallyPoint = m_srcTarget.GetTargetTransform().TransformPoint(new Vector3(4, 1.5f, 4));

            if (m_rallyPointRoot == null)
            {
                return rallyPoint;
            }

            // An index past the last child falls back to the default. For example, with 3 children
            // an index of 3 falls back.
            if (m_rallyPointRoot.childCount <= m_rallyPointIndex)
            {
                return rallyPoint;
            }

            return m_rallyPointRoot.GetChild(m_rallyPointIndex).transform.position;
        }

        /// <summary>
        /// Averages the positions of the active drones. For example, drones at (0,0,0) and (4,0,2)
        /// give (2,0,1). With none active it returns the world origin.
        /// </summary>
        protected Vector3 CalcDroneMeshObjectWorldLocation()
        {
            Vector3 droneMeshObjectLocation = Vector3.zero;

            int avaDroneCount = 0;
            foreach (BulletDroneFlyController droneFlyCtrl in m_droneFlyCtrlList)
            {
                if (droneFlyCtrl.IsActive)
                {
                    droneMeshObjectLocation += droneFlyCtrl.transform.position;
                    ++avaDroneCount;
                }
            }

            if (avaDroneCount > 0)
            {
                droneMeshObjectLocation = droneMeshObjectLocation / avaDroneCount;
            }

            return droneMeshObjectLocation;
        }

        /// <summary>
        /// Counts launch ends only during AroundSelf and moves to MoveToTarget when the count
        /// equals m_droneCount. With 3 drones, the third event triggers the change.
        /// </summary>
        protected void OnSingleDroneTraceTargetEnd()
        {
            if (m_droneState == DroneState.AroundSelf)
            {
                m_finishLaunchDroneCount += 1;
                if (m_finishLaunchDroneCount == m_droneCount)
                {
                    SetDroneState(DroneState.MoveToTarget);
                }
            }
        }

        /// <summary>
        /// Fired when the formation reaches its trace target. Arrival at the enemy starts the
        /// orbit, and arrival back at the source destroys the bullet. Arrivals in other states are
        /// ignored.
        /// </summary>
        protected void OnDroneFormationTraceTargetEnd()
        {
            if (m_droneState == DroneState.MoveToTarget)
            {
                SetDroneState(DroneState.AroundTarget);
            }
            else if (m_droneState == DroneState.BackToSelf)
            {
                DestroyBullet();
            }
        }

        public EllaLio.ConfigData.DroneType DroneType
        {
            get
            {
                return m_droneType;
            }
            set
            {
                m_droneType = value;
            }
        }

        public UInt32 BulletProcessID
        {
            get
            {
                return m_bulletProcessId;
            }
            set
            {
                m_bulletProcessId = value;
            }
        }

        /// <summary>
        /// Setting a different value marks the flares for rebuilding on the next
        /// CreateDroneFlareObject.
        /// </summary>
        public IFFState DroneOwnerIFFType
        {
            get
            {
                return m_droneOwnerIFFType;
            }
            set
            {
                if (m_droneOwnerIFFType != value)
                {
                    m_isDroneOwnerIFFTypeChanged = true;
                }
                m_droneOwnerIFFType = value;
            }
        }
    }
}
