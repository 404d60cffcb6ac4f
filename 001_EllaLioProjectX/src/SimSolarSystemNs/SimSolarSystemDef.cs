/*
 * Models the objects of a simulated solar system. An abstract base holds an id, location,
 * rotation, smoothed copies of both, and a tick-sequence stamp. A moveable subclass hands velocity
 * and per-tick motion to a swappable movement module, then eases the smoothed location and
 * rotation toward the real ones. Stations and stargates are placed once from config data and
 * compute jump destinations and randomized leave poses in their own local frame. Instance-info and
 * snapshot classes carry location and rotation pairs, as a quaternion in one and as Euler angles
 * in the other.
 */
using System;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using Dest.Math;

namespace EllaLio.ProjectX.SimSolarSystemNs
{
    /// <summary>
    /// Pairs a location with a rotation quaternion; every constructor ends with a quaternion,
    /// converting Euler input through Quaternion.Euler in the x, y, z order given.
    /// </summary>
    [Serializable]
    public class SimSpaceShipInstanceInfo
    {
        public SimSpaceShipInstanceInfo(double locationX, double locationY, double locationZ,
            double rotationX, double rotationY, double rotationZ)
        {
            m_location.x = locationX;
            m_location.y = locationY;
            m_location.z = locationZ;
            m_rotation = Dest.Math.Quaternion.Euler(rotationX, rotationY, rotationZ);
        }

        public SimSpaceShipInstanceInfo(Vector3D location, Quaternion rotation)
        {
            m_location = location;
            m_rotation = rotation;
        }

        public SimSpaceShipInstanceInfo(Vector3D location, Vector3D rotation)
        {
            m_location = location;
            m_rotation = Dest.Math.Quaternion.Euler(rotation.x, rotation.y, rotation.z);
        }

        public Vector3D m_location;
        public Quaternion m_rotation;
    }

    /// <summary>
    /// Stores rotation as Euler angles rather than a quaternion, and keeps speed as one scalar
    /// taken from the velocity's w component.
    /// </summary>
    [Serializable]
    public class SimMoveableSpaceObjectStateSnapshot
    {
        public Vector3D m_location;
        public Vector3D m_rotation;
        public double m_speedValue;
    }

    // 对于可移动对象来说，在模拟时无法直接设置其坐标，其坐标是通过模型得到的
    [Serializable]
    public class SimMoveableSpaceObject : SimSpaceObject
    {
        /// <summary>
        /// Leaves the event listener and space helper unset, so helper-dependent calls such as
        /// UpdateSimStatVersion need the other constructor.
        /// </summary>
        public SimMoveableSpaceObject(uint objId)
            : base(objId)
        {
        }

        public SimMoveableSpaceObject(uint objId, ISimSpaceObjectEventListener eventListener, ISimSpaceHelper spaceHelper)
            : base(objId, eventListener, spaceHelper)
        {
        }

        /// <summary>
        /// Like the other velocity methods, this does nothing when no movement module is attached.
        /// </summary>
        public void SetVelocity(Vector3D direction, float velocityOutPut)
        {
            if (m_movementModule != null)
            {
                m_movementModule.SetVelocity(direction, velocityOutPut);
            }
        }

        public void SetVelocity(Vector4D velocity)
        {
            if (m_movementModule != null)
            {
                m_movementModule.SetVelocity(velocity);
            }
        }

        /// <summary>
        /// The w component is read as the speed magnitude by TakeSnapShotForViewSync and
        /// IsNeedCalcSmoothLocation, so with no module the speed is zero.
        /// </summary>
        public Vector4D GetVelocity()
        {
            if (m_movementModule != null)
            {
                return m_movementModule.Velocity;
            }

            return Vector4D.zero;
        }

        /// <summary>
        /// The new module is reset while the old one is still in the field, so ResetWithMoveTarget
        /// can read the previous state (null on the first assignment) before it is replaced.
        /// </summary>
        protected void ResetMovementModule(SimMovementModule destMovementModule, Vector3D vectorParam, uint targetObjId,
            uint radiusParam, object syncData)
        {
            destMovementModule.ResetWithMoveTarget(m_movementModule, vectorParam, targetObjId, radiusParam, syncData);
            m_movementModule = destMovementModule;
        }

