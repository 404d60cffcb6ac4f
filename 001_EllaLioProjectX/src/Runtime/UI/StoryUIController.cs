/*
 * Wraps a story panel that holds a ChapterStoryUIController and exposes effect processes that play
 * "Show" or "Close" states on either the inner Story node or the whole panel.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class StoryUIController : UIControllerBase
    {
        /// <summary>
        /// Not bound automatically; it must be assigned elsewhere before use.
        /// </summary>
        public ChapterStoryUIController ChapterStoryCtrl;

        [AutoBind("./Story", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController StoryPanelUIStateCtrl;
        [AutoBind("./Story", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject StoryPanel;
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_panelStateCtrl;
        protected override void OnBindFiledsCompleted()
        {
            // Set before the base call so the flag is in place when base setup runs.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
        }

        public void SetPanelPosition(Vector3 position)
        {
            gameObject.transform.position = position;
        }

        public CommonUIStateEffectProcess GetStoryPanelShowOrHideProcess(bool isShow,
            bool isImmeditae)
        {
            // Plays the "Show" or "Close" state on the inner Story node; the isImmeditae flag is
            // passed straight to UIPlayingEffectInfo.
            var poup = new UIPlayingEffectInfo(StoryPanelUIStateCtrl,isShow ? "Show" : "Close" , isImmeditae, true);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                 poup);
        }

        public CommonUIStateEffectProcess GetPanelShowOrHideProcess(bool isShow, 
            bool isImmeditae)
        {
            // Same as GetStoryPanelShowOrHideProcess, but targets the state controller on this
            // object's root.
            var poup = new UIPlayingEffectInfo(m_panelStateCtrl, isShow ? "Show" : "Close", 
                isImmeditae, true);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                poup);
        }

        public void HideStoryPanel()
        {
            StoryPanel.SetActive(false);
        }
    }
}
