/*
 * Callbacks for objects entering or leaving view, plus a per-tick completion hook.
 */
namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    ///
    /// AOI监视器
    ///
    public interface IClientSpaceAOIWatcher
    {
        void OnObjectEnterView(ClientSpaceObject obj);
        void OnObjLeaveView(ClientSpaceObject obj);
        void OnTickOver();
    }
}