        /// <summary>
        /// Fills a caller-supplied snapshot when one is given, so repeated syncs can reuse one
        /// object; otherwise it allocates a new one.
        /// </summary>
        public virtual SimMoveableSpaceObjectStateSnapshot TakeSnapShotForViewSync(
            SimMoveableSpaceObjectStateSnapshot inputSnapshot = null, bool isForEnterView = true)
        {
            var snapshot = inputSnapshot == null ? new SimMoveableSpaceObjectStateSnapshot() : inputSnapshot;
            snapshot.m_location = m_location;
            var velocity = GetVelocity();
            snapshot.m_rotation = Rotation.eulerAngles;
            snapshot.m_speedValue = velocity.w;
            return snapshot;
        }


        /// <summary>
        /// The module ticks first, so the smoothing below eases toward the location produced in
        /// this same tick.
        /// </summary>
        public override void Tick(uint deltaMillisecond)
        {
            if (m_movementModule != null)
            {
                m_movementModule.Tick(deltaMillisecond);
            }

            UpdateSmoothLocationAndRotation(deltaMillisecond);
        }


        /// <summary>
        /// Location moves a fraction of the gap per tick: at 100 ms, step is 0.002 × 100 = 0.2, so
        /// it closes 20% of the gap; at 500 ms or more the Min clamp makes it land exactly.
        /// Rotation may turn at most deltaMillisecond × 0.01 times the current angle: at 100 ms
        /// that covers the whole angle, and at 50 ms half of it.
        /// </summary>
        protected void UpdateSmoothLocationAndRotation(uint deltaMillisecond)
        {
            if (!IsNeedCalcSmoothLocation(deltaMillisecond))
            {
                m_smoothLocation = m_location;
            }
            else
            {
                var step = m_smoothLocationDeltaTimeRatio * deltaMillisecond;
                var posDelta = m_location - m_smoothLocation;
                m_smoothLocation += posDelta * Math.Min(1.0f, step);
            }

            if (!IsNeedCalcSmoothRotation())
            {
                m_smoothRotation = m_rotation;
            }
            else
            {
                m_smoothRotation = Quaternion.RotateTowards(m_smoothRotation, m_rotation,
                    deltaMillisecond * 0.01 * Quaternion.Angle(m_rotation, m_smoothRotation));
            }
        }

        /// <summary>
        /// Returns true only when the gap is small enough to ease rather than snap. Example: at 100
        /// ms the damping is 1 − 0.2 = 0.8; with speed w = 1000 the step is 100, giving 0.8 × 100 /
        /// 0.2 = 400. Scaled by 1.5 that is 600, so the tolerance stays at the 1500 floor. Squared
        /// lengths are compared, so no square root is taken.
        /// </summary>
        protected virtual bool IsNeedCalcSmoothLocation(uint deltaMillisecond)
        {
            if (!IsNeedSmoothLocation)
            {
                return false;
            }

            var dampingMultiplierFloat = Math.Max(0.0d, 1.0d - m_smoothLocationDeltaTimeRatio * deltaMillisecond);
            var velocity = GetVelocity();
            var absoluteStep = velocity.w * deltaMillisecond / 1000.0d;
            var posDeltaMaxLength = dampingMultiplierFloat * absoluteStep / (1.0f - dampingMultiplierFloat);
            // 误差容忍值
            var maxSnappableDistance = Math.Max(1500.0d, posDeltaMaxLength * 1.5f);
            var locationDeltaSqrMagnitude = Vector3D.SqrMagnitude(m_location - m_smoothLocation);
            return locationDeltaSqrMagnitude < maxSnappableDistance * maxSnappableDistance;
        }

        /// <summary>
        /// Uses the same global flag as location smoothing; a rotation gap of 90 degrees or more
        /// snaps instead of easing.
        /// </summary>
        protected virtual bool IsNeedCalcSmoothRotation()
        {
            if (!IsNeedSmoothLocation)
            {
                return false;
            }

            var currentQuaternion = m_rotation;
            var previousQuaternion = m_smoothRotation;
            var rotationDeltaValue = Quaternion.Angle(currentQuaternion, previousQuaternion);
            return rotationDeltaValue < 90.0f;
        }

        public SimMovementModule MovementModule
        {
            get { return m_movementModule; }
            set { m_movementModule = value; }
        }

        protected SimMovementModule m_movementModule;

        /// <summary>
        /// Static and shared by every instance; setting it false makes each tick copy the real
        /// location and rotation straight into the smoothed fields.
        /// </summary>
        public static bool IsNeedSmoothLocation = true;

        /// <summary>
        /// Fraction of the remaining gap closed per millisecond, so a 500 ms tick closes all of it.
        /// </summary>
        private const float m_smoothLocationDeltaTimeRatio = 0.002f;
    }

