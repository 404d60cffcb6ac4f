/*
 * Fills one row with two bound Text fields, one for a property's name and one for its value; each
 * setter writes the given string straight into its field.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class PropertyItemUIController : UIControllerBase
    {
        [AutoBind("./PropertyValue", AutoBindAttribute.InitState.NotInit, false)]
        public Text PropertyValue;

        [AutoBind("./PropertyName", AutoBindAttribute.InitState.NotInit, false)]
        public Text PropertyName;

        public void SetPropertyValue(string val)
        {
            PropertyValue.text = val;
        }

        public void SetPropertyName(string propName)
        {
            PropertyName.text = propName;
        }
    }
}
