/*
 * Drives a full-screen fade overlay and a loading progress bar through named states of a
 * CommonUIStateController. StartFadeInOut picks one of six fade states from the immediate flag and
 * the requested time, sets the overlay colour and hides the loading image. RegisteStateEndFunc
 * attaches one callback to all six states, so the caller hears back whichever state was chosen.
 * The two Get methods report tween lengths so callers can time other work around a fade.
 */
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using System;
using UnityEngine;
using UnityEngine.UI;

using EllaLio.ZendaNex.Runtime.Prefab;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ScreenFadeInOutUIController : UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl = null;
        [AutoBind("./Image", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_fadeImage = null;
        [AutoBind("./LoadingImage", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_loadImage = null;
        [AutoBind("./LoadingImage/ProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_loadProcessImage = null;

        // 固定状态名称
        protected string UIState_FadeIn = "FadeIn";
        /// <summary>
        /// These names are protected fields rather than constants, so a subclass can point the
        /// controller at different state names.
        /// </summary>
        protected string UIState_FadeOut = "FadeOut";
        protected string UIState_ImmediateFadeIn = "ImmediateFadeIn";
        protected string UIState_ImmediateFadeOut = "ImmediateFadeOut";
        protected string UIState_ManualFadeIn = "ManualFadeIn";
        protected string UIState_ManualFadeOut = "ManualFadeOut";

        // 2D屏幕淡入淡出
        public void StartFadeInOut(
            bool isFadeIn,
            bool isImmediate,
            Color fadeColor,
            float m_manualFadeTime)
        {
            // 设置淡入淡出状态
            if (isImmediate)
            {
                // The immediate flag wins over any time given; m_manualFadeTime is ignored in this
                // branch.
                if (isFadeIn)
                {
                    m_stateCtrl.SetToUIStateExtra(UIState_ImmediateFadeIn, false, true, null);
                }
                else
                {
                    m_stateCtrl.SetToUIStateExtra(UIState_ImmediateFadeOut, false, true, null);
                }
            }
            else
            {
                // Exact comparison with zero: 0 selects the fixed-length states, and any other
                // value, negative included, takes the manual branch.
                if (m_manualFadeTime == 0.0f)
                {
                    if (isFadeIn)
                    {
                        m_stateCtrl.SetToUIStateExtra(UIState_FadeIn, false, true, null);
                    }
                    else
                    {
                        m_stateCtrl.SetToUIStateExtra(UIState_FadeOut, false, true, null);
                    }
                }
                else
                {
                    // 设置自定义时间
                    if (isFadeIn)
                    {
                        UIStateDesc stateDesc = m_stateCtrl.GetUIStateDescByName(UIState_ManualFadeIn);
                        // Only the first tween's duration is overwritten, and the change stays on
                        // the state description for later runs. Example: isFadeIn true with time
                        // 1.5 sets that tween to 1.5 before ManualFadeIn starts.
                        UnityEngine.UI.TweenMain tweenMain = stateDesc.TweenAnimationList[0];
                        tweenMain.duration = m_manualFadeTime;
                        m_stateCtrl.SetToUIStateExtra(UIState_ManualFadeIn, false, true, null);
                    }
                    else
                    {
                        UIStateDesc stateDesc = m_stateCtrl.GetUIStateDescByName(UIState_ManualFadeOut);
                        UnityEngine.UI.TweenMain tweenMain = stateDesc.TweenAnimationList[0];
                        tweenMain.duration = m_manualFadeTime;
                        m_stateCtrl.SetToUIStateExtra(UIState_ManualFadeOut, false, true, null);
                    }
                }
            }
            // The colour is applied after the state is chosen, and every fade then hides the
            // loading image and resets its fill.
            m_fadeImage.color = fadeColor;

            this.ShowLoadingImage(false);
        }

        // 设置状态回调接口
        public void RegisteStateEndFunc(Action onStateEnd)
        {
            // The same callback goes to all six states, so it fires for whichever branch
            // StartFadeInOut took.
            m_stateCtrl.SetActionForUIStateFinshed(UIState_FadeIn, onStateEnd);
            m_stateCtrl.SetActionForUIStateFinshed(UIState_FadeOut, onStateEnd);
            m_stateCtrl.SetActionForUIStateFinshed(UIState_ImmediateFadeIn, onStateEnd);
            m_stateCtrl.SetActionForUIStateFinshed(UIState_ImmediateFadeOut, onStateEnd);
            m_stateCtrl.SetActionForUIStateFinshed(UIState_ManualFadeIn, onStateEnd);
            m_stateCtrl.SetActionForUIStateFinshed(UIState_ManualFadeOut, onStateEnd);
        }

        public void UpdateLoadProcessValue(float val)
        {
            // Unity clamps fillAmount to the range 0 to 1, so values outside it show an empty or
            // full bar.
            m_loadProcessImage.fillAmount = val;
        }

        // 显示菊花
        public void ShowLoadingImage(bool isShow)
        {
            m_loadImage.SetActive(isShow);
            // The fill resets to 0 on both show and hide, so a new loading display starts empty.
            m_loadProcessImage.fillAmount = 0.0f;
        }

        public float GetImmediateFadeTime()
        {
            // The longest tween of ImmediateFadeIn only; the fade-out variant is not consulted.
            return m_stateCtrl.GetMaxTweenDurationByUIState(UIState_ImmediateFadeIn);
        }

        public float GetFixedFadeTime()
        {
            // Likewise reads FadeIn only, the length used when StartFadeInOut gets a time of 0 and
            // no immediate flag.
            return this.m_stateCtrl.GetMaxTweenDurationByUIState(UIState_FadeIn);
        }
    }
}
