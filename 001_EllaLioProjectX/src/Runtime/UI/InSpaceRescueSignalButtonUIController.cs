/*
 * Rescue-signal button controller for the in-space UI. Once auto-binding finishes, it hands the
 * bound SOS button object to the base class as its looping notify effect.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine;


namespace EllaLio.ProjectX.Runtime.UI
{
    public class InSpaceRescueSignalButtonUIController : RescueSignalButtonUIControllerBase
    {
        [AutoBindWithParent("../../../CanvasVolatile/FunButtonsPanel/MenuChatViewModeButton/SOSButton", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject LoopEffectRoot;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            m_notifyLoopEffectGo = LoopEffectRoot;
        }
    }
}
