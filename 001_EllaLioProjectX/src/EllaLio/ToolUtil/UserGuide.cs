/*
 * Read-only contracts for user-guide data. A group says whether it can be skipped, and a step
 * reports its id, group, next step, two flags and a list of integer pairs.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Runtime.UI;
using UnityEngine;

namespace EllaLio.ToolUtil
{
    public interface IUserGuideGroupInfo
    {
        bool CanSkip();
    }
    
    public interface IUserGuideStepInfo
    {
        int GetID();
        bool GetIsTrigerPoint();
        int GetGroupId();
        bool GetIsSavePoint();
        int GetNextStepId();
        List<KeyValuePair<int, int>> GetPageList();
    }
}
