/*
 * NPC dialog events: none, confirmation by the talker, and three choices, A to C.
 */
namespace EllaLio.ProjectX.Common
{
    public enum SceneNpcDialogEvent
    {
        None = 0,
        NpcTalkerConfirm = 1,
        ChoiceA = 2,
        ChoiceB = 3,
        ChoiceC = 4,
    }
}
