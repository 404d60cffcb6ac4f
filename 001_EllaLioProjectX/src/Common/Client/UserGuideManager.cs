using EllaLio.ToolUtil;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Tutorial manager that reads step and group data from config and keeps completion state in
    /// the game's own save container, passed in at construction.
    /// </summary>
    public class UserGuideManager : UserGuideManagerBase
    {
        IUserGuideDataContainer m_dc;

        // user guide data container is user save files, use them to load user data from file
        //
        // *** WARNING ***
        // every game need to imp this class (IUserGuideDataContainer) by yourself
        //
        public UserGuideManager(IUserGuideDataContainer dc)
        {
            this.m_dc = dc;
        }

        public override IUserGuideStepInfo GetStepInfo(int stepId)
        {
            var ret = ConfigDataHelper.ConfigDataLoader.GetConfigDataUserGuideStepInfo(stepId);

            return ret;
        }

        public override IUserGuideGroupInfo GetGroupInfo(int groupId)
        {
            var ret = ConfigDataHelper.ConfigDataLoader.GetConfigDataUserGuideGroupInfo(groupId);

            return ret;
        }

        public override bool IsStepGroupAlreadyCompleted(int groupId)
        {
            // get from save file container
            return m_dc.IsStepGroupAlreadyCompleted(groupId);
        }

        /// <summary>
        /// Scans every configured step, so the cost grows with the step table; returns false when
        /// the group has no steps or none is marked as a save point.
        /// </summary>
        public override bool IsGroupHaveSavePoint(int groupId)
        {
            var dataList = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataUserGuideStepInfo();

            foreach (var kvp in dataList)
            {
                if (kvp.Value.GroupId == groupId
                    && kvp.Value.IsSavePoint == true)
                {
                    return true;
                }
            }

            return false;
        }

        // called by imp class
        // call this to reset specify group complete state to false
        public void ResetGroup2NotComplete(int groupId)
        {
            m_dc.ResetGroup2NotComplete(groupId);
        }

        // step group completed
        // abstract to save group 
        protected override void SaveGroup4Completed(int groupId)
        {
            // save
            m_dc.SaveGroup4Completed(groupId);
        }

        /// <summary>
        /// Both out values are set before the disable check, so callers get false and group id 0
        /// when the guide is off.
        /// </summary>
        public override bool CheckStep(int stepIdout, out bool isGroupSaved, out int savedGroupId)
        {
            isGroupSaved = false;
            savedGroupId = 0;

            if (DisableUserGuide == true)
            {
                return false;
            }

            return base.CheckStep(stepIdout, out isGroupSaved, out savedGroupId);
        }

        /// <summary>
        /// Always false here, so CheckStep always defers to the base class.
        /// </summary>
        bool DisableUserGuide
        {
            get
            {
                return false;
            }
        }
    }
}
