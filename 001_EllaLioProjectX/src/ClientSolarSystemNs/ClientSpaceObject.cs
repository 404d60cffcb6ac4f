/*
 * Common base for the client's solar-system objects. It holds the object id, the shared space
 * context that subclasses use to reach config, the attached simulation object and a list of event
 * listeners. Position and rotation are read through the sim object, so a client object reports the
 * origin until AttachSimObject is called. Removal takes two steps: PrepareRemoveFromSolarSystem
 * marks the object and notifies listeners, and IsWaitForRemove exposes that mark. Subclasses
 * supply the type, the name, the resource list and the radius used by the distance helpers.
 */
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.SimSolarSystemNs;
using Dest.Math;
using UnityEngine.Profiling;

namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    public abstract class ClientSpaceObject : ILBSpaceObject
    {
        protected IClientSolarSytemSpaceContext m_spaceContext;

        protected bool m_waitForRemove;

        protected List<IClientSpaceObjectEventListener> m_eventListenerList;

        public ClientSpaceObject(uint objId, IClientSolarSytemSpaceContext spaceContext)
        {
            m_eventListenerList = new List<IClientSpaceObjectEventListener>();
            ObjId = objId;
            m_spaceContext = spaceContext;
        }

        public void AddEventListener(IClientSpaceObjectEventListener eventListener)
        {
            // Null listeners and ones already registered are ignored, so each listener is notified
            // at most once per removal.
            if (eventListener != null && !m_eventListenerList.Contains(eventListener))
            {
                m_eventListenerList.Add(eventListener);
            }
        }

        public virtual void AttachSimObject(SimSpaceObject simObj)
        {
            SimObject = simObj;
        }
                        
        public virtual void PrepareRemoveFromSolarSystem()
        {
            // The flag is set before listeners run, so a listener that checks IsWaitForRemove
            // already sees true.
            m_waitForRemove = true;
            
            // A listener must not add listeners to this object here, because changing the list
            // during foreach makes the enumerator throw.
            foreach (IClientSpaceObjectEventListener listener in m_eventListenerList)
            {
                listener.OnRemovedFromSpace(this);
            }
        }
        
        public bool IsWaitForRemove()
        {
            return m_waitForRemove;
        }
		
		public virtual void OnServerSyncEvent(uint eventTime, SyncEventFlag eventFlag) {}

        public virtual void Tick(uint deltaMillisecond)
        {
        }

        /// <summary>
        /// The default radius of zero makes collider-aware distances equal centre distances for
        /// subclasses that do not override it.
        /// </summary>
        public virtual float GetSpaceObjectRadiusMax()
        {
            return 0.0f;
        }

        public double CalcDistanceToTarget(ILBSpaceObject target, bool considerSpaceObjectCollider = false)
        {
            double distance = Vector3D.Distance(GetLocation(), target.GetLocation());
            if (!considerSpaceObjectCollider)
            {
                return distance;
            }

            // Both radii are subtracted and the result is clamped at zero. For example, centres
            // 100 apart with radii 30 and 20 give 50, while centres 40 apart give 0 rather than
            // -10.
            return System.Math.Max(0, distance - target.GetSpaceObjectRadiusMax() - GetSpaceObjectRadiusMax());
        }

        public double CalcDistanceToLocation(Vector3D location, bool considerSpaceObjectCollider = false)
        {
            double distance = Vector3D.Distance(GetLocation(), location);
            if (!considerSpaceObjectCollider)
            {
                return distance;
            }
            
            // Only this object's radius is removed, since a bare location has none; for example,
            // 100 minus a radius of 20 gives 80.
            return System.Math.Max(0, distance - GetSpaceObjectRadiusMax());
        }

        public Vector3D GetLocation()
        {
            return Location;
        }

        public Vector3D GetRotation()
        {
            return Rotation;
        }

        public uint ObjId { get; protected set; }

        public SimSpaceObject SimObject { get; protected set; }

        public Vector3D Location
        {
            get
            {
                // With no sim object attached, every location and rotation getter returns
                // Vector3D.zero, so distances are then measured from the origin.
                return SimObject == null ? Vector3D.zero : SimObject.Location;
            }
        }

        public Vector3D SmoothLocation
        {
            get
            {
                return SimObject == null ? Vector3D.zero :  SimObject.SmoothLocation;
            }
        }

        public Vector3D Rotation
        {
            get
            {
                return SimObject == null ? Vector3D.zero : SimObject.Rotation.eulerAngles;
            }
        }

        public Vector3D SmoothRotation
        {
            get
            {
                return SimObject == null ? Vector3D.zero : SimObject.SmoothRotation.eulerAngles;
            }
        }

        public List<IClientSpaceObjectEventListener> EventListenerList
        {
            get
            {
                return m_eventListenerList;
            }
        }
        
        public abstract SpaceObjectType GetInstanceType();
        public abstract string GetName();
        public abstract void CollectAllResources(List<string> resList);
    }
}
