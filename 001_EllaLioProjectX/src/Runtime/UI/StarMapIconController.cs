/*
 * Places a guild logo and an arrow. Setting ArrowDisplayed to true moves the icon to (0, 60) and
 * shows the arrow. Setting it to false moves the icon back to the origin and hides the arrow.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class StarMapIconController : UIControllerBase
    {
        private static readonly Vector2 m_iconPos = new Vector2(0, 60);

        private bool m_arrowDisplayed;

        [AutoBind("./Icon")]
        public Transform m_iconTrans;

        [AutoBind("./Icon")]
        public GuildLogoController m_icon;

        [AutoBind("./Arrow")]
        public GameObject m_arrow;

        [AutoBind("./Arrow")]
        public Image m_arrowImg;

        public bool ArrowDisplayed
        {
            set
            {
                // Acts only on a change. Because the flag starts false, setting false first leaves
                // the prefab's own layout untouched.
                if (m_arrowDisplayed != value)
                {
                    m_arrowDisplayed = value;
                    m_iconTrans.localPosition = m_arrowDisplayed ? m_iconPos : Vector2.zero;
                    m_arrow.SetActive(m_arrowDisplayed);
                }
            }
        }
    }
}
