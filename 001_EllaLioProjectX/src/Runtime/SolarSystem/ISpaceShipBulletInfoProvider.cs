/*
 * Enums for the side a drone launches from and for drone states, plus a contract giving a drone
 * its source, launch point and world locations; some locations are looked up by index.
 */
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public enum DroneLaunchSide
    {
        FromLeft,
        FromRight,
    }

    public enum DroneState
    {
        None,
        AroundSelf,
        MoveToTarget,
        AroundTarget,
        BackToSelf,
    }

    public interface IBulletDroneInfoProvider
    {
        Transform GetSrcTargetLocation();
        DroneLaunchSide GetLaunchSide();
        float GetSrcTargetScale();
        Transform GetLaunchLocation();
        Vector3 GetWorldRallyLocationByIndex(int index);
        Vector3 GetWorldAroundLocationByIndex(int index);
        Vector3 GetWorldDestTargetLocation();
    }
}