    // 太阳系里所有模拟对象的基类，比如飞船，flag，星门，空间站等
    [Serializable]
    public abstract class SimSpaceObject
    {
        /// <summary>
        /// Every object starts out static.
        /// </summary>
        public SimSpaceObject(uint objId)
        {
            m_isStatic = true;
            m_spaceObjId = objId;
        }

        public SimSpaceObject(uint objId, ISimSpaceObjectEventListener eventListener, ISimSpaceHelper spaceHelper)
            : this(objId)
        {
            m_eventListener = eventListener;
            m_spaceHelper = spaceHelper;
        }

        public void SetLocation(Vector3D location)
        {
            m_location = location;
        }

        public void SetRotation(Quaternion rotation)
        {
            m_rotation = rotation;
        }

        /// <summary>
        /// Stamps the object with the helper's current tick sequence, so it needs a helper from the
        /// three-argument constructor.
        /// </summary>
        public void UpdateSimStatVersion()
        {
            m_tickSeq4SimStatChange = m_spaceHelper.GetTickSeq();
        }

        public virtual void Tick(uint deltaMillisecond)
        {
        }

        /// <summary>
        /// With the collider option, both objects' largest radii are taken off and the result is
        /// clamped at zero. Example: centers 100 apart with radii 30 and 20 give 50; overlapping
        /// objects give 0.
        /// </summary>
        public double DistanceTo(SimSpaceObject anotherObj, bool considerSpaceObjectCollider = false)
        {
            var value = Vector3D.Distance(Location, anotherObj.Location);
            return !considerSpaceObjectCollider
                ? value
                : Math.Max(0, value - GetSpaceObjectRadiusMax() - anotherObj.GetSpaceObjectRadiusMax());
        }

        /// <summary>
        /// Same as the object overload, but only this object's radius is taken off.
        /// </summary>
        public double DistanceTo(Vector3D targetPos, bool considerSpaceObjectCollider = false)
        {
            var value = Vector3D.Distance(Location, targetPos);
            return !considerSpaceObjectCollider ? value : Math.Max(0, value - GetSpaceObjectRadiusMax());
        }

        /// <summary>
        /// With zero here, collider-aware distances equal center distances unless a subclass
        /// overrides this.
        /// </summary>
        public virtual float GetSpaceObjectRadiusMax()
        {
            return 0f;
        }

        public uint SpaceObjId
        {
            get { return m_spaceObjId; }
        }

        public Vector3D Location
        {
            get { return m_location; }
        }

        public Vector3D SmoothLocation
        {
            get { return m_smoothLocation; }
        }

        public Quaternion Rotation
        {
            get { return m_rotation; }
        }

        public Quaternion SmoothRotation
        {
            get { return m_smoothRotation; }
        }

        public bool IsStatic
        {
            get { return m_isStatic; }
        }

        public uint TickSeq4SimStateChange
        {
            get { return m_tickSeq4SimStatChange; }
        }

        public ISimSpaceHelper SpaceHelper
        {
            get { return m_spaceHelper; }
        }

        protected uint m_spaceObjId;
        protected Vector3D m_location;
        protected Vector3D m_smoothLocation;
        protected Quaternion m_rotation;
        protected Quaternion m_smoothRotation;
        protected bool m_isStatic;
        protected uint m_tickSeq4SimStatChange;

        protected ISimSpaceObjectEventListener m_eventListener;
        protected ISimSpaceHelper m_spaceHelper;
    }

    [Serializable]
    public class SimSpaceSimpleObject : SimMoveableSpaceObject
    {
        /// <summary>
        /// The smoothed location starts at the spawn point, so the first ticks ease from there
        /// rather than from the default vector.
        /// </summary>
        public SimSpaceSimpleObject(uint objId, CollisionInfo collision, float scale,
            ISimSpaceObjectEventListener eventListener, ISimSpaceHelper spaceHelper,
            Vector3D location, Vector3D rotation)
            : base(objId, eventListener, spaceHelper)
        {
            m_collision = collision;
            m_scale = scale;

            SetLocation(location);
            SetRotation(Dest.Math.Quaternion.Euler(rotation));
            m_smoothLocation = location;
        }

        public int ConfId
        {
            get { return m_confId; }
        }

        public CollisionInfo Collision
        {
            get { return m_collision; }
        }

        public SimColliderModule ColliderModule
        {
            get { return m_colliderModule; }
        }

