using System;
using System.Collections.Generic;

namespace EllaLio.ZendaNex.Runtime.UI
{
    /// <summary>
    /// A step of UI presentation (an effect, a wait, a panel opening) that runs over time and
    /// reports its end. A process has its own work and child processes; its exec mode says
    /// whether the steps run one after another (Serial) or all at once (Parallel). The process
    /// ends with OnStop, which calls the callback given to Start once.
    /// </summary>
    public class UIProcess
    {
        public enum ProcessExecMode
        {
            Serial,
            Parallel,
        }

        public enum StopOption
        {
            Complete,
            // Ended before its work was done.
            Cancel,
        }

        // How a process reports its end: true when it completed.
        public delegate void OnEnd(UIProcess process, bool isComplete);

        protected ProcessExecMode m_execMode;
        protected List<UIProcess> m_childList = new List<UIProcess>();
        protected OnEnd m_onEnd;
        protected bool m_isRunning;

        public UIProcess(ProcessExecMode execMode)
        {
            m_execMode = execMode;
        }

        public void AddChild(UIProcess child)
        {
            if (child != null)
            {
                m_childList.Add(child);
            }
        }

        /// <summary>
        /// Adds the children in the order given.
        /// </summary>
        public void AddChild(params UIProcess[] children)
        {
            if (children == null)
            {
                return;
            }
            foreach (var child in children)
            {
                AddChild(child);
            }
        }

        /// <summary>
        /// Makes this process and its children ready to start again, dropping the end callback
        /// of a run that did not end.
        /// </summary>
        public void ResetTreeStatus()
        {
            m_isRunning = false;
            m_onEnd = null;
            foreach (var child in m_childList)
            {
                child.ResetTreeStatus();
            }
        }

        public void Start(OnEnd onEnd = null)
        {
            if (m_isRunning)
            {
                return;
            }
            m_isRunning = true;
            m_onEnd = onEnd;
            OnStart();
        }

        /// <summary>
        /// Runs the children; the process completes when they have all ended. A process without
        /// children waits until its subclass stops it.
        /// </summary>
        protected virtual void OnStart()
        {
            if (m_childList.Count == 0)
            {
                return;
            }
            RunSteps(GetChildSteps(), () => OnStop(StopOption.Complete));
        }

        /// <summary>
        /// Called once when the process ends, before the callback given to Start; callers hang
        /// checks and follow-up view work on it.
        /// </summary>
        public Action DebugOnEnd { get; set; }

        protected virtual void OnStop(StopOption option)
        {
            if (!m_isRunning)
            {
                return;
            }
            m_isRunning = false;
            var onEnd = m_onEnd;
            m_onEnd = null;
            if (DebugOnEnd != null)
            {
                DebugOnEnd();
            }
            if (onEnd != null)
            {
                onEnd(this, option == StopOption.Complete);
            }
        }

        /// <summary>
        /// Each child as a step that ends when the child ends.
        /// </summary>
        protected List<Action<Action>> GetChildSteps()
        {
            var steps = new List<Action<Action>>();
            foreach (var child in m_childList)
            {
                var lchild = child;
                steps.Add((stepEnd) => lchild.Start((p, isComplete) => stepEnd()));
            }
            return steps;
        }

        /// <summary>
        /// Runs the steps by the exec mode and calls onAllEnd once after the last has ended (at
        /// once when there are none). A step is given the action it calls when it is done.
        /// </summary>
        protected void RunSteps(List<Action<Action>> steps, Action onAllEnd)
        {
            if (steps.Count == 0)
            {
                onAllEnd();
                return;
            }
            if (m_execMode == ProcessExecMode.Serial)
            {
                RunSerialStep(steps, 0, onAllEnd);
                return;
            }
            int leftCount = steps.Count;
            foreach (var step in steps)
            {
                bool isEnded = false;
                step(() =>
                {
                    if (isEnded)
                    {
                        return;
                    }
                    isEnded = true;
                    if (--leftCount == 0)
                    {
                        onAllEnd();
                    }
                });
            }
        }

        private void RunSerialStep(List<Action<Action>> steps, int index, Action onAllEnd)
        {
            if (index >= steps.Count)
            {
                onAllEnd();
                return;
            }
            bool isEnded = false;
            steps[index](() =>
            {
                if (isEnded)
                {
                    return;
                }
                isEnded = true;
                RunSerialStep(steps, index + 1, onAllEnd);
            });
        }
    }
}
