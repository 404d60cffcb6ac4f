/*
 * Holds the widgets of one equipment slot in the solar-system HUD: an icon, a cooldown fill bar
 * and a state controller switched between the "Normal" and "Disable" states. Callers push each
 * piece on its own by setting the sprite, the cooldown fill and the state. The equipment group and
 * the last launch time are only recorded here and do not change any widget.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using System;
using UnityEngine.UI;
using EllaLio.ProjectX.Common;
using System.Collections.Generic;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SolarSystemEquipInfoUIController : UIControllerBase
    {
        public LBEquipGroupBase CurrentEquipGroupInfo = null;

        private const string m_State_Normal = "Normal";
        private const string m_State_Disable = "Disable";

        private uint m_LastLanuchTime;

        [AutoBind("./IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image IconImage;

        [AutoBind("./CDProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image CDProgressBar;

        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController UIStateCtrl;

        /// <summary>
        /// Only stores the group and writes a log line; the icon, bar and state are left for the
        /// separate setters below.
        /// </summary>
        public void UpdateEquipGroupInfo(LBEquipGroupBase equip, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            CurrentEquipGroupInfo = equip;
            Debug.Log("SolarSystemEquipInfoUIController::UpdateEquipGroupInfo   Delay");
        }

        public void SetLastLanuchTime(uint time)
        {
            m_LastLanuchTime = time;
        }

        public void SetToNormalUIState()
        {
            // The state names come from the two constants above, so they must match the state
            // names defined on the bound controller.
            UIStateCtrl.SetToUIStateExtra(m_State_Normal, false, true);
        }
        public void SetToDisableUIState()
        {
            UIStateCtrl.SetToUIStateExtra(m_State_Disable, false, true);
        }
        public void SetCDValue(float progressValue)
        {
            // Unity clamps Image.fillAmount to the range 0 to 1, so the progress is a fraction;
            // for example, 0.25 fills a quarter of the bar.
            CDProgressBar.fillAmount = progressValue;
        }

        public void SetIconSprite(UnityEngine.Sprite iconSprite)
        {
            IconImage.sprite = iconSprite;
        }
    }
}
