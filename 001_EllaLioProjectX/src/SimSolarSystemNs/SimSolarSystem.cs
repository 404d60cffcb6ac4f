using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using Dest.Math;

namespace EllaLio.ProjectX.SimSolarSystemNs
{
    /// <summary>
    /// The simulated solar system: it holds every simulated object by its runtime id (stations and
    /// gates also by their config id) and advances them in fixed frames of the current frame size.
    /// </summary>
    public class SimSolarSystem : ISimSpaceHelper
    {
        public SimSolarSystem()
        {
            m_objDict = new Dictionary<uint, SimSpaceObject>();
            m_objList = new List<SimSpaceObject>();
            m_spaceStationDict = new Dictionary<int, SimSpaceStation>();
            m_starGateDict = new Dictionary<int, SimStarGate>();
        }

        /// <summary>
        /// maxObjCount bounds the runtime ids the system accepts; currTime is the time the first
        /// frame is measured from.
        /// </summary>
        public bool Initlize(GDBSolarSystemInfo confInfo, int maxObjCount, uint tickFrameSize, uint currTime,
            bool isClient)
        {
            if (confInfo == null || maxObjCount <= 0 || tickFrameSize == 0)
            {
                return false;
            }

            m_confInfo = confInfo;
            m_maxObjCount = maxObjCount;
            m_tickFrameSize = tickFrameSize;
            m_currTickTime = currTime;
            m_tickSeq = 0;
            m_isClient = isClient;
            m_random = new Random(confInfo.Id);
            return true;
        }

        public void SetTickFrameSize(uint tickFrameSize)
        {
            if (tickFrameSize > 0)
            {
                m_tickFrameSize = tickFrameSize;
            }
        }

        /// <summary>
        /// Runs as many whole frames as fit between the last simulated time and currTime. A call
        /// that comes before a full frame has passed runs none; the remainder waits for the next
        /// call.
        /// </summary>
        public void Tick(uint currTime)
        {
            while (currTime >= m_currTickTime && currTime - m_currTickTime >= m_tickFrameSize)
            {
                m_currTickTime += m_tickFrameSize;
                m_tickSeq++;
                // A copy, so an object may add or remove objects while it ticks.
                m_tickList.Clear();
                m_tickList.AddRange(m_objList);
                foreach (var obj in m_tickList)
                {
                    obj.Tick(m_tickFrameSize);
                }
            }
        }

        public bool AddSpaceObject(SimSpaceObject obj)
        {
            if (obj == null || m_objDict.ContainsKey(obj.SpaceObjId) || obj.SpaceObjId >= m_maxObjCount)
            {
                return false;
            }

            m_objDict.Add(obj.SpaceObjId, obj);
            m_objList.Add(obj);
            return true;
        }

        public bool AddSpaceObject(SimSpaceObject obj, Vector3D location, Quaternion rotation)
        {
            if (!AddSpaceObject(obj))
            {
                return false;
            }

            obj.SetLocation(location);
            obj.SetRotation(rotation);
            return true;
        }

        public bool RemoveSpaceObject(SimSpaceObject obj)
        {
            if (obj == null || !m_objDict.Remove(obj.SpaceObjId))
            {
                return false;
            }

            m_objList.Remove(obj);
            var station = obj as SimSpaceStation;
            if (station != null)
            {
                m_spaceStationDict.Remove(station.ConfId);
            }

            var starGate = obj as SimStarGate;
            if (starGate != null)
            {
                m_starGateDict.Remove(starGate.ConfId);
            }

            return true;
        }

        public bool AddSpaceStation(int gdbId, SimSpaceStation station)
        {
            if (m_spaceStationDict.ContainsKey(gdbId) || !AddSpaceObject(station))
            {
                return false;
            }

            m_spaceStationDict.Add(gdbId, station);
            return true;
        }

        public bool AddStarGate(int gdbId, SimStarGate starGate)
        {
            if (m_starGateDict.ContainsKey(gdbId) || !AddSpaceObject(starGate))
            {
                return false;
            }

            m_starGateDict.Add(gdbId, starGate);
            return true;
        }

        public T GetObjectById<T>(uint id) where T : SimSpaceObject
        {
            SimSpaceObject obj;
            return m_objDict.TryGetValue(id, out obj) ? obj as T : null;
        }

        /// <summary>
        /// Only stations and star gates are kept by config id.
        /// </summary>
        public T GetObjectByGDBId<T>(int gdbConfId) where T : SimSpaceObject
        {
            SimSpaceStation station;
            if (m_spaceStationDict.TryGetValue(gdbConfId, out station) && station is T)
            {
                return station as T;
            }

            SimStarGate starGate;
            if (m_starGateDict.TryGetValue(gdbConfId, out starGate) && starGate is T)
            {
                return starGate as T;
            }

            return null;
        }

        public uint GetTickSeq()
        {
            return m_tickSeq;
        }

        public uint GetCurrTickTime()
        {
            return m_currTickTime;
        }

        public uint GetTickFrameSize()
        {
            return m_tickFrameSize;
        }

        /// <summary>
        /// A random point on the plane of the system, between StandaloneLocationMinRadius and
        /// StandaloneLocationMaxRadius from the star at the origin.
        /// </summary>
        public Vector3D GetRandomStandaloneLocation4SpaceObject()
        {
            var angle = NextDouble() * Math.PI * 2;
            var radius = StandaloneLocationMinRadius +
                         NextDouble() * (StandaloneLocationMaxRadius - StandaloneLocationMinRadius);
            return new Vector3D(Math.Cos(angle) * radius, 0, Math.Sin(angle) * radius);
        }

        public double NextDouble()
        {
            if (m_random == null)
            {
                m_random = new Random();
            }

            return m_random.NextDouble();
        }

        /// <summary>
        /// The point keepDistance away from targetPos on the line toward currLocation, so a jump
        /// ends short of the target on the side it came from. A ship already at the target ends
        /// keepDistance in front of it along +z.
        /// </summary>
        public static Vector3D CalcJumpTargetPos(Vector3D targetPos, Vector3D currLocation, double keepDistance)
        {
            var dir = currLocation - targetPos;
            if (Vector3D.SqrMagnitude(dir) < Vector3D.Epsilon)
            {
                dir = Vector3D.forward;
            }

            return targetPos + Vector3D.Normalize(dir) * keepDistance;
        }

        /// <summary>
        /// A jump to a building with a portal ends keepDistance from the building on the portal's
        /// side.
        /// </summary>
        public static Vector3D CalcPortalJumpTargetPos(Vector3D buildingLocation, Vector3D portalLocation,
            int keepDistance)
        {
            return CalcJumpTargetPos(buildingLocation, portalLocation, keepDistance);
        }

        public GDBSolarSystemInfo ConfInfo
        {
            get { return m_confInfo; }
        }

        public bool IsClient
        {
            get { return m_isClient; }
        }

        private const double StandaloneLocationMinRadius = 1.0e7;
        private const double StandaloneLocationMaxRadius = 5.0e7;

        private readonly Dictionary<uint, SimSpaceObject> m_objDict;
        private readonly List<SimSpaceObject> m_objList;
        private readonly List<SimSpaceObject> m_tickList = new List<SimSpaceObject>();
        private readonly Dictionary<int, SimSpaceStation> m_spaceStationDict;
        private readonly Dictionary<int, SimStarGate> m_starGateDict;
        private GDBSolarSystemInfo m_confInfo;
        private int m_maxObjCount;
        private uint m_tickFrameSize;
        private uint m_currTickTime;
        private uint m_tickSeq;
        private bool m_isClient;
        private Random m_random;
    }
}
