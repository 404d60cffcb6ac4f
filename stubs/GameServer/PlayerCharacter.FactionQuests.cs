// Stand-in for the game server: one character's count of faction quests (issue 29).
namespace GameServer
{
    public partial class PlayerCharacter
    {
        // The faction quests confirmed this week (the weekly rewards' progress).
        public int FactionQuestCompleteCount;
        // A faction quest may be cancelled again from this time on (ConfigableConst 305 after a cancel).
        public System.DateTime FactionQuestNextCancelableTime = System.DateTime.MinValue;
    }
}
