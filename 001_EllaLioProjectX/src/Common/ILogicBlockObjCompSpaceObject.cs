/*
 * Declares the basic space-object contract: an object id, a pending-removal flag, a name, and pose
 * access, readable whole through out parameters or by location and rotation, writable whole or by
 * location.
 */
using Dest.Math;

namespace EllaLio.ProjectX.Common
{
    public interface ILogicBlockObjCompSpaceObject
    {
        /// <summary>
        /// The pose groups a Vector3D location, a Quaternion rotation and a Vector4D velocity.
        /// </summary>
        uint GetObjectId();
        bool IsWaitForRemove();
        string GetName();
        void GetPose(out Vector3D location, out Quaternion rotation, out Vector4D velocity);
        void SetPose(Vector3D location, Quaternion rotation, Vector4D velocity);
        void SetLocation(Vector3D location);
        Vector3D GetLocation();

        /// <summary>
        /// Return Vector.x = Roll, Vector.y = Yaw, Vector.z = Pitch
        /// </summary>
        Vector3D GetRotationEuler();
        Quaternion GetRotationQuaternion();
    }
}
