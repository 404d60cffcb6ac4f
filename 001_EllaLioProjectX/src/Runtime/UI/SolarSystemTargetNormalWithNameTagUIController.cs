using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The HUD tag of a target that adds its distance and name to the plain tag.
    /// </summary>
    public class SolarSystemTargetNormalWithNameTagUIController : SolarSystemTargetTagUIControllerBase
    {
        [AutoBind("./DistanceText")]
        public FrequentChangeText m_distanceText;

        [AutoBind("./TargetNameText")]
        public Text m_targetNameText;

        public void UpdateTagInfo(double distance)
        {
            CommonUIUtil.SetDistanceValueToFcText(m_distanceText, distance);
        }

        public void SetTargetName(string targetName)
        {
            m_targetNameText.text = targetName;
        }
    }
}
