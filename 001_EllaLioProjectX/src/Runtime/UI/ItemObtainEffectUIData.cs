/*
 * Holds the three timing values that ItemObtainEffectUIController copies in InitCtrollerData.
 */
using EllaLio.ZendaNex.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ItemObtainEffectUIData : UIControllerBase
    {
        public float m_fullClearTime_InSpace = .9f;
        public float m_fullClearTime_InStation = .9f;
        public float m_showItemIntervalTime = .1f;
    }
}
