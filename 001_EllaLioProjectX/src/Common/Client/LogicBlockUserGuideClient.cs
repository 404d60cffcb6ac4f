/*
 * Exposes the user-guide step flow on the client by delegating to a UserGuideManager built over
 * m_dc during Initialize. Every call except the constant getters therefore needs a successful
 * Initialize first. Fixed step ids mark a questionnaire save point and three app-score
 * checkpoints. Each completion query looks up that step's info and asks whether the step's group
 * has been completed.
 */
using EllaLio.ConfigData;
using EllaLio.Utils;
using EllaLio.ToolUtil;

namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockUserGuideClient : LogicBlockUserGuideBase
    {
        protected UserGuideManager m_userGuideManager;
        /// <summary>
        /// These ids pair with the completion queries and getters below, which check the group that
        /// holds the step rather than the step itself.
        /// </summary>
        protected const int QuestionnaireSavePointStepId = 24;
        protected const int AppScoreFirstCheckPointStepId = 26;
        protected const int AppScoreSecondCheckPointStepId = 27;
        protected const int AppScoreCompleteStepId = 28;
        public LogicBlockUserGuideClient()
        {
        }

        public override bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            // If base initialization fails, no manager is created and false is returned, so later
            // calls have no manager to use.
            if (!base.Initialize(lbPlayerCtx))
                return false;

            m_userGuideManager = new UserGuideManager(m_dc);

            return true;
        }

        public bool CheckStep(int stepId, out bool isGroupSaved, out int savedGroupId)
        {
            return m_userGuideManager.CheckStep(stepId, out isGroupSaved, out savedGroupId);
        }

        public bool OnStepStart(int stepId)
        {
            return m_userGuideManager.OnStepStart(stepId);
        }

        public void OnStepEnd(out bool groupSaved)
        {
            m_userGuideManager.OnStepEnd(out groupSaved);
        }

        public void ClearCurrGroup()
        {
            m_userGuideManager.ClearCurrGroup();
        }

        public void SkipStep(int stepId)
        {
            m_userGuideManager.SkipStep(stepId);
        }

        public bool SetupDebugState(int stepId)
        {
            return m_userGuideManager.SetupDebugState(stepId);
        }

        private void SetCurrStepInfoForTest(int stepId)
        {
        }

        public IUserGuideStepInfo GetStepInfo(int stepId)
        {
            return m_userGuideManager.GetStepInfo(stepId);
        }

        /// <summary>
        /// Overriding the base check routes it to the manager, so base-class code that asks about
        /// group completion gets the manager's answer.
        /// </summary>
        public override bool IsStepGroupAlreadyCompleted(int groupId)
        {
            return m_userGuideManager.IsStepGroupAlreadyCompleted(groupId);
        }

        public void ResetGroup2NotComplete(int groupId)
        {
            m_userGuideManager.ResetGroup2NotComplete(groupId);
        }

        public bool IsQuestionnaireComplete()
        {
            // When there is no step info, the questionnaire counts as not complete.
            var stepInfo = GetStepInfo(QuestionnaireSavePointStepId);
            if(stepInfo != null)
            {
                return IsStepGroupAlreadyCompleted(stepInfo.GetGroupId());
            }
            return false;
        }

        public int GetQuestionnaireSavePointStepId()
        {
            return QuestionnaireSavePointStepId;
        }

        /// <summary>
        /// Unlike the other checkpoint queries, missing step info here counts as complete. If step
        /// 26 has no info this returns true, while missing info for step 27 makes the second
        /// checkpoint query return false.
        /// </summary>
        public bool IsAppScoreFirstCheckPointComplete()
        {
            var stepInfo = GetStepInfo(AppScoreFirstCheckPointStepId);
            if (stepInfo != null)
            {
                return IsStepGroupAlreadyCompleted(stepInfo.GetGroupId());
            }
            return true;
        }

        public int GetAppScoreFirstCheckPointStepId()
        {
            return AppScoreFirstCheckPointStepId;
        }

        public bool IsAppScoreSecondCheckPointComplete()
        {
            var stepInfo = GetStepInfo(AppScoreSecondCheckPointStepId);
            if (stepInfo != null)
            {
                return IsStepGroupAlreadyCompleted(stepInfo.GetGroupId());
            }
            return false;
        }

        public int GetAppScoreSecondCheckPointStepId()
        {
            return AppScoreSecondCheckPointStepId;
        }

        public bool IsAppScoreComplete()
        {
            var stepInfo = GetStepInfo(AppScoreCompleteStepId);
            if (stepInfo != null)
            {
                return IsStepGroupAlreadyCompleted(stepInfo.GetGroupId());
            }
            return false;
        }

        public int GetAppScoreCompleteStepId()
        {
            return AppScoreCompleteStepId;
        }
    }
}
