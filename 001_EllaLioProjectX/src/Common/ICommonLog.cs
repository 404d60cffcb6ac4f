/*
 * Logging contract with format strings and params arguments; the first three take a needInRelease
 * flag, the script debug log does not.
 */
using EllaLio.ToolUtil;

namespace EllaLio.ProjectX.Common
{
    public interface ICommonLog
    {
        void DebugLog(bool needInRelease, string format, params object[] args);
        void ErrorLog(bool needInRelease, string format, params object[] args);
        void WarnLog(bool needInRelease, string format, params object[] args);
        void ScriptDebugLog(string format, params object[] args);
    }
}
