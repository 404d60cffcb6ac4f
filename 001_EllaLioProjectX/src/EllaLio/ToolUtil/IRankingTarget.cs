/*
 * Lets an object report a string key through one method.
 */
namespace EllaLio.ToolUtil
{
    public interface IRankingTarget
    {
        string GetKey();
    }
}
