/*
 * Drives a character skill tooltip panel: it fills three text fields, places the background and
 * detail block at a given world position, switches the detail block to a named state, and forwards
 * clicks on a pass-through background to a subscriber. The panel's root state controller is forced
 * to "Close" once fields are bound, and showing or hiding it goes through a UI process built by
 * CreateMainWindowProcess.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CharacterSkillTipsController : UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_panelStateCtrl;

        [AutoBind("./BGImages", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform BgImage;

        [AutoBind("./Details", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController tipStateUICtrl;

        [AutoBind("./BgBackGroudImage", AutoBindAttribute.InitState.NotInit, false)]
        public PassAllEventUIController PassEventCtrl;

        [AutoBind("./Details/PropertyMeanText", AutoBindAttribute.InitState.NotInit, false)]
        public Text SkillSimpleDescText;
        [AutoBind("./Details/SkillDetailText", AutoBindAttribute.InitState.NotInit, false)]
        public Text SkillDetailText;
        [AutoBind("./Details/BattleDetailText", AutoBindAttribute.InitState.NotInit, false)]
        public Text BattleDetailText;

        /// <summary>
        /// Receives the click data and the pass-through callback from the background controller;
        /// while it is null, background clicks are ignored here.
        /// </summary>
        public Action<PointerEventData,Action<PointerEventData>> EventOnBackGroundClick;

        /// <summary>
        /// 绑定完成
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            // 自动初始化Loc内容
            AutoInitLocalizedString = true;

            base.OnBindFiledsCompleted();

            // Starts the panel hidden; the background click handler is hooked only here, so clicks
            // reach OnBackGroundClick only after binding completes.
            m_panelStateCtrl.SetToUIStateExtra("Close", true, false, null);
            PassEventCtrl.EventOnPointClick += OnBackGroundClick;
        }

        public void UpdateCharSkillTipsInfo(string skillSimpleDesc, string skillDetailDesc, string battleDetailDesc)
        {
            SkillSimpleDescText.text = skillSimpleDesc;
            SkillDetailText.text = skillDetailDesc;
            BattleDetailText.text = battleDetailDesc;
        }

        public void SetTipWndPos(Vector3 pos)
        {
            // The background and the detail block take the same world position so they stay
            // aligned.
            BgImage.transform.position = pos;
            tipStateUICtrl.transform.position = pos;
        }

        public void SetUIMode(string mode)
        {
            // The mode string is applied as a state name on the detail controller only; the root
            // panel state is left unchanged.
            tipStateUICtrl.SetToUIStateExtra(mode, false, true, null);
        }

        protected void OnBackGroundClick(PointerEventData eventData, Action<PointerEventData> passAction)
        {
            if (EventOnBackGroundClick != null)
            {
                EventOnBackGroundClick(eventData, passAction);
            }
        }

        public UIProcess CreateMainWindowProcess(bool isShow, bool immediateComplete,
          bool allowToRefreshSameState,
          UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            // Wraps one effect on the root controller, choosing "Show" or "Close" from isShow, and
            // hands it to the factory with the requested execution mode, which defaults to
            // parallel.
            var playingEffectInfo = new UIPlayingEffectInfo(m_panelStateCtrl,
                isShow ? "Show" : "Close",
                immediateComplete,
                allowToRefreshSameState);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode, new UIPlayingEffectInfo[] { playingEffectInfo });
        }
    }
}
