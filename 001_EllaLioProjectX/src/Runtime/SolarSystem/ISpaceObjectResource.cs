/*
 * Contract for a space object's resources. Create takes a client object and an asset provider and
 * returns a bool; there are also a ready callback, a completion check and Release.
 */
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.ClientSolarSystemNs;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public interface ISpaceObjectResource
    {
        bool Create(ClientSpaceObject clientObj, IDynamicAssetProvider dynamicAssetProvider, bool initActive = true, UnityEngine.Camera camera = null);
        void Release();
        void OnResourcesReady();
        bool IsCreateCompleted();
    }
}
