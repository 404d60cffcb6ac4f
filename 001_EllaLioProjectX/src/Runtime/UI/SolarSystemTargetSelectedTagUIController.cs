using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The HUD tag of the selected target: distance, name, shield and armour bars, and the
    /// building or celestial mark of configured objects.
    /// </summary>
    public class SolarSystemTargetSelectedTagUIController : SolarSystemTargetTagUIControllerBase
    {
        [AutoBind("./BuildingCelestialHudIcon")]
        public CommonUIStateController m_buildingCelestialHudIconCtrl;

        [AutoBind("./DistanceText")]
        public FrequentChangeText m_distanceText;

        [AutoBind("./TargetNameText")]
        public Text m_targetNameText;

        [AutoBind("./ProgressBarImage")]
        public CommonUIStateController m_progressBarStateCtrl;

        [AutoBind("./ProgressBarImage/ShieldProgressBar")]
        public Image m_shieldProgressBarImg;

        [AutoBind("./ProgressBarImage/ArmorProgressBar")]
        public Image m_armorProgressBarImg;

        public void SetBuildingCelestialHudIcon(bool isShow, string stateName, bool immediateComplete)
        {
            UnityUtil.SetGameObjectActive(m_buildingCelestialHudIconCtrl.gameObject, isShow);
            if (isShow)
            {
                m_buildingCelestialHudIconCtrl.SetToUIStateExtra(stateName, immediateComplete);
            }
        }

        /// <summary>
        /// Only ships have shield and armour, so the bars show for ships alone.
        /// </summary>
        public void SetProgressBarStateByObjType(SpaceObjectType objType)
        {
            UnityUtil.SetGameObjectActive(m_progressBarStateCtrl.gameObject, IsShipType(objType));
        }

        /// <summary>
        /// shieldPerc and armorPerc are fractions of the maximum, 0 to 1.
        /// </summary>
        public void UpdateTagInfo(double distance, float shieldPerc, float armorPerc)
        {
            CommonUIUtil.SetDistanceValueToFcText(m_distanceText, distance);
            m_shieldProgressBarImg.fillAmount = shieldPerc;
            m_armorProgressBarImg.fillAmount = armorPerc;
        }

        public void SetTargetName(string targetName)
        {
            m_targetNameText.text = targetName;
        }
    }
}
