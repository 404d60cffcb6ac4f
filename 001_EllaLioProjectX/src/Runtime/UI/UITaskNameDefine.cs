namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Names under which UI tasks are registered (ProjectXUITaskRegister), for the callers that
    /// start them by name.
    /// </summary>
    public static class UITaskNameDefine
    {
        public const string MsgBoxForShipNotMeetTheRequirementsEnterStationUITask = "MsgBoxForShipNotMeetTheRequirementsEnterStationUITask";
    }
}
