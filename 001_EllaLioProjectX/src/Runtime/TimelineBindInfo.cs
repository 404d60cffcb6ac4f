using System;

namespace EllaLio.ProjectX.Runtime
{
    /// <summary>
    /// A binding a timeline player asks for (GetTimelineBindInfoRequest) and is given back filled
    /// (SetTimelineBindInfos).
    /// </summary>
    [Serializable]
    public class TimelineBindInfo
    {
    }
}
