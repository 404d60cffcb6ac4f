namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Tutorial progress: which step groups the player has already completed, read from the
    /// user guide data container.
    /// </summary>
    public class LogicBlockUserGuideBase
    {
        protected ILBPlayerContext m_playerCtx;
        protected IUserGuideDataContainer m_dc;

        public virtual bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            m_playerCtx = lbPlayerCtx;
            m_dc = lbPlayerCtx.GetUserGuideDC();
            return m_dc != null;
        }

        public virtual bool PostInitialize()
        {
            return true;
        }

        public virtual bool IsStepGroupAlreadyCompleted(int groupId)
        {
            return m_dc.IsStepGroupAlreadyCompleted(groupId);
        }
    }
}
