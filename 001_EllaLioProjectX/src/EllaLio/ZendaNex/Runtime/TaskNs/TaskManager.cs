using System.Collections.Generic;

namespace EllaLio.ZendaNex.Runtime.TaskNs
{
    /// <summary>
    /// Holds every task that has been started and not stopped, and ticks the running ones once a
    /// frame. Names need not be unique (network tasks have none); a lookup by name returns the
    /// earliest started task with that name.
    /// </summary>
    public class TaskManager
    {
        private static TaskManager m_instance;

        private readonly List<Task> m_taskList = new List<Task>();
        // Tick works on a copy, since a task may start or stop others while it ticks.
        private readonly List<Task> m_tickList = new List<Task>();

        public static TaskManager Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new TaskManager();
                }
                return m_instance;
            }
        }

        public void RegisterTask(Task task)
        {
            if (task != null && !m_taskList.Contains(task))
            {
                m_taskList.Add(task);
            }
        }

        public void UnregisterTask(Task task)
        {
            m_taskList.Remove(task);
        }

        public void Tick()
        {
            m_tickList.Clear();
            m_tickList.AddRange(m_taskList);
            foreach (var task in m_tickList)
            {
                // A task stopped by an earlier one in this frame is skipped.
                if (task.State == Task.TaskState.Running)
                {
                    task.Tick();
                }
            }
            m_tickList.Clear();
        }

        public Task FindTaskByName(string name)
        {
            foreach (var task in m_taskList)
            {
                if (task.Name == name)
                {
                    return task;
                }
            }
            return null;
        }

        public T FindTaskByName<T>(string name) where T : Task
        {
            foreach (var task in m_taskList)
            {
                if (task.Name == name && task is T)
                {
                    return (T)task;
                }
            }
            return null;
        }

        /// <summary>
        /// Stops every task with this name.
        /// </summary>
        public void StopTaskWithTaskName(string name)
        {
            var list = m_taskList.FindAll((task) => task.Name == name);
            foreach (var task in list)
            {
                task.Stop();
            }
        }

        /// <summary>
        /// Stops every task; used when the game goes back to its start.
        /// </summary>
        public void StopAllTasks()
        {
            var list = new List<Task>(m_taskList);
            foreach (var task in list)
            {
                task.Stop();
            }
            m_taskList.Clear();
        }
    }
}
