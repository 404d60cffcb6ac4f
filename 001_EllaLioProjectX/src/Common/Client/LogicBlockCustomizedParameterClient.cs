/*
 * Client-side customized parameter block that adds nothing to its base class.
 */
namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockCustomizedParameterClient : LogicBlockCustomizedParameterBase
    {
    }
}
