/*
 * Contract for a controller created against a ClientSpaceObject and later released, with calls to
 * leave and enter a level.
 */
using UnityEngine;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.ClientSolarSystemNs;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    // 空对象没有LOD控制户。接口中的函数可以参考`ClientSpaceObject`的接口。
    public interface ILODController
    {
        void Create(ClientSpaceObject clientObject, IDynamicAssetProvider dynamicAssetProvider, Camera camera = null);

        void Release();

        /// <summary>
        /// Returns an object, and EnterLODLevel takes one; the interface itself does not require
        /// them to be the same value.
        /// </summary>
        object LeaveLODLevel();

        void EnterLODLevel(object param);
    }
}
