/*
 * Guild screens build on this class to send the player back to the basic UI once the player has no
 * guild. Starting the task subscribes to the player context's guild-leave notification, and
 * stopping it unsubscribes, so the handler is attached only between OnStart and OnStop. Two paths
 * lead to ReturnToBasicUITask: a notification while the task is running, or a resume while the
 * player is guildless.
 */
using System;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.TaskNs;
using UnityEngine;
using EllaLio.ProjectX.Runtime;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildUITaskBase : UITaskBase
    {
        public GuildUITaskBase(string name) : base(name)
        {
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            RegisterPlayerCtxEvent();
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            UnregisterPlayerCtxEvent();
            base.OnStop();
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // When the player has no guild, the base resume is skipped. The pipeline callback, if
            // one was given, receives false so the caller learns the resume failed.
            if (IsSelfGuildInvalid())
            {
                BackToBasicUI();
                if (null != onPipelineEnd)
                {
                    onPipelineEnd(false);
                }
                return false;
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        private void RegisterPlayerCtxEvent()
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (null != playerCtx)
            {
                playerCtx.EventGuildLeaveNtf += OnGuildLeaveNtf;
            }
        }

        private void UnregisterPlayerCtxEvent()
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (null != playerCtx)
            {
                playerCtx.EventGuildLeaveNtf -= OnGuildLeaveNtf;
            }
        }

        /// <summary>
        /// A guild id of 0 counts as no guild. If the context is not a ProjectXPlayerContext, the
        /// result is false and the screen stays open.
        /// </summary>
        virtual protected bool IsSelfGuildInvalid()
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return (null != playerCtx) && playerCtx.GetLBGuild().GetGuildId() == 0u;
        }

        private void OnGuildLeaveNtf()
        {
            // A paused task is still subscribed but ignores the notification here. OnResume
            // repeats the same check when the task comes back.
            if (IsSelfGuildInvalid() && State == Task.TaskState.Running)
            {
                BackToBasicUI();
            }
        }

        private void BackToBasicUI()
        {
            CommonUITaskHelper.ReturnToBasicUITask(null);
        }
    }
}
