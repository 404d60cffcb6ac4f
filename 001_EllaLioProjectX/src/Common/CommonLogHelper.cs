/*
 * Formats the current call stack into one text block for debugging, with one line per frame giving
 * file, declaring type, method and line number. LogImp is a static ICommonLog slot that stays null
 * until something assigns it.
 */
using System;
using System.Text;
using IL;

namespace EllaLio.ProjectX.Common
{
    public class CommonLogHelper
    {
        public static ICommonLog LogImp = null;
        private static DelegateBridge _c__Hotfix_ctor;
        private static DelegateBridge __Hotfix_GetStackTraceInfoForDebugging;

        public CommonLogHelper()
        {
            DelegateBridge _c__Hotfix_ctor = CommonLogHelper._c__Hotfix_ctor;
            if (_c__Hotfix_ctor == null)
                return;
            _c__Hotfix_ctor.__Gen_Delegate_Imp1(this);
        }

        /// <summary>
        /// Frame 0 is this method itself. With -1 every frame is written. Otherwise the counter is
        /// tested after each append, so maxStackLevel 2 writes four frames before breaking. Without
        /// debug symbols, file names come out empty and line numbers as 0.
        /// </summary>
        public static string GetStackTraceInfoForDebugging(int maxStackLevel = -1)
        {
            DelegateBridge forDebugging = CommonLogHelper.__Hotfix_GetStackTraceInfoForDebugging;
            if (forDebugging != null)
                return forDebugging.__Gen_Delegate_Imp1486(maxStackLevel);
            StringBuilder stringBuilder = new StringBuilder();
            int frameCount = 0;
            foreach (System.Diagnostics.StackFrame frame in new System.Diagnostics.StackTrace(true).GetFrames())
            {
                stringBuilder.Append(Environment.NewLine);
                stringBuilder.Append(string.Format("FileName = {0}, Type = {1}, Function = {2}, Line = {3}", frame.GetFileName(), frame.GetMethod()?.DeclaringType?.FullName, frame.GetMethod()?.Name, frame.GetFileLineNumber()));
                if (maxStackLevel != -1 && frameCount++ > maxStackLevel)
                    break;
            }
            return stringBuilder.ToString();
        }
    }
}
