/*
 * Shows one row for a buff effect: its name text, its value text, and a green or red state that
 * marks it as a gain or a loss.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class VirtualBuffEffectPropertyUIController : UIControllerBase
    {
        [AutoBind("./BuffEffectNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_nameText;

        [AutoBind("./BuffEffectlNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_numberText;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;

        public void SetPropertyName(string propertyName)
        {
            m_nameText.text = propertyName;
        }

        public void SetPropertyNumber(string propertyNumber)
        {
            m_numberText.text = propertyNumber;
        }

        public void SetPropertyState(bool isUp)
        {
            // True selects the "Green" state and false selects "Red". The caller passes true only
            // for strictly positive values.
            m_stateCtrl.SetToUIStateExtra(isUp ? "Green" : "Red", false, false, null);
        }
    }
}
