namespace EllaLio.ZendaNex.Runtime.UI
{
    /// <summary>
    /// Makes the UI processes that tasks and controllers chain for their presentation.
    /// </summary>
    public static class UIProcessFactory
    {
        /// <summary>
        /// A process playing the given UI state effects by the exec mode.
        /// </summary>
        public static CommonUIStateEffectProcess CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode execMode, params UIPlayingEffectInfo[] effectInfos)
        {
            return new CommonUIStateEffectProcess(execMode, effectInfos);
        }

        /// <summary>
        /// A process playing the given UI state effects all at once.
        /// </summary>
        public static CommonUIStateEffectProcess CreateCommonUIStateEffectProcess(params UIPlayingEffectInfo[] effectInfos)
        {
            return CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, effectInfos);
        }

        /// <summary>
        /// A process running each executor by the exec mode; with none it runs only the children
        /// added to it later.
        /// </summary>
        public static CustomUIProcess CreateExecutorProcess(UIProcess.ProcessExecMode execMode, params CustomUIProcess.UIProcessExecutor[] executors)
        {
            return new CustomUIProcess(execMode, executors);
        }

        /// <summary>
        /// A process running each executor, and then its children, one after another.
        /// </summary>
        public static CustomUIProcess CreateExecutorProcess(params CustomUIProcess.UIProcessExecutor[] executors)
        {
            return CreateExecutorProcess(UIProcess.ProcessExecMode.Serial, executors);
        }
    }
}
