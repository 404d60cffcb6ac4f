namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// What a controller reports about one of its controls: which control (the name of its field
    /// in the controller) and, for toggles, whether it is now on.
    /// </summary>
    public class UIControllerEvent
    {
        public UIControllerEvent(string ctrlId, bool isOn = false)
        {
            m_ctrlId = ctrlId;
            m_isOn = isOn;
        }

        public string m_ctrlId;
        public bool m_isOn;
    }
}
