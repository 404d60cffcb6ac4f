/*
 * Shows one property effect value and how it would change, switching a state controller between
 * Up, Down and Normal by the sign of the difference. Both numbers are formatted through
 * StringFormatUtil's percentage conversion.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.Utils;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Timeline;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CharacterPropertyEffectItemUIController : UIControllerBase
    {
        #region Const Data

        private const string StateUp = "Up";
        private const string StateDowm = "Down";
        private const string StateNormal = "Normal";

        #endregion

        #region UIComponent define

        /// <summary>
        /// Bound to this object itself, and switched to one of the three state names above.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_stateCtrl;

        [AutoBind("./Change", AutoBindAttribute.InitState.NotInit)]
        public Text m_changeValueText;
        
        [AutoBind("./Number", AutoBindAttribute.InitState.NotInit)]
        public Text m_valueText;

        #endregion


        #region Other

        public void SetEffctItemValue(
            float value,
            float newValue)
        {
            m_valueText.text = StringFormatUtil.ConvertFloatToPercentage2BehindPointString(value);
            // The change is the proposed value minus the current one. For example, 0.12 and 0.15
            // give 0.03, which selects Up.
            float changeValue = newValue - value;
            // Differences smaller than 0.00001 in size count as no change, which absorbs float
            // rounding. In that case the change text is left as it was.
            if (System.Math.Abs(changeValue) < 0.00001)
            {
                m_stateCtrl.SetToUIStateExtra(StateNormal);
            }
            else if (changeValue > 0)
            {
                m_stateCtrl.SetToUIStateExtra(StateUp);
                // A positive change gets an explicit "+" prefix. A negative one is written as
                // formatted, with no sign added here.
                m_changeValueText.text = string.Format(
                    "+{0}",
                    StringFormatUtil.ConvertFloatToPercentage2BehindPointString(changeValue));
            }
            else
            {
                m_stateCtrl.SetToUIStateExtra(StateDowm);
                m_changeValueText.text = StringFormatUtil.ConvertFloatToPercentage2BehindPointString(changeValue);
            }
        }

        #endregion
    }
}
