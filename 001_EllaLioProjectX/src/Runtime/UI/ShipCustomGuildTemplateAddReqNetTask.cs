/*
 * Runs a guild ship-template add as a network transaction task. StartTask builds the task with the
 * given template and starts it. RegisterNetworkEvent hooks OnGuildShipTemplateUpdated on the
 * player context, and the first such update stores its flag in m_updated and stops the task.
 * StartNetWorking returns true only when GameManager's player context is a ProjectXPlayerContext,
 * and UnregisterNetworkEvent removes the same handler from that context.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ShipCustomGuildTemplateAddReqNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Written from the update event's flag just before Stop, so it is only meaningful once the
        /// task has stopped; it stays false if no update event arrives.
        /// </summary>
        public bool m_updated;

        private readonly ShipCustomTemplateInfo m_templateInfo;

        public static void StartTask(ShipCustomTemplateInfo templateInfo)
        {
            ShipCustomGuildTemplateAddReqNetTask task = new ShipCustomGuildTemplateAddReqNetTask(templateInfo);
            task.EventOnStop += delegate (Task t)
                {
                };
            task.Start(null, null);
        }

        /// <summary>
        /// Private, so StartTask is the only way to create this task from outside the class.
        /// </summary>
        private ShipCustomGuildTemplateAddReqNetTask(ShipCustomTemplateInfo templateInfo)
            : base(10f, true, false, false)
        {
            m_templateInfo = templateInfo;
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
