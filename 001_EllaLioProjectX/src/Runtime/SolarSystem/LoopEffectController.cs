/*
 * Declares a delegate that maps a direction and a scaled time to an offset, the coordinate planes
 * a random move can use, and the sources named for changing a looping effect.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Runtime.Timeline;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.Utils;
using Dest.Math;
using UnityEngine;
using Random = UnityEngine.Random;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public delegate Vector3 OffsetMaker(Vector3 direction,float scaledTime);

    public enum RandomMoveCoordinates
    {
        /// <summary>
        /// None is the zero member, so a default RandomMoveCoordinates field reads as None.
        /// </summary>
        None,
        XY,
        XZ,
        YZ,
        XYZ,
    }

    public enum LoopEffectChangingByLerpParam01Type
    {
        ChangingByDistanceToTarget,
        ChangingBySpeedOverload,
        ChangingBySelfSpeed,
        ChangingBySelfEnergyPercent,
        ChangingBySelfShieldPercent,
        ChangingBySpeedOverPercent,
        ChangingByLocalTargetCount,
    }
}
