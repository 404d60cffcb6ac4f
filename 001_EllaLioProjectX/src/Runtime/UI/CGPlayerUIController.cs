/*
 * Wraps a video player created from this controller's own game object. After field binding it
 * builds the player, registers OnCGEnd as its end callback and adjusts the margin. PlayCG stores
 * the caller's end action and starts playback, and Tick forwards per-frame updates to the player.
 * Both the natural end and StopPlayCG run the stored action and then clear it, so each PlayCG call
 * triggers its action at most once.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CGPlayerUIController : UIControllerBase
    {
        System.Action m_endAction;
        protected IVideoPlayer m_cgPlayer;


        [AutoBind("./Margin", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_margin;

        [AutoBind("./Image", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_backGroundButton;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            m_cgPlayer = CGPlayerHelper.CreateVideoPlayerFromGameObj(this.gameObject);
            m_cgPlayer.RegisterEndAction(OnCGEnd);

            GraphicSettingHelper.MarginAdjustVertical(m_margin);
        }

        public void PlayCG(string cgResPath, Action endAction, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            m_endAction = endAction;
            // With a null or empty path nothing plays, but the action is still stored, so it runs
            // only when StopPlayCG is called.
            if (!string.IsNullOrEmpty(cgResPath))
            {
               m_cgPlayer.PlayCG(cgResPath);
            }
        }

        public void Tick()
        {
            if (m_cgPlayer!=null)
            {
                m_cgPlayer.Tick();
            }
        }

        private void OnCGEnd()
        {
            if (m_endAction != null)
            {
                m_endAction();
                m_endAction = null;
            }
        }

        public void StopPlayCG()
        {
            // If stopping fires the player's end callback at once, OnCGEnd has already run and
            // cleared the action, so the check below skips a second call.
            m_cgPlayer.StopCG();
            if (m_endAction != null)
            {
                m_endAction();
                m_endAction = null;
            }
        }
    }
}
