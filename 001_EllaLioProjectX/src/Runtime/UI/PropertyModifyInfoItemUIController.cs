/*
 * Shows a property name and a property value on two text labels found by child path under the
 * item, turning each label on when it is set and both off when hidden.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class PropertyModifyInfoItemUIController: UIControllerBase
    {
        [AutoBind("./PropertyNameText")]
        public Text m_propertyNameText;

        [AutoBind("./PropertyValueText")]
        public Text m_propertyValueText;

        public void SetPropertyName(string name)
        {
            // Each setter reactivates only its own label, so after HidePropertyInfo a caller must
            // set both to show the whole row again.
            m_propertyNameText.gameObject.SetActive(true);

            m_propertyNameText.text = name;
        }

        public void SetPropertyValue(string valueStr)
        {
            m_propertyValueText.gameObject.SetActive(true);

            m_propertyValueText.text = valueStr;
        }

        public void HidePropertyInfo()
        { 
            m_propertyNameText.gameObject.SetActive(false);
            m_propertyValueText.gameObject.SetActive(false);
        }
    }
}
