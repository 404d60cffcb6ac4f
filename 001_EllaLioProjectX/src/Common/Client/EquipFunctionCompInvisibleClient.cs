namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the invisibility function: it only follows the invisibility processes the
    /// server started, so the launch checks (charging, working) see them.
    /// </summary>
    public class EquipFunctionCompInvisibleClient : EquipFunctionCompInvisibleBase
    {
        public EquipFunctionCompInvisibleClient(IEquipFunctionCompInvisibleOwnerBase owner)
            : base(owner)
        {
        }

        public void OnProcessStart(LBSpaceProcessEquipInvisibleLaunch process)
        {
            if (!m_processingList.Contains(process))
            {
                m_processingList.Add(process);
            }
        }

        public void OnProcessStop(LBSpaceProcess process)
        {
            m_processingList.Remove(process);
        }

        /// <summary>
        /// The invisibility process in progress, or null.
        /// </summary>
        public LBSpaceProcessEquipInvisibleLaunch GetWorkingProcess()
        {
            return m_processingList.Count > 0 ? m_processingList[0] as LBSpaceProcessEquipInvisibleLaunch : null;
        }

        public bool IsInvisibleWorking()
        {
            return IsWorking();
        }

        public bool IsInvisibleCharging()
        {
            return IsCharging();
        }
    }
}
