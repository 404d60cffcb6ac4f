/*
 * Implements ICommonLog by formatting each message with string.Format and writing it to Unity's
 * plain, warning or error log. The overloads that take needInRelease ignore that flag: two of them
 * forward to the flagless versions, and WarnLog writes a warning directly.
 */
using EllaLio.ProjectX.Common;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    public class ClientCommonLog : ICommonLog
    {
        public void DebugLog(string format, params object[] args)
        {
            // A first argument whose text is "Warning" routes the message to the warning log; a
            // null first argument goes to the plain log.
            if(args!=null && args.Length >0 && args[0]!=null && args[0].ToString()== "Warning")
            {
                Debug.LogWarning(string.Format(format, args));
            }
            else
            {
                Debug.Log(string.Format(format, args));
            }
        }

        public void ErrorLog(string format, params object[] args)
        {
            Debug.LogError(string.Format(format, args));
        }

		/// <summary>
		/// The flag has no effect here, so this behaves exactly like DebugLog(format, args),
		/// including the "Warning" routing.
		/// </summary>
		public void DebugLog(bool needInRelease, string format, params object[] args)
		{
			DebugLog(format, args);
		}

		public void ErrorLog(bool needInRelease, string format, params object[] args)
		{
			ErrorLog(format, args);
		}

        /// <summary>
        /// This always uses the plain log and, unlike DebugLog, never routes to the warning
        /// channel.
        /// </summary>
        public void ScriptDebugLog(string format, params object[] args)
        {
            Debug.Log(string.Format(format, args));
        }

        public void WarnLog(bool needInRelease, string format, params object[] args)
        {
            Debug.LogWarning(string.Format(format, args));
        }



    }
}
