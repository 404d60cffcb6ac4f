// Stand-in for the game server: the user guide's notices and requests.
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    /// <summary>
    ///   UserGuideStepCompletedNtf: the step is noted as the character's last
    ///   UserGuideSaveGroup4CompletedReq -> UserGuideSaveGroup4CompletedAck: the group is kept as
    ///       completed (again is no error); the stand-in gives no reward for a group
    ///   PlayerInfoInitReq: DSUserGuideStepInfoNtf (the completed groups) when the client's
    ///       version differs
    /// </summary>
    public partial class ClientSession
    {
        private void SendUserGuideDataSection(PlayerInfoInitReq req, PlayerCharacter character)
        {
            SendIfStale(req.DSUserGuideVersion, character.UserGuideVersion, character.BuildUserGuideStepInfoNtf);
        }

        private void OnUserGuideStepCompletedNtf(UserGuideStepCompletedNtf ntf)
        {
            var character = m_store.GetCharacter(m_account);
            if (character == null || ntf.StepId <= 0)
            {
                m_log(string.Format("{0}: UserGuideStepCompletedNtf step {1} without a character or step, ignored", m_name, ntf.StepId));
                return;
            }
            character.UserGuideLastStepId = ntf.StepId;
            m_log(string.Format("{0}: UserGuideStepCompletedNtf step {1} noted", m_name, ntf.StepId));
        }

        private void OnUserGuideSaveGroup4CompletedReq(UserGuideSaveGroup4CompletedReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var ack = new UserGuideSaveGroup4CompletedAck { GroupId = req.GroupId, StepId = req.StepId };
            if (character == null || req.GroupId <= 0)
            {
                ack.Result = ErrorCode.ErrorCodeUserGuideGroupIdError;
            }
            else if (req.StepId <= 0)
            {
                ack.Result = ErrorCode.ErrorCodeUserGuideStepIdError;
            }
            else
            {
                character.CompleteUserGuideGroup(req.GroupId);
            }
            m_log(string.Format("{0}: UserGuideSaveGroup4CompletedReq group {1} step {2} -> {3}", m_name, req.GroupId, req.StepId, ack.Result));
            Send(ack);
        }
    }
}
