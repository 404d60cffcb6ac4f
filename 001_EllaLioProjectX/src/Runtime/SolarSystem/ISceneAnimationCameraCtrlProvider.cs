/*
 * Camera settings a provider exposes: whether to relocate, Cinemachine brain use, z offset, watch
 * position, rotation and field of view.
 */
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public interface ISceneAnimationCameraCtrlProvider
    {
        bool IsRelocationCamera();
        bool IsEnableCinemachineBrain();
        float GetCameraZOffset();
        Vector3 GetCameraWatchLocation();
        Quaternion GetCameraRotation();
        float GetCameraFov();
    }
}
