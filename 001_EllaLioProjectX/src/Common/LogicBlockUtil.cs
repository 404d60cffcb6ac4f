/*
 * Static helpers shared by logic blocks: a weighted random pick from an id and level pool, a
 * search for an id and level pair in a list, a random point on a sphere around a center, and a
 * test for whether a point lies inside a radius.
 */
using EllaLio.ConfigData;
using Dest.Math;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public static class LogicBlockUtil
    {
        public static IdLevelInfo GetRandomIdInIdLevelWeightPool(List<IdLevelWeightItem> weightList,Random random)
        {
            if (weightList == null || weightList.Count == 0)
            {
                return null;
            }

            // Sums all weights, then draws rv in [0, sum) and walks the list until the running sum
            // passes rv. Example: weights 3, 5, 2 sum to 10; rv 3 gives running sums 3 then 8, and
            // 8 > 3 selects the second item. A sum of 0 makes Next return 0, no running sum passes
            // it, and null is returned.
            var calcSum = 0;
            foreach (var item in weightList)
            {
                calcSum += item.Weight;
            }

            var rv = random.Next(calcSum);
            var dropSum = 0;
            for (var i = 0; i < weightList.Count; i++)
            {
                dropSum += weightList[i].Weight;
                if (dropSum > rv)
                {
                    return new IdLevelInfo()
                    {
                        ID = weightList[i].Id,
                        Level = weightList[i].Level,
                    };
                }
            }

            return null;  
        }

        /// <summary>
        /// An item matches only when both ID and Level are equal; the first match stops the scan.
        /// </summary>
        public static bool IdLevelInfoListContainsItem(List<IdLevelInfo> listInfo,IdLevelInfo item)
        {
            foreach (var info in listInfo)
            {
                if (info.ID == item.ID && info.Level == item.Level)
                {
                    return true;
                }
            }

            return false;
        }

        public static Vector3D CalcRandomLocationOnRadius(Vector3D center, Random random,float radius)
        {
            double latitude = random.NextDouble() * Math.PI * 2;
            double longitude = random.NextDouble() * Math.PI * 2;

            // Because cos²·cos² + sin² + cos²·sin² equals 1, the offset always has length radius,
            // so the result lies on the sphere around center.
            var x = radius * Math.Cos(longitude) * Math.Cos(latitude);
            var y = radius * Math.Sin(longitude);
            var z = radius * Math.Cos(longitude) * Math.Sin(latitude);

            Vector3D pos = new Vector3D
            {
                x = x,
                y = y,
                z = z
            };

            return pos + center;
        }

        public static bool CheckIsInRadiusRange(Vector3D center, float radius, Vector3D destLocation)
        {
            // The result is compared with radius * radius, and the comparison is strict, so a
            // point exactly at the radius counts as outside.
            var tmpDestRadius = Vector3D.DistancePow(center, destLocation);
            return tmpDestRadius < radius * radius;
        }
    }
}
