/*
 * Waits, as a UI process, for the UI manager to raise a task notification matching the task name,
 * notify type and description given at construction. It then unsubscribes and stops itself as
 * complete. Subscription happens in OnStart, before the base start runs.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ZendaNex.Runtime.UI
{
    /// <summary>
    /// 等待UI任务提示      
    /// </summary>
    public class TaskNotifyUIProcess : UIProcess
    {
        protected string m_taskName;  // 任务名称
        protected string m_notifyType; // 任务提示类型
        protected string m_notifyDesc;// 任务提示的描述
        public TaskNotifyUIProcess(string taskName, string notifyType, string notifyDesc, ProcessExecMode execMode) : base(execMode)
        {
            this.m_taskName = taskName;
            this.m_notifyType = notifyType;
            this.m_notifyDesc = notifyDesc;
        }
        protected override void OnStart()
        {
            UIManager.Instance.EventOnUITaskNotify += OnUITaskNotify;
            base.OnStart();
        }
        protected void OnUITaskNotify(UITaskBase task, string notifyType, string notifyDesc)
        {
            // All three strings must match exactly; any other notification is ignored and the
            // handler stays subscribed.
            if (task.Name != this.m_taskName || notifyType != this.m_notifyType || notifyDesc != this.m_notifyDesc)
            {
                return;
            }
            // Removing the handler before stopping keeps later notifications from reaching a
            // process that has already completed.
            UIManager.Instance.EventOnUITaskNotify -= this.OnUITaskNotify;
            this.OnStop(UIProcess.StopOption.Complete);
        }
    }
}