        public float Scale
        {
            get { return m_scale; }
        }

        protected int m_confId;
        private CollisionInfo m_collision;

        protected SimColliderModule m_colliderModule;
        protected float m_scale;
    }

    [Serializable]
    public class SimSpaceStation : SimSpaceObject
    {
        /// <summary>
        /// Builds its pose once from config: location from the stored coordinates, and rotation
        /// from a yaw alone, converted by GetRotationDouble with X and Z fixed at zero.
        /// </summary>
        public SimSpaceStation(uint objId, GDBSpaceStationInfo info,
            ConfigDataSpaceStation3DInfo info3D, ConfigDataSpaceStationResInfo resInfo)
            : base(objId)
        {
            m_confId = info.Id;
            m_confInfo = info;
            m_conf3DInfo = info3D;

            m_resConfInfo = resInfo;

            SetLocation(new Vector3D(info.LocationX, info.LocationY, info.LocationZ));
            SetRotation(Dest.Math.Quaternion.Euler(0, Dest.Math.Quaternionex.GetRotationDouble(info.RotationY), 0));

            m_smoothLocation = Location;
        }
        /// <summary>
        /// Uses the template passed in for ArroundDistance, not the stored resource config, and
        /// takes the station location as the anchor for SimSolarSystem.CalcJumpTargetPos.
        /// </summary>
        public Vector3D CalcJumpDestLocation(Vector3D currLocation, ConfigDataSpaceStationResInfo spaceStationTemplateConfInfo)
        {
            return SimSolarSystem.CalcJumpTargetPos(Location, currLocation, spaceStationTemplateConfInfo.ArroundDistance);
        }
        /// <summary>
        /// Draws two angles and a radius up to r from the ship's helper random source, forms a
        /// spherical-coordinate offset around the configured center in station-local space, and
        /// scales it by 100. It then moves the offset to world space. The leave heading is the
        /// rotation from local forward to the configured direction, composed with the station
        /// rotation.
        /// </summary>
        public void CalcShipLeaveStationInfo(SimSpaceShip targetShip, out Vector3D leavePos, out Quaternion leaveDirRotation)
        {
            // 空间站的位置是空间站的本地坐标,将所有的本地坐标转换到空间站坐标系会方便一些
            var center = new Vector3D
            {
                x = m_conf3DInfo.LeaveStationAreaCenterPoint.X,
                y = m_conf3DInfo.LeaveStationAreaCenterPoint.Y,
                z = m_conf3DInfo.LeaveStationAreaCenterPoint.Z
            };

            var r = m_conf3DInfo.LeaveStationAreaRadius;

            var tmp = targetShip.SpaceHelper.NextDouble() * 360;
            var tmp1 = targetShip.SpaceHelper.NextDouble() * 360;
            var rtmp = targetShip.SpaceHelper.NextDouble() * r;

            var point = new Vector3D
            {
                x = rtmp * Math.Cos(tmp) * Math.Cos(tmp1),
                y = rtmp * Math.Sin(tmp),
                z = rtmp * Math.Cos(tmp) * Math.Sin(tmp1)
            };

            // 在目标空间站坐标系内的位置
            var targetPos = (center + point) * 100; // 按照目前的导表乘以一百
            // Local to world: rotate the local offset by the station rotation first, then
            // translate by the station location.
            leavePos = m_location + Rotation * targetPos;

            var targetDir = new Vector3D
            {
                x = m_conf3DInfo.LeaveStationDir.X,
                y = m_conf3DInfo.LeaveStationDir.Y,
                z = m_conf3DInfo.LeaveStationDir.Z,
            };

            // Applying the station rotation after the local from-forward rotation turns a
            // direction set in config space into a world-space heading.
            leaveDirRotation = Rotation * Quaternion.FromToRotation(Vector3D.forward, targetDir);
        }

        /// <summary>
        /// Returns zero when either the 3D config or its collision data is missing, so distance
        /// checks fall back to center distance.
        /// </summary>
        public override float GetSpaceObjectRadiusMax()
        {
            return m_conf3DInfo != null && m_conf3DInfo.Collision != null ? m_conf3DInfo.Collision.RadiusMax : 0.0f;
        }

        public int ConfId
        {
            get { return m_confId; }
        }

        public GDBSpaceStationInfo ConfInfo
        {
            get { return m_confInfo; }
        }

        public ConfigDataSpaceStation3DInfo Conf3DInfo
        {
            get { return m_conf3DInfo; }
        }

