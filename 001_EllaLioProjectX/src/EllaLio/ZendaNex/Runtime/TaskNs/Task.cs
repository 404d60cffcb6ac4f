using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ZendaNex.Runtime.TaskNs
{
    /// <summary>
    /// A named unit of work that the TaskManager ticks every frame while it runs. A task is
    /// started, may be paused and resumed, and ends with Stop; subclasses fill in the OnXxx steps.
    /// </summary>
    public class Task
    {
        public enum TaskState
        {
            // Constructed, never started.
            Init,
            // Registered with the TaskManager, about to start.
            Ready,
            // Start has been called and the task is being set up.
            Starting,
            Running,
            Paused,
            Stopped,
        }

        protected string m_name;
        protected TaskState m_state = TaskState.Init;

        private readonly List<DelayExecItem> m_delayTicksExecList = new List<DelayExecItem>();
        private ulong m_tickCount;

        public event Action<Task> EventOnStop;
        public event Action<Task> EventOnPause;

        public Task(string name)
        {
            m_name = name;
        }

        /// <summary>
        /// Starts a task that is new or stopped. The task counts as Running while OnStart runs, so
        /// that OnStart can drive its pipeline; if OnStart fails the task is stopped again.
        /// </summary>
        public bool Start(object param = null, Action<bool> onPipelineEnd = null)
        {
            if (m_state != TaskState.Init && m_state != TaskState.Ready && m_state != TaskState.Stopped)
            {
                Debug.LogError(string.Format("Task.Start fail task={0} state={1}", m_name, m_state));
                return false;
            }

            m_tickCount = 0;
            m_delayTicksExecList.Clear();
            TaskManager.Instance.RegisterTask(this);
            m_state = TaskState.Ready;

            m_state = TaskState.Starting;

            m_state = TaskState.Running;
            bool ret;
            try
            {
                ret = OnStart(param, onPipelineEnd);
            }
            catch (Exception)
            {
                Stop();
                throw;
            }
            if (!ret)
            {
                Debug.LogError(string.Format("Task.Start OnStart fail task={0}", m_name));
                Stop();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Stops the task at once; it leaves the TaskManager and EventOnStop is raised. Stopping a
        /// task that never ran or already stopped does nothing.
        /// </summary>
        public void Stop()
        {
            if (m_state == TaskState.Stopped || m_state == TaskState.Init || m_state == TaskState.Ready)
            {
                return;
            }
            m_state = TaskState.Stopped;
            m_delayTicksExecList.Clear();
            TaskManager.Instance.UnregisterTask(this);
            OnStop();
            if (EventOnStop != null)
            {
                EventOnStop(this);
            }
        }

        /// <summary>
        /// A paused task keeps its place in the TaskManager but is not ticked until it resumes.
        /// </summary>
        public void Pause()
        {
            if (m_state != TaskState.Running)
            {
                return;
            }
            m_state = TaskState.Paused;
            OnPause();
            if (EventOnPause != null)
            {
                EventOnPause(this);
            }
        }

        public bool Resume(object param = null, Action<bool> onPipelineEnd = null)
        {
            if (m_state != TaskState.Paused)
            {
                Debug.LogError(string.Format("Task.Resume fail task={0} state={1}", m_name, m_state));
                return false;
            }
            m_state = TaskState.Running;
            return OnResume(param, onPipelineEnd);
        }

        /// <summary>
        /// Called by the TaskManager once a frame while the task runs.
        /// </summary>
        public void Tick()
        {
            if (m_state != TaskState.Running)
            {
                return;
            }
            m_tickCount++;
            TickDelayTicksExecList();
            if (m_state == TaskState.Running)
            {
                OnTick();
            }
        }

        /// <summary>
        /// Runs the action on the tick that comes delayTickCount ticks of this task from now
        /// (0 means the next tick). The actions are dropped when the task stops.
        /// </summary>
        public void ExecAfterTicks(Action action, ulong delayTickCount = 0)
        {
            if (action == null)
            {
                return;
            }
            var item = new DelayExecItem();
            item.m_execTargetTick = m_tickCount + delayTickCount + 1;
            item.m_action = action;
            // Kept in ascending order; equal targets run in the order they were posted.
            int index = m_delayTicksExecList.Count;
            while (index > 0 && m_delayTicksExecList[index - 1].m_execTargetTick > item.m_execTargetTick)
            {
                index--;
            }
            m_delayTicksExecList.Insert(index, item);
        }

        private void TickDelayTicksExecList()
        {
            while (m_delayTicksExecList.Count != 0 && m_state == TaskState.Running)
            {
                var item = m_delayTicksExecList[0];
                if (item.m_execTargetTick > m_tickCount)
                {
                    break;
                }
                m_delayTicksExecList.RemoveAt(0);
                item.m_action();
            }
        }

        protected virtual bool OnStart(object param, Action<bool> onPipelineEnd)
        {
            return true;
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual bool OnResume(object param = null, Action<bool> onPipelineEnd = null)
        {
            return true;
        }

        protected virtual void OnTick()
        {
        }

        public override string ToString()
        {
            return string.Format("{0}({1})", GetType().Name, m_name);
        }

        public string Name
        {
            get { return m_name; }
        }

        public TaskState State
        {
            get { return m_state; }
        }

        private class DelayExecItem
        {
            public ulong m_execTargetTick;
            public Action m_action;
        }
    }
}
