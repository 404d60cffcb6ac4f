/*
 * Holds one lazily built, shared copy of the star map's solar system layout for the galaxy UI. On
 * first access it reads every solar system entry, skips hidden ones, records each visible system's
 * raw position in a dictionary keyed by Id, and keeps the visible entries sorted by ascending Z
 * together with their X/Z bounding rectangle. Two binary searches over that sorted array find the
 * Z range of systems that fall inside a band, comparing either raw Z values or the UI positions
 * made by the scaling helpers. Every static accessor goes through Instance, so whichever is called
 * first triggers construction.
 */
using EllaLio.ProjectX.Common;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class StarMapCommonData
    {
        private readonly GDBSolarSystemSimpleInfo[] m_solarSystemInfoListForPosZIncreasing;
        private readonly Rect m_allFieldInMap;
        private readonly Dictionary<int, ForcePosition> m_forces;
        private readonly Dictionary<int, ulong> m_coveredDict;
        private static StarMapCommonData m_instance;

        private StarMapCommonData()
        {
            m_forces = new Dictionary<int, ForcePosition>();
            m_coveredDict = new Dictionary<int, ulong>();

            var allInfo = ConfigDataHelper.GDBDataLoader.GetAllGDBSolarSystemSimpleInfo();
            var tmpValidInfoList = new List<GDBSolarSystemSimpleInfo>();
            float tmpXMin = float.MaxValue;
            float tmpXMax = float.MinValue;
            m_forces.Clear();
            // Only entries whose IsHide is false reach the sorted array, the X bounds and the
            // position dictionary, so hidden systems never appear in any search or bound.
            foreach (var info in allInfo)
            {
                if (info.Value.IsHide)
                    continue;

                tmpValidInfoList.Add(info.Value);
                if (info.Value.GLocationX < tmpXMin)
                    tmpXMin = info.Value.GLocationX;
                if (info.Value.GLocationX > tmpXMax)
                    tmpXMax = info.Value.GLocationX;

                // Positions are stored in raw data units, not the 0.1-scaled UI units, and the two
                // force values are left at zero here.
                m_forces[info.Value.Id] = new ForcePosition() { m_pos = new Vector2(info.Value.GLocationX, info.Value.GLocationZ) };
            }

            tmpValidInfoList.Sort((GDBSolarSystemSimpleInfo s1, GDBSolarSystemSimpleInfo s2)=>
            {
                // float.Epsilon is the smallest positive float, so in practice only identical Z
                // values compare as equal.
                if (Math.Abs(s1.GLocationZ - s2.GLocationZ) < float.Epsilon)
                    return 0;

                return s1.GLocationZ < s2.GLocationZ ? -1 : 1;
            });

            m_solarSystemInfoListForPosZIncreasing = tmpValidInfoList.ToArray();

            // After sorting, the Z bounds are simply the first and last elements, so only X needed
            // the running min/max in the loop.
            var tmpZMin = m_solarSystemInfoListForPosZIncreasing[0].GLocationZ;
            var tmpZMax = m_solarSystemInfoListForPosZIncreasing[m_solarSystemInfoListForPosZIncreasing.Length - 1].GLocationZ;
            // Example: visible X from -100 to 300 and Z from 50 to 450 give Rect(-100, 50, 400,
            // 400), in raw data units.
            m_allFieldInMap = new Rect(tmpXMin, tmpZMin, tmpXMax - tmpXMin, tmpZMax - tmpZMin);
        }

        public static StarMapCommonData Instance
        {
            get
            {
                TryInitialize();
                return m_instance;
            }
        }

        /// <summary>
        /// Builds the shared instance only when none exists yet, so repeated calls reuse the same
        /// data.
        /// </summary>
        public static void TryInitialize()
        {
            if (m_instance == null)
                m_instance = new StarMapCommonData();
        }

        public static GDBSolarSystemSimpleInfo[] SolarSystemInfoListForPosZIncreasing
        {
            get
            {
                return Instance.m_solarSystemInfoListForPosZIncreasing;
            }
        }

        public static Rect AllFieldInMap
        {
            get
            {
                return Instance.m_allFieldInMap;
            }
        }

        public static Dictionary<int, ForcePosition> Forces
        {
            get
            {
                return Instance.m_forces;
            }
        }

        /// <summary>
        /// Lower-bound binary search for the first index whose Z is at least comparedZ, or -1 if
        /// none is. With isGDBMetric false, comparedZ is in UI units, raw Z times 0.1, which keeps
        /// the same order. Example with raw Z [10, 20, 30] and comparedZ 15: middle 1 has 20 ≥ 15
        /// so right becomes 1, middle 0 has 10 &lt; 15 so left becomes 1, and index 1 is returned;
        /// comparedZ 35 ends at index 2 with 30 &lt; 35, returning -1.
        /// </summary>
        public static int SearchFirstSolarSystemIndexForLocationZNotLessThan(float comparedZ, bool isGDBMetric = false)
        {
            int tmpLeft = 0;
            int tmpRight = SolarSystemInfoListForPosZIncreasing.Length - 1;
            while (tmpLeft < tmpRight)
            {
                int tmpMiddle = (tmpLeft + tmpRight) / 2;
                float tmpZ;
                if(isGDBMetric)
                {
                    tmpZ = SolarSystemInfoListForPosZIncreasing[tmpMiddle].GLocationZ;
                }
                else
                {
                    var tmpPos = TransformSolarSystemPosToUnityPos(SolarSystemInfoListForPosZIncreasing[tmpMiddle]);
                    tmpZ = tmpPos.y;
                }

                if (tmpZ >= comparedZ)
                    tmpRight = tmpMiddle;
                else
                    tmpLeft = tmpMiddle + 1;
            }

            float tmpFinalZ;
            if(isGDBMetric)
            {
                tmpFinalZ = SolarSystemInfoListForPosZIncreasing[tmpLeft].GLocationZ;
            }
            else
            {
                var tmpFinalPos = TransformSolarSystemPosToUnityPos(SolarSystemInfoListForPosZIncreasing[tmpLeft]);
                tmpFinalZ = tmpFinalPos.y;
            }
            // The loop only narrows to one candidate, so that candidate is checked again to tell
            // "found" from "every Z is smaller".
            if (tmpFinalZ >= comparedZ)
                return tmpLeft;

            return -1;
        }
        /// <summary>
        /// Finds the last index whose Z is at most comparedZ, or -1. The loop stops with at most
        /// two candidates, and the right one is tried first because it is the later index. Example
        /// with raw Z [10, 20, 30] and comparedZ 25: middle 1 has 20 ≤ 25 so left becomes 1, the
        /// loop stops, index 2 fails with 30 and index 1 is returned.
        /// </summary>
        public static int SearchLastSolarSystemIndexForLocationZNotMoreThan(float comparedZ, bool isGDBMetric = false)
        {
            int tmpLeft = 0;
            int tmpRight = SolarSystemInfoListForPosZIncreasing.Length - 1;
            while (tmpLeft < tmpRight - 1)
            {
                int tmpMiddle = (tmpLeft + tmpRight) / 2;
                float tmpZ;
                if (isGDBMetric)
                {
                    tmpZ = SolarSystemInfoListForPosZIncreasing[tmpMiddle].GLocationZ;
                }
                else
                {
                    var tmpPos = TransformSolarSystemPosToUnityPos(SolarSystemInfoListForPosZIncreasing[tmpMiddle]);
                    tmpZ = tmpPos.y;
                }
                if (tmpZ <= comparedZ)
                    tmpLeft = tmpMiddle;
                else
                    tmpRight = tmpMiddle - 1;
            }

            float tmpFinalRightZ;
            if (isGDBMetric)
            {
                tmpFinalRightZ = SolarSystemInfoListForPosZIncreasing[tmpRight].GLocationZ;
            }
            else
            {
                var tmpFinalPos = TransformSolarSystemPosToUnityPos(SolarSystemInfoListForPosZIncreasing[tmpRight]);
                tmpFinalRightZ = tmpFinalPos.y;
            }
            if (tmpFinalRightZ <= comparedZ)
                return tmpRight;

            float tmpFinalLeftZ;
            if (isGDBMetric)
            {
                tmpFinalLeftZ = SolarSystemInfoListForPosZIncreasing[tmpLeft].GLocationZ;
            }
            else
            {
                var tmpFinalPos = TransformSolarSystemPosToUnityPos(SolarSystemInfoListForPosZIncreasing[tmpLeft]);
                tmpFinalLeftZ = tmpFinalPos.y;
            }
            if (tmpFinalLeftZ <= comparedZ)
                return tmpLeft;

            return -1;
        }

        /// <summary>
        /// Converts raw coordinates to UI coordinates by scaling by 0.1, with raw Z becoming the
        /// vector's y; for example (250, 80) becomes (25, 8).
        /// </summary>
        public static Vector2 TransformSolarSystemPosToUnityPos(GDBSolarSystemSimpleInfo info)
        {
            return new Vector2(info.GLocationX * 0.1f, info.GLocationZ * 0.1f);
        }

        public static Vector2 TransformSolarSystemPosToUnityPos(GDBSolarSystemInfo info)
        {
            return new Vector2(info.GLocationX * 0.1f, info.GLocationZ * 0.1f);
        }

        /// <summary>
        /// Starts empty; nothing in this class adds entries to it.
        /// </summary>
        public static Dictionary<int, UInt64> CoveredDict
        {
            get
            {
                return Instance.m_coveredDict;
            }
        }
    }

    /// <summary>
    /// Value stored per solar system Id in Forces.
    /// </summary>
    public class ForcePosition
    {
        public UInt16 m_guildForce;
        public UInt16 m_allianceForce;
        public Vector2 m_pos;
    }
}