        public ConfigDataSpaceStationResInfo TemplateConfInfo
        {
            get { return m_resConfInfo; }
        }

        private int m_confId;
        private GDBSpaceStationInfo m_confInfo;
        private ConfigDataSpaceStation3DInfo m_conf3DInfo;
        private ConfigDataSpaceStationResInfo m_resConfInfo;
    }

    [Serializable]
    public class SimStarGate : SimSpaceObject
    {
        /// <summary>
        /// Unlike a station, the gate rotation uses both configured pitch and yaw, each passed
        /// through GetRotationDouble, with roll fixed at zero.
        /// </summary>
        public SimStarGate(uint objId, GDBStargateInfo info,
            ConfigDataStargate3DInfo info3D, ConfigDataStarGateInfo templateInfo)
            : base(objId)
        {
            m_confId = info.Id;
            m_confInfo = info;
            m_conf3DInfo = info3D;
            m_templateInfo = templateInfo;

            SetLocation(new Vector3D(info.LocationX, info.LocationY, info.LocationZ));
            SetRotation(Dest.Math.Quaternion.Euler(Quaternionex.GetRotationDouble(info.RotationX),
                Quaternionex.GetRotationDouble(info.RotationY), 0.0d));
            m_smoothLocation = Location;
        }
        /// <summary>
        /// Anchors the jump at the gate location and uses the passed template's ArroundDistance.
        /// </summary>
        public Vector3D CalcJumpDestLocation(Vector3D currLocation, ConfigDataStarGateInfo starGateTemplateConfInfo)
        {
            return SimSolarSystem.CalcJumpTargetPos(Location, currLocation, starGateTemplateConfInfo.ArroundDistance);
        }
        /// <summary>
        /// Same sampling and local-to-world conversion as the station version, but reading the
        /// gate's own leave-area center, radius and direction fields.
        /// </summary>
        public void CalcShipLeaveStargateInfo(SimSpaceShip targetShip, out Vector3D leavePos, out Quaternion leaveDirRotation)
        {
            // 星门的位置是星门的本地坐标,将所有的本地坐标转换到星门坐标系会方便一些
            var center = new Vector3D
            {
                x = m_conf3DInfo.LeaveStargateAreaCenterPoint.X,
                y = m_conf3DInfo.LeaveStargateAreaCenterPoint.Y,
                z = m_conf3DInfo.LeaveStargateAreaCenterPoint.Z
            };

            var r = m_conf3DInfo.LeaveStargateAreaRadius;

            var tmp = targetShip.SpaceHelper.NextDouble() * 360;
            var tmp1 = targetShip.SpaceHelper.NextDouble() * 360;
            var rtmp = targetShip.SpaceHelper.NextDouble() * r;

            var point = new Vector3D
            {
                x = rtmp * Math.Cos(tmp) * Math.Cos(tmp1),
                y = rtmp * Math.Sin(tmp),
                z = rtmp * Math.Cos(tmp) * Math.Sin(tmp1)
            };

            // 在目标星门坐标系内的位置
            var targetPos = (center + point) * 100; // 按照目前的导表乘以一百
            leavePos = m_location + Rotation * targetPos;

            var targetDir = new Vector3D
            {
                x = m_conf3DInfo.LeaveStargateDir.X,
                y = m_conf3DInfo.LeaveStargateDir.Y,
                z = m_conf3DInfo.LeaveStargateDir.Z,
            };

            leaveDirRotation = Rotation * Quaternion.FromToRotation(Vector3D.forward, targetDir);
        }

        /// <summary>
        /// Zero when the gate has no 3D config or no collision data.
        /// </summary>
        public override float GetSpaceObjectRadiusMax()
        {
            return m_conf3DInfo != null && m_conf3DInfo.Collision != null ? m_conf3DInfo.Collision.RadiusMax : 0.0f;
        }

        public int ConfId
        {
            get { return m_confId; }
        }

        public GDBStargateInfo ConfInfo
        {
            get { return m_confInfo; }
        }

        public ConfigDataStargate3DInfo Conf3DInfo
        {
            get { return m_conf3DInfo; }
        }

        public ConfigDataStarGateInfo TemplateInfo
        {
            get { return m_templateInfo; }
        }

        private int m_confId;
        private GDBStargateInfo m_confInfo;
        private ConfigDataStargate3DInfo m_conf3DInfo;
        private ConfigDataStarGateInfo m_templateInfo;
    }
}
