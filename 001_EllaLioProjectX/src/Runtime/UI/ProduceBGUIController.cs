/*
 * Switches the produce screen's background effect panel to the UI state that matches a production
 * line state.
 */
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ProduceBGUIController : UIControllerBase
    {
        [AutoBind("./EffectPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController BGEffectStateCtrl;

        /// <summary>
        /// Each listed ProduceLineState maps to a named state of BGEffectStateCtrl; PutIn uses
        /// "PutInBlueprint" and ProduceComplete uses "ColorState". Any other value leaves the
        /// current state unchanged. These names must exist in the state controller.
        /// </summary>
        public void SetBGState(ProduceLineState bgState)
        {
            switch (bgState)
            {
                case ProduceLineState.Normal:
                    BGEffectStateCtrl.SetToUIStateExtra("Normal", false, true, null);
                    break;
                case ProduceLineState.PutIn:
                    BGEffectStateCtrl.SetToUIStateExtra("PutInBlueprint", false, true, null);
                    break;
                case ProduceLineState.Producing:
                    BGEffectStateCtrl.SetToUIStateExtra("Producing", false, true, null);
                    break;
                case ProduceLineState.ProduceComplete:
                    BGEffectStateCtrl.SetToUIStateExtra("ColorState", false, true, null);
                    break;
            }
        }
    }
}
