using System;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.ClientSolarSystemNs;
using SpaceObjType = EllaLio.ConfigData.SpaceObjectType;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// The shorter forms of the camera watch and trace calls that the UI and dialog flows use.
    /// </summary>
    public partial class SolarSystemTask : MapSceneTaskBase, IClientSpaceShipEventListener, IClientSpaceObjectEventListener
    {
        /// <summary>
        /// Back to the own ship, moving there smoothly and keeping the camera's angles and distance
        /// range of a normal watch.
        /// </summary>
        protected void SetCameraWatchSelf()
        {
            SetCameraWatchSelf(false, false, EnterSolarSystemType.FromSpace, false, null);
        }

        protected void SetCameraWatchSelf(bool isImmediate, bool useDefaultRotation, EnterSolarSystemType enterType)
        {
            SetCameraWatchSelf(isImmediate, useDefaultRotation, enterType, false, null);
        }

        /// <summary>
        /// Back to the own ship after a dialog, a quest window or a scene animation:
        /// enableChangeCtrlTypeFlag switches the camera to the ship at once, enableThirdPersonView
        /// puts it back behind the ship at the default angles, and autoCalculateCameraPosition
        /// takes the default distance for the ship instead of keeping the current one.
        /// </summary>
        protected void SetCameraWatchSelf(bool enableChangeCtrlTypeFlag, bool enableThirdPersonView,
            EnterSolarSystemType isFromEnterSolarSystem, bool autoCalculateCameraPosition)
        {
            SetCameraWatchSelf(enableChangeCtrlTypeFlag, enableThirdPersonView, isFromEnterSolarSystem, !autoCalculateCameraPosition, null);
        }

        /// <summary>
        /// Watches the object smoothly, keeping the camera's angles.
        /// </summary>
        protected void SetCameraWatchTarget(SpaceObjType objType, uint objId)
        {
            SetCameraWatchTarget(objType, objId, false, false, false, null);
        }

        /// <summary>
        /// Traces the object only while the manual camera pause allows it.
        /// </summary>
        protected void SetCameraTraceTarget(SpaceObjType objType, uint objId)
        {
            SetCameraTraceTarget(objType, objId, false);
        }
    }
}
