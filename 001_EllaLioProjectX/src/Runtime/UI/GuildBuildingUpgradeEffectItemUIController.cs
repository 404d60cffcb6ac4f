/*
Automatically-generated file. Don't change it !
*/

using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Fills one upgrade-effect row, either as a before-and-after comparison or as a plain
    /// description.
    /// </summary>
    public sealed class GuildBuildingUpgradeEffectItemUIController : UIControllerBase
    {
        /// <summary>
        /// The root state controller switches between the "Compare" and "Single" layouts.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController UpgradeEffectItemStateCtrl;

        [AutoBind("./NameText/NumberRightText", AutoBindAttribute.InitState.NotInit, false)]
        public Text NumberRightText;

        [AutoBind("./NameText/NumberLeftText", AutoBindAttribute.InitState.NotInit, false)]
        public Text NumberLeftText;

        [AutoBind("./NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text NameText;

        /// <summary>
        /// Compare mode shows the description with the current value on the left and the next value
        /// on the right.
        /// </summary>
        public void UpdateUpgradeEffectItemCompare(string desc, string baseValue, string nextValue)
        {
            UpgradeEffectItemStateCtrl.SetToUIStateExtra("Compare", true, false, null);
            NameText.text = desc;
            NumberLeftText.text = baseValue;
            NumberRightText.text = nextValue;
        }
        /// <summary>
        /// Single mode sets only the name; the number texts keep their old text, since the Single
        /// state is relied on to handle them.
        /// </summary>
        public void UpdateUpgradeEffectItemSingle(string desc)
        {
            UpgradeEffectItemStateCtrl.SetToUIStateExtra("Single", true, false, null);
            NameText.text = desc;
        }

        /// <summary>
        /// Suto-generated event handler(Do not modify this line, or delete the event handler which is not used!)
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
        }
    }
}
