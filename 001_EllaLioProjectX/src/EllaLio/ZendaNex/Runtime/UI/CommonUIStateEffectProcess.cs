using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ZendaNex.Runtime.UI
{
    /// <summary>
    /// Plays UI state effects (a CommonUIStateController going to a state) and then, or with them
    /// in Parallel mode, its child processes. It completes when every effect's state has finished
    /// and every child has ended.
    /// </summary>
    public class CommonUIStateEffectProcess : UIProcess
    {
        protected List<UIPlayingEffectInfo> m_effectInfoList = new List<UIPlayingEffectInfo>();

        public CommonUIStateEffectProcess(ProcessExecMode execMode, params UIPlayingEffectInfo[] effectInfos)
            : base(execMode)
        {
            if (effectInfos == null)
            {
                return;
            }
            foreach (var info in effectInfos)
            {
                if (info != null)
                {
                    m_effectInfoList.Add(info);
                }
            }
        }

        protected override void OnStart()
        {
            var steps = new List<Action<Action>>();
            foreach (var info in m_effectInfoList)
            {
                var linfo = info;
                steps.Add((stepEnd) =>
                {
                    if (linfo.m_stateCtrl == null)
                    {
                        Debug.LogError(string.Format("CommonUIStateEffectProcess state controller is null for state {0}", linfo.m_stateName));
                        stepEnd();
                        return;
                    }
                    linfo.m_stateCtrl.SetToUIStateExtra(linfo.m_stateName, linfo.m_immediateComplete, linfo.m_allowToRefreshSameState,
                        (res) => stepEnd());
                });
            }
            steps.AddRange(GetChildSteps());
            RunSteps(steps, () => OnStop(StopOption.Complete));
        }
    }
}
