/*
 * Wraps one skill-learn request to the server as a network transaction task. It listens for the
 * player context's learn acknowledgement and sends the stored skill id and level. On the
 * acknowledgement it keeps the server's result code in m_result and stops the task, so callers
 * read m_result once it has finished.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CharSkillLearnReqNetTask : NetWorkTransactionTask
    {
        private int m_skillId;
        private int m_skillLevel;
        /// <summary>
        /// Holds the result code from the acknowledgement and keeps its default of 0 until
        /// OnCharSkillLearnAck runs.
        /// </summary>
        public int m_result;

        public CharSkillLearnReqNetTask(int skillId, int skillLevel) : base(10.0f, true, false, false)
        {
            this.m_skillId = skillId;
            this.m_skillLevel = skillLevel;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            playerCtx.EventOnCharSkillLearnAck += this.OnCharSkillLearnAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            playerCtx.EventOnCharSkillLearnAck -= this.OnCharSkillLearnAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            // The send's return value is passed back unchanged, so a request that could not be
            // sent is reported as this method's result.
            return playerCtx.SendCharSkillLearnReq(this.m_skillId, this.m_skillLevel);
        }

        private void OnCharSkillLearnAck(int result)
        {
            this.m_result = result;
            this.Stop();
        }
    }
}
