using System;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The menu bar of the station screen: the same panel as MenuPanelUITask, registered under its
    /// own name in the station's task group (5), so the station runs its own copy apart from the
    /// in-space one (group 4).
    /// </summary>
    public class MenuPanelInSpaceStationUITask : MenuPanelUITask
    {
        public new const string TaskName = "MenuPanelInSpaceStationUITask";

        public MenuPanelInSpaceStationUITask(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Starts the station's menu bar in the mode (with or without the mother ship button). The
        /// station screen takes over the bar's pipeline once the bar's resources are loaded
        /// (redirectPipLineOnAllResReady) and hands it back when the whole station is ready.
        /// Returns null and logs when the manager does not start it.
        /// </summary>
        public static MenuPanelInSpaceStationUITask StartByParent(string mode, Action redirectPipLineOnAllResReady)
        {
            var task = UIManager.Instance.StartUITask(
                new UIIntentCustom(TaskName, mode), false, false, redirectPipLineOnAllResReady) as MenuPanelInSpaceStationUITask;
            if (task == null)
            {
                Debug.LogError("Start MenuPanelInSpaceStationUITask fail");
            }
            return task;
        }

        /// <summary>
        /// Shows or hides the station's own menu bar (the one StartByParent started), as
        /// MenuPanelUITask.StartShowOrHideMenuPanel does for the in-space one. A bar that is not
        /// running counts as hidden; onEnd then gets true at once.
        /// </summary>
        public new static void StartShowOrHideMenuPanel(Action<bool> onEnd, bool isShow, bool isImmediately = false)
        {
            var task = UIManager.Instance.FindUITaskWithName(TaskName, true) as MenuPanelInSpaceStationUITask;
            if (task != null && isShow)
            {
                task.ShowMenuPanelImpl(isImmediately, onEnd);
            }
            else if (task != null && task.State == ZendaNex.Runtime.TaskNs.Task.TaskState.Running)
            {
                task.HideMenuPanelImpl(isImmediately, onEnd);
            }
            else if (onEnd != null)
            {
                onEnd(true);
            }
        }
    }
}
