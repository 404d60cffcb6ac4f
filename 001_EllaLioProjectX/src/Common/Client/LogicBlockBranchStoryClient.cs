/*
 * Branch story block that adds nothing to its base class.
 */
namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockBranchStoryClient : LogicBlockBranchStoryBase
    {
        public LogicBlockBranchStoryClient()
        {
        }

    }
}
