/*
 * Tracks progress through a guided tutorial made of step groups, leaving step and group data and
 * persistence to subclasses through the abstract members. A caller asks CheckStep whether a step
 * may run, then brackets it with OnStepStart and OnStepEnd; these share the current group, current
 * step and expected next step, where group 0 means no group is active. Groups are recorded as
 * completed through SaveGroup4Completed, either at save-point steps or when CheckStep or SkipStep
 * moves past a skippable group.
 */
namespace EllaLio.ToolUtil
{
    public abstract class UserGuideManagerBase
    {
        /// <summary>
        /// 0 means no group is in progress; ClearCurrGroup resets all three fields to 0 together.
        /// </summary>
        protected int m_currGroup;
        protected int m_currStep;
        protected int m_nextStep;

        protected UserGuideManagerBase()
        {

        }

        public abstract IUserGuideStepInfo GetStepInfo(int stepId);
        public abstract IUserGuideGroupInfo GetGroupInfo(int groupId);
        public abstract bool IsStepGroupAlreadyCompleted(int groupId);
        public abstract bool IsGroupHaveSavePoint(int groupId);

        protected abstract void SaveGroup4Completed(int currGroup);

        public virtual bool CheckStep(int stepId, out bool isGroupSaved, out int savedGroupId)
        {
            isGroupSaved = false;
            savedGroupId = 0;

            // The step must be known: stepInfo is used without a null check.
            var stepInfo = GetStepInfo(stepId);            
            // With no active group, only a trigger-point step of an unfinished group may begin
            // one.
            if (m_currGroup == 0)
            {
                if (stepInfo.GetIsTrigerPoint() && !(IsStepGroupAlreadyCompleted(stepInfo.GetGroupId())))
                {
                    return true;
                }
                else
                {
                    return false;
                }
                
            }
            else 
            {
                if (m_currGroup == stepInfo.GetGroupId())
                {
                    // Inside the active group, steps must follow the configured chain; any other
                    // step of that group is refused.
                    if (stepId == m_nextStep)
                    {                        
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    if (m_currGroup != stepInfo.GetGroupId())
                    {
                        if (IsStepGroupAlreadyCompleted(stepInfo.GetGroupId()))
                        {
                            return false;
                        }

                        var currGroupInfo = GetGroupInfo(m_currGroup);
                        var nextGroupInfo = GetGroupInfo(stepInfo.GetGroupId());

                        // Switching groups: a skippable current group is recorded as completed and
                        // dropped so the new step can start; otherwise a skippable target group is
                        // recorded as completed and the step is refused. If neither can be
                        // skipped, nothing is saved and the step is refused.
                        if (currGroupInfo.CanSkip())
                        {
                            isGroupSaved = true;
                            savedGroupId = m_currGroup;

                            SaveGroup4Completed(savedGroupId);
                            ClearCurrGroup();
                            return true;

                        }
                        else
                        {
                            if (nextGroupInfo.CanSkip())
                            {
                                isGroupSaved = true;
                                savedGroupId = stepInfo.GetGroupId();

                                SaveGroup4Completed(savedGroupId);
                                return false;
                            }
                        }
                    }
                }                
            }
            return false;
        }

        public bool OnStepStart(int stepId)
        {
            var stepInfo = GetStepInfo(stepId);
            if (stepInfo == null)
            {
                return false;
            }
            // State changes only after the step is found, so an unknown id leaves the current
            // group untouched.
            m_currGroup = stepInfo.GetGroupId();
            m_currStep = stepId;
            m_nextStep = stepInfo.GetNextStepId();
            return true;
        }

        public void OnStepEnd(out bool groupSaved)
        {
            var stepInfo = GetStepInfo(m_currStep);
            groupSaved = false;
            if (stepInfo == null)
            {
                return;
            }
            if (stepInfo.GetIsSavePoint())
            {
                SaveGroup4Completed(m_currGroup);
            }

            // The group is closed only at a step whose next step id is 0, and only if it is
            // completed or has no save point at all. Example: reaching the last step of a group
            // that has a save point but was never saved leaves m_currGroup set.
            groupSaved = IsStepGroupAlreadyCompleted(m_currGroup);
            var isGroupHaveSavePoint = IsGroupHaveSavePoint(m_currGroup);
            if (groupSaved || !isGroupHaveSavePoint)
            {
                if (stepInfo.GetNextStepId() == 0)
                {
                    ClearCurrGroup();
                }
            }
        }

        public void ClearCurrGroup()
        {
            m_currGroup = 0;
            m_currStep = 0;
            m_nextStep = 0;
        }

        /// <summary>
        /// Runs a step's start and end bookkeeping without the step itself, so save points and
        /// group closing still apply.
        /// </summary>
        public void SkipStep(int stepId)
        {
            var stepInfo = GetStepInfo(stepId);
            if (IsStepGroupAlreadyCompleted(stepInfo.GetGroupId()))
            {
                return;
            }

            // With no current step, the given step is started and ended as if it had run.
            if (m_currStep == 0)
            {
                OnStepStart(stepId);
                bool groupSaved;
                OnStepEnd(out groupSaved);
            }
            else
            {
                if (stepInfo.GetGroupId() == m_currGroup)
                {
                    if (stepId == m_currStep)
                    {
                        bool groupSaved;
                        OnStepEnd(out groupSaved);
                    }
                    else
                    {
                        OnStepStart(stepId);
                        bool groupSaved;
                        OnStepEnd(out groupSaved);
                    }
                }
                else
                {
                    // A step from another group leaves the active one alone; it only marks its own
                    // group completed when it is a save point.
                    if (stepInfo.GetIsSavePoint())
                    {
                        SaveGroup4Completed(stepInfo.GetGroupId());
                    }
                }
            }
        }

        /// <summary>
        /// Makes stepId the next expected step of its group while leaving m_currStep as is. Passing
        /// 0 clears the group and next step; an unknown id returns false and changes nothing.
        /// </summary>
        public virtual bool SetupDebugState(int stepId)
        {
            if (stepId == 0)
            {
                m_currGroup = 0;
                m_nextStep = 0;
            }
            else
            {
                var stepInfo = GetStepInfo(stepId);
                if (stepInfo != null)
                {
                    m_currGroup = stepInfo.GetGroupId();
                    m_nextStep = stepId;
                }
                else
                {
                    return false;
                }                
            }
            return true;
        }
    }
}
