/*
 * Where a quest came from. None is 0, and the values count up to BattlePass at 8.
 */
namespace EllaLio.ProjectX.Common
{
    public enum QuestSrcType : int
    {
        None = 0,
        GM,
        Common,
        ManualSignal,
        EmergencySignal_SignalDifficultGuide,
        FactionCredit,
        BranchStory,
        ItemUse,
        BattlePass,
    }
}
