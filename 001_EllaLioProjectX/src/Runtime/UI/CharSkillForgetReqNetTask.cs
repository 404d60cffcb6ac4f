/*
 * Wraps one skill-forget request to the server as a network transaction task. It subscribes to the
 * player context's forget acknowledgement and sends the request with the stored skill id. When the
 * acknowledgement arrives, it records the server's result code in m_result and stops itself.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CharSkillForgetReqNetTask : NetWorkTransactionTask
    {
        private int m_skillId;
        public int m_result;

        public CharSkillForgetReqNetTask(int skillId) : base(10.0f, true, false, false)
        {
            this.m_skillId = skillId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            playerCtx.EventOnCharSkillForgetAck += this.OnCharSkillForgetAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            playerCtx.EventOnCharSkillForgetAck -= this.OnCharSkillForgetAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            // Whatever SendCharSkillForgetReq returns becomes this method's result, so a failed
            // send is reported straight back to the base class.
            return playerCtx.SendCharSkillForgetReq(this.m_skillId);
        }

        private void OnCharSkillForgetAck(int result)
        {
            this.m_result = result;
            // Stopping here ends the transaction as soon as the answer is in, so m_result is set
            // before the task finishes.
            this.Stop();
        }
    }
}
