using System;
using System.Collections.Generic;

namespace EllaLio.ZendaNex.Runtime.UI
{
    /// <summary>
    /// A UI process whose work is given as executors: each executor starts its work and calls the
    /// action it is handed when done (true when its work completed). The executors run by the exec
    /// mode, and then, or with them in Parallel mode, the child processes. The process completes
    /// when all have ended; it reports completion only if every executor reported true.
    /// </summary>
    public class CustomUIProcess : UIProcess
    {
        public delegate void UIProcessExecutor(Action<bool> onEnd);

        protected List<UIProcessExecutor> m_executorList = new List<UIProcessExecutor>();

        public CustomUIProcess(UIProcessExecutor executor, ProcessExecMode execMode)
            : this(execMode, executor)
        {
        }

        public CustomUIProcess(ProcessExecMode execMode, params UIProcessExecutor[] executors)
            : base(execMode)
        {
            if (executors == null)
            {
                return;
            }
            foreach (var executor in executors)
            {
                if (executor != null)
                {
                    m_executorList.Add(executor);
                }
            }
        }

        protected override void OnStart()
        {
            bool allComplete = true;
            var steps = new List<Action<Action>>();
            foreach (var executor in m_executorList)
            {
                var lexecutor = executor;
                steps.Add((stepEnd) => lexecutor((res) =>
                {
                    if (!res)
                    {
                        allComplete = false;
                    }
                    stepEnd();
                }));
            }
            steps.AddRange(GetChildSteps());
            RunSteps(steps, () => OnStop(allComplete ? StopOption.Complete : StopOption.Cancel));
        }
    }
}
