using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The plain HUD tag of a target: icon, notice and PVP flag, and the building or celestial
    /// mark of configured objects.
    /// </summary>
    public class SolarSystemTargetNormalTagUIController : SolarSystemTargetTagUIControllerBase
    {
        [AutoBind("./BuildingCelestialHudIcon")]
        public CommonUIStateController m_buildingCelestialHudIconCtrl;

        /// <summary>
        /// Shows the building or celestial mark in the given state, or hides it.
        /// </summary>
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
