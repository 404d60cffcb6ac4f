/*
 * Waits, as a network transaction task, for the player context's guild ship-template update event.
 * StartTask creates and starts an instance, and RegisterNetworkEvent subscribes
 * OnGuildShipTemplateUpdated. That handler stores the event's flag and stops the task.
 * StartNetWorking succeeds only when GameManager's player context is a ProjectXPlayerContext, and
 * UnregisterNetworkEvent detaches the handler from that same context.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ShipCustomGuildTemplateListReqNetTask : NetWorkTransactionTask
    {
        public bool m_updated;

        public static void StartTask()
        {
            ShipCustomGuildTemplateListReqNetTask task = new ShipCustomGuildTemplateListReqNetTask();
            task.EventOnStop += delegate (Task t)
                {
                };
            task.Start(null, null);
        }

        public ShipCustomGuildTemplateListReqNetTask()
            : base(10f, true, false, false)
        {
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

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return projectXPlayerContext != null;
        }

        /// <summary>
        /// Any update event raised while this task is subscribed ends it. The flag is stored before
        /// Stop, so it can be read by the time the task has stopped.
        /// </summary>
        private void OnGuildShipTemplateUpdated(bool updated)
        {
            m_updated = updated;
            Stop();
        }
    }
}
