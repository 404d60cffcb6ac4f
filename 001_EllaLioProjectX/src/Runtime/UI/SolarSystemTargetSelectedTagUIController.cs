using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The HUD tag of the selected target: what the locked tag shows, and the building or
    /// celestial mark of configured objects.
    /// </summary>
    public class SolarSystemTargetSelectedTagUIController : SolarSystemTargetLockedTagUIController
    {
        [AutoBind("./BuildingCelestialHudIcon")]
        public CommonUIStateController m_buildingCelestialHudIconCtrl;

        public void SetBuildingCelestialHudIcon(bool isShow, string stateName, bool immediateComplete)
        {
            UnityUtil.SetGameObjectActive(m_buildingCelestialHudIconCtrl.gameObject, isShow);
            if (isShow)
            {
                m_buildingCelestialHudIconCtrl.SetToUIStateExtra(stateName, immediateComplete);
            }
        }
    }
}
