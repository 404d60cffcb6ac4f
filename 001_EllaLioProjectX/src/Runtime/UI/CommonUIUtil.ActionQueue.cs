using System;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The popups that wait their turn in the UI action queue (new ship, new captain, user
    /// guide, unlocked function) and the modal and tip windows around them.
    /// </summary>
    public static partial class CommonUIUtil
    {
        // The tasks that ProjectXUITaskRegister tags with ModalUITaskTag.
        private static readonly string[] ModalUITaskNames = { "MsgBoxUITask", "TeamInviteConfirmWindowUITask" };

        /// <summary>
        /// Queues the "new ship" screen for a ship config; the queue moves on when the screen is
        /// closed (paused or stopped) or fails to open.
        /// </summary>
        public static void StartNewShipGetActionQueue(int shipConfigId)
        {
            var item = new UIManager.UIActionQueueItem();
            item.m_name = "NewShipGetActionItem";
            item.m_priority = UIActionQueueItemPriority.NewShipGetPriorty;
            item.m_cbCanStart = () => true;
            item.m_cbOnStart = () =>
            {
                EndActionItemWithTask(item, NewShipGetUITask.StartNewShipGetUITask(shipConfigId));
            };
            UIManager.Instance.RegisterUIAction(item);
        }

        /// <summary>
        /// Queues the "new captain" screen for a captain instance, ending like the new ship one.
        /// </summary>
        public static void StartNewCaptainGetActionQueue(ulong captainInstanceId)
        {
            var item = new UIManager.UIActionQueueItem();
            item.m_name = "NewCaptainGetActionItem";
            item.m_priority = UIActionQueueItemPriority.NewCaptainGetPriorty;
            item.m_cbCanStart = () => true;
            item.m_cbOnStart = () =>
            {
                EndActionItemWithTask(item, NewCaptainGetUITask.StartNewCaptainGetUITask(captainInstanceId));
            };
            UIManager.Instance.RegisterUIAction(item);
        }

        private static void EndActionItemWithTask(UIManager.UIActionQueueItem item, UITaskBase task)
        {
            if (task == null)
            {
                item.OnEnd();
                return;
            }
            Action<Task> onClose = null;
            onClose = (t) =>
            {
                t.EventOnPause -= onClose;
                t.EventOnStop -= onClose;
                item.OnEnd();
            };
            task.EventOnPause += onClose;
            task.EventOnStop += onClose;
        }

        /// <summary>
        /// Queues a user guide trigger point for the task; it runs once canStart holds.
        /// </summary>
        public static void StartUserGuideActionQueue(UITaskBase targetTask, UserGuideTriggerPoint triggerPoint, Func<bool> canStart, params object[] param)
        {
            var item = UserGuideUITask.CreateUIActionQueueItem(targetTask, triggerPoint, param);
            if (canStart != null)
            {
                item.m_cbCanStart = canStart;
            }
            UIManager.Instance.RegisterUIAction(item);
        }

        /// <summary>
        /// An action item for a function-unlock animation; the caller sets what it does and
        /// registers it. canStart null means it may start at once.
        /// </summary>
        public static UIManager.UIActionQueueItem CreateFunctionUnlockActionItem(Func<bool> canStart)
        {
            var item = new UIManager.UIActionQueueItem();
            item.m_name = "FunctionUnlockActionItem";
            item.m_priority = UIActionQueueItemPriority.FunctionUnLockAnimPriorty;
            item.m_blockGlobalUIInputForWaiting = true;
            item.m_ignoreBlockGlobalUIInputForWaitingInProcessing = true;
            item.m_cbCanStart = canStart;
            return item;
        }

        /// <summary>
        /// Raises the tip windows above the layers a screen has just pushed.
        /// </summary>
        public static void BringTipWindowAndPromptToTop()
        {
            var tipWindowTask = UIManager.Instance.FindUITaskWithName(TipWindowUITask.TaskName, true) as TipWindowUITask;
            if (tipWindowTask != null && tipWindowTask.State == Task.TaskState.Running)
            {
                tipWindowTask.BringTipWindowToTop();
            }
            var tipWindowExTask = UIManager.Instance.FindUITaskWithName(TipWindowExUITask.TaskName, true) as TipWindowExUITask;
            if (tipWindowExTask != null && tipWindowExTask.State == Task.TaskState.Running)
            {
                tipWindowExTask.BringTipToTop();
            }
        }

        /// <summary>
        /// Closes every modal window (message boxes, invitations) that is open.
        /// </summary>
        public static void CloseAllModalTask()
        {
            foreach (var taskName in ModalUITaskNames)
            {
                UIManager.Instance.PauseUITask(taskName);
            }
        }

        /// <summary>
        /// A modal window may open when no user guide runs and no other modal window is open.
        /// </summary>
        public static bool IsModelTaskCanShow()
        {
            if (UserGuideUITask.IsInUserGuide())
            {
                return false;
            }
            foreach (var taskName in ModalUITaskNames)
            {
                var task = UIManager.Instance.FindUITaskWithName(taskName, true);
                if (task != null && task.State == Task.TaskState.Running)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
