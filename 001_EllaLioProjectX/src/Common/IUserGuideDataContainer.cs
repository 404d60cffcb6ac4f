/*
 * Declares how user-guide step groups are checked, marked completed and reset by group id.
 */
namespace EllaLio.ProjectX.Common
{
    public interface IUserGuideDataContainer
    {
        bool IsStepGroupAlreadyCompleted(int groupId);
        void SaveGroup4Completed(int currGroup);
        void ResetGroup2NotComplete(int groupId);
    }
}
