namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// UI task groups (the group numbers that ProjectXUITaskRegister registers the tasks with).
    /// SolarSystemTask stops groups 4 and 6 when it leaves a solar system, as the transfer screen
    /// does with these two names: group 4 holds the solar system's own screens (SolarSystemUITask,
    /// MenuPanelUITask ...), group 6 the info and detail windows opened over them.
    /// </summary>
    public enum UIGroupTag
    {
        SolarSystemMenu = 4,
        SolarSystemLeftInfo = 6,
    }
}
