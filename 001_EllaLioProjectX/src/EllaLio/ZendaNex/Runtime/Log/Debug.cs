namespace EllaLio.ZendaNex.Runtime.Log
{
    /// <summary>
    /// The framework's debug log, written to the engine's log.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            UnityEngine.Debug.Log(message);
        }
    }
}
