using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The HUD tag of a locked target: the distance and name of the named tag, and shield and
    /// armour bars.
    /// </summary>
    public class SolarSystemTargetLockedTagUIController : SolarSystemTargetNormalWithNameTagUIController
    {
        [AutoBind("./ProgressBarImage")]
        public CommonUIStateController m_progressBarStateCtrl;

        [AutoBind("./ProgressBarImage/ShieldProgressBar")]
        public Image m_shieldProgressBarImg;

        [AutoBind("./ProgressBarImage/ArmorProgressBar")]
        public Image m_armorProgressBarImg;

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
            UpdateTagInfo(distance);
            m_shieldProgressBarImg.fillAmount = shieldPerc;
            m_armorProgressBarImg.fillAmount = armorPerc;
        }
    }
}
