/*
 * Declares an empty team logic block class with no members.
 */
namespace EllaLio.ProjectX.Common
{
    public class LogicBlockTeamBase
    {
    }
}
