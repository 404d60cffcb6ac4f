/*
 * Wraps a guild ship-template rename, given by an index and a new name, in a network transaction
 * task. StartTask is the only entry point, since the constructor is private; it creates the task
 * and starts it. RegisterNetworkEvent subscribes to the player context's guild template update
 * event, and its handler records the flag in m_updated and stops the task. UnregisterNetworkEvent
 * removes that subscription. StartNetWorking returns true only when the player context is a
 * ProjectXPlayerContext.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ShipCustomGuildTemplateUpdateNameReqNetTask : NetWorkTransactionTask
    {
        public bool m_updated;

        private readonly int m_index;

        /// <summary>
        /// The new name as given to StartTask, stored as is, so a null or empty string is kept
        /// unchanged.
        /// </summary>
        private readonly string m_name;

        public static void StartTask(int index, string name)
        {
            ShipCustomGuildTemplateUpdateNameReqNetTask task = new ShipCustomGuildTemplateUpdateNameReqNetTask(index, name);
            task.EventOnStop += delegate (Task t)
                {
                };
            task.Start(null, null);
        }

        private ShipCustomGuildTemplateUpdateNameReqNetTask(int index, string name)
            : base(10f, true, false, false)
        {
            m_index = index;
            m_name = name;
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

        private void OnGuildShipTemplateUpdated(bool updated)
        {
            m_updated = updated;
            Stop();
        }
    }
}
