/*
 * Client faction logic block that adds nothing to LogicBlockCharacterFactionBase beyond a public
 * parameterless constructor.
 */
namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockCharacterFactionClient : LogicBlockCharacterFactionBase
    {
        public LogicBlockCharacterFactionClient()
        {
        }
    }
}
