namespace EllaLio.ZendaNex.Runtime.UI
{
    /// <summary>
    /// One UI state change to play as an effect: the controller, the state to set, whether it
    /// completes at once and whether setting the state it is already in plays it again.
    /// </summary>
    public class UIPlayingEffectInfo
    {
        public CommonUIStateController m_stateCtrl;
        public string m_stateName;
        public bool m_immediateComplete;
        public bool m_allowToRefreshSameState;

        public UIPlayingEffectInfo(CommonUIStateController stateCtrl, string stateName, bool immediateComplete = false, bool allowToRefreshSameState = true)
        {
            m_stateCtrl = stateCtrl;
            m_stateName = stateName;
            m_immediateComplete = immediateComplete;
            m_allowToRefreshSameState = allowToRefreshSameState;
        }
    }
}
