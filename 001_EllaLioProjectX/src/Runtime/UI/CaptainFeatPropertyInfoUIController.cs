/*
 * Shows one label and value row. The feat info panel uses it for each buff property line, and for
 * a ship feat's description, where the value is passed as an empty string.
 */
using UnityEngine;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CaptainFeatPropertyInfoUIController : UIControllerBase
    {
        [AutoBind("./PropertyText")]
        public Text PropertyText;

        [AutoBind("./ValueText")]
        public Text NumberText;

        #region Controller_Logic
         
        public void SetFeatPropertyInfo(string propertyName, string value)
        {
            PropertyText.text = propertyName;
            NumberText.text = value;
        }

        #endregion

    }
}
