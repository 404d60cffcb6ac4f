using System;

namespace EllaLio.ProjectX.Runtime.Timeline
{
    /// <summary>
    /// One ship action a cutscene timeline asks for: the action ("Attack", "Charge",
    /// "SuperCharge", "Death"), its '|'-separated parameters, the acting actor and the target
    /// actors ('|'-separated names).
    /// </summary>
    [Serializable]
    public class TimelineShipActionInfo
    {
        public string m_actionType;
        public string m_actionParam;
        public string m_srcActorName;
        public string m_targetActorName;
    }
}
