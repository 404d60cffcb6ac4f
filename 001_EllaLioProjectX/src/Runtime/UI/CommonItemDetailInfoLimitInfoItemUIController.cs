/*
 * A list row that shows one line of limit text in its bound "ValueText" label.
 */
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CommonItemDetailInfoLimitInfoItemUIController : UIControllerBase
    { 
        [AutoBind("./ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text LimitInfoText;
        
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
        }
        
        public void SetInfoText(string info)
        {
            LimitInfoText.text= info;
        }
    }
}
