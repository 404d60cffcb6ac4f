/*
 * Fills one characteristic row. The setters write a value and a name into two bound text fields
 * and toggle the Image bound to the controller's own root object, so hiding the background leaves
 * the texts visible.
 */
using UnityEngine;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CharacteristicItemUIController : UIControllerBase
    {
        [AutoBind("./ProfitValue", AutoBindAttribute.InitState.NotInit, false)]
        public Text ProfitValue;
        [AutoBind("./PropertyName", AutoBindAttribute.InitState.NotInit, false)]
        public Text PropertyName;
        /// <summary>
        /// The "./" path binds the Image on the controller's own game object rather than on a
        /// child.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public Image BgImage;

        public void SetCharacteristicProfitValue(string val)
        {
            this.ProfitValue.text = val;
        }
        public void SetCharacteristicName(string propName)
        {
            this.PropertyName.text = propName;
        }
        public void SetCharacteristicBgImage(bool hasBg)
        {
            this.BgImage.enabled = hasBg;
        }
    }
}
