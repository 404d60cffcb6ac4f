/*
 * Controls the star map right popup's scroll view. It jumps or glides the list to the top, scrolls
 * a given item into view at the bottom edge, turns scrolling on and off, and shows or hides the
 * view through the Show and Close states of its state controller. In ScrollRect terms a vertical
 * normalized position of 1 is the top and 0 the bottom, and the methods here rely on that.
 */
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class StarMapRightPopupWndUIController : UIControllerBase
    {
        [AutoBind("", AutoBindAttribute.InitState.NotInit, false)]
        public ScrollRect m_viewItemScrollView;

        [AutoBind("", AutoBindAttribute.InitState.NotInit, false)] 
        public CommonUIStateController m_scrollViewStateCtrl;

        [AutoBind("./Viewport", AutoBindAttribute.InitState.NotInit, false)] 
        public RectMask2D m_scrollRectMask;

        [AutoBind("./Viewport/Content", AutoBindAttribute.InitState.NotInit, false)] 
        public RectTransform m_scrollViewContentTrans;

        public void ScrollToBottom()
        {
            m_viewItemScrollView.verticalNormalizedPosition = 0;
        }

        public void ScrollToTop()
        {
            m_viewItemScrollView.verticalNormalizedPosition = 1;
        }

        // Seconds a non-instant scroll to the top takes.
        private const float ScrollToTopTime = 0.2f;
        private Coroutine m_scrollToTopCoroutine;

        /// <summary>
        /// Scrolls the list to its top, at once or over a short glide.
        /// </summary>
        public void SetScrollVerticalPosToTop(bool isInstant)
        {
            // A running glide is stopped first so it cannot keep pulling the list after a new
            // request.
            if (m_scrollToTopCoroutine != null)
            {
                StopCoroutine(m_scrollToTopCoroutine);
                m_scrollToTopCoroutine = null;
            }
            // Unity cannot start a coroutine on an inactive object, so a disabled or inactive view
            // jumps straight to the top instead.
            if (isInstant || !isActiveAndEnabled)
            {
                ScrollToTop();
                return;
            }
            m_scrollToTopCoroutine = StartCoroutine(GlideToTop());
        }

        /// <summary>
        /// Eases from the current position to 1 over ScrollToTopTime using unscaled time, so the
        /// glide still moves while the time scale is 0. Example: starting at 0.4, after 0.1 s the
        /// position is Lerp(0.4, 1, 0.5) = 0.7.
        /// </summary>
        private System.Collections.IEnumerator GlideToTop()
        {
            float startPos = m_viewItemScrollView.verticalNormalizedPosition;
            float time = 0f;
            while (time < ScrollToTopTime)
            {
                time += Time.unscaledDeltaTime;
                m_viewItemScrollView.verticalNormalizedPosition = Mathf.Lerp(startPos, 1f, Mathf.Clamp01(time / ScrollToTopTime));
                yield return null;
            }
            // Frame steps seldom land exactly on the time limit, so the last step snaps to 1 and
            // clears the handle.
            ScrollToTop();
            m_scrollToTopCoroutine = null;
        }

        public void SetMenuItemScrollPos(float pos)
        {
            m_viewItemScrollView.verticalNormalizedPosition = pos;
        }

        public void SetScrollViewValid(bool isValid)
        {
            m_viewItemScrollView.enabled = isValid;
        }

        /// <summary>
        /// Reads the first tween of the Show state, cast to TweenPos2, and returns its end value as
        /// where the view sits when shown.
        /// </summary>
        public Vector3 GetScrollViewPosOnValid()
        {
            var stateEnd = m_scrollViewStateCtrl.GetUIStateDescByName("Show");
            var tweenPosAnim = stateEnd.TweenAnimationList[0] as UnityEngine.UI.TweenPos2;
            return tweenPosAnim.to;
        }

        /// <summary>
        /// Scrolls just far enough that the item's lower edge meets the viewport's bottom. Example:
        /// content 1000 tall, viewport 400, item at anchored y -700 with height 100. Its lower edge
        /// lies at 750, more than 400 past the content offset of 0. The position becomes 1 - (750 -
        /// 400) / (1000 - 400) ≈ 0.417.
        /// </summary>
        public void SetMenuItemScrollToViewBottom(MenuItemUIControllerBase ctrl)
        {
            // Content that fits inside the viewport cannot scroll, and returning here also keeps
            // listLDelta above 0.
            if (m_scrollViewContentTrans.rect.height <= m_viewItemScrollView.viewport.rect.height)
            {
                return;
            }
            
            var rectTrans = ctrl.transform as RectTransform;
            var anchoredPosY = Mathf.Abs(rectTrans.anchoredPosition.y) + rectTrans.rect.height/2;
            // The item's lower edge, measured from the current content offset, already lies inside
            // the viewport, so nothing moves.
            if (anchoredPosY - Mathf.Abs(m_scrollViewContentTrans.anchoredPosition.y) <= 
                m_viewItemScrollView.viewport.rect.height)
            {
                return;
            }
            
            var listLDelta = m_scrollViewContentTrans.rect.height - m_viewItemScrollView.viewport.rect.height;
            var itemContenLDelta = Mathf.Abs(rectTrans.anchoredPosition.y) + rectTrans.rect.height/2 -
                                  m_viewItemScrollView.viewport.rect.height;
            this.m_viewItemScrollView.verticalNormalizedPosition = 1 - itemContenLDelta / listLDelta;
        }

        /// <summary>
        /// Always returns a process. It has no child when the view is already in the requested
        /// state, so running it then changes nothing.
        /// </summary>
        public UIProcess SetScrollViewVisible(bool isVisible, bool isImmediateHideOrShow = false)
        {
            var parallelProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel);
            var stateName = isVisible ? "Show" : "Close";
            var curState = m_scrollViewStateCtrl.GetCurrentUIState();
            if (curState == null || curState.StateName != stateName)
            {
                parallelProcess.AddChild(UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                    new UIPlayingEffectInfo(m_scrollViewStateCtrl, stateName, isImmediateHideOrShow,
                        false)));
            }
            return parallelProcess;
        }
    }
}
