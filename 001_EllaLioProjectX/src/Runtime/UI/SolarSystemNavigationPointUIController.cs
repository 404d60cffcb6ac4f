/*
 * Shows, hides and tints a single navigation point by switching the prefab between a
 * current-system state and an other-system state, and gives the outer circle and the inner point
 * the same color.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SolarSystemNavigationPointUIController : UIControllerBase
    {
        [AutoBind("")]
        public CommonUIStateController m_navigationPointCtrl;

        [AutoBind("./circle", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.Image m_externalCircleImage;

        [AutoBind("./point", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.Image m_innerCircleImage;

        /// <summary>
        /// Only the prefab state changes here; the colors stay whatever SetNavigationPointColor
        /// last set.
        /// </summary>
        public void ShowNavigationPoint(bool isCurrSolarSystem)
        {
            if (isCurrSolarSystem)
            {
                m_navigationPointCtrl.SetToUIStateExtra("CurrSolarSystem");
            }
            else
            {
                m_navigationPointCtrl.SetToUIStateExtra("OtherSolarSystem");
            }
        }

        public void HideNavigationPoint()
        {
            m_navigationPointCtrl.SetToUIStateExtra("NotVisible");
        }

        public void SetNavigationPointColor(Color color)
        {
            m_externalCircleImage.color = color;
            m_innerCircleImage.color = color;
        }
    }
}
