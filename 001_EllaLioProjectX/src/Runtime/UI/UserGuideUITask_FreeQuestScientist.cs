#if (UNITY_ANDROID || UNITY_IOS) && !UNITY_EDITOR
#define USE_MOBILE_BUILD
#endif
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class UserGuideUITask : UserGuideUITaskBase
    {

        protected UserGuideUITask.UserGuidePrepare4StepResultType Prepare4Step_Station_FreeQuest_Scientist_Step1(
         UITaskBase targetTask, int stepId)
        {
            if (((LogicBlockSignalClient)((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBSignal()).ManualScanProbe.GetCurrentCount() == 0)
            {
                return UserGuideUITask.UserGuidePrepare4StepResultType.SkipGroup;
            }

            return UserGuideUITask.UserGuidePrepare4StepResultType.Execute;
        }
    }
}
