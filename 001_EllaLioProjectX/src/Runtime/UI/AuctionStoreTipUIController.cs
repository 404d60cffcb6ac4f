namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using System;
    using UnityEngine.EventSystems;

    /// <summary>
    /// The listing screen's help tips: one state per tip ("ShowUnit", "ShowUpperLimit",
    /// "ShowCustodr", "ShowToday") and "Close". A tap on the background beside an open tip is
    /// reported, with the means to pass it on to what lies below.
    /// </summary>
    public class AuctionStoreTipUIController : UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;
        [AutoBind("./BGImage", AutoBindAttribute.InitState.NotInit, false)]
        public PassAllEventUIController m_backGroundPassEventCtrl;

        public event Action<PointerEventData, Action<PointerEventData>> EventOnBGPointClick;

        protected override void OnBindFiledsCompleted()
        {
            base.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            m_backGroundPassEventCtrl.EventOnPointClick += OnBackGroundClick;
            m_stateCtrl.SetToUIStateExtra("Close", true, false, null);
        }

        public override void Clear()
        {
            EventOnBGPointClick = null;
            base.Clear();
        }

        public UIProcess GetShowStateUIProcess(string state, bool isImmediate = false)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo[] { new UIPlayingEffectInfo(m_stateCtrl, state, isImmediate, false) });
        }

        private void OnBackGroundClick(PointerEventData eventData, Action<PointerEventData> passAction)
        {
            if (EventOnBGPointClick != null)
            {
                EventOnBGPointClick(eventData, passAction);
            }
        }
    }
}
