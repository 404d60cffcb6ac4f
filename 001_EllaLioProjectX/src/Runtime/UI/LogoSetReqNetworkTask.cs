/*
 * Provides the shared base for the logo-setting tasks and a static entry point that picks the
 * alliance or guild variant from the logo's usage type. The entry point starts the chosen task
 * and, once it stops, hands its reply code to an optional callback.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.TaskNs;
    using EllaLio.ProjectX.PlayerContext;
    using System;
    using UnityEngine;

    public class LogoSetReqNetworkTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Both logo tasks rely on this constructor for their transaction settings.
        /// </summary>
        public LogoSetReqNetworkTask() : base(10f, true, false, false)
        {
        }

        public static void Start(LogoHelper.LogoInfo logoInfo, Action<int> callBack = null)
        {
            // Only Alliance takes this branch; every other usage type goes to the guild request.
            if (logoInfo.Type == LogoHelper.LogoUsageType.Alliance)
            {
                AllianceLogoSetReqNetworkTask task = new AllianceLogoSetReqNetworkTask(logoInfo.BgId, logoInfo.PaintingId, logoInfo.BgColorId, logoInfo.PaintingColorId);
                task.EventOnStop += delegate (Task stoppedTask) {
                    AllianceLogoSetReqNetworkTask allianceTask = stoppedTask as AllianceLogoSetReqNetworkTask;
                    // On a network error, or if the stopped task is not the expected type, the
                    // callback is never invoked, so callers may not hear back.
                    if ((allianceTask == null) || allianceTask.IsNetworkError)
                    {
                        return;
                    }
                    if (callBack != null)
                    {
                        callBack(allianceTask.Result);
                    }
                    // Logs True when Result is 0, so a code of 0 is treated as a successful
                    // change.
                    Debug.Log("<color=yellow>Alliance Logo 修改结果=" + ((allianceTask.Result == 0)) + "</color>");
                };
                ((Task)task).Start(null, null);
            }
            else
            {
                GuildLogoSetReqNetworkTask task2 = new GuildLogoSetReqNetworkTask(logoInfo.BgId, logoInfo.PaintingId, logoInfo.BgColorId, logoInfo.PaintingColorId);
                task2.EventOnStop += delegate (Task stoppedTask) {
                    GuildLogoSetReqNetworkTask guildTask = stoppedTask as GuildLogoSetReqNetworkTask;
                    // Mirrors the alliance branch: a network error skips both the callback and the
                    // log.
                    if ((guildTask == null) || guildTask.IsNetworkError)
                    {
                        return;
                    }
                    if (callBack != null)
                    {
                        callBack(guildTask.Result);
                    }
                    Debug.Log("<color=yellow>Guild Logo 修改结果=" + ((guildTask.Result == 0)) + "</color>");
                };
                ((Task)task2).Start(null, null);
            }
        }
    }
}
