/*
 * Maps points in solar-system space onto a cubic grid whose cells have edge gridSize and are
 * centered on whole multiples of gridSize. GetGridIndexForPoint rounds a point to its cell,
 * GetInnerGridLocationForPoint gives the point's offset from that cell's center, and
 * GetGridCenterPosByIndex turns an index back into the center, so center plus offset returns the
 * point up to floating-point rounding. Each method first forwards to its static DelegateBridge
 * when one is set and skips its own body.
 */
using System;
using EllaLio.ProjectX.Common;
using Dest.Math;
using IL;

namespace EllaLio.ProjectX.Common
{
    public static class CommonDefine_SolarSystemUtil
    {
        private static DelegateBridge __Hotfix_GetGridIndexForPoint;
        private static DelegateBridge __Hotfix_GetInnerGridLocationForPoint;
        private static DelegateBridge __Hotfix_GetGridCenterPosByIndex;

        /// <summary>
        /// Adding half a cell away from zero and then truncating toward zero rounds each axis to
        /// the nearest cell, with halves going away from zero. With gridSize 10, 14 gives 1, 15
        /// gives 2, -14 gives -1, and 0 gives 0 because Math.Sign(0) is 0. This trace assumes a
        /// positive gridSize.
        /// </summary>
        public static SpaceGrideIndex GetGridIndexForPoint(double gridSize, Vector3D point)
        {
            DelegateBridge hotfix_GetGridIndexForPoint = CommonDefine_SolarSystemUtil.__Hotfix_GetGridIndexForPoint;
            if (hotfix_GetGridIndexForPoint != null)
                return hotfix_GetGridIndexForPoint.__Gen_Delegate_Imp1483(gridSize, point);
            return new SpaceGrideIndex()
            {
                X = (int) ((point.x + Math.Sign(point.x) * gridSize / 2.0) / gridSize),
                Y = (int) ((point.y + Math.Sign(point.y) * gridSize / 2.0) / gridSize),
                Z = (int) ((point.z + Math.Sign(point.z) * gridSize / 2.0) / gridSize)
            };
        }

        /// <summary>
        /// Repeats the index rounding inline and subtracts the cell center. With gridSize 10, 14
        /// gives 14 - 10 = 4 and 16 gives 16 - 20 = -4, so offsets stay within half a cell of the
        /// center.
        /// </summary>
        public static Vector3D GetInnerGridLocationForPoint(
            double gridSize,
            Vector3D point)
        {
            DelegateBridge locationForPoint = CommonDefine_SolarSystemUtil.__Hotfix_GetInnerGridLocationForPoint;
            if (locationForPoint != null)
                return locationForPoint.__Gen_Delegate_Imp1484(gridSize, point);
            return new Vector3D()
            {
                x = point.x - (int)((point.x + Math.Sign(point.x) * gridSize / 2.0) / gridSize) * gridSize,
                y = point.y - (int)((point.y + Math.Sign(point.y) * gridSize / 2.0) / gridSize) * gridSize,
                z = point.z - (int)((point.z + Math.Sign(point.z) * gridSize / 2.0) / gridSize) * gridSize
            };
        }

        public static Vector3D GetGridCenterPosByIndex(
            double gridSize,
            SpaceGrideIndex gridIndex)
        {
            DelegateBridge centerPosByIndex = CommonDefine_SolarSystemUtil.__Hotfix_GetGridCenterPosByIndex;
            if (centerPosByIndex != null)
                return centerPosByIndex.__Gen_Delegate_Imp1485(gridSize, gridIndex);
            return new Vector3D()
            {
                x = gridIndex.X * gridSize,
                y = gridIndex.Y * gridSize,
                z = gridIndex.Z * gridSize
            };
        }
    }
}
