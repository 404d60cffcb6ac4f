/*
 * In the Editor, logs the call stack that led to this object being disabled as an error, with the
 * file, method and line of each frame.
 */
using System.Diagnostics;
using System.Reflection;
using System.Text;
using UnityEngine;
using Debug = UnityEngine.Debug;
namespace EllaLio.ProjectX.Runtime.UI
{
    public class EnableTrigger : MonoBehaviour
    {
        
        void OnEnable()
        {
        }

        void OnDisable()
        {
            if (Application.isEditor)
            {
                // Passing true asks for file names and line numbers, which are only filled in when
                // debug symbols are available.
                var _stackTrace = new StackTrace(true);
                var _stackFrames = _stackTrace.GetFrames();
                var _stackTraceBuilder = new StringBuilder();

                foreach (var _stackFrame in _stackFrames)
                {
                    _stackTraceBuilder.AppendFormat("filename: {0},funName:{1}, line:{2} \r\n", _stackFrame.GetFileName(), _stackFrame.GetMethod().Name, _stackFrame.GetFileLineNumber());
                }
                Debug.LogError(_stackTraceBuilder.ToString());
            }
        }
    }
}
