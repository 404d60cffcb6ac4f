/*
 * Wraps a guild ship-template remove, keyed by an index, in a network transaction task that
 * completes on the player context's guild template update event. StartTask builds the task through
 * the private constructor and starts it. The event handler copies the update flag into m_updated
 * and calls Stop. RegisterNetworkEvent and UnregisterNetworkEvent both do nothing when the player
 * context is not a ProjectXPlayerContext, and StartNetWorking returns false in that case.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ShipCustomGuildTemplateRemoveReqNetTask : NetWorkTransactionTask
    {
        public bool m_updated;

        /// <summary>
        /// Template index passed to StartTask; readonly, so it stays fixed for the task's lifetime.
        /// </summary>
        private readonly int m_index;

        public static void StartTask(int index)
        {
            ShipCustomGuildTemplateRemoveReqNetTask task = new ShipCustomGuildTemplateRemoveReqNetTask(index);
            task.EventOnStop += delegate (Task t)
                {
                };
            task.Start(null, null);
        }

        private ShipCustomGuildTemplateRemoveReqNetTask(int index)
            : base(10f, true, false, false)
        {
            m_index = index;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (projectXPlayerContext != null)
            {
                projectXPlayerContext.OnGuildShipTemplateUpdated += OnGuildShipTemplateUpdated;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (projectXPlayerContext != null)
            {
                projectXPlayerContext.OnGuildShipTemplateUpdated -= OnGuildShipTemplateUpdated;
            }
        }

        /// <summary>
        /// The base call runs first; the return value depends only on whether the player context
        /// cast succeeds.
        /// </summary>
        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return projectXPlayerContext != null;
        }

        private void OnGuildShipTemplateUpdated(bool updated)
        {
            m_updated = updated;
            Stop();
        }
    }
}
