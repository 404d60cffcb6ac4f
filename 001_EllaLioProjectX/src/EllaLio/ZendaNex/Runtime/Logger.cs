namespace EllaLio.ZendaNex.Runtime
{
    /// <summary>
    /// The game's log calls, written to the engine's log.
    /// </summary>
    public static class Logger
    {
        public static void Log(string msg)
        {
            UnityEngine.Debug.Log(msg);
        }

        public static void LogWarning(string msg)
        {
            UnityEngine.Debug.LogWarning(msg);
        }

        public static void LogError(string msg)
        {
            UnityEngine.Debug.LogError(msg);
        }

        public static void LogError(string format, params object[] args)
        {
            UnityEngine.Debug.LogError(string.Format(format, args));
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            UnityEngine.Debug.LogError(string.Format(format, args));
        }

        /// <summary>
        /// An error in the game's flow (a state that should not happen), marked as such in the log.
        /// </summary>
        public static void LogProcessingError(string msg)
        {
            UnityEngine.Debug.LogError("[ProcessingError] " + msg);
        }
    }
}
